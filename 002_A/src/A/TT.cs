using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScriptVOX;
using ZalriDor.ScreenplayViewer;

namespace A
{
	/// <summary>
	/// The cast panel: the project's characters (G), one NT row each in list order, and the
	/// installed text-to-speech voices the rows choose from (Voices). S rebuilds the rows from G.
	/// </summary>
	public class TT : UserControl
	{
		private List<CharacterItem> _characters = new List<CharacterItem>();
		private List<NP> _voices = new List<NP>();

		public TT()
		{
			OC.G.CancelPreviewsRequested += OnCancelPreviewsRequested;
			OC.G.RenameCharacterRequested += OnRenameCharacterRequested;
			OC.G.MoveCharacterUpRequested += OnMoveCharacterUpRequested;
			OC.G.ChangeCharacterRequested += OnChangeCharacterRequested;
			OC.G.MergeCharactersRequested += OnMergeCharactersRequested;
			OC.G.CharacterColorRequested += OnCharacterColorRequested;
		}

		public List<CharacterItem> G
		{
			get { return _characters; }
		}

		public List<NP> Voices
		{
			get { return _voices; }
		}

		public void ClearVoices()
		{
			_voices.Clear();
		}

		public void AddVoice(NP voice)
		{
			_voices.Add(voice);
		}

		/// <summary>
		/// The installed voice with the given id, or null.
		/// </summary>
		public NP FindVoice(string ttsVoiceId)
		{
			foreach (NP voice in _voices)
			{
				if (voice.Z == ttsVoiceId)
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
			S();
		}

		/// <summary>
		/// Rebuilds the rows: one NT per character, stacked in list order.
		/// </summary>
		public void S()
		{
			SuspendLayout();
			RemoveRows();
			SP window = OC.G.biu(this);
			JO engine = window != null ? window.Sout : null;
			foreach (CharacterItem character in _characters)
			{
				NT row = new NT(character, this, engine);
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
					((NT)row).UpdatePosition();
				}
			}
		}

		/// <summary>
		/// Empties the cast and its rows.
		/// </summary>
		public void Z()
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
				((NT)row).StopPreview();
			}
		}

		/// <summary>
		/// Renames the character of the asking row in the actor dialog.
		/// </summary>
		private CharacterItem OnRenameCharacterRequested(object sender, bool addToEnd, RenameOptions options)
		{
			NT actor = sender as NT;
			using (ActorDialog dialog = new ActorDialog(actor.Character))
			{
				if (DialogResult.OK != dialog.ShowDialog(this))
				{
					return null;
				}
				actor.Character.Name = dialog.ActorName;
			}
			actor.UpdatePosition();
			OC.G.SetModified(this, true);
			return actor.Character;
		}

		private void OnMoveCharacterUpRequested(object sender, NT actor)
		{
			int index = _characters.IndexOf(actor.Character);
			if (index > 0)
			{
				_characters.RemoveAt(index);
				_characters.Insert(index - 1, actor.Character);
				Controls.SetChildIndex(actor, index - 1);
				LayoutRows();
				OC.G.SetModified(this, true);
			}
		}

		/// <summary>
		/// Edits the character's name, voice gender and age and picture in the actor dialog.
		/// </summary>
		private void OnChangeCharacterRequested(object sender, NT actor)
		{
			CharacterItem character = actor.Character;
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
			OC.G.SetModified(this, true);
		}

		/// <summary>
		/// Offers the other characters in a menu at the mouse; the one picked takes over the row's
		/// lines and the row's character leaves the cast. With silent the project is not marked
		/// modified.
		/// </summary>
		private void OnMergeCharactersRequested(object sender, NT actor, bool silent)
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

		private void Merge(NT actor, CharacterItem target, bool silent)
		{
			CharacterItem merged = actor.Character;
			SP window = OC.G.biu(this);
			foreach (BaseScriptItem item in window.ScriptItems)
			{
				DialogueScriptItem dialogue = item as DialogueScriptItem;
				if (dialogue != null && dialogue.CharacterID == merged.ID)
				{
					dialogue.CharacterID = target.ID;
				}
			}
			foreach (BaseScriptItem item in window.SilentItems)
			{
				SilentScriptItem cue = item as SilentScriptItem;
				if (cue != null && cue.CharacterID == merged.ID)
				{
					cue.CharacterID = target.ID;
				}
			}
			OC.G.RemoveImageItems(this, merged.ID);
			_characters.Remove(merged);
			Controls.Remove(actor);
			actor.Dispose();
			LayoutRows();
			OC.G.UpdateCharacterColor(this, merged.TextColor, target.TextColor);
			if (!silent)
			{
				OC.G.SetModified(this, true);
			}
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
				OC.G.CancelPreviewsRequested -= OnCancelPreviewsRequested;
				OC.G.RenameCharacterRequested -= OnRenameCharacterRequested;
				OC.G.MoveCharacterUpRequested -= OnMoveCharacterUpRequested;
				OC.G.ChangeCharacterRequested -= OnChangeCharacterRequested;
				OC.G.MergeCharactersRequested -= OnMergeCharactersRequested;
				OC.G.CharacterColorRequested -= OnCharacterColorRequested;
			}
			base.Dispose(disposing);
		}

		private void OnRowSelected(object sender, NT actor)
		{
			foreach (Control control in Controls)
			{
				NT row = control as NT;
				if (row != null)
				{
					row.SetSelected(row == actor);
				}
			}
		}
	}
}
