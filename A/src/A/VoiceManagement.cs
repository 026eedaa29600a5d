using System;
using System.Collections.Generic;
using System.Drawing;
using System.Speech.Synthesis;
using System.Windows.Forms;
using ScriptVOX;
using ZalriDor.ScreenplayViewer;

namespace A
{
	/// <summary>
	/// The cast panel: the project's Characters, one ActorView row each in list order, and the
	/// installed text-to-speech voices the rows choose from (Voices). RebuildRows rebuilds the rows
	/// from Characters.
	/// </summary>
	public class VoiceManagement : UserControl
	{
		private List<CharacterItem> _characters = new List<CharacterItem>();
		private List<TtsVoice> _voices = new List<TtsVoice>();

		public VoiceManagement()
		{
			ScriptController.Current.CancelPreviewsRequested += OnCancelPreviewsRequested;
			ScriptController.Current.RenameCharacterRequested += OnRenameCharacterRequested;
			ScriptController.Current.MoveCharacterUpRequested += OnMoveCharacterUpRequested;
			ScriptController.Current.ChangeCharacterRequested += OnChangeCharacterRequested;
			ScriptController.Current.MergeCharactersRequested += OnMergeCharactersRequested;
			ScriptController.Current.CharacterColorRequested += OnCharacterColorRequested;
		}

		public List<CharacterItem> Characters
		{
			get { return _characters; }
		}

		public List<TtsVoice> Voices
		{
			get { return _voices; }
		}

		public void ClearVoices()
		{
			_voices.Clear();
		}

		public void AddVoice(TtsVoice voice)
		{
			_voices.Add(voice);
		}

