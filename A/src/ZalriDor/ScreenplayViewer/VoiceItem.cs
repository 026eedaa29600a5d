/*
 * Holds one voice's settings for XML serialization: name, voice and preset IDs, pitch, timbre,
 * speed, volume and a list of effects. Effects is excluded from XML and is carried through
 * EffectList instead; GlobalEQ, SpectralEnvelope and the flag properties are excluded as well.
 * GlobalEQ is a 2048-bin curve that UpdateGlobalEQ builds from the effects' EQ curves. Both
 * constructors call it, and it must be called again after the effects change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalriDor.ScreenplayViewer
{
	[Serializable]
	public class VoiceItem
	{
		private string _name;
		private string _ttsVoiceID;
		private string _presetID;
		private float _pitchShift;
		private float _timbre;
		private float _timbreStrength;
		private List<EffectItem> _effects = new List<EffectItem>();
		private float[] _globalEQ = new float[2048];
		private int _speed;
		private int _volume;

		private bool _firstRun = false;
		private bool _regVoice = false;
		private bool _tdMode = true;
		private float[] _spectralEnvelope = new float[1024];

		public VoiceItem()
		{
			_name = string.Empty;
			_ttsVoiceID = string.Empty;
			_presetID = string.Empty;
			_pitchShift = 1.0f;
			_timbre = 0.0f;
			_timbreStrength = 1.0f;
			_speed = 0;
			_volume = 100;
			_firstRun = false;
			_regVoice = false;
			_tdMode = true;

			UpdateGlobalEQ();
		}

		public VoiceItem(string name)
		{
			// Leaves _tdMode at its field initializer, true, so both constructors produce the same
			// defaults apart from the name.
			_name = name;
			_ttsVoiceID = string.Empty;
			_presetID = string.Empty;
			_pitchShift = 1.0f;
			_timbre = 0.0f;
			_timbreStrength = 1.0f;
			_speed = 0;
			_volume = 100;
			_regVoice = false;
			_firstRun = false;

			UpdateGlobalEQ();
		}

		[XmlIgnore]
		public List<EffectItem> Effects
		{
			get { return _effects; }
			set { _effects = value; }
		}

		[XmlIgnore]
		public float[] GlobalEQ
		{
			// Returns the internal array itself, so edits to it last until the next
			// UpdateGlobalEQ.
			get { return _globalEQ; }
		}

		[XmlIgnore]
		public bool FirstRun
		{
			get { return _firstRun; }
			set { _firstRun = value; }
		}

		[XmlIgnore]
		public bool RegVoice
		{
			get { return _regVoice; }
			set { _regVoice = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string TTSVoiceID
		{
			get { return _ttsVoiceID; }
			set { _ttsVoiceID = value; }
		}

		public string PresetID
		{
			get { return _presetID; }
			set { _presetID = value; }
		}

		public float PitchShift
		{
			get { return _pitchShift; }
			set { _pitchShift = value; }
		}

		public float Timbre
		{
			get { return _timbre; }
			set { _timbre = value; }
		}

		public float TimbreStrength
		{
			get { return _timbreStrength; }
			set { _timbreStrength = value; }
		}

		public int Speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		public int Volume
		{
			get { return _volume; }
			set { _volume = value; }
		}

		[XmlIgnore]
		public bool TDMode
		{
			get { return _tdMode; }
			set { _tdMode = value; }
		}

		[XmlIgnore]
		public float[] SpectralEnvelope
		{
			get { return _spectralEnvelope; }
			set { _spectralEnvelope = value; }
		}

		public EffectItem[] EffectList
		{
			// Returns a new array, so changing it does not change Effects. The setter replaces the
			// list contents in place and does not refresh GlobalEQ.
			get { return _effects.ToArray(); }
			set
			{
				_effects.Clear();
				_effects.AddRange(value);
			}
		}

		public void UpdateGlobalEQ()
		{
			for (int k = 0; (k < 2048); k = (k + 1))
			{
				_globalEQ[k] = 1.0F;
			}

			// Reads 2048 entries of each effect's EQCurve. Per bin, a value above 1 replaces the
			// current one if it is larger, and a value below 1 replaces it if it is smaller, so
			// list order matters: 1.5 then 1.2 leaves 1.5, but 1.5 then 0.8 leaves 0.8.
			foreach (EffectItem e in _effects)
			{
				for (int k = 0; (k < 2048); k = (k + 1))
				{
					if ((e.EQCurve[k] > 1.0f) && (e.EQCurve[k] > _globalEQ[k]))
					{
						_globalEQ[k] = e.EQCurve[k];
					}
					else if ((e.EQCurve[k] < 1.0f) && (e.EQCurve[k] < _globalEQ[k]))
					{
						_globalEQ[k] = e.EQCurve[k];
					}
				}
			}
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
