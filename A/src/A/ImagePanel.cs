using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// A small image panel used as a button: it shows Picture centred, ToolTipText as its tooltip,
	/// and a pressed border while Checked. With ToggleOnClick set a click flips Checked.
	/// </summary>
	public class ImagePanel : Control, ISupportInitialize
	{
		private Image _image;
		private string _toolTipText = string.Empty;
		private ToolTip _toolTip;
		private bool _toggle;
		private bool _checked;

		public ImagePanel()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		public bool ToggleOnClick
		{
			get { return _toggle; }
			set { _toggle = value; }
		}

		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; Invalidate(); }
		}

		public Image Picture
		{
			get { return _image; }
			set { _image = value; Invalidate(); }
		}

		public string ToolTipText
		{
			get { return _toolTipText; }
			set
			{
				_toolTipText = value;
				if (_toolTip == null)
				{
					_toolTip = new ToolTip();
				}
				_toolTip.SetToolTip(this, value);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		protected override void OnClick(EventArgs e)
		{
			if (_toggle)
			{
				Checked = !_checked;
			}
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_image != null)
			{
				e.Graphics.DrawImage(_image, (Width - _image.Width) / 2, (Height - _image.Height) / 2, _image.Width, _image.Height);
			}
			if (_checked)
			{
				ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
			}
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _toolTip != null)
			{
				_toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
