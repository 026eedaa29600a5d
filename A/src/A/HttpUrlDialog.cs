/*
 * A small dialog with one text box and OK and Cancel buttons. Enter and Escape trigger those
 * buttons through AcceptButton and CancelButton, which close the dialog with the matching
 * DialogResult. HttpUrl then returns whatever was typed.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Summary description for HttpUrlDialog.
	/// </summary>
	public sealed class HttpUrlDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox m_textBoxHttp;
		private System.Windows.Forms.Label m_labelHttp;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOK;

		public HttpUrlDialog()
		{
			InitializeComponent();
		}

		public string HttpUrl
		{
			get
			{
				// Returns the raw text box contents with no trimming or checking, so it may be
				// empty.
				return m_textBoxHttp.Text;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_textBoxHttp = new System.Windows.Forms.TextBox();
			this.m_labelHttp = new System.Windows.Forms.Label();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_textBoxHttp
			// 
			this.m_textBoxHttp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxHttp.Location = new System.Drawing.Point(81, 26);
			this.m_textBoxHttp.Name = "m_textBoxHttp";
			this.m_textBoxHttp.Size = new System.Drawing.Size(293, 20);
			this.m_textBoxHttp.TabIndex = 0;
			// 
			// m_labelHttp
			// 
			this.m_labelHttp.AutoSize = true;
			this.m_labelHttp.Location = new System.Drawing.Point(21, 29);
			this.m_labelHttp.Name = "m_labelHttp";
			this.m_labelHttp.Size = new System.Drawing.Size(45, 13);
			this.m_labelHttp.TabIndex = 1;
			this.m_labelHttp.Text = "HTTP Url:";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(299, 71);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(218, 71);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOK.TabIndex = 3;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.UseVisualStyleBackColor = true;
			// 
			// IPDProgressDialog
			// 
			this.AcceptButton = this.m_buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(403, 106);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_labelHttp);
			this.Controls.Add(this.m_textBoxHttp);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IPDProgressDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "IPDProgressDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
