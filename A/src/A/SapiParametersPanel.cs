/*
 * Builds a fixed-size WinForms panel of tone, speed, pitch and emphasis sliders, matching numeric
 * boxes, a read-only voice box, a test button and a level meter, all laid out once by the
 * constructor.
 */
namespace A
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public sealed class SapiParametersPanel : UserControl
	{
		private IContainer components;
		private NumericUpDown emphasisNumber;
		private NumericUpDown pitchNumber;
		private ValueSlider emphasisTrackBar;
		private ValueSlider pitchTrackBar;
		private Label floorLabel;
		private NumericUpDown pitchOffsetNumber;
		private NumericUpDown pitchScaleNumber;
		private Label scaleLabel;
		private ImagePanel testPanel;
		private ImagePanel resetPanel;
		private Label speedLabel;
		private Label toneLabel;
		private ValueSlider speedTrackBar;
		private ValueSlider toneTrackBar;
		private TextBox voiceTextBox;
		private Button testButton;
		private LEDSoundMeter levelDisplay;

		public SapiParametersPanel()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Decimal bit arrays set the ranges: flag 0x10000 turns 10 into 1.0, 0x80010000 into -1.0,
		/// and 0x20000 makes step 0.01; BeginInit/EndInit defer range checks until all are set.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SapiParametersPanel));
			this.emphasisNumber = new NumericUpDown();
			this.pitchNumber = new NumericUpDown();
			this.floorLabel = new Label();
			this.pitchOffsetNumber = new NumericUpDown();
			this.pitchScaleNumber = new NumericUpDown();
			this.scaleLabel = new Label();
			this.testPanel = new ImagePanel();
			this.resetPanel = new ImagePanel();
			this.speedLabel = new Label();
			this.toneLabel = new Label();
			this.voiceTextBox = new TextBox();
			this.testButton = new Button();
			this.emphasisTrackBar = new ValueSlider();
			this.pitchTrackBar = new ValueSlider();
			this.speedTrackBar = new ValueSlider();
			this.toneTrackBar = new ValueSlider();
			this.levelDisplay = new LEDSoundMeter();
			((ISupportInitialize)(this.emphasisNumber)).BeginInit();
			((ISupportInitialize)(this.pitchNumber)).BeginInit();
			((ISupportInitialize)(this.pitchOffsetNumber)).BeginInit();
			((ISupportInitialize)(this.pitchScaleNumber)).BeginInit();
			((ISupportInitialize)(this.testPanel)).BeginInit();
			((ISupportInitialize)(this.resetPanel)).BeginInit();
			base.SuspendLayout();
			this.emphasisNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.emphasisNumber.Location = new Point(0x15a, 0x56);
			this.emphasisNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.emphasisNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
			this.emphasisNumber.Name = "modeAEmphasisTextNumber";
			this.emphasisNumber.Size = new Size(0x2e, 20);
			this.emphasisNumber.TabIndex = 0x23;
			this.pitchNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchNumber.Location = new Point(0x15b, 0x40);
			this.pitchNumber.Name = "modeAPitchTextNumber";
			this.pitchNumber.Size = new Size(0x2e, 20);
			this.pitchNumber.TabIndex = 0x22;
			this.pitchNumber.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.floorLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.floorLabel.AutoSize = true;
			this.floorLabel.Location = new Point(0xde, 0x58);
			this.floorLabel.Name = "label6";
			this.floorLabel.Size = new Size(0x29, 13);
			this.floorLabel.TabIndex = 0x20;
			this.floorLabel.Text = "Floor:";
			this.pitchOffsetNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchOffsetNumber.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.pitchOffsetNumber.Location = new Point(0xa2, 0x56);
			this.pitchOffsetNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0x10000 });
			this.pitchOffsetNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147418112 });
			this.pitchOffsetNumber.Name = "modeAPitchOffsetTextNumber";
			this.pitchOffsetNumber.Size = new Size(0x35, 20);
			this.pitchOffsetNumber.TabIndex = 0x1f;
			this.pitchOffsetNumber.TextAlign = HorizontalAlignment.Right;
			this.pitchScaleNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchScaleNumber.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.pitchScaleNumber.Location = new Point(0xa2, 0x41);
			this.pitchScaleNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0x10000 });
			this.pitchScaleNumber.Minimum = new decimal(new int[] { 10, 0, 0, -2147418112 });
			this.pitchScaleNumber.Name = "modeAPitchScaleTextNumber";
			this.pitchScaleNumber.Size = new Size(0x35, 20);
			this.pitchScaleNumber.TabIndex = 30;
			this.pitchScaleNumber.TextAlign = HorizontalAlignment.Right;
			this.scaleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.scaleLabel.AutoSize = true;
			this.scaleLabel.Location = new Point(0xde, 0x41);
			this.scaleLabel.Name = "label4";
			this.scaleLabel.Size = new Size(0x2d, 13);
			this.scaleLabel.TabIndex = 0x1d;
			this.scaleLabel.Text = "Scale:";
			this.testPanel.ToggleOnClick = false;
			this.testPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.testPanel.BackColor = Color.Brown;
			this.testPanel.Checked = false;
			this.testPanel.Picture = null;
			this.testPanel.Location = new Point(0x13c, 7);
			this.testPanel.Name = "panel1";
			this.testPanel.Size = new Size(0x2b, 0x18);
			this.testPanel.TabIndex = 0x1b;
			this.testPanel.TabStop = false;
			this.testPanel.ToolTipText = "Test Current Settings";
			this.resetPanel.ToggleOnClick = false;
			this.resetPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.resetPanel.BackColor = Color.Brown;
			this.resetPanel.Checked = false;
			this.resetPanel.Picture = null;
			this.resetPanel.Location = new Point(0x16d, 7);
			this.resetPanel.Name = "panel2";
			this.resetPanel.Size = new Size(0x18, 0x18);
			this.resetPanel.TabIndex = 0x1a;
			this.resetPanel.TabStop = false;
			this.resetPanel.ToolTipText = "Reset Parameters";
			this.speedLabel.AutoSize = true;
			this.speedLabel.Location = new Point(3, 0x59);
			this.speedLabel.Name = "label3";
			this.speedLabel.Size = new Size(0x2a, 13);
			this.speedLabel.TabIndex = 0x19;
			this.speedLabel.Text = "Speed:";
			this.toneLabel.AutoSize = true;
			this.toneLabel.Location = new Point(3, 0x44);
			this.toneLabel.Name = "label2";
			this.toneLabel.Size = new Size(0x22, 13);
			this.toneLabel.TabIndex = 0x18;
			this.toneLabel.Text = "Tone:";
			this.voiceTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.voiceTextBox.Location = new Point(6, 10);
			this.voiceTextBox.Name = "modeAVoiceTextbox";
			this.voiceTextBox.ReadOnly = true;
			this.voiceTextBox.Size = new Size(209, 20);
			this.voiceTextBox.TabIndex = 0x24;
			this.testButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.testButton.Location = new Point(0xdd, 8);
			this.testButton.Name = "modeATestButton";
			this.testButton.Size = new Size(0x4b, 0x17);
			this.testButton.TabIndex = 0x25;
			this.testButton.Text = "test (^+t)";
			this.testButton.UseVisualStyleBackColor = true;
			this.emphasisTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.emphasisTrackBar.BackColor = Color.Transparent;
			this.emphasisTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageCBKey");
			this.emphasisTrackBar.Value = 0;
			this.emphasisTrackBar.ShowCenterLine = true;
			this.emphasisTrackBar.Location = new Point(0x10c, 0x57);
			this.emphasisTrackBar.Margin = new Padding(1);
			this.emphasisTrackBar.Maximum = 10;
			this.emphasisTrackBar.Minimum = -10;
			this.emphasisTrackBar.Name = "trackBarModeAEmphasisPercentage";
			this.emphasisTrackBar.Size = new Size(0x49, 14);
			this.emphasisTrackBar.TabIndex = 0x21;
			this.emphasisTrackBar.Text = "trackBar1";
			this.emphasisTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageBkgd");
			this.emphasisTrackBar.FillImage = (Image)componentResourceManager.GetObject("aozTrackBar.ImageThumb");
			this.pitchTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pitchTrackBar.BackColor = Color.Transparent;
			this.pitchTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageCBKey");
			this.pitchTrackBar.Value = 100;
			this.pitchTrackBar.ShowCenterLine = true;
			this.pitchTrackBar.Location = new Point(0x10c, 0x41);
			this.pitchTrackBar.Margin = new Padding(1);
			this.pitchTrackBar.Maximum = 100;
			this.pitchTrackBar.Minimum = 0;
			this.pitchTrackBar.Name = "trackBarModeAPitchPercentage";
			this.pitchTrackBar.Size = new Size(0x49, 14);
			this.pitchTrackBar.TabIndex = 0x1c;
			this.pitchTrackBar.Text = "trackBar1";
			this.pitchTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageBkgd");
			this.pitchTrackBar.FillImage = (Image)componentResourceManager.GetObject("aowTrackBar.ImageThumb");
			this.speedTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.speedTrackBar.BackColor = Color.Transparent;
			this.speedTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageCBKey");
			this.speedTrackBar.Value = 0;
			this.speedTrackBar.ShowCenterLine = true;
			this.speedTrackBar.Location = new Point(0x43, 0x58);
			this.speedTrackBar.Margin = new Padding(1);
			this.speedTrackBar.Maximum = 100;
			this.speedTrackBar.Minimum = -100;
			this.speedTrackBar.Name = "trackBar1";
			this.speedTrackBar.Size = new Size(0x5b, 14);
			this.speedTrackBar.TabIndex = 0x17;
			this.speedTrackBar.Text = "trackBar1";
			this.speedTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageBkgd");
			this.speedTrackBar.FillImage = (Image)componentResourceManager.GetObject("aohTrackBar.ImageThumb");
			this.toneTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.toneTrackBar.BackColor = Color.Transparent;
			this.toneTrackBar.ThumbImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageCBKey");
			this.toneTrackBar.Value = 0;
			this.toneTrackBar.ShowCenterLine = true;
			this.toneTrackBar.Location = new Point(0x44, 0x43);
			this.toneTrackBar.Margin = new Padding(1);
			this.toneTrackBar.Maximum = 100;
			this.toneTrackBar.Minimum = -100;
			this.toneTrackBar.Name = "trackBarTone";
			this.toneTrackBar.Size = new Size(90, 14);
			this.toneTrackBar.TabIndex = 0x16;
			this.toneTrackBar.Text = "trackBar1";
			this.toneTrackBar.TrackImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageBkgd");
			this.toneTrackBar.FillImage = (Image)componentResourceManager.GetObject("aozTrackBar1.ImageThumb");
			this.levelDisplay.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.levelDisplay.BackColor = Color.Transparent;
			this.levelDisplay.LeftEnergy = 0f;
			this.levelDisplay.Location = new Point(6, 0x25);
			this.levelDisplay.Name = "N";
			this.levelDisplay.Orientation = MeterOrientation.Horizontal;
			this.levelDisplay.RightEnergy = 0f;
			this.levelDisplay.Size = new Size(290, 0x10);
			this.levelDisplay.TabIndex = 0x26;
			this.levelDisplay.Text = "N";
			this.levelDisplay.DBRange = 32000f;
			this.levelDisplay.EffectImage = null;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.levelDisplay);
			base.Controls.Add(this.testButton);
			base.Controls.Add(this.voiceTextBox);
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
			base.Name = "SapiDlgXfer";
			base.Size = new Size(0x18c, 0x71);
			((ISupportInitialize)(this.emphasisNumber)).EndInit();
			((ISupportInitialize)(this.pitchNumber)).EndInit();
			((ISupportInitialize)(this.pitchOffsetNumber)).EndInit();
			((ISupportInitialize)(this.pitchScaleNumber)).EndInit();
			((ISupportInitialize)(this.testPanel)).EndInit();
			((ISupportInitialize)(this.resetPanel)).EndInit();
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
