using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// A labelled text box that edits one text of a pronunciation entry.
    /// </summary>
    public abstract class PronunciationTextEditor : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private PronunciationItem item;

        protected PronunciationTextEditor(string labelText)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(6, 10);
            label.Text = labelText;
            textBox.Location = new Point(90, 7);
            textBox.Width = 280;
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.TextChanged += delegate
            {
                if (item != null)
                {
                    Store(item, textBox.Text);
                }
            };
            Controls.Add(label);
            Controls.Add(textBox);
        }

        protected bool HasText
        {
            get { return textBox.Text.Trim().Length > 0; }
        }

        protected abstract string Read(PronunciationItem item);

        protected abstract void Store(PronunciationItem item, string text);

        public void SetItem(PronunciationItem item)
        {
            this.item = null;
            textBox.Text = item == null ? string.Empty : Read(item);
            this.item = item;
        }
    }

    /// <summary>
    /// PronunciationControl's phoneme editor: the phoneme string of the entry.
    /// </summary>
    public sealed class PhonemeEditor : PronunciationTextEditor
    {
        public PhonemeEditor()
            : base("Phonemes:")
        {
        }

        /// <summary>True when a phoneme string is entered.</summary>
        public bool HasPhonemes
        {
            get { return HasText; }
        }

        protected override string Read(PronunciationItem item)
        {
            return item.TargetPhoneme;
        }

        protected override void Store(PronunciationItem item, string text)
        {
            item.TargetPhoneme = text;
        }
    }

    /// <summary>
    /// PronunciationControl's substitution editor: the text spoken in place of the word.
    /// </summary>
    public sealed class SubstitutionEditor : PronunciationTextEditor
    {
        public SubstitutionEditor()
            : base("Speak as:")
        {
        }

        /// <summary>True when a substitute text is entered.</summary>
        public bool HasSubstitute
        {
            get { return HasText; }
        }

        protected override string Read(PronunciationItem item)
        {
            return item.TargetSubstitute;
        }

        protected override void Store(PronunciationItem item, string text)
        {
            item.TargetSubstitute = text;
        }
    }

    /// <summary>
    /// PronunciationControl's say-as editor: how the word is read (SayAsMode by name).
    /// </summary>
    public sealed class SayAsEditor : UserControl
    {
        private readonly ComboBox sayAsComboBox = new ComboBox();
        private PronunciationItem item;

        public SayAsEditor()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(6, 10);
            label.Text = "Read as:";
            sayAsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            sayAsComboBox.Location = new Point(90, 7);
            sayAsComboBox.Width = 280;
            sayAsComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sayAsComboBox.Items.AddRange(Enum.GetNames(typeof(SayAsMode)));
            sayAsComboBox.SelectedIndexChanged += delegate
            {
                if (item != null)
                {
                    item.TargetSayAs = (string)sayAsComboBox.SelectedItem;
                }
            };
            Controls.Add(label);
            Controls.Add(sayAsComboBox);
        }

        public void SetItem(PronunciationItem item)
        {
            this.item = null;
            sayAsComboBox.SelectedItem = item == null ? SayAsMode.None.ToString() : item.TargetSayAs;
            this.item = item;
        }
    }
}
