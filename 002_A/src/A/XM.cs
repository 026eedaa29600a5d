using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalriDor.ScreenplayViewer;

namespace A
{
	/// <summary>
	/// The script editor. It shows the script text, whose character offsets are those of the
	/// project's script items (the main window's ScriptItems), and answers the hub's requests about
	/// the text and its items. G is set while the text is replaced in bulk: no TextChanged then.
	/// </summary>
	public class XM : RichTextBox
	{
		private bool _loading;
		private Font _normalFont;
		private string _projectPath = string.Empty;
		private BaseScriptItem _currentItem;
		private bool _loadPending;

		public XM()
		{
			OC.G.ItemAtRequested += OnItemAtRequested;
			OC.G.TextRequested += OnTextRequested;
			OC.G.NextItemRequested += OnNextItemRequested;
			OC.G.PreviousItemRequested += OnPreviousItemRequested;
			OC.G.PositionRequested += OnPositionRequested;
			OC.G.SilentItemsRequested += OnSilentItemsRequested;
			OC.G.PronunciationItemsRequested += OnPronunciationItemsRequested;
			OC.G.HighlightLinesRequested += OnHighlightLinesRequested;
			OC.G.CharacterColorChanged += OnCharacterColorChanged;
		}

		public bool G
		{
			get { return _loading; }
			set { _loading = value; }
		}

		/// <summary>
		/// The font the editor's font returns to when it is reset.
		/// </summary>
		public Font NormalFont
		{
			get { return _normalFont; }
			set { _normalFont = value; }
		}

		/// <summary>
		/// The project package the shown script came from.
		/// </summary>
		public string ProjectPath
		{
			get { return _projectPath; }
			set { _projectPath = value; }
		}

		private List<BaseScriptItem> Items
		{
			get
			{
				SP window = OC.G.biu(this);
				return window != null ? window.ScriptItems : new List<BaseScriptItem>();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!_loading)
			{
				base.OnTextChanged(e);
			}
		}

