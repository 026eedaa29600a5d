using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalriDor.SVGlue;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// One entry of a voice's effect list: a local effect or the post effects and equalizer of a
	/// preset. EQCurve is this entry's share of the voice's global EQ; Refresh rebuilds it from EQ.
	/// </summary>
	[Serializable]
	public class EffectItem
	{
		private string _name;
		private LocalEffectType _localEffect;
		private List<PostEffect> _effectsList = new List<PostEffect>();
		private EqualizerItem _eq;
		private float[] _eqCurve = new float[2048];

		public EffectItem()
			: this(string.Empty, LocalEffectType.None)
		{
		}

		public EffectItem(string name, LocalEffectType localEffect)
		{
			_name = name;
			_localEffect = localEffect;
			Refresh();
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public LocalEffectType LocalEffect
		{
			get { return _localEffect; }
			set { _localEffect = value; }
		}

		public List<PostEffect> EffectsList
		{
			get { return _effectsList; }
			set { _effectsList = value; }
		}

		public EqualizerItem EQ
		{
			get { return _eq; }
			set { _eq = value; }
		}

		[XmlIgnore]
		public float[] EQCurve
		{
			get { return _eqCurve; }
		}

		/// <summary>
		/// Band b of EQ covers bins 2^(b+1) up to 2^(b+2), the lowest band also the bins below and
		/// the highest band the bins above, so ten bands span the 2048 bins an octave each. Without
		/// EQ the curve is flat at 1.0.
		/// </summary>
		public void Refresh()
		{
			int band = 0;
			int edge = 4;

			for (int k = 0; k < _eqCurve.Length; k++)
			{
				if ((k == edge) && (_eq != null) && (band < _eq.Bands.Length - 1))
				{
					band++;
					edge = edge * 2;
				}

				_eqCurve[k] = (_eq == null) ? 1.0f : _eq.Bands[band];
			}
		}
	}
}
