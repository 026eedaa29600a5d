using System;
using System.Xml;

namespace ZalriDor.SVGlue
{
	/// <summary>
	/// One effect of a preset's effect chain with its settings. Times are in seconds and levels
	/// are factors.
	/// </summary>
	[Serializable]
	public class PostEffect
	{
		private EffectType _effectsType;
		private float _decayTime;
		private float _delayTime;
		private float _distortionLevel;
		private float _dryLevel;
		private float _mix;
		private float _reverbFactor;
		private float _wetLevel;

		public PostEffect()
			: this(EffectType.No)
		{
		}

		public PostEffect(EffectType effectsType)
		{
			_effectsType = effectsType;
		}

		public EffectType EffectsType
		{
			get { return _effectsType; }
			set { _effectsType = value; }
		}

		public float DecayTime
		{
			get { return _decayTime; }
			set { _decayTime = value; }
		}

		public float DelayTime
		{
			get { return _delayTime; }
			set { _delayTime = value; }
		}

		public float DistortionLevel
		{
			get { return _distortionLevel; }
			set { _distortionLevel = value; }
		}

		public float DryLevel
		{
			get { return _dryLevel; }
			set { _dryLevel = value; }
		}

		public float Mix
		{
			get { return _mix; }
			set { _mix = value; }
		}

		public float ReverbFactor
		{
			get { return _reverbFactor; }
			set { _reverbFactor = value; }
		}

		public float WetLevel
		{
			get { return _wetLevel; }
			set { _wetLevel = value; }
		}

		/// <summary>
		/// Writes the settings as children of the preset's effect element xmlNode.
		/// </summary>
		public void SaveToXml(XmlDocument xmlDocument, XmlNode xmlNode)
		{
			IFormatProvider provider = A.FileCulture.FormatProvider();
			AddNode(xmlDocument, xmlNode, "EffectsType", _effectsType.ToString());
			AddNode(xmlDocument, xmlNode, "DecayTime", _decayTime.ToString(provider));
			AddNode(xmlDocument, xmlNode, "DelayTime", _delayTime.ToString(provider));
			AddNode(xmlDocument, xmlNode, "DistortionLevel", _distortionLevel.ToString(provider));
			AddNode(xmlDocument, xmlNode, "DryLevel", _dryLevel.ToString(provider));
			AddNode(xmlDocument, xmlNode, "Mix", _mix.ToString(provider));
			AddNode(xmlDocument, xmlNode, "ReverbFactor", _reverbFactor.ToString(provider));
			AddNode(xmlDocument, xmlNode, "WetLevel", _wetLevel.ToString(provider));
		}

		/// <summary>
		/// Reads the settings written by SaveToXml; a missing child keeps its value.
		/// </summary>
		public void LoadFromXml(XmlNode xmlNode)
		{
			XmlNode node = xmlNode.SelectSingleNode("EffectsType");
			if (node != null)
			{
				_effectsType = (EffectType)Enum.Parse(typeof(EffectType), node.InnerText);
			}

			_decayTime = ReadFloat(xmlNode, "DecayTime", _decayTime);
			_delayTime = ReadFloat(xmlNode, "DelayTime", _delayTime);
			_distortionLevel = ReadFloat(xmlNode, "DistortionLevel", _distortionLevel);
			_dryLevel = ReadFloat(xmlNode, "DryLevel", _dryLevel);
			_mix = ReadFloat(xmlNode, "Mix", _mix);
			_reverbFactor = ReadFloat(xmlNode, "ReverbFactor", _reverbFactor);
			_wetLevel = ReadFloat(xmlNode, "WetLevel", _wetLevel);
		}

		private static void AddNode(XmlDocument xmlDocument, XmlNode xmlNode, string name, string text)
		{
			XmlNode node = xmlDocument.CreateElement(name);
			node.InnerText = text;
			xmlNode.AppendChild(node);
		}

		private static float ReadFloat(XmlNode xmlNode, string name, float value)
		{
			XmlNode node = xmlNode.SelectSingleNode(name);
			if (node != null)
			{
				value = float.Parse(node.InnerText, A.FileCulture.FormatProvider());
			}
			return value;
		}
	}
}
