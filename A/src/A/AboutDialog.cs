/*
 * Shows a fixed-size About dialog with a version line built from the product version and two
 * license texts chosen by the state value returned from JS.G. The constructor stores the contact
 * target, builds the controls through InitializeComponent, and only then overwrites the version
 * and license placeholders, so that order must hold. The handlers open the website, the contact
 * help target or a system info dialog. The delete link asks for confirmation and then calls JS.U
 * with the same 5377 argument given to JS.G.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace A {
	public sealed class AboutDialog : Form {
		public AboutDialog() {
			contactTarget      = StringTable.G(22733);
			InitializeComponent();
			String[] versionParts = Application.ProductVersion.Split('.');
			versionLabel.Text = Application.ProductName + StringTable.G(2178) + versionParts[0] + StringTable.G(2271) + versionParts[1] + StringTable.G(2271) + versionParts[2];
			String licto = null;
			int days = 0;
			String expdetails = String.Empty;
			String expwarning = String.Empty;
			WS licstate = JS.G(5377, ref licto, ref days);
			// The count is split by 60 and then 24, so it is in minutes: 1530 gives 1 day,
			// (1530-1440)/60 = 1 hour and 1530-1440-60 = 30 minutes.
			int daysd = (int)(days/60.0/24);
			int hoursd = (int)((days-(daysd)*24*60)/60.0);
			int minutesd = days-(daysd)*24*60-(hoursd)*60;
			// A state not listed here leaves both texts empty.
			switch (licstate) {
			case WS.ERWTO:
				expdetails = Messages.ABOUT_LIC_TO;
				expwarning = licto + StringTable.G(2079);
				break;

			case WS.EWLIC: 
				expdetails = StringTable.G(61266);
				expwarning = licto + StringTable.G(61305);
				break;
			case WS.ERWOTO:
				expdetails = Messages.ABOUT_TRIAL;
				expwarning = String.Format(Messages.ABOUT_DAYSLEFT, daysd, hoursd, minutesd);
				break;
			case WS.ETI: 
				expdetails = StringTable.G(61430);
				expwarning = StringTable.G(61479);
				break;
			case WS.ETO:
				expdetails = Messages.ABOUT_NEEDSACTIVATE;
				expwarning = String.Format(Messages.ABOUT_DAYSLEFT, daysd, hoursd, minutesd);
				break;
			}
			licenseDetailsLabel.Text    = expdetails;
			licenseStatusTextBox.Text = expwarning;
		}
		private String contactTarget;
		private void OnDetailsButtonClick(object sender, EventArgs e) {
			using (SystemInfoDialog detailsDialog = new SystemInfoDialog())
				detailsDialog.ShowDialog();
		}
		private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			LinkOpener.Open(this, StringTable.G(8775));
		}
		private void OnContactLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			LinkOpener.OpenHelp(this, contactTarget);
		}
		private void OnDeleteLicenseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// JS.U is called only on a Yes answer; No does nothing.
			if (MessageBox.Show(this, Messages.DELETELICENSE_TEXT, Messages.DELETELICENSE_TITLE, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				JS.U(5377);
			}
		}
		private IContainer components;
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Places every control at fixed coordinates and wires the handlers. okButton is the
		/// AcceptButton and returns DialogResult.OK, so Enter closes the dialog with OK.
		/// </summary>
		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(AboutDialog));
			this.websiteLink  = new LinkLabel();
			this.websiteLabel  = new Label();
			this.contactLink  = new LinkLabel();
			this.contactLabel  = new Label();
			this.editionLabel   = new Label();
			this.descriptionLabel = new Label();
			this.deleteLicenseLink  = new LinkLabel();
			this.licenseStatusTextBox  = new TextBox();
			this.versionLabel = new Label();
			this.copyrightLabel = new Label();
			this.detailsButton = new Button();
			this.okButton    = new Button();
			this.licenseDetailsLabel = new Label();
			this.taglineLabel = new Label();
			this.separatorGroupBox   = new GroupBox();
			this.logoPictureBox   = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			this.websiteLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.websiteLink.Location  = new System.Drawing.Point(246, 137);
			this.websiteLink.Name      = StringTable.G(60091);
			this.websiteLink.Size      = new System.Drawing.Size(152, 16);
			this.websiteLink.TabIndex = 32;
			this.websiteLink.TabStop  = true;
			this.websiteLink.Text      = StringTable.G(8775);
			this.websiteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnWebsiteLinkClicked);
			this.websiteLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.websiteLabel.Location  = new System.Drawing.Point(180, 137);
			this.websiteLabel.Name      = StringTable.G(60114);
			this.websiteLabel.Size      = new System.Drawing.Size(64, 16);
			this.websiteLabel.TabIndex = 31;
			this.websiteLabel.Text      = StringTable.G(60139);
			this.contactLink.AutoSize  = true;
			this.contactLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.contactLink.Location  = new System.Drawing.Point(246, 113);
			this.contactLink.Name      = StringTable.G(60156);
			this.contactLink.Size      = new System.Drawing.Size(123, 13);
			this.contactLink.TabIndex = 26;
			this.contactLink.TabStop  = true;
			this.contactLink.Text      = StringTable.G(60171);
			this.contactLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnContactLinkClicked);
			this.contactLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.contactLabel.Location  = new System.Drawing.Point(180, 113);
			this.contactLabel.Name      = StringTable.G(60212);
			this.contactLabel.Size      = new System.Drawing.Size(64, 16);
			this.contactLabel.TabIndex = 30;
			this.contactLabel.Text      = StringTable.G(60231);
			this.editionLabel.Anchor    = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editionLabel.Font      = new Font(StringTable.G(1071), 8.25F, System.Drawing.FontStyle.Bold);
			this.editionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.editionLabel.Location  = new System.Drawing.Point(400, 9);
			this.editionLabel.Name      = StringTable.G(60250);
			this.editionLabel.Size      = new System.Drawing.Size(127, 13);
			this.editionLabel.TabIndex = 29;
			this.editionLabel.Text      = StringTable.G(60275);
			this.editionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.editionLabel.Visible   = false;
			this.descriptionLabel.Anchor   = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.descriptionLabel.ImeMode      = System.Windows.Forms.ImeMode.NoControl;
			this.descriptionLabel.Location  = new System.Drawing.Point(180, 66);
			this.descriptionLabel.Name      = StringTable.G(3140);
			this.descriptionLabel.Size      = new System.Drawing.Size(335, 48);
			this.descriptionLabel.TabIndex = 28;
			this.descriptionLabel.Text      = StringTable.G(60284);
			this.deleteLicenseLink.Anchor    = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteLicenseLink.AutoSize  = true;
			this.deleteLicenseLink.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteLicenseLink.Font      = new Font(StringTable.G(1071), 6.75F);
			this.deleteLicenseLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.deleteLicenseLink.LinkBehavior  = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.deleteLicenseLink.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.deleteLicenseLink.Location  = new System.Drawing.Point(438, 325);
			this.deleteLicenseLink.Name      = StringTable.G(60632);
			this.deleteLicenseLink.Size      = new System.Drawing.Size(77, 12);
			this.deleteLicenseLink.TabIndex = 27;
			this.deleteLicenseLink.TabStop  = true;
			this.deleteLicenseLink.Text      = StringTable.G(60661);
			this.deleteLicenseLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.deleteLicenseLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnDeleteLicenseLinkClicked);
			this.licenseStatusTextBox.Anchor    = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.licenseStatusTextBox.Location = new System.Drawing.Point(180, 185);
			this.licenseStatusTextBox.Multiline = true;
			this.licenseStatusTextBox.Name     = StringTable.G(60700);
			this.licenseStatusTextBox.ReadOnly = true;
			this.licenseStatusTextBox.Size     = new System.Drawing.Size(347, 64);
			this.licenseStatusTextBox.TabIndex = 22;
			this.licenseStatusTextBox.TabStop  = false;
			this.versionLabel.AutoSize = true;
			this.versionLabel.Font     = new Font(StringTable.G(1071), 8.25F, System.Drawing.FontStyle.Bold);
			this.versionLabel.ImeMode    = System.Windows.Forms.ImeMode.NoControl;
			this.versionLabel.Location = new System.Drawing.Point(180, 12);
			this.versionLabel.Name     = StringTable.G(60721);
			this.versionLabel.Size     = new System.Drawing.Size(97, 13);
			this.versionLabel.TabIndex = 19;
			this.versionLabel.Text     = StringTable.G(60754);
			this.copyrightLabel.Font    = new Font(StringTable.G(1071), 8.25F);
			this.copyrightLabel.ImeMode   = System.Windows.Forms.ImeMode.NoControl;
			this.copyrightLabel.Location  = new System.Drawing.Point(12, 265);
			this.copyrightLabel.Name      = StringTable.G(60783);
			this.copyrightLabel.Size      = new System.Drawing.Size(392, 72);
			this.copyrightLabel.TabIndex = 25;
			this.copyrightLabel.Text      = resources.GetString(StringTable.G(60808));
			this.detailsButton.Anchor    = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.detailsButton.FlatStyle    = System.Windows.Forms.FlatStyle.System;
			this.detailsButton.ImeMode      = System.Windows.Forms.ImeMode.NoControl;
			this.detailsButton.Location     = new System.Drawing.Point(429, 294);
			this.detailsButton.Name         = StringTable.G(60843);
			this.detailsButton.Size         = new System.Drawing.Size(98, 24);
			this.detailsButton.TabIndex = 24;
			this.detailsButton.Text         = StringTable.G(60862);
			this.detailsButton.Click   += new EventHandler(this.OnDetailsButtonClick);
			this.okButton.Anchor       = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle    = System.Windows.Forms.FlatStyle.System;
			this.okButton.ImeMode  = System.Windows.Forms.ImeMode.NoControl;
			this.okButton.Location = new System.Drawing.Point(429, 265);
			this.okButton.Name     = StringTable.G(1028);
			this.okButton.Size     = new System.Drawing.Size(98, 23);
			this.okButton.TabIndex = 23;
			this.okButton.Text     = StringTable.G(1039);
			this.licenseDetailsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.licenseDetailsLabel.Location  = new System.Drawing.Point(180, 169);
			this.licenseDetailsLabel.Name      = StringTable.G(60891);
			this.licenseDetailsLabel.Size      = new System.Drawing.Size(152, 16);
			this.licenseDetailsLabel.TabIndex = 21;
			this.licenseDetailsLabel.Text      = StringTable.G(60916);
			this.taglineLabel.Anchor   = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.taglineLabel.ImeMode      = System.Windows.Forms.ImeMode.NoControl;
			this.taglineLabel.Location  = new System.Drawing.Point(180, 31);
			this.taglineLabel.Name      = StringTable.G(60973);
			this.taglineLabel.Size      = new System.Drawing.Size(323, 32);
			this.taglineLabel.TabIndex = 20;
			this.taglineLabel.Text      = StringTable.G(61002);
			this.separatorGroupBox.Anchor   = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.separatorGroupBox.Location = new System.Drawing.Point(12, 249);
			this.separatorGroupBox.Name     = StringTable.G(61125);
			this.separatorGroupBox.Size     = new System.Drawing.Size(515, 8);
			this.separatorGroupBox.TabIndex = 18;
			this.separatorGroupBox.TabStop  = false;
			this.logoPictureBox.BackColor = System.Drawing.Color.Black;
			this.logoPictureBox.Image  = ((System.Drawing.Image)(resources.GetObject(StringTable.G(61154))));
			this.logoPictureBox.ImeMode  = System.Windows.Forms.ImeMode.NoControl;
			this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
			this.logoPictureBox.Name     = StringTable.G(61191);
			this.logoPictureBox.Size     = new System.Drawing.Size(152, 237);
			this.logoPictureBox.SizeMode  = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.logoPictureBox.TabIndex = 17;
			this.logoPictureBox.TabStop  = false;
			this.AcceptButton    = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode   = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(539, 345);
			this.ControlBox = false;
			this.Controls.Add(this.websiteLink);
			this.Controls.Add(this.websiteLabel);
			this.Controls.Add(this.contactLink);
			this.Controls.Add(this.contactLabel);
			this.Controls.Add(this.editionLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.deleteLicenseLink);
			this.Controls.Add(this.licenseStatusTextBox);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.detailsButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.licenseDetailsLabel);
			this.Controls.Add(this.taglineLabel);
			this.Controls.Add(this.separatorGroupBox);
			this.Controls.Add(this.logoPictureBox);
			this.FormBorderStyle   = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox       = false;
			this.MinimizeBox       = false;
			this.Name              = StringTable.G(61216);
			this.ShowIcon          = false;
			this.ShowInTaskbar     = false;
			this.StartPosition     =  System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text              = StringTable.G(61233);
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private LinkLabel websiteLink;
		private System.Windows.Forms.Label websiteLabel;
		private System.Windows.Forms.LinkLabel contactLink;
		private System.Windows.Forms.Label contactLabel;
		private System.Windows.Forms.Label editionLabel;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.LinkLabel deleteLicenseLink;
		private System.Windows.Forms.TextBox licenseStatusTextBox;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Button detailsButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label licenseDetailsLabel;
		private System.Windows.Forms.Label taglineLabel;
		private System.Windows.Forms.GroupBox separatorGroupBox;
		private System.Windows.Forms.PictureBox logoPictureBox;

	}
}
