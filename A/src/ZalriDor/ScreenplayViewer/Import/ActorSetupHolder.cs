/*
 * Wraps a CharacterItem for actor setup, passing name, gender and age straight through to it and
 * keeping a separate Reassign string.
 */
using System;
using System.Speech.Synthesis;

namespace ZalriDor.ScreenplayViewer.Import
{
    public class ActorSetupHolder
    {
        #region Member Variables

        private CharacterItem _item = null;
        private string _reassign;

        #endregion

        public ActorSetupHolder(CharacterItem item)
        {
            _item = item;
            // Reassign starts as the upper-cased Messages.NONE.
            _reassign = A.Messages.NONE.ToUpper();
        }

        #region Returned Properties

        public string ActorName
        {
            // Reads the name in upper case but stores a set value unchanged, so reading it back
            // may differ from what was set.
            get { return this._item.Name.ToUpper(); }
            set { _item.Name = value; }
        }

        public VoiceGender ActorGender
        {
            get { return this._item.ActorGender; }
            set { this._item.ActorGender = value; }
        }

        public VoiceAge ActorAge
        {
            get { return this._item.ActorAge; }
            set { this._item.ActorAge = value; }
        }

        public string Reassign
        {
            get { return this._reassign; }
            set { this._reassign = value; }
        }

        /// <summary>
        /// Exposes the wrapped item itself, so changes made through it show up in this holder.
        /// </summary>
        internal CharacterItem Actor
        {
            get
            {
                return _item;
            }
        }

        #endregion
    }
}
