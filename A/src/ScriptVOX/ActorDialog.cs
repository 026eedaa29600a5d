/*
 * A modal editor for one character's name, voice gender, voice age and image. The constructor
 * builds the controls and fills both drop-downs from the VoiceGender and VoiceAge enums. It then
 * copies values from the given CharacterItem, or retitles the form for a new actor when the item
 * is null. After the dialog closes, callers read ActorName, ActorGender, ActorAge and ImagePath,
 * which query the controls directly. Closing with any result other than Cancel is refused while
 * the name box is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriDor.ScreenplayViewer;
using System.Speech.Synthesis;
using A;

namespace ScriptVOX
{
    public sealed class ActorDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label ageLabel;
        private System.Windows.Forms.Label genderLabel;
        private System.Windows.Forms.ComboBox genderComboBox;
        private System.Windows.Forms.ComboBox ageComboBox;
        private System.Windows.Forms.Button browseImageButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.OpenFileDialog openImageDialog;
        private ImageButton imagePreview;
        public ActorDialog(CharacterItem character)
        {
            InitializeComponent();
            // The lists must be filled before the character's values are selected below, because
            // selection matches against the items added here.
            this.FillGenders();
            FillAges();
            if (character != null)
            {
                nameTextBox.Text = character.Name;
                genderComboBox.SelectedItem = character.ActorGender.ToString();
                ageComboBox.SelectedItem = character.ActorAge.ToString();
                string imagePath = character.CharacterImage;
                // An empty path loads nothing. A non-empty path is still loaded when the file is
                // gone, with the missing flag set to true.
                if (imagePath.Length > 0)
                {
                    bool isMissing =true;
                    if (System.IO.File.Exists(imagePath))
                    {
                        isMissing = false;
                    }
                    imagePreview.LoadImage( imagePath, isMissing, true);
                }
            }
            else
            {
                Text = Messages.NEW_ACTOR;
            }
        }

        public string ActorName
        {
            get
            {
                return this.nameTextBox.Text;
            }
        }

        public VoiceGender ActorGender
        {
            get
            {
                string selected = this.genderComboBox.SelectedItem as string;
                // Enum.Parse turns the selected name back into the enum. FillGenders selects index
                // 0 in a DropDownList, so a name is selected whenever the enum has members.
                return (VoiceGender)Enum.Parse(typeof(VoiceGender), selected);
            }
        }

        public VoiceAge ActorAge
        {
            get
            {
                string selected = this.ageComboBox.SelectedItem as string;
                // This is the same round trip as ActorGender, using the names FillAges put in the
                // list.
                return (VoiceAge)Enum.Parse(typeof(VoiceAge), selected);
            }
        }

        public string ImagePath
        {
            get
            {
                // Reads whatever path the preview control holds after the LoadImage calls in the
                // constructor or in browseImageButton_Click.
                return this.imagePreview.ImagePath;
            }
        }

        /// <summary>
        /// Each value is added by its ToString name, which is exactly the text Enum.Parse in
        /// ActorGender expects. The first entry becomes the default.
        /// </summary>
        private void FillGenders()
        {
            VoiceGender[] array = (VoiceGender[])Enum.GetValues(typeof(VoiceGender));
            for (int i = 0; i < array.Length; i++)
            {
                VoiceGender gender = array[i];
                this.genderComboBox.Items.Add(gender.ToString());
            }
            if (this.genderComboBox.Items.Count > 0)
            {
                this.genderComboBox.SelectedIndex = 0;
            }
        }

        private void FillAges()
        {
			VoiceAge[] array = (VoiceAge[])Enum.GetValues(typeof(VoiceAge));
            for (int i = 0; i < array.Length; i++)
            {
                VoiceAge age = array[i];
                this.ageComboBox.Items.Add(age.ToString());
            }
            if (this.ageComboBox.Items.Count > 0)
            {
                this.ageComboBox.SelectedIndex = 0;
            }
        }

        private void ActorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Cancel result skips the name check. Setting e.Cancel keeps the dialog open so
            // the name can be entered.
            if (DialogResult.Cancel != base.DialogResult)
            {
                if (this.nameTextBox.Text.Length == 0)
                {
                    MessageBox.Show(Messages.EMPTY_NAME_FIELD_WARNING);
                    e.Cancel = true;
                }
            }
        }

        private void browseImageButton_Click(object sender, EventArgs e)
        {
            // The dialog opens in the last folder an image was picked from, or in the user's
            // documents folder if none is saved.
            if (UserSettings.Default.LastImageFolder.Length > 0)
            {
                this.openImageDialog.InitialDirectory = UserSettings.Default.LastImageFolder;
            }
            else
            {
                this.openImageDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            this.openImageDialog.FileName = string.Empty;
            if (DialogResult.OK == this.openImageDialog.ShowDialog())
            {
                // Only a confirmed pick updates the remembered folder. The missing flag is false
                // because the user has just chosen an existing file.
                UserSettings.Default.LastImageFolder = System.IO.Path.GetDirectoryName(this.openImageDialog.FileName);
                this.imagePreview.Tag = this.openImageDialog.FileName;
                this.imagePreview.LoadImage( this.openImageDialog.FileName, false, true);
            }
        }

        private void ActorDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            LinkOpener.OpenHelp(this, StringTable.G(909));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameTextBox = new TextBox();
            this.nameLabel = new Label();
            this.ageLabel = new Label();
            this.genderLabel = new Label();
            this.genderComboBox = new ComboBox();
            this.ageComboBox = new ComboBox();
            this.browseImageButton = new Button();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.openImageDialog = new OpenFileDialog();
            this.imagePreview = new ImageButton();
            base.SuspendLayout();
            this.nameTextBox.Location = new Point(88, 26);
            this.nameTextBox.MaxLength = 40;
            this.nameTextBox.Name = StringTable.G(55573);
            this.nameTextBox.Size = new Size(154, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(16, 29);
            this.nameLabel.Name = StringTable.G(53608);
            this.nameLabel.Size = new Size(66, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = StringTable.G(55596);
            this.ageLabel.AutoSize = true;
            this.ageLabel.Location = new Point(16, 101);
            this.ageLabel.Name = StringTable.G(55619);
            this.ageLabel.Size = new Size(29, 13);
            this.ageLabel.TabIndex = 2;
            this.ageLabel.Text = StringTable.G(55636);
            this.genderLabel.AutoSize = true;
            this.genderLabel.Location = new Point(16, 66);
            this.genderLabel.Name = StringTable.G(55645);
            this.genderLabel.Size = new Size(45, 13);
            this.genderLabel.TabIndex = 3;
            this.genderLabel.Text = StringTable.G(55668);
            this.genderComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.genderComboBox.FlatStyle = FlatStyle.System;
            this.genderComboBox.FormattingEnabled = true;
            this.genderComboBox.Location = new Point(88, 63);
            this.genderComboBox.Name = StringTable.G(55683);
            this.genderComboBox.Size = new Size(126, 21);
            this.genderComboBox.TabIndex = 4;
            this.ageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ageComboBox.FlatStyle = FlatStyle.System;
            this.ageComboBox.FormattingEnabled = true;
            this.ageComboBox.Location = new Point(88, 98);
            this.ageComboBox.Name = StringTable.G(55712);
            this.ageComboBox.Size = new Size(126, 21);
            this.ageComboBox.TabIndex = 5;
            this.browseImageButton.FlatStyle = FlatStyle.System;
            this.browseImageButton.Location = new Point(260, 96);
            this.browseImageButton.Name = StringTable.G(55735);
            this.browseImageButton.Size = new Size(102, 23);
            this.browseImageButton.TabIndex = 7;
            this.browseImageButton.Text = StringTable.G(55770);
            this.browseImageButton.UseVisualStyleBackColor = true;
            this.browseImageButton.Click += new EventHandler(this.browseImageButton_Click);
            this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new Point(296, 164);
            this.cancelButton.Name = StringTable.G(2435);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = StringTable.G(2454);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Location = new Point(215, 164);
            this.okButton.Name = StringTable.G(1028);
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = StringTable.G(1039);
            this.okButton.UseVisualStyleBackColor = true;
            this.openImageDialog.Filter = StringTable.G(46505);
            this.imagePreview.BackColor = Color.Black;
            this.imagePreview.ImagePath = "";
            this.imagePreview.FromProjectFile = false;
            this.imagePreview.Location = new Point(263, 26);
            this.imagePreview.Name = StringTable.G(21586);
            this.imagePreview.Size = new Size(99, 64);
            this.imagePreview.TabIndex = 10;
            AcceptButton = okButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = this.cancelButton;
            base.ClientSize = new Size(383, 199);
            base.Controls.Add(this.imagePreview);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.browseImageButton);
            base.Controls.Add(this.ageComboBox);
            base.Controls.Add(this.genderComboBox);
            base.Controls.Add(this.genderLabel);
            base.Controls.Add(this.ageLabel);
            base.Controls.Add(this.nameLabel);
            base.Controls.Add(this.nameTextBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.G(55795);
            ShowIcon = false;
            base.ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringTable.G(55830);
            FormClosing += new FormClosingEventHandler(ActorDialog_FormClosing);
            HelpRequested += new HelpEventHandler(ActorDialog_HelpRequested);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