		/// <summary>
		/// Shows an imported script: its lines (the Value of each child of script) joined by one
		/// newline each, as the importer counted the items' offsets, with each dialogue item in its
		/// character's colour. Once the window runs its message loop again (the progress dialog
		/// the caller shows next), it loads and reports the progress and the end through the hub.
		/// </summary>
		public void LoadScript(XmlNode script, List<CharacterItem> characters)
		{
			_loadPending = true;
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(delegate { ShowScript(script, characters); }));
			}
			else
			{
				ShowScript(script, characters);
			}
		}

		private void ShowScript(XmlNode script, List<CharacterItem> characters)
		{
			if (!_loadPending)
			{
				return;
			}
			_loadPending = false;
			StringBuilder text = new StringBuilder();
			foreach (XmlNode line in script.ChildNodes)
			{
				if (line != script.FirstChild)
				{
					text.Append('\n');
				}
				text.Append(line.SelectSingleNode(EB.VALUE).InnerText);
			}

			_loading = true;
			Text = text.ToString();
			ColourDialogue(characters, true);
			Select(0, 0);
			ClearUndo();
			_loading = false;
			OC.G.G(this, false);
		}

		/// <summary>
		/// Gives each dialogue item the colour of its character, found in characters or, when that is
		/// null, through the hub. The progress goes to the hub when report is set. The selection is
		/// left on the last item.
		/// </summary>
		private void ColourDialogue(List<CharacterItem> characters, bool report)
		{
			List<BaseScriptItem> items = Items;
			for (int i = 0; i < items.Count; i++)
			{
				DialogueScriptItem dialogue = items[i] as DialogueScriptItem;
				if (dialogue != null)
				{
					CharacterItem character = characters != null ? ER.FindCharacterInGroup(dialogue.CharacterID, characters)
						: OC.G.G(this, dialogue.CharacterID);
					if (character != null)
					{
						SelectItem(dialogue);
						SelectionColor = character.TextColor.ToColor();
					}
				}
				if (report)
				{
					OC.G.G(this, string.Empty, string.Empty, (i + 1) * 100f / items.Count);
				}
			}
		}

		private void SelectItem(BaseScriptItem item)
		{
			int start = Math.Min(item.AbsoluteStart, TextLength);
			Select(start, Math.Max(0, Math.Min(TextLength, item.AbsoluteEnd) - start));
		}

		/// <summary>
		/// Takes back a load: the text goes, a load not yet shown is dropped.
		/// </summary>
		public void W()
		{
			_loadPending = false;
			_loading = true;
			Clear();
			_loading = false;
		}

		/// <summary>
		/// Empties the editor for a closed project.
		/// </summary>
		public void K()
		{
			W();
			ClearUndo();
			_currentItem = null;
			_projectPath = string.Empty;
		}

		/// <summary>
		/// After a project's text is loaded: the caret goes to the start, the editor's own undo is
		/// emptied.
		/// </summary>
		public void CD()
		{
			Select(0, 0);
			ScrollToCaret();
			ClearUndo();
		}

		/// <summary>
		/// Ends the playback highlight: the selection shrinks to its start.
		/// </summary>
		public void L()
		{
			Select(SelectionStart, 0);
		}

		public void SD()
		{
			Cut();
		}

		public void WD()
		{
			Copy();
		}

		/// <summary>
		/// Pastes the clipboard's plain text, without its formatting.
		/// </summary>
		public void UD()
		{
			Paste(DataFormats.GetFormat(DataFormats.Text));
		}

		/// <summary>
		/// Selects length characters from start, scrolled into view when ensureVisible is set.
		/// </summary>
		public void U(int start, int length, bool ensureVisible)
		{
			Select(start, length);
			if (ensureVisible)
			{
				ScrollToCaret();
			}
		}

		/// <summary>
		/// Selects the text from start to end.
		/// </summary>
		public void Z(int start, int end, bool ensureVisible)
		{
			U(start, end - start, ensureVisible);
		}

		/// <summary>
		/// Makes item the current item, which blc returns.
		/// </summary>
		public void U(BaseScriptItem item)
		{
			_currentItem = item;
		}

		public BaseScriptItem blc()
		{
			return _currentItem;
		}

		/// <summary>
		/// The item at location: of the items covering it, the one that starts last.
		/// </summary>
		public BaseScriptItem blj(int location)
		{
			BaseScriptItem found = null;
			foreach (BaseScriptItem item in Items)
			{
				if (item.AbsoluteStart <= location && location <= item.AbsoluteEnd
					&& (found == null || item.AbsoluteStart > found.AbsoluteStart))
				{
					found = item;
				}
			}
			return found;
		}

		/// <summary>
		/// The item at location or, with findNext, the first one after it when none covers it;
		/// with highlightItem its text is selected.
		/// </summary>
		public BaseScriptItem Z(int location, bool findNext, bool highlightItem)
		{
			BaseScriptItem found = blj(location);
			if (found == null && findNext)
			{
				foreach (BaseScriptItem item in Items)
				{
					if (item.AbsoluteStart > location && (found == null || item.AbsoluteStart < found.AbsoluteStart))
					{
						found = item;
					}
				}
			}
			if (found != null && highlightItem)
			{
				Z(found.AbsoluteStart, found.AbsoluteEnd, true);
			}
			return found;
		}

		private BaseScriptItem OnItemAtRequested(object sender, int location, bool findNext, bool highlightItem)
		{
			return Z(location, findNext, highlightItem);
		}

		/// <summary>
		/// The text from charStart up to charEnd, cut to the editor's text.
		/// </summary>
		private string OnTextRequested(object sender, int charStart, int charEnd)
		{
			string text = Text;
			int start = Math.Max(0, Math.Min(charStart, text.Length));
			int end = Math.Max(start, Math.Min(charEnd, text.Length));
			return text.Substring(start, end - start);
		}

		/// <summary>
		/// The item that starts first after currItem (the first item when currItem is null).
		/// </summary>
		private BaseScriptItem OnNextItemRequested(object sender, BaseScriptItem currItem)
		{
			BaseScriptItem found = null;
			foreach (BaseScriptItem item in Items)
			{
				if ((currItem == null || item.AbsoluteStart > currItem.AbsoluteStart)
					&& (found == null || item.AbsoluteStart < found.AbsoluteStart))
				{
					found = item;
				}
			}
			return found;
		}

		/// <summary>
		/// The item that starts last before currItem (the last item when currItem is null).
		/// </summary>
		private BaseScriptItem OnPreviousItemRequested(object sender, BaseScriptItem currItem)
		{
			BaseScriptItem found = null;
			foreach (BaseScriptItem item in Items)
			{
				if ((currItem == null || item.AbsoluteStart < currItem.AbsoluteStart)
					&& (found == null || item.AbsoluteStart > found.AbsoluteStart))
				{
					found = item;
				}
			}
			return found;
		}

		private int OnPositionRequested(object sender)
		{
			return SelectionStart;
		}

		/// <summary>
		/// New lists of the items of list that overlap startLoc..endLoc, those of the element type
		/// when one is given.
		/// </summary>
		private static List<BaseScriptItem> ItemsInRange(List<BaseScriptItem> list, int startLoc, int endLoc, ScriptElementType type)
		{
			List<BaseScriptItem> found = new List<BaseScriptItem>();
			foreach (BaseScriptItem item in list)
			{
				if (item.AbsoluteStart <= endLoc && item.AbsoluteEnd >= startLoc
					&& (type == ScriptElementType.None || item.ElementType == type))
				{
					found.Add(item);
				}
			}
			return found;
		}

		/// <summary>
		/// The character-name cues in the range, which playback leaves unspoken.
		/// </summary>
		private List<BaseScriptItem> OnSilentItemsRequested(object sender, int startLoc, int endLoc)
		{
			SP window = OC.G.biu(this);
			return ItemsInRange(window != null ? window.SilentItems : new List<BaseScriptItem>(), startLoc, endLoc, ScriptElementType.None);
		}

		private List<BaseScriptItem> OnPronunciationItemsRequested(object sender, int startLoc, int endLoc)
		{
			return ItemsInRange(Items, startLoc, endLoc, ScriptElementType.Pronunciation);
		}

		/// <summary>
		/// Marks the actor's dialogue with the highlight colour; every other line loses its mark.
		/// </summary>
		private void OnHighlightLinesRequested(object sender, NT actor)
		{
			int start = SelectionStart;
			int length = SelectionLength;
			_loading = true;
			SelectAll();
			SelectionBackColor = BackColor;
			foreach (BaseScriptItem item in Items)
			{
				DialogueScriptItem dialogue = item as DialogueScriptItem;
				if (dialogue != null && dialogue.CharacterID == actor.CharacterId)
				{
					SelectItem(dialogue);
					SelectionBackColor = SystemColors.Info;
				}
			}
			Select(start, length);
			_loading = false;
		}

		/// <summary>
		/// A character's colour changed: the dialogue is coloured again from the cast.
		/// </summary>
		private void OnCharacterColorChanged(object sender, SerializedColor oldColor, SerializedColor newColor)
		{
			int start = SelectionStart;
			int length = SelectionLength;
			_loading = true;
			ColourDialogue(null, false);
			Select(start, length);
			_loading = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				OC.G.ItemAtRequested -= OnItemAtRequested;
				OC.G.TextRequested -= OnTextRequested;
				OC.G.NextItemRequested -= OnNextItemRequested;
				OC.G.PreviousItemRequested -= OnPreviousItemRequested;
				OC.G.PositionRequested -= OnPositionRequested;
				OC.G.SilentItemsRequested -= OnSilentItemsRequested;
				OC.G.PronunciationItemsRequested -= OnPronunciationItemsRequested;
				OC.G.HighlightLinesRequested -= OnHighlightLinesRequested;
				OC.G.CharacterColorChanged -= OnCharacterColorChanged;
			}
			base.Dispose(disposing);
		}
	}
}
