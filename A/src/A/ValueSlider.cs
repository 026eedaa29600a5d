using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// A value slider between Minimum and Maximum: a track, the part filled up to the value and a
	/// thumb, each drawn plainly and covered by its image when one is set. It lies horizontally
	/// when it is wider than high, else vertically with Maximum at the top. Setting Value from code
	/// raises nothing; a drag raises ValueChanged with finalPosition false while the mouse moves
	/// and true on release.
	/// </summary>
	public class ValueSlider : Control
	{
		private const int ThumbSize = 8;

		private Image _thumbImage;
		private Image _trackImage;
		private Image _fillImage;
		private int _value;
		private int _minimum;
		private int _maximum = 100;
		private bool _showCenterLine;
		private bool _dragging;

		public event PositionChangedHandler ValueChanged;

		public ValueSlider()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		public Image ThumbImage
		{
			get { return _thumbImage; }
			set { _thumbImage = value; Invalidate(); }
		}

		public Image TrackImage
		{
			get { return _trackImage; }
			set { _trackImage = value; Invalidate(); }
		}

		public Image FillImage
		{
			get { return _fillImage; }
			set { _fillImage = value; Invalidate(); }
		}

		public int Value
		{
			get { return _value; }
			set { _value = value; Invalidate(); }
		}

		public int Minimum
		{
			get { return _minimum; }
			set { _minimum = value; Invalidate(); }
		}

		public int Maximum
		{
			get { return _maximum; }
			set { _maximum = value; Invalidate(); }
		}

		public bool ShowCenterLine
		{
			get { return _showCenterLine; }
			set { _showCenterLine = value; Invalidate(); }
		}

		private bool Vertical
		{
			get { return Height > Width; }
		}

		private int Length
		{
			get { return Math.Max(1, (Vertical ? Height : Width) - ThumbSize); }
		}

		/// <summary>
		/// The offset of a value along the slider, from the Minimum end.
		/// </summary>
		private int Offset(int value)
		{
			if (_maximum <= _minimum)
			{
				return 0;
			}
			int clamped = Math.Max(_minimum, Math.Min(_maximum, value));
			return (int)((long)(clamped - _minimum) * Length / (_maximum - _minimum));
		}

		/// <summary>
		/// The rectangle from the Minimum end of the slider up to the given offset.
		/// </summary>
		private Rectangle Span(int from, int to)
		{
			int start = Math.Min(from, to) + ThumbSize / 2;
			int size = Math.Abs(to - from);
			if (Vertical)
			{
				return new Rectangle(0, Height - start - size, Width, size);
			}
			return new Rectangle(start, 0, size, Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle track = Vertical ? new Rectangle(Width / 2 - 2, 0, 4, Height) : new Rectangle(0, Height / 2 - 2, Width, 4);
			g.FillRectangle(SystemBrushes.ControlDark, track);
			if (_trackImage != null)
			{
				g.DrawImage(_trackImage, ClientRectangle);
			}

			// Ranges around zero fill from the centre, others from Minimum.
			int origin = (_minimum < 0 && _maximum > 0) ? Offset(0) : 0;
			int position = Offset(_value);
			Rectangle fill = Span(origin, position);
			fill.Intersect(track);
			g.FillRectangle(SystemBrushes.Highlight, fill);
			if (_fillImage != null)
			{
				g.DrawImage(_fillImage, fill);
			}

			if (_showCenterLine)
			{
				Rectangle centre = Span(Length / 2, Length / 2);
				if (Vertical)
				{
					g.DrawLine(SystemPens.ControlText, 0, centre.Top, Width, centre.Top);
				}
				else
				{
					g.DrawLine(SystemPens.ControlText, centre.Left, 0, centre.Left, Height);
				}
			}

			Rectangle thumb = Span(position, position);
			if (Vertical)
			{
				thumb = new Rectangle(0, thumb.Top - ThumbSize / 2, Width, ThumbSize);
			}
			else
			{
				thumb = new Rectangle(thumb.Left - ThumbSize / 2, 0, ThumbSize, Height);
			}
			ControlPaint.DrawButton(g, thumb, ButtonState.Normal);
			if (_thumbImage != null)
			{
				g.DrawImage(_thumbImage, thumb);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && Enabled)
			{
				_dragging = true;
				Capture = true;
				MoveTo(e.Location, false);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_dragging)
			{
				MoveTo(e.Location, false);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (_dragging)
			{
				_dragging = false;
				Capture = false;
				MoveTo(e.Location, true);
			}
		}

		/// <summary>
		/// Sets the value under the mouse and tells the subscribers.
		/// </summary>
		private void MoveTo(Point location, bool finalPosition)
		{
			int along = Vertical ? Height - location.Y : location.X;
			along = Math.Max(0, Math.Min(Length, along - ThumbSize / 2));
			_value = _minimum + (int)Math.Round((double)along * (_maximum - _minimum) / Length);
			Invalidate();
			PositionChangedHandler handler = ValueChanged;
			if (handler != null)
			{
				handler(this, _value, finalPosition);
			}
		}
	}
}
