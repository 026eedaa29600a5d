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
	/// the text and its items. Loading is set while the text is replaced in bulk: no TextChanged
	/// then.
	/// </summary>
	public class ScriptEditor : RichTextBox
	{
		private bool _loading;
		private Font _normalFont;
		private string _projectPath = string.Empty;
		private BaseScriptItem _currentItem;
		private bool _loadPending;
		// The text as the last recorded edit left it, what the next edit is measured against.
		private string _shadow = string.Empty;
		// Set while an undo record is applied: that change is not recorded again.
		private bool _applying;
		// The editor's record on top of the undo stack, which typing on can join; null once
		// anything else changes the stack.
		private UndoAction _lastEdit;
		// The name the next edit gets (cut, paste) instead of typing or delete.
		private string _editName;
		// The character whose lines are highlighted (Guid.Empty for none).
		private Guid _highlightedCharacter;

		public ScriptEditor()
		{
			ScriptController.Current.ItemAtRequested += OnItemAtRequested;
			ScriptController.Current.TextRequested += OnTextRequested;
			ScriptController.Current.NextItemRequested += OnNextItemRequested;
			ScriptController.Current.PreviousItemRequested += OnPreviousItemRequested;
			ScriptController.Current.PositionRequested += OnPositionRequested;
			ScriptController.Current.SilentItemsRequested += OnSilentItemsRequested;
			ScriptController.Current.PronunciationItemsRequested += OnPronunciationItemsRequested;
			ScriptController.Current.HighlightLinesRequested += OnHighlightLinesRequested;
			ScriptController.Current.CharacterColorChanged += OnCharacterColorChanged;
			ScriptController.Current.CharToLineRequested += OnCharToLineRequested;
			ScriptController.Current.LineToCharRequested += OnLineToCharRequested;
			UndoManager.Instance.StackChanged += OnUndoStackChanged;
		}

		public bool Loading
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

		/// <summary>
		/// The text as RTF that reads back to the same characters, so that the items' offsets still
		/// fit it once the project is saved and opened again: Mono's own Rtf drops carriage returns
		/// and garbles characters past U+00FF and braces near them. Only the characters are kept;
		/// put back, the dialogue takes its characters' colours again, as after an import.
		/// </summary>
		public new string Rtf
		{
			get
			{
				StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi ");
				foreach (char c in Text)
				{
					// A line end is a paragraph, a brace or backslash is escaped, anything outside
					// printable ASCII goes as its Unicode number.
					rtf.Append(c == '\n' ? "\\par\n" : c == '\\' || c == '{' || c == '}' ? "\\" + c
						: c < ' ' || c > '~' ? "\\u" + (short)c + "?" : c.ToString());
				}
				return rtf.Append('}').ToString();
			}
			set
			{
				base.Rtf = value;
				ColourDialogue(null, false);
			}
		}

		private List<BaseScriptItem> Items
		{
			get
			{
				MainForm window = ScriptController.Current.GetDocument(this);
				return window != null ? window.ScriptItems : new List<BaseScriptItem>();
			}
		}

		/// <summary>
		/// The script's lines: its items but the pronunciation items (words inside lines).
		/// </summary>
		private List<BaseScriptItem> ScriptLines
		{
			get { return Items.FindAll(delegate(BaseScriptItem item) { return item.ElementType != ScriptElementType.Pronunciation; }); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			ReportScroll();
			if (!_loading)
			{
				// Text put in from code while the box only reads is no edit of the user's.
				if (ReadOnly)
				{
					_shadow = Text;
				}
				else if (!_applying)
				{
					RecordEdit();
				}
				base.OnTextChanged(e);
			}
		}

		/// <summary>
		/// Ctrl+Z and Ctrl+Y belong to the window's undo and redo: the box's own undo never runs.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return base.ProcessCmdKey(ref msg, keyData) || keyData == (Keys.Control | Keys.Z) || keyData == (Keys.Control | Keys.Y);
		}

		protected override void OnVScroll(EventArgs e)
		{
			base.OnVScroll(e);
			ReportScroll();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			ReportScroll();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			ReportScroll();
		}

		/// <summary>
		/// Tells the media track the height of a line and how far the text is scrolled.
		/// </summary>
		private void ReportScroll()
		{
			ScriptController.Current.ReportScroll(this, Font.Height, 1 - GetPositionFromCharIndex(0).Y);
		}

		/// <summary>
		/// How far down the text charPos lies, in lines of the editor's font.
		/// </summary>
		private float OnCharToLineRequested(object sender, float charPos)
		{
			return (GetPositionFromCharIndex((int)charPos).Y - GetPositionFromCharIndex(0).Y) / (float)Font.Height;
		}

		/// <summary>
		/// The start of the shown line lineLoc, or the end of the text below the last line.
		/// </summary>
		private int OnLineToCharRequested(object sender, float lineLoc)
		{
			int line = (int)lineLoc;
			return line > GetLineFromCharIndex(TextLength) ? TextLength : GetFirstCharIndexFromLine(line);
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
				text.Append(line.SelectSingleNode(Messages.VALUE).InnerText);
			}

			_loading = true;
			Text = text.ToString();
			ColourDialogue(characters, true);
			Select(0, 0);
			ClearUndo();
			_shadow = Text;
			_loading = false;
			ScriptController.Current.RaiseOperationCompleted(this, false);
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
					CharacterItem character = characters != null ? ScriptParser.FindCharacterInGroup(dialogue.CharacterID, characters)
						: ScriptController.Current.RaiseCharacterRequested(this, dialogue.CharacterID);
					if (character != null)
					{
						SelectItem(dialogue);
						SelectionColor = character.TextColor.ToColor();
					}
				}
				if (report)
				{
					ScriptController.Current.RaiseProgressChanged(this, string.Empty, string.Empty, (i + 1) * 100f / items.Count);
				}
			}
		}

		/// <summary>
		/// Selects the item's text without the line breaks it ends on: Mono's RichTextBox misplaces
		/// a selection that ends at the start of a line (after a blank line it comes out empty, and
		/// setting its SelectionColor throws).
		/// </summary>
		private void SelectItem(BaseScriptItem item)
		{
			int start = Math.Min(item.AbsoluteStart, TextLength);
			int end = Math.Max(start, Math.Min(TextLength, item.AbsoluteEnd));
			while (end > start && GetFirstCharIndexFromLine(GetLineFromCharIndex(end)) == end)
			{
				end--;
			}
			Select(start, end - start);
		}

		/// <summary>
		/// Takes back a load: the text goes, a load not yet shown is dropped.
		/// </summary>
		public void CancelLoad()
		{
			_loadPending = false;
			_loading = true;
			Clear();
			_shadow = string.Empty;
			_loading = false;
		}

		/// <summary>
		/// Empties the editor for a closed project.
		/// </summary>
		public void ClearProject()
		{
			CancelLoad();
			ClearUndo();
			_currentItem = null;
			_projectPath = string.Empty;
		}

		/// <summary>
		/// After a project's text is loaded: the caret goes to the start, the editor's own undo is
		/// emptied.
		/// </summary>
		public void FinishLoad()
		{
			Select(0, 0);
			ScrollToCaret();
			ClearUndo();
			_shadow = Text;
		}

		/// <summary>
		/// Ends the playback highlight: the selection shrinks to its start.
		/// </summary>
		public void EndHighlight()
		{
			Select(SelectionStart, 0);
		}

		public void CutSelection()
		{
			_editName = Messages.CUT;
			Cut();
			_editName = null;
		}

		public void CopySelection()
		{
			Copy();
		}

		/// <summary>
		/// Pastes the clipboard's plain text, without its formatting.
		/// </summary>
		public void PastePlainText()
		{
			_editName = Messages.PASTE;
			Paste(DataFormats.GetFormat(DataFormats.Text));
			_editName = null;
		}

		/// <summary>
		/// The user changed the text: the change (what was taken out and put in at one place) becomes
		/// an undo record, the items behind it move with the text, and the project is marked changed.
		/// Typing on where the last typing ended, or deleting on where the last deletion was, joins
		/// that record unless it is the saved state.
		/// </summary>
		private void RecordEdit()
		{
			string text = Text;
			int start = 0;
			int limit = Math.Min(Math.Min(_shadow.Length, text.Length), SelectionStart);
			while (start < limit && _shadow[start] == text[start])
			{
				start++;
			}
			int same = 0;
			while (same < _shadow.Length - start && same < text.Length - start
				&& _shadow[_shadow.Length - 1 - same] == text[text.Length - 1 - same])
			{
				same++;
			}
			string removed = _shadow.Substring(start, _shadow.Length - start - same);
			string inserted = text.Substring(start, text.Length - start - same);
			_shadow = text;
			if (removed.Length == 0 && inserted.Length == 0)
			{
				return;
			}

			string name = _editName != null ? _editName : inserted.Length > 0 ? Messages.TYPING : Messages.DELETE;
			TextEdit last = _lastEdit != null && _lastEdit.Description == name && !UndoManager.Instance.IsAtSavePoint() ? (TextEdit)_lastEdit.Data : null;
			if (last != null && name == Messages.TYPING && removed.Length == 0 && start == last.Start + last.Inserted.Length)
			{
				last.Inserted += inserted;
			}
			else if (last != null && name == Messages.DELETE && start == last.Start)
			{
				last.Removed += removed;
			}
			else if (last != null && name == Messages.DELETE && start + removed.Length == last.Start)
			{
				last.Removed = removed + last.Removed;
				last.Start = start;
			}
			else
			{
				last = null;
			}

			if (last != null)
			{
				MoveItems(last.Items, start, removed.Length, inserted.Length);
				last.After = Offsets(last.Items);
			}
			else
			{
				TextEdit edit = new TextEdit();
				edit.Start = start;
				edit.Removed = removed;
				edit.Inserted = inserted;
				edit.Items = AllItems();
				edit.Before = Offsets(edit.Items);
				MoveItems(edit.Items, start, removed.Length, inserted.Length);
				edit.After = Offsets(edit.Items);
				UndoAction action = new UndoAction();
				action.Description = name;
				action.Data = edit;
				action.Apply += ApplyEdit;
				UndoManager.Instance.Add(action);
				_lastEdit = action;
			}
			// Mono's box does not redraw the lines below a joined line break by itself.
			if (removed.IndexOf('\n') >= 0)
			{
				Invalidate();
			}
			ScriptController.Current.SetModified(this, true);
		}

		/// <summary>
		/// Takes an edit back (redo false) or makes it again: the text, the items' places and the
		/// dialogue colours of the text put back; that text is selected.
		/// </summary>
		private void ApplyEdit(UndoAction action, bool redo)
		{
			TextEdit edit = (TextEdit)action.Data;
			string from = redo ? edit.Removed : edit.Inserted;
			string to = redo ? edit.Inserted : edit.Removed;
			int[] offsets = redo ? edit.After : edit.Before;
			_applying = true;
			Select(edit.Start, from.Length);
			SelectedText = to;
			for (int i = 0; i < edit.Items.Length; i++)
			{
				edit.Items[i].AbsoluteStart = offsets[2 * i];
				edit.Items[i].AbsoluteEnd = offsets[2 * i + 1];
			}
			Select(edit.Start, to.Length);
			SelectionColor = ForeColor;
			foreach (BaseScriptItem item in edit.Items)
			{
				DialogueScriptItem dialogue = item as DialogueScriptItem;
				int start = Math.Max(edit.Start, item.AbsoluteStart);
				int end = Math.Min(edit.Start + to.Length, item.AbsoluteEnd);
				CharacterItem character = dialogue != null && start < end ? ScriptController.Current.RaiseCharacterRequested(this, dialogue.CharacterID) : null;
				if (character != null)
				{
					Select(start, end - start);
					SelectionColor = character.TextColor.ToColor();
				}
			}
			Select(edit.Start, to.Length);
			ScrollToCaret();
			Invalidate();
			_shadow = Text;
			_applying = false;
			ScriptController.Current.SetModified(this, !UndoManager.Instance.IsAtSavePoint());
		}

		/// <summary>
		/// The script's items (spoken and silent), each once.
		/// </summary>
		private BaseScriptItem[] AllItems()
		{
			HashSet<BaseScriptItem> all = new HashSet<BaseScriptItem>(Items);
			MainForm window = ScriptController.Current.GetDocument(this);
			if (window != null)
			{
				all.UnionWith(window.SilentItems);
			}
			return new List<BaseScriptItem>(all).ToArray();
		}

		private static int[] Offsets(BaseScriptItem[] items)
		{
			int[] offsets = new int[2 * items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				offsets[2 * i] = items[i].AbsoluteStart;
				offsets[2 * i + 1] = items[i].AbsoluteEnd;
			}
			return offsets;
		}

		/// <summary>
		/// removed characters at start were replaced by inserted ones: the places behind move by the
		/// difference, those inside the removed text go behind the inserted text, and an item that
		/// ends where text was put in takes it.
		/// </summary>
		private static void MoveItems(BaseScriptItem[] items, int start, int removed, int inserted)
		{
			foreach (BaseScriptItem item in items)
			{
				if (item.AbsoluteStart > start)
				{
					item.AbsoluteStart = item.AbsoluteStart >= start + removed ? item.AbsoluteStart + inserted - removed : start + inserted;
				}
				if (item.AbsoluteEnd >= start)
				{
					item.AbsoluteEnd = item.AbsoluteEnd >= start + removed ? item.AbsoluteEnd + inserted - removed : start + inserted;
				}
			}
		}

		private void OnUndoStackChanged(object sender)
		{
			_lastEdit = null;
		}

		/// <summary>
		/// One recorded edit: at Start, Removed was replaced by Inserted; Before and After hold the
		/// Items' start and end around it.
		/// </summary>
		private sealed class TextEdit
		{
			public int Start;
			public string Removed;
			public string Inserted;
			public BaseScriptItem[] Items;
			public int[] Before;
			public int[] After;
		}

		/// <summary>
		/// Finds str from start up to end and, as the Windows box does, selects it (Mono's box only
		/// returns its place).
		/// </summary>
		public new int Find(string str, int start, int end, RichTextBoxFinds options)
		{
			int index = base.Find(str, start, end, options);
			if (index >= 0)
			{
				Select(index, str.Length);
			}
			return index;
		}

		/// <summary>
		/// Selects length characters from start, scrolled into view when ensureVisible is set.
		/// </summary>
		public void SelectText(int start, int length, bool ensureVisible)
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
		public void SelectRange(int start, int end, bool ensureVisible)
		{
			SelectText(start, end - start, ensureVisible);
		}

		/// <summary>
		/// Makes item the current item, which GetSelectedItem returns.
		/// </summary>
		public void SetCurrentItem(BaseScriptItem item)
		{
			_currentItem = item;
		}

		/// <summary>
		/// The item the selection is on: the pronunciation item under it, or for a selected word
		/// that has none a new one over the word (IsTempItem: not yet in the script); else the
		/// current item.
		/// </summary>
		public BaseScriptItem GetSelectedItem()
		{
			int start = SelectionStart;
			int end = start + SelectionLength;
			foreach (BaseScriptItem item in Items)
			{
				if (item.ElementType == ScriptElementType.Pronunciation && item.AbsoluteStart <= start && end <= item.AbsoluteEnd && start < item.AbsoluteEnd)
				{
					return item;
				}
			}
			string text = SelectedText;
			if (text.Trim().Length > 0 && text.IndexOf('\n') < 0)
			{
				PronunciationItem word = new PronunciationItem(PronunciationMode.Phoneme, text.Trim());
				word.AbsoluteStart = start + text.Length - text.TrimStart().Length;
				word.AbsoluteEnd = word.AbsoluteStart + word.Word.Length;
				word.IsTempItem = true;
				return word;
			}
			return _currentItem;
		}

		/// <summary>
		/// The item at location: of the items covering it, the one that starts last.
		/// </summary>
		public BaseScriptItem ItemAt(int location)
		{
			BaseScriptItem found = null;
			foreach (BaseScriptItem item in ScriptLines)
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
		public BaseScriptItem FindItemAt(int location, bool findNext, bool highlightItem)
		{
			BaseScriptItem found = ItemAt(location);
			if (found == null && findNext)
			{
				foreach (BaseScriptItem item in ScriptLines)
				{
					if (item.AbsoluteStart > location && (found == null || item.AbsoluteStart < found.AbsoluteStart))
					{
						found = item;
					}
				}
			}
			if (found != null && highlightItem)
			{
				SelectRange(found.AbsoluteStart, found.AbsoluteEnd, true);
			}
			return found;
		}

		private BaseScriptItem OnItemAtRequested(object sender, int location, bool findNext, bool highlightItem)
		{
			return FindItemAt(location, findNext, highlightItem);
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
			foreach (BaseScriptItem item in ScriptLines)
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
			foreach (BaseScriptItem item in ScriptLines)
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
			MainForm window = ScriptController.Current.GetDocument(this);
			return ItemsInRange(window != null ? window.SilentItems : new List<BaseScriptItem>(), startLoc, endLoc, ScriptElementType.None);
		}

		private List<BaseScriptItem> OnPronunciationItemsRequested(object sender, int startLoc, int endLoc)
		{
			return ItemsInRange(Items, startLoc, endLoc, ScriptElementType.Pronunciation);
		}

		/// <summary>
		/// Marks the actor's dialogue with the highlight colour; every other line loses its mark.
		/// </summary>
		private void OnHighlightLinesRequested(object sender, ActorView actor)
		{
			_highlightedCharacter = actor.CharacterId;
			Invalidate();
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

		// Mono's RichTextBox keeps SelectionBackColor but never draws it: there the highlighted
		// character's lines get a frame in the highlight colour after each paint.
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg != 0x000F || _highlightedCharacter == Guid.Empty || Type.GetType("Mono.Runtime") == null)
			{
				return;
			}
			using (Graphics graphics = CreateGraphics())
			using (Pen pen = new Pen(SystemColors.Highlight))
			{
				foreach (BaseScriptItem item in Items)
				{
					DialogueScriptItem dialogue = item as DialogueScriptItem;
					if (dialogue != null && dialogue.CharacterID == _highlightedCharacter)
					{
						Point top = GetPositionFromCharIndex(Math.Min(item.AbsoluteStart, TextLength));
						Point bottom = GetPositionFromCharIndex(Math.Min(item.AbsoluteEnd, TextLength));
						graphics.DrawRectangle(pen, 1, top.Y, ClientSize.Width - 3, bottom.Y - top.Y + Font.Height);
					}
				}
			}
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
				ScriptController.Current.ItemAtRequested -= OnItemAtRequested;
				ScriptController.Current.TextRequested -= OnTextRequested;
				ScriptController.Current.NextItemRequested -= OnNextItemRequested;
				ScriptController.Current.PreviousItemRequested -= OnPreviousItemRequested;
				ScriptController.Current.PositionRequested -= OnPositionRequested;
				ScriptController.Current.SilentItemsRequested -= OnSilentItemsRequested;
				ScriptController.Current.PronunciationItemsRequested -= OnPronunciationItemsRequested;
				ScriptController.Current.HighlightLinesRequested -= OnHighlightLinesRequested;
				ScriptController.Current.CharacterColorChanged -= OnCharacterColorChanged;
				ScriptController.Current.CharToLineRequested -= OnCharToLineRequested;
				ScriptController.Current.LineToCharRequested -= OnLineToCharRequested;
				UndoManager.Instance.StackChanged -= OnUndoStackChanged;
			}
			base.Dispose(disposing);
		}
	}
}
