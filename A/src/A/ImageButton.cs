using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Shows one picture scaled to fit, keeping its proportions; FrameColor fills the space around
	/// it. ImagePath and FromProjectFile tell where the shown picture came from: LoadImage sets
	/// them, SetImage (a picture from no file) and ClearImage empty them. Its Text is drawn over
	/// the picture's bottom.
	/// </summary>
	public class ImageButton : Control
	{
		private Image _image;
		private Color _frameColor = Color.Black;
		private string _imagePath = string.Empty;
		private bool _fromProjectFile;

		public ImageButton()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw, true);
		}

		public Color FrameColor
		{
			get { return _frameColor; }
			set { _frameColor = value; Invalidate(); }
		}

		public string ImagePath
		{
			get { return _imagePath; }
			set { _imagePath = value; }
		}

		public bool FromProjectFile
		{
			get { return _fromProjectFile; }
			set { _fromProjectFile = value; }
		}

		/// <summary>
		/// Shows the picture at path, read from the project package when fromProject is set, else
		/// from disk (the main window reads it, through the hub).
		/// </summary>
		public void LoadImage(string path, bool fromProject, bool redraw)
		{
			_imagePath = path;
			_fromProjectFile = fromProject;
			_image = ScriptController.Current.LoadImage(this, path, fromProject);
			if (redraw)
			{
				Invalidate();
			}
		}

		public void SetImage(Image image)
		{
			_image = image;
			_imagePath = string.Empty;
			_fromProjectFile = false;
			Invalidate();
		}

		public void ClearImage()
		{
			SetImage(null);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(_frameColor))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			if (_image != null && _image.Width > 0 && _image.Height > 0)
			{
				float scale = Math.Min((float)Width / _image.Width, (float)Height / _image.Height);
				int width = (int)(_image.Width * scale);
				int height = (int)(_image.Height * scale);
				e.Graphics.DrawImage(_image, (Width - width) / 2, (Height - height) / 2, width, height);
			}
			// The text (a subtitle) goes over the picture's bottom.
			if (Text.Length > 0)
			{
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Color.White,
					TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
			}
			base.OnPaint(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}
	}
}
