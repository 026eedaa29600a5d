using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
	/// <summary>
	/// A controller that draws a pair of horizontal/vertical audio level meters
	/// </summary>
	public sealed class LEDSoundMeter : Control
	{
		#region Private Data Members
		MeterOrientation _orientation;
		float _dbRange;
		double _logRange;
		System.Drawing.Image _effectImage;
		LEDMeter _ledMeterL;
		LEDMeter _ledMeterR;

		/// <summary>
		/// One-shot peak-hold timers of 500 ms each. SynchronizingObject is this control, so
		/// Elapsed runs on the UI thread and may touch the meters and call Invalidate.
		/// </summary>
		private System.Timers.Timer m_timerL;
		private System.Timers.Timer m_timerR;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Properties
		/// <summary>
		/// Gets/sets the orientation of the meters
		/// </summary>
		public MeterOrientation Orientation
		{
			get { return _orientation; }
			set
			{
				// Only the stored orientation changes here. The Resize handler lays out the meter
				// rectangles, so the split follows on the next resize.
				_orientation = value;
				// Update the LEDMeters
				if(_ledMeterL != null)
					_ledMeterL.Orientation = value;
				if(_ledMeterR != null)
					_ledMeterR.Orientation = value;
			}
		}

		/// <summary>
		/// Gets/sets the dB range
		/// </summary>
		public float DBRange
		{
			get
			{
				return _dbRange;
			}
			set
			{
				_dbRange = value;
				// The meters built so far take the new range too.
				_logRange = Math.Log10(_dbRange);
				if(_ledMeterL != null)
					_ledMeterL.LogMax = _logRange;
				if(_ledMeterR != null)
					_ledMeterR.LogMax = _logRange;
			}
		}

		/// <summary>
		/// Gets/sets the left meter's energy level
		/// </summary>
		public float LeftEnergy
		{
			get { return _ledMeterL.Energy; }
			set
			{
                _ledMeterL.Energy = value;
                // Peak hold: a higher level lifts the held peak and restarts the 500 ms countdown.
                // Lower levels leave the peak in place until the timer clears it.
                if (_ledMeterL.Elick < _ledMeterL.Energy)
				{
					m_timerL.Stop();
					m_timerL.Enabled = false;
					_ledMeterL.Elick = _ledMeterL.Energy;
					m_timerL.Enabled = true;
					m_timerL.Start();
				}

				if (!ClientRectangle.IsEmpty)
					Invalidate(ClientRectangle);
			}
		}

		/// <summary>
		/// Gets/sets the right meter's energy level
		/// </summary>
		public float RightEnergy
		{
			get { return _ledMeterR.Energy; }
			set
			{
                _ledMeterR.Energy = value;
                if (_ledMeterR.Elick < _ledMeterR.Energy)
				{
					m_timerR.Stop();
					m_timerR.Enabled = false;
					_ledMeterR.Elick = _ledMeterR.Energy;
					m_timerR.Enabled = true;
					m_timerR.Start();
				}

				if (!ClientRectangle.IsEmpty)
					Invalidate(ClientRectangle);
			}
		}

		/// <summary>
		/// Gets/sets the optional effect image
		/// </summary>
		public System.Drawing.Image EffectImage
		{
			get { return _effectImage; }
			set
			{
				_effectImage = value;
				_ledMeterL.EffectImage = value;
				_ledMeterR.EffectImage = value;
			}
		}
		/// <summary>
		/// Sets the base color of the meters
		/// </summary>
		public System.Drawing.Color BaseColor
		{
			set
			{
				_ledMeterL.BaseColor = value;
				_ledMeterR.BaseColor = value;
			}
		}
		#endregion

		#region Construction
		/// <summary>
		/// Default constructor
		/// </summary>
		public LEDSoundMeter()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			// This style must be set before BackColor becomes transparent, because Control rejects
			// a transparent back colour without it.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.BackColor = Color.Transparent;

			// Add any constructor code after InitializeComponent call
			_orientation = MeterOrientation.Horizontal;
			// This must come before the meters are created, because they read _logRange. 32000
			// gives log10 of about 4.505.
			DBRange = 32000.0f;

			_ledMeterL = new LEDMeter(_logRange,_orientation);
			_ledMeterR = new LEDMeter(_logRange, _orientation);

			_effectImage = null;
		}
		#endregion

		#region Component Designer generated code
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
				m_timerL.Dispose();
				m_timerR.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_timerL = new System.Timers.Timer();
			this.m_timerR = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.m_timerL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_timerR)).BeginInit();
			// 
			// m_timerL
			// 
			this.m_timerL.AutoReset = false;
			this.m_timerL.Enabled = true;
			this.m_timerL.Interval = 500;
			this.m_timerL.SynchronizingObject = this;
			this.m_timerL.Elapsed += new System.Timers.ElapsedEventHandler(this.m_timerL_Elapsed);
			// 
			// m_timerR
			// 
			this.m_timerR.AutoReset = false;
			this.m_timerR.Enabled = true;
			this.m_timerR.Interval = 500;
			this.m_timerR.SynchronizingObject = this;
			this.m_timerR.Elapsed += new System.Timers.ElapsedEventHandler(this.m_timerR_Elapsed);
			// 
			// LEDSoundMeter
			// 
			this.Resize += new System.EventHandler(this.LEDSoundMeter_Resize);
			((System.ComponentModel.ISupportInitialize)(this.m_timerL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_timerR)).EndInit();

		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Resize event handler
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">event args</param>
		private void LEDSoundMeter_Resize(object sender, System.EventArgs e)
		{
			int top;
			int bottom;
			int left;
			int right;

			// Splits the client area into two halves with a 2-pixel margin. For height 40
			// horizontal, the left meter spans y 2 to 18 and the right 22 to 38, each 16 high.
			if (_orientation == MeterOrientation.Horizontal)
			{
				top = 2;
				bottom = ClientRectangle.Height / 2 - 2;
				left = 2;
				right = ClientRectangle.Width - 2;
				_ledMeterL.Rectangle = new Rectangle(left, top, right - left, bottom - top);

				top = ClientRectangle.Height / 2 + 2;
				bottom = ClientRectangle.Height - 2;
				left = 2;
				right = ClientRectangle.Width - 2;
				_ledMeterR.Rectangle = new Rectangle(left, top, right - left, bottom - top);
			}
			else
			{
				left = 2;
				right = ClientRectangle.Width / 2 - 2;
				top = 2;
				bottom = ClientRectangle.Height - 2;
				_ledMeterL.Rectangle = new Rectangle(left, top, right - left, bottom - top);

				left = ClientRectangle.Width / 2 + 2;
				right = ClientRectangle.Width - 2;
				top = 2;
				bottom = ClientRectangle.Height - 2;
				_ledMeterR.Rectangle = new Rectangle(left, top, right - left, bottom - top);
			}
		}
		/// <summary>
		/// Paint event handler
		/// </summary>
		/// <param name="pe">paint event args</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// The meters are drawn before base.OnPaint, so Paint event handlers draw over them.
			Draw(pe.Graphics);
			base.OnPaint (pe);
		}
		/// <summary>
		/// Paint the meters
		/// </summary>
		/// <param name="G"></param>
		private void Draw(System.Drawing.Graphics G)
		{
			_ledMeterL.Draw(G);
			_ledMeterR.Draw(G);
		}
		/// <summary>
		/// Timer event handler for the left meter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_timerL_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_timerL.Stop();
			m_timerL.Enabled = false;

			// No higher peak arrived within 500 ms, so the held marker is dropped.
			_ledMeterL.Elick = 0.0f;

			if (!ClientRectangle.IsEmpty)
				Invalidate(ClientRectangle);
		}
		/// <summary>
		/// Timer event handler for the right meter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_timerR_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_timerR.Stop();
			m_timerR.Enabled = false;

			_ledMeterR.Elick = 0.0f;

			if (!ClientRectangle.IsEmpty)
				Invalidate(ClientRectangle);
		}
		#endregion
	}
}
