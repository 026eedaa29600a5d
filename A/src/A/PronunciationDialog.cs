using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// The item properties of a pronunciation item: the pronunciation editor PronunciationControl on a
    /// copy of the item, which OK (enabled while the editor's entry is complete) writes back. Closing
    /// stops the editor's preview.
    /// </summary>
    public sealed class PronunciationDialog : Form
    {
        private readonly PronunciationItem item;
        private readonly PronunciationItem edited;
        private readonly PronunciationControl editor = new PronunciationControl();
        private readonly Button okButton = new Button();
        private readonly Timer okTimer = new Timer();

        public PronunciationDialog(PronunciationItem item)
        {
            this.item = item;
            edited = (PronunciationItem)item.Clone();
            SuspendLayout();
            Text = "Pronunciation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Scaled with the font as the editor is, so the editor keeps its room.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(404, 368);
            editor.Dock = DockStyle.Fill;
            // The editor takes its entry once its own Load has filled the mode and character lists.
            editor.Load += delegate { editor.SetPronunciationItem(edited); };
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Size = new Size(404, 35);
            okButton.Text = "OK";
            okButton.Enabled = false;
            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.Location = new Point(236, 6);
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.Location = new Point(320, 6);
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(editor);
            Controls.Add(buttons);
            CancelButton = cancelButton;
            ResumeLayout(false);
            okTimer.Interval = 100;
            okTimer.Tick += delegate { okButton.Enabled = editor.IsInputValid(); };
            Shown += delegate { okTimer.Start(); };
            FormClosed += delegate
            {
                okTimer.Stop();
                editor.StopPlayback();
            };
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            item.AssignProperties(edited);
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                okTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