		/// <summary>
		/// The installed voice with the given id, or null.
		/// </summary>
		public TtsVoice FindVoice(string ttsVoiceId)
		{
			foreach (TtsVoice voice in _voices)
			{
				if (voice.Id == ttsVoiceId)
				{
					return voice;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a character at index when atIndex is set and index lies in the list, else at the
		/// end; index then holds where it went. Its row is added too.
		/// </summary>
		public void AddCharacter(CharacterItem character, bool atIndex, ref int index)
		{
			if (!atIndex || index < 0 || index > _characters.Count)
			{
				index = _characters.Count;
			}
			_characters.Insert(index, character);
			RebuildRows();
		}

		/// <summary>
		/// Rebuilds the rows: one ActorView per character, stacked in list order.
		/// </summary>
		public void RebuildRows()
		{
			SuspendLayout();
			RemoveRows();
			MainForm window = ScriptController.Current.GetDocument(this);
			JO engine = window != null ? window.Sout : null;
			foreach (CharacterItem character in _characters)
			{
				ActorView row = new ActorView(character, this, engine);
				row.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				row.SelectionRequested += OnRowSelected;
				Controls.Add(row);
			}
			LayoutRows();
			ResumeLayout();
		}

		/// <summary>
		/// Stacks the rows in the order of Controls and renumbers them.
		/// </summary>
		private void LayoutRows()
		{
			int top = AutoScrollPosition.Y;
			foreach (Control row in Controls)
			{
				row.SetBounds(0, top, ClientSize.Width, row.Height);
				top += row.Height;
				if (row.Created)
				{
					((ActorView)row).UpdatePosition();
				}
			}
		}

		/// <summary>
		/// Empties the cast and its rows.
		/// </summary>
		public void ClearCharacters()
		{
			RemoveRows();
			_characters.Clear();
		}

		private void RemoveRows()
		{
			while (Controls.Count > 0)
			{
				Control row = Controls[0];
				Controls.RemoveAt(0);
				row.Dispose();
			}
		}

		private void OnCancelPreviewsRequested(object sender)
		{
			foreach (Control row in Controls)
			{
				((ActorView)row).StopPreview();
			}
		}

		/// <summary>
		/// Renames the character of the asking row in the actor dialog.
		/// </summary>
		private CharacterItem OnRenameCharacterRequested(object sender, bool addToEnd, RenameOptions options)
		{
			ActorView actor = sender as ActorView;
			ActorState before = new ActorState(actor.Character);
			using (ActorDialog dialog = new ActorDialog(actor.Character))
			{
				if (DialogResult.OK != dialog.ShowDialog(this))
				{
					return null;
				}
				actor.Character.Name = dialog.ActorName;
			}
			actor.UpdatePosition();
			PushActorChange(Messages.RENAME_CHARACTER, before);
			ScriptController.Current.SetModified(this, true);
			return actor.Character;
		}

		private void OnMoveCharacterUpRequested(object sender, ActorView actor)
		{
			int index = _characters.IndexOf(actor.Character);
			if (index > 0)
			{
				MoveUp(index);
				UndoAction action = new UndoAction();
				action.Description = Messages.MOVE_CHARACTER_UP;
				action.Data = actor.Character;
				action.Apply += UndoMoveUp;
				UndoManager.Instance.Add(action);
				ScriptController.Current.SetModified(this, true);
			}
		}

		private void MoveUp(int index)
		{
			CharacterItem character = _characters[index];
			_characters.RemoveAt(index);
			_characters.Insert(index - 1, character);
			Controls.SetChildIndex(FindRow(character), index - 1);
			LayoutRows();
		}

		/// <summary>
		/// Undo moves the character that went below the moved one back up; redo moves it up again.
		/// </summary>
		private void UndoMoveUp(UndoAction action, bool redo)
		{
			int index = _characters.IndexOf((CharacterItem)action.Data);
			MoveUp(redo ? index : index + 1);
			UpdateModified();
		}

		/// <summary>
		/// Edits the character's name, voice gender and age and picture in the actor dialog.
		/// </summary>
		private void OnChangeCharacterRequested(object sender, ActorView actor)
		{
			CharacterItem character = actor.Character;
			ActorState before = new ActorState(character);
			using (ActorDialog dialog = new ActorDialog(character))
			{
				if (DialogResult.OK != dialog.ShowDialog(this))
				{
					return;
				}
				character.Name = dialog.ActorName;
				character.ActorGender = dialog.ActorGender;
				character.ActorAge = dialog.ActorAge;
				if (dialog.ImagePath != character.CharacterImage)
				{
					character.CharacterImage = dialog.ImagePath;
					character.ImageFromProjectFile = false;
					actor.ReloadImage();
				}
			}
			actor.UpdatePosition();
			PushActorChange(Messages.CHANGE_CHARACTER, before);
			ScriptController.Current.SetModified(this, true);
		}

		/// <summary>
		/// Offers the other characters in a menu at the mouse; the one picked takes over the row's
		/// lines and the row's character leaves the cast. With silent the project is not marked
		/// modified.
		/// </summary>
		private void OnMergeCharactersRequested(object sender, ActorView actor, bool silent)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (CharacterItem other in _characters)
			{
				if (other != actor.Character)
				{
					CharacterItem target = other;
					menu.Items.Add(other.Name.ToUpper(), null, delegate { Merge(actor, target, silent); });
				}
			}
			menu.Closed += delegate { BeginInvoke(new MethodInvoker(menu.Dispose)); };
			menu.Show(Cursor.Position);
		}

		private void Merge(ActorView actor, CharacterItem target, bool silent)
		{
			MergeChange change = new MergeChange();
			change.Merged = actor.Character;
			change.Target = target;
			change.Index = _characters.IndexOf(actor.Character);
			Merge(change);
			if (!silent)
			{
				UndoAction action = new UndoAction();
				action.Description = Messages.MERGE_CHARACTERS;
				action.Data = change;
				action.Apply += UndoMerge;
				UndoManager.Instance.Add(action);
				ScriptController.Current.SetModified(this, true);
			}
		}

		/// <summary>
		/// Gives the merged character's lines and cues to the target and takes the character, its
		/// row and its pictures out of the cast, noting in change what moved.
		/// </summary>
		private void Merge(MergeChange change)
		{
			CharacterItem merged = change.Merged;
			CharacterItem target = change.Target;
			ActorView actor = FindRow(merged);
			MainForm window = ScriptController.Current.GetDocument(this);
			change.Lines.Clear();
			change.Cues.Clear();
			foreach (BaseScriptItem item in window.ScriptItems)
			{
				DialogueScriptItem dialogue = item as DialogueScriptItem;
				if (dialogue != null && dialogue.CharacterID == merged.ID)
				{
					dialogue.CharacterID = target.ID;
					change.Lines.Add(dialogue);
				}
			}
			foreach (BaseScriptItem item in window.SilentItems)
			{
				SilentScriptItem cue = item as SilentScriptItem;
				if (cue != null && cue.CharacterID == merged.ID)
				{
					cue.CharacterID = target.ID;
					change.Cues.Add(cue);
				}
			}
			change.Pictures = ScriptController.Current.RemoveImageItems(this, merged.ID);
			_characters.Remove(merged);
			Controls.Remove(actor);
			actor.Dispose();
			LayoutRows();
			ScriptController.Current.UpdateCharacterColor(this, merged.TextColor, target.TextColor);
		}

		/// <summary>
		/// Undo gives the lines and cues back to the merged character and puts it, its row and its
		/// pictures back where they were; redo merges again.
		/// </summary>
		private void UndoMerge(UndoAction action, bool redo)
		{
			MergeChange change = (MergeChange)action.Data;
			if (redo)
			{
				Merge(change);
			}
			else
			{
				foreach (DialogueScriptItem dialogue in change.Lines)
				{
					dialogue.CharacterID = change.Merged.ID;
				}
				foreach (SilentScriptItem cue in change.Cues)
				{
					cue.CharacterID = change.Merged.ID;
				}
				_characters.Insert(change.Index, change.Merged);
				RebuildRows();
				ScriptController.Current.AddMediaItems(this, change.Pictures, false);
				ScriptController.Current.RefreshMediaTrack(this);
				ScriptController.Current.UpdateCharacterColor(this, change.Target.TextColor, change.Merged.TextColor);
			}
			UpdateModified();
		}

		private ActorView FindRow(CharacterItem character)
		{
			foreach (Control control in Controls)
			{
				ActorView row = control as ActorView;
				if (row != null && row.Character == character)
				{
					return row;
				}
			}
			return null;
		}

		private void PushActorChange(string description, ActorState before)
		{
			UndoAction action = new UndoAction();
			action.Description = description;
			action.Data = new ActorState[] { before, new ActorState(before.Character) };
			action.Apply += UndoActorChange;
			UndoManager.Instance.Add(action);
		}

		/// <summary>
		/// Puts back the character's name, voice gender and age and picture as they were before
		/// (undo) or after (redo) the actor dialog changed them.
		/// </summary>
		private void UndoActorChange(UndoAction action, bool redo)
		{
			ActorState state = ((ActorState[])action.Data)[redo ? 1 : 0];
			CharacterItem character = state.Character;
			bool imageChanged = character.CharacterImage != state.Image;
			character.Name = state.Name;
			character.ActorGender = state.Gender;
			character.ActorAge = state.Age;
			character.CharacterImage = state.Image;
			character.ImageFromProjectFile = state.FromProject;
			ActorView row = FindRow(character);
			if (imageChanged)
			{
				row.ReloadImage();
			}
			row.UpdatePosition();
			UpdateModified();
		}

		/// <summary>
		/// After an undo or redo the project counts as changed unless it is back where it was saved.
		/// </summary>
		private void UpdateModified()
		{
			ScriptController.Current.SetModified(this, !UndoManager.Instance.IsAtSavePoint());
		}

		/// <summary>
		/// The colour asked for, or the nearest one (stepping its blue part) that no other
		/// character has.
		/// </summary>
		private SerializedColor OnCharacterColorRequested(object sender, CharacterItem charItem, SerializedColor color)
		{
			SerializedColor candidate = color;
			for (int step = 0; step < 256 && ColorTaken(charItem, candidate); step++)
			{
				Color c = candidate.ToColor();
				candidate = new SerializedColor(Color.FromArgb(c.A, c.R, c.G, (c.B + 1) % 256));
			}
			return candidate;
		}

		private bool ColorTaken(CharacterItem charItem, SerializedColor color)
		{
			foreach (CharacterItem other in _characters)
			{
				if (other != charItem && other.TextColor.Equals(color))
				{
					return true;
				}
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ScriptController.Current.CancelPreviewsRequested -= OnCancelPreviewsRequested;
				ScriptController.Current.RenameCharacterRequested -= OnRenameCharacterRequested;
				ScriptController.Current.MoveCharacterUpRequested -= OnMoveCharacterUpRequested;
				ScriptController.Current.ChangeCharacterRequested -= OnChangeCharacterRequested;
				ScriptController.Current.MergeCharactersRequested -= OnMergeCharactersRequested;
				ScriptController.Current.CharacterColorRequested -= OnCharacterColorRequested;
			}
			base.Dispose(disposing);
		}

		private void OnRowSelected(object sender, ActorView actor)
		{
			foreach (Control control in Controls)
			{
				ActorView row = control as ActorView;
				if (row != null)
				{
					row.SetSelected(row == actor);
				}
			}
		}

		/// <summary>
		/// A character's name, voice gender and age and picture, as the actor dialog sets them.
		/// </summary>
		private sealed class ActorState
		{
			public CharacterItem Character;
			public string Name;
			public VoiceGender Gender;
			public VoiceAge Age;
			public string Image;
			public bool FromProject;

			public ActorState(CharacterItem character)
			{
				Character = character;
				Name = character.Name;
				Gender = character.ActorGender;
				Age = character.ActorAge;
				Image = character.CharacterImage;
				FromProject = character.ImageFromProjectFile;
			}
		}

		/// <summary>
		/// A merge: the character merged into the target, where it stood in the cast, and the
		/// lines, cues and pictures it had.
		/// </summary>
		private sealed class MergeChange
		{
			public CharacterItem Merged;
			public CharacterItem Target;
			public int Index;
			public List<DialogueScriptItem> Lines = new List<DialogueScriptItem>();
			public List<SilentScriptItem> Cues = new List<SilentScriptItem>();
			public List<ZalriDor.ScreenplayViewer.MediaTrack.MediaItem> Pictures;
		}
	}
}
