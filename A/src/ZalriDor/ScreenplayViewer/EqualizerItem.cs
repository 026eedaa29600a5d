using System;
using System.Xml;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A graphic equalizer of octave bands, each a gain where 1.0 means unchanged. Band 0 is the
	/// lowest. EffectItem.Refresh spreads the bands over the voice's EQ curve.
	/// </summary>
	[Serializable]
	public class EqualizerItem
	{
		private string _name;
		private float[] _bands = new float[10];

		public EqualizerItem()
			: this(string.Empty)
		{
		}

		public EqualizerItem(string name)
		{
			_name = name;
			for (int i = 0; i < _bands.Length; i++)
			{
				_bands[i] = 1.0f;
			}
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public float[] Bands
		{
			get { return _bands; }
			set { _bands = value; }
		}

		/// <summary>
		/// Appends the equalizer element of a preset to xmlNode.
		/// </summary>
		public void SaveToXml(XmlDocument xmlDocument, XmlNode xmlNode)
		{
			IFormatProvider provider = A.FileCulture.FormatProvider();
			XmlNode eqNode = xmlDocument.CreateElement(A.StringTable.G(4492));

			XmlNode node = xmlDocument.CreateElement("Name");
			node.InnerText = _name;
			eqNode.AppendChild(node);

			foreach (float band in _bands)
			{
				node = xmlDocument.CreateElement("Band");
				node.InnerText = band.ToString(provider);
				eqNode.AppendChild(node);
			}

			xmlNode.AppendChild(eqNode);
		}

		/// <summary>
		/// Reads the element written by SaveToXml. A preset without one passes null
		/// and keeps the flat bands.
		/// </summary>
		public void LoadFromXml(XmlNode xmlNode)
		{
			if (xmlNode == null)
			{
				return;
			}

			IFormatProvider provider = A.FileCulture.FormatProvider();
			XmlNode node = xmlNode.SelectSingleNode("Name");
			if (node != null)
			{
				_name = node.InnerText;
			}

			XmlNodeList bandNodes = xmlNode.SelectNodes("Band");
			for (int i = 0; (i < bandNodes.Count) && (i < _bands.Length); i++)
			{
				_bands[i] = float.Parse(bandNodes[i].InnerText, provider);
			}
		}
	}
}
