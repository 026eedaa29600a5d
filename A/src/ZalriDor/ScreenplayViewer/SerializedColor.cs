using System;
using System.Drawing;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A colour that XmlSerializer can write, kept as its ARGB value.
	/// </summary>
	[Serializable]
	public class SerializedColor
	{
		private int _argb;

		public SerializedColor()
			: this(Color.Black)
		{
		}

		public SerializedColor(Color color)
		{
			_argb = color.ToArgb();
		}

		public int Argb
		{
			get { return _argb; }
			set { _argb = value; }
		}

		public Color ToColor()
		{
			return Color.FromArgb(_argb);
		}

		public override bool Equals(object obj)
		{
			SerializedColor that = obj as SerializedColor;
			return (that != null) && (that._argb == _argb);
		}

		public override int GetHashCode()
		{
			return _argb;
		}
	}
}
