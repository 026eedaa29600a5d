/*
 * A plain holder that pairs a CharacterItem with an integer index and a marked flag, with no
 * logic. A new entry starts with no character, index -1 and unmarked.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ZalriDor.ScreenplayViewer;
using System.Speech.Synthesis;

namespace ScriptVOX
{
    internal sealed class CharacterEntry
    {
		// Fields
		private CharacterItem character = null;
		private int index = -1;
		private bool marked = false;

		// Methods
		public CharacterEntry()
		{
		}

		// Properties
		public CharacterItem Character
		{
			get
			{
				return this.character;
			}
			set
			{
				this.character = value;
			}
		}

		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}

		public bool Marked
		{
			get
			{
				return this.marked;
			}
			set
			{
				this.marked = value;
			}
		}
    }
}
