using System;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A line that is not spoken, such as a character cue.
	/// </summary>
	[Serializable]
	public class SilentScriptItem : BaseScriptItem
	{
		private Guid _characterID;

		public SilentScriptItem()
			: base(ScriptElementType.Silence)
		{
		}

		public SilentScriptItem(Guid characterID)
			: base(ScriptElementType.Silence)
		{
			_characterID = characterID;
		}

		public Guid CharacterID
		{
			get { return _characterID; }
			set { _characterID = value; }
		}
	}
}
