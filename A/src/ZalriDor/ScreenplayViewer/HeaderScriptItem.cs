using System;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A scene heading.
	/// </summary>
	[Serializable]
	public class HeaderScriptItem : BaseScriptItem
	{
		public HeaderScriptItem()
			: base(ScriptElementType.SceneHeading)
		{
		}
	}
}
