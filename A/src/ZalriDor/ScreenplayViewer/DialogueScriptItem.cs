using System;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// A character's dialogue, or narration when CharacterID is the narrator's.
	/// </summary>
	[Serializable]
	public class DialogueScriptItem : BaseScriptItem
	{
		private Guid _characterID;

		public DialogueScriptItem()
			: base(ScriptElementType.Dialogue)
		{
		}

		public DialogueScriptItem(Guid characterID)
			: base(ScriptElementType.Dialogue)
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
