/*
 * Builds the same tone, speed, pitch and emphasis controls as the SAPI panel, with language and
 * voice drop-down lists in place of its voice box, test button and level meter.
 */
namespace A
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public sealed class TtsParametersPanel : UserControl
	{
		private IContainer components;
		private Label languageLabel;
		private ComboBox languageComboBox;
		private Label voiceTypeLabel;
		private ComboBox voiceComboBox;
		private ValueSlider toneTrackBar;
		private ValueSlider speedTrackBar;
		private Label toneLabel;
		private Label speedLabel;
		private ImagePanel resetPanel;
		private ImagePanel testPanel;
		private ValueSlider pitchTrackBar;
		private Label scaleLabel;
		private NumericUpDown pitchScaleNumber;
		private NumericUpDown pitchOffsetNumber;
		private Label floorLabel;
		private ValueSlider emphasisTrackBar;
		private NumericUpDown pitchNumber;
		private NumericUpDown emphasisNumber;

		public TtsParametersPanel()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// DropDownList style keeps both lists to their own items, so no free text can be typed;
		/// the numeric boxes reuse the decimal ranges of -1.0 to 1.0 in 0.01 steps and -10 to 10.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TtsParametersPanel));
			this.languageLabel = new Label();
			this.languageComboBox = new ComboBox();
			this.voiceTypeLabel = new Label();
			this.voiceComboBox = new ComboBox();
			this.toneLabel = new Label();
			this.speedLabel = new Label();
			this.resetPanel = new ImagePanel();
			this.testPanel = new ImagePanel();
			this.scaleLabel = new Label();
			this.pitchScaleNumber = new NumericUpDown();
			this.pitchOffsetNumber = new NumericUpDown();
			this.floorLabel = new Label();
			this.pitchNumber = new NumericUpDown();
			this.emphasisNumber = new NumericUpDown();
			this.emphasisTrackBar = new ValueSlider();
			this.pitchTrackBar = new ValueSlider();
			this.speedTrackBar = new ValueSlider();
			this.toneTrackBar = new ValueSlider();
			((ISupportInitialize)(this.resetPanel)).BeginInit();
			((ISupportInitialize)(this.testPanel)).BeginInit();
			((ISupportInitialize)(this.pitchScaleNumber)).BeginInit();
			((ISupportInitialize)(this.pitchOffsetNumber)).BeginInit();
			((ISupportInitialize)(this.pitchNumber)).BeginInit();
			((ISupportInitialize)(this.emphasisNumber)).BeginInit();
			base.SuspendLayout();
			this.languageLabel.AutoSize = true;
			this.languageLabel.Location = new Point(3, 9);
			this.languageLabel.Name = "label1";
			this.languageLabel.Size = new Size(0x3d, 13);
			this.languageLabel.TabIndex = 0;
			this.languageLabel.Text = "Language:";
			this.languageComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.languageComboBox.FormattingEnabled = true;
			this.languageComboBox.Location = new Point(0x48, 6);
			this.languageComboBox.Name = "modeASapiLangListBox";
			this.languageComboBox.Size = new Size(0x8f, 0x15);
			this.languageComboBox.TabIndex = 1;
			this.voiceTypeLabel.AutoSize = true;
			this.voiceTypeLabel.Location = new Point(3, 0x23);
			this.voiceTypeLabel.Name = "label2";
			this.voiceTypeLabel.Size = new Size(0x46, 13);
			this.voiceTypeLabel.TabIndex = 2;
			this.voiceTypeLabel.Text = "Voice Type:";
			this.voiceComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.voiceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.voiceComboBox.FormattingEnabled = true;
			this.voiceComboBox.Location = new Point(0x48, 0x20);
			this.voiceComboBox.Name = "modeASapiVoiceListBox";
			this.voiceComboBox.Size = new Size(0x8f, 0x15);
			this.voiceComboBox.TabIndex = 3;
			this.toneLabel.AutoSize = true;
			this.toneLabel.Location = new Point(3, 0x43);
			this.toneLabel.Name = "label2";
			this.toneLabel.Size = new Size(0x22, 13);
			this.toneLabel.TabIndex = 6;
			this.toneLabel.Text = "Tone:";
			this.speedLabel.AutoSize = true;
			this.speedLabel.Location = new Point(3, 0x58);
			this.speedLabel.Name = "label3";
			this.speedLabel.Size = new Size(0x2a, 13);
			this.speedLabel.TabIndex = 7;
			this.speedLabel.Text = "Speed:";
			this.resetPanel.ToggleOnClick = false;
			this.resetPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.resetPanel.BackColor = Color.Brown;
			this.resetPanel.Checked = false;
			this.resetPanel.Picture = null;
			this.resetPanel.Location = new Point(0x16d, 6);
			this.resetPanel.Name = "panel2";
			this.resetPanel.Size = new Size(0x18, 0x18);
			this.resetPanel.TabIndex = 8;
			this.resetPanel.TabStop = false;
			this.resetPanel.ToolTipText = "Reset Parameters";
			this.testPanel.ToggleOnClick = false;
			this.testPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.testPanel.BackColor = Color.Brown;
			this.testPanel.Checked = false;
			this.testPanel.Picture = null;
			this.testPanel.Location = new Point(0x13c, 6);
			this.testPanel.Name = "panel1";
			this.testPanel.Size = new Size(0x2b, 0x18);
			this.testPanel.TabIndex = 9;
			this.testPanel.TabStop = false;
			this.testPanel.ToolTipText = "Test Current Settings";
			this.scaleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.scaleLabel.AutoSize = true;
			this.scaleLabel.Location = new Point(0xde, 0x40);
			this.scaleLabel.Name = "label4";
			this.scaleLabel.Size = new Size(0x2d, 13);
			this.scaleLabel.TabIndex = 11;
			this.scaleLabel.Text = "Scale:";
			this.pitchScaleNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchScaleNumber.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.pitchScaleNumber.Location = new Point(0xa2, 0x40);
			this.pitchScaleNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0x10000 });
			this.pitchScaleNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147418112 });
			this.pitchScaleNumber.Name = "modeAPitchScaleTextNumber";
			this.pitchScaleNumber.Size = new Size(0x35, 20);
			this.pitchScaleNumber.TabIndex = 12;
			this.pitchScaleNumber.TextAlign = HorizontalAlignment.Right;
			this.pitchOffsetNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchOffsetNumber.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.pitchOffsetNumber.Location = new Point(0xa2, 0x55);
			this.pitchOffsetNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0x10000 });
			this.pitchOffsetNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147418112 });
			this.pitchOffsetNumber.Name = "modeAPitchOffsetTextNumber";
			this.pitchOffsetNumber.Size = new Size(0x35, 20);
			this.pitchOffsetNumber.TabIndex = 13;
			this.pitchOffsetNumber.TextAlign = HorizontalAlignment.Right;
			this.floorLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.floorLabel.AutoSize = true;
			this.floorLabel.Location = new Point(0xde, 0x57);
			this.floorLabel.Name = "label6";
			this.floorLabel.Size = new Size(0x29, 13);
			this.floorLabel.TabIndex = 14;
			this.floorLabel.Text = "Floor:";
			this.pitchNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchNumber.Location = new Point(0x15b, 0x3f);
			this.pitchNumber.Name = "modeAPitchTextNumber";
			this.pitchNumber.Size = new Size(0x2e, 20);
			this.pitchNumber.TabIndex = 16;
			this.pitchNumber.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.emphasisNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.emphasisNumber.Location = new Point(0x15a, 0x55);
			this.emphasisNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.emphasisNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
			this.emphasisNumber.Name = "modeAEmphasisTextNumber";
			this.emphasisNumber.Size = new Size(0x2e, 20);
			this.emphasisNumber.TabIndex = 17;
			this.emphasisTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.emphasisTrackBar.BackColor = Color.Transparent;
			this.emphasisTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageCBKey");
			this.emphasisTrackBar.Value = 0;
			this.emphasisTrackBar.ShowCenterLine = true;
			this.emphasisTrackBar.Location = new Point(0x10c, 0x56);
			this.emphasisTrackBar.Margin = new Padding(1);
			this.emphasisTrackBar.Maximum = 10;
			this.emphasisTrackBar.Minimum = -10;
			this.emphasisTrackBar.Name = "trackBarModeAEmphasisPercentage";
			this.emphasisTrackBar.Size = new Size(0x49, 14);
			this.emphasisTrackBar.TabIndex = 15;
			this.emphasisTrackBar.Text = "trackBar1";
			this.emphasisTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageBkgd");
			this.emphasisTrackBar.FillImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageThumb");
			this.pitchTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchTrackBar.BackColor = Color.Transparent;
			this.pitchTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageCBKey");
			this.pitchTrackBar.Value = 100;
			this.pitchTrackBar.ShowCenterLine = true;
			this.pitchTrackBar.Location = new Point(0x10c, 0x40);
			this.pitchTrackBar.Margin = new Padding(1);
			this.pitchTrackBar.Maximum = 100;
			this.pitchTrackBar.Minimum = 0;
			this.pitchTrackBar.Name = "trackBarModeAPitchPercentage";
			this.pitchTrackBar.Size = new Size(0x49, 14);
			this.pitchTrackBar.TabIndex = 10;
			this.pitchTrackBar.Text = "trackBar1";
			this.pitchTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageBkgd");
			this.pitchTrackBar.FillImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageThumb");
			this.speedTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.speedTrackBar.BackColor = Color.Transparent;
			this.speedTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageCBKey");
			this.speedTrackBar.Value = 0;
			this.speedTrackBar.ShowCenterLine = true;
			this.speedTrackBar.Location = new Point(0x43, 0x57);
			this.speedTrackBar.Margin = new Padding(1);
			this.speedTrackBar.Maximum = 100;
			this.speedTrackBar.Minimum = -100;
			this.speedTrackBar.Name = "trackBar1";
			this.speedTrackBar.Size = new Size(0x5b, 14);
			this.speedTrackBar.TabIndex = 5;
			this.speedTrackBar.Text = "trackBar1";
			this.speedTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageBkgd");
			this.speedTrackBar.FillImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageThumb");
			this.toneTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.toneTrackBar.BackColor = Color.Transparent;
			this.toneTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageCBKey");
			this.toneTrackBar.Value = 0;
			this.toneTrackBar.ShowCenterLine = true;
			this.toneTrackBar.Location = new Point(0x44, 0x42);
			this.toneTrackBar.Margin = new Padding(1);
			this.toneTrackBar.Maximum = 100;
			this.toneTrackBar.Minimum = -100;
			this.toneTrackBar.Name = "trackBarTone";
			this.toneTrackBar.Size = new Size(90, 14);
			this.toneTrackBar.TabIndex = 4;
			this.toneTrackBar.Text = "trackBar1";
			this.toneTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageBkgd");
			this.toneTrackBar.FillImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageThumb");
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.emphasisNumber);
			base.Controls.Add(this.pitchNumber);
			base.Controls.Add(this.emphasisTrackBar);
			base.Controls.Add(this.pitchTrackBar);
			base.Controls.Add(this.floorLabel);
			base.Controls.Add(this.pitchOffsetNumber);
			base.Controls.Add(this.pitchScaleNumber);
			base.Controls.Add(this.scaleLabel);
			base.Controls.Add(this.testPanel);
			base.Controls.Add(this.resetPanel);
			base.Controls.Add(this.speedLabel);
			base.Controls.Add(this.toneLabel);
			base.Controls.Add(this.speedTrackBar);
			base.Controls.Add(this.toneTrackBar);
			base.Controls.Add(this.voiceComboBox);
			base.Controls.Add(this.voiceTypeLabel);
			base.Controls.Add(this.languageComboBox);
			base.Controls.Add(this.languageLabel);
			base.Name = "TTSDlgHQ";
			base.Size = new Size(0x18c, 0x71);
			((ISupportInitialize)(this.resetPanel)).EndInit();
			((ISupportInitialize)(this.testPanel)).EndInit();
			((ISupportInitialize)(this.pitchScaleNumber)).EndInit();
			((ISupportInitialize)(this.pitchOffsetNumber)).EndInit();
			((ISupportInitialize)(this.pitchNumber)).EndInit();
			((ISupportInitialize)(this.emphasisNumber)).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
