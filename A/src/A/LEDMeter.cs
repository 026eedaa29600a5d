using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace A
{
	/// <summary>
	/// An LED meter
	/// </summary>
	public sealed class LEDMeter
	{
		#region Private Data Members
		// Fudge-factor
		const double ledOff = 2.75;

		// Energy
		float _energy;
		/// <summary>
		/// The log level at which the bar is full. With DBRange 32000 this is about 4.505 - 2.75 =
		/// 1.755.
		/// </summary>
		double _logMax;

		// "Elick"
		float _elick;

		// Meter rectangle
		Rectangle _rect;

		// Meter effect image
		System.Drawing.Image _image;

		// Orientation
		MeterOrientation _orientation;

		// Base color
		System.Drawing.Color _baseColor;
		#endregion

		#region Properties
		/// <summary>
		/// Gets/sets the energy on the meter
		/// </summary>
		public float Energy
		{
			get { return _energy; }
			set{_energy = value;}
		}
		/// <summary>
		/// Gets/sets the Elick
		/// </summary>
		public float Elick
		{
			get { return _elick; }
			set{_elick = value;}
		}
		/// <summary>
		/// Sets the log level at which the bar is full
		/// </summary>
		public double LogMax
		{
			set{_logMax = value - ledOff;}
		}
		/// <summary>
		/// Gets/sets the rectangle
		/// </summary>
		public Rectangle Rectangle
		{
			get { return _rect; }
			set{_rect = value;}
		}
		/// <summary>
		/// Gets/sets the effect image
		/// </summary>
		public System.Drawing.Image EffectImage
		{
			get { return _image; }
			set{_image = value;}
		}
		/// <summary>
		/// Gets/sets the basecolor (to be used if no effect image is specified)
		/// </summary>
		public System.Drawing.Color BaseColor
		{
			get { return _baseColor; }
			set{_baseColor = value;}
		}
		/// <summary>
		/// Gets/sets the meter orientation
		/// </summary>
		public MeterOrientation Orientation
		{
			get { return _orientation; }
			set{_orientation = value;}
		}
		#endregion

		#region Construction
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="logMax"></param>
		/// <param name="orientation"></param>
		public LEDMeter(double logMax, MeterOrientation orientation)
		{
			_orientation = orientation;
			_logMax = logMax - ledOff;
			_energy = 0.0f;
			_elick = 0.0f;
			_rect = Rectangle.Empty;
			_image = null;
			_baseColor = Color.Gray;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Draws the meter into the graphics surface
		/// </summary>
		/// <param name="G"></param>
		public void Draw(System.Drawing.Graphics G)
		{
			// The black background is refilled on every draw, which clears the previous bar.
			Brush bIdle = System.Drawing.Brushes.Black;
			G.FillRectangle(bIdle,_rect);
			
			System.Drawing.Pen p = new Pen(_baseColor);
			Rectangle rect = _rect;
			// Grown by one and shifted up-left so the outline sits just outside the filled area.
			rect.Width += 1; rect.Height += 1; rect.Offset(-1,-1);
			G.DrawRectangle(p,rect);

			DrawLEDs(G);
			p.Dispose();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Draws the energy into the graphics surface
		/// </summary>
		/// <param name="G"></param>
		private void DrawLEDs(System.Drawing.Graphics G)
		{
			Rectangle rect = new Rectangle(_rect.Left,_rect.Top,_rect.Width + 1,_rect.Height + 1);
			rect.Offset(-1,0);

			Brush br = null;

			if (_image!= null)
				br = new TextureBrush(_image);
			else
			{
				float fAngle = 0.0f;
				if (_orientation == MeterOrientation.Vertical)
					fAngle = 270.0f;
				br = new System.Drawing.Drawing2D.LinearGradientBrush(rect,Color.Black,Color.Black,fAngle);
				// The gradient spans the whole meter, not just the bar: green at the low end,
				// yellow from 75 % and red at the far end. A bar's tip colour depends on how far
				// it reaches.
				System.Drawing.Drawing2D.ColorBlend cb = new ColorBlend(3);
				cb.Positions = new float[3];
				cb.Positions[0] = 0.0f;cb.Positions[1] = 0.75f;cb.Positions[2] = 1.0f;
				cb.Colors = new Color[3];
				cb.Colors[0] = Color.Green;cb.Colors[1] = Color.Yellow;cb.Colors[2] = Color.Red;
				((System.Drawing.Drawing2D.LinearGradientBrush)br).InterpolationColors = cb;
			}

			double d1;
			double level = 0.0;

			if (_energy > 0.0f)
			{
				// The level is measured on a log scale above a floor of 10^2.75, about 562, and
				// energies at or below it show an empty bar. For energy 3200, 3.505 - 2.75 =
				// 0.755, so the bar fills about 0.755 / 1.755 = 0.43 of the meter.
				d1 = Math.Log10((double)_energy) - ledOff;
				d1 = Math.Max(0,d1);
				level = d1;
			}
			double ratio = level / _logMax;
			RectangleF rectfLevel;
			if (_orientation == MeterOrientation.Vertical)
			{
				double height = ratio * _rect.Height;
				double top = _rect.Bottom - height;
				rectfLevel = new RectangleF(_rect.Left,(float)top,_rect.Width,(float)height);
			}
			else
			{
				double width = ratio * _rect.Width;
				double left = _rect.Left;
				rectfLevel = new RectangleF((float)left,_rect.Top,(float)width,_rect.Height);
			}

			GraphicsPath gp = new GraphicsPath();
			// With a held peak, the path holds the bar plus a 1-pixel line at the peak position.
			if (_elick > 0.0f)
			{
				d1 = Math.Log10((double)_elick) - ledOff;
				d1 = Math.Max(0,d1);
				if (d1 > 0.0f)
				{
					RectangleF r = rectfLevel;
					RectangleF r2;
					ratio = d1 / _logMax;
					if (_orientation == MeterOrientation.Vertical)
					{
						double bottom = _rect.Top + (1.0f - ratio) * _rect.Height + 1.0f;
						r2 = new RectangleF(rectfLevel.Left,(float)bottom,rectfLevel.Width,1.0f);
					}
					else
					{
						double bottom = _rect.Left + ratio * _rect.Width;
						r2 = new RectangleF((float)bottom,rectfLevel.Top,1.0F,rectfLevel.Height);
					}
					gp.AddRectangle(r);
					gp.AddRectangle(r2);
				}
			}
			else
				gp.AddRectangle(rectfLevel);
			G.FillPath(br,gp);
			gp.Dispose();
			br.Dispose();
		}
		#endregion
	}
}
