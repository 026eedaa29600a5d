using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Audio settings: the output device and the format (bits, channels, sample rate) the engine
    /// opens with, kept in UserSettings. It shows the format the Engine reports; OK stores the
    /// choices and opens the Engine again with them.
    /// </summary>
    public sealed class AudioSettingsDialog : Form
    {
        private readonly ComboBox deviceComboBox = new ComboBox();
        private readonly ComboBox bitsComboBox = new ComboBox();
        private readonly ComboBox channelsComboBox = new ComboBox();
        private readonly ComboBox rateComboBox = new ComboBox();

        /// <summary>The audio engine the main window plays through.</summary>
        public JO Engine;

        public AudioSettingsDialog()
        {
            Text = "Audio Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 175);
            deviceComboBox.Items.Add("(default)");
            foreach (ZO device in UO.G())
            {
                deviceComboBox.Items.Add(device.G);
            }
            bitsComboBox.Items.AddRange(new object[] { 8, 16, 24 });
            channelsComboBox.Items.AddRange(new object[] { 1, 2 });
            rateComboBox.Items.AddRange(new object[] { 11025, 22050, 44100, 48000 });
            AddRow("Output device:", deviceComboBox, 12);
            AddRow("Bits per sample:", bitsComboBox, 42);
            AddRow("Channels:", channelsComboBox, 72);
            AddRow("Sample rate (Hz):", rateComboBox, 102);
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(162, 140);
            okButton.Click += OnOkClick;
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(243, 140);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void AddRow(string text, ComboBox comboBox, int top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, top + 3);
            label.Text = text;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(130, top);
            comboBox.Width = 188;
            Controls.Add(label);
            Controls.Add(comboBox);
        }

        private static void Select(ComboBox comboBox, object value)
        {
            if (!comboBox.Items.Contains(value))
            {
                comboBox.Items.Add(value);
            }
            comboBox.SelectedItem = value;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Select(deviceComboBox, UserSettings.Default.OutputDevice.Length > 0 ? UserSettings.Default.OutputDevice : "(default)");
            Select(bitsComboBox, Engine.Format.BitsPerSample);
            Select(channelsComboBox, Engine.Format.Channels);
            Select(rateComboBox, Engine.Format.SampleRate);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            UserSettings.Default.OutputDevice = deviceComboBox.SelectedIndex > 0 ? (string)deviceComboBox.SelectedItem : string.Empty;
            UserSettings.Default.BitsPerSample = (int)bitsComboBox.SelectedItem;
            UserSettings.Default.Channels = (int)channelsComboBox.SelectedItem;
            UserSettings.Default.SampleRate = (int)rateComboBox.SelectedItem;
            lock (Engine)
            {
                Engine.G();
                Engine.G(UO.G(UserSettings.Default.OutputDevice), UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate);
            }
        }
    }

    /// <summary>
    /// Tells of an update: the new Version, its Title and Details. Yes asks to open the download
    /// page, No declines.
    /// </summary>
    public sealed class UpdateDialog : Form
    {
        private readonly Label versionLabel = new Label();
        private readonly TextBox detailsTextBox = new TextBox();

        public string Version;
        public string Title;
        public string Details;

        public UpdateDialog()
        {
            Text = "Update available";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 230);
            versionLabel.Location = new Point(12, 12);
            versionLabel.Size = new Size(376, 36);
            detailsTextBox.Multiline = true;
            detailsTextBox.ReadOnly = true;
            detailsTextBox.ScrollBars = ScrollBars.Vertical;
            detailsTextBox.Location = new Point(12, 52);
            detailsTextBox.Size = new Size(376, 130);
            Button yesButton = new Button();
            yesButton.Text = "Download";
            yesButton.DialogResult = DialogResult.Yes;
            yesButton.Location = new Point(232, 195);
            Button noButton = new Button();
            noButton.Text = "Not now";
            noButton.DialogResult = DialogResult.No;
            noButton.Location = new Point(313, 195);
            Controls.Add(versionLabel);
            Controls.Add(detailsTextBox);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            AcceptButton = yesButton;
            CancelButton = noButton;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            versionLabel.Text = string.Format("Version {0} is available: {1}", Version, Title);
            detailsTextBox.Text = Details;
        }
    }

    /// <summary>
    /// The notice shown when the script is spoken with voices whose add-on is not licensed.
    /// </summary>
    public sealed class LicenseNoticeDialog : Form
    {
        public LicenseNoticeDialog()
        {
            Text = "Notice";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 120);
            Label notice = new Label();
            notice.Location = new Point(12, 12);
            notice.Size = new Size(336, 60);
            notice.Text = Messages.VOICE_LICENSE_NAG + " Its lines are spoken with a licence notice until its add-on is activated in the voice add-on dialog.";
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(273, 85);
            Controls.Add(notice);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }

    /// <summary>
    /// A problem report by mail: SetRecipient names the recipient (its address; the name is not
    /// needed in the link), Send opens the user's mail program with the message.
    /// </summary>
    public sealed class ProblemReport
    {
        private string address = string.Empty;
        private bool html;

        public void SetRecipient(string name, string address, bool html)
        {
            this.address = address;
            this.html = html;
        }

        public void Send(string subject, string body)
        {
            if (html)
            {
                body = body.Replace(Environment.NewLine, "<br>");
            }
            LinkOpener.Open(null, "mailto:" + address + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
        }
    }
}
