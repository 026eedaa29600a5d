/*
 * Finds speaker cues in a script held as XML line nodes and turns them into script items.
 * IdentifyCharacters treats a line as a cue when it is not a scene header and, once bracketed and
 * possessive spans are stripped, has no lower-case letters. It must also pass
 * IsCenterTextCharacter and be followed by ordinary text; each cue's line index and character ID
 * go into _speakerNames. IdentifyDialogue walks those indices in order and builds a silent item
 * for each cue line and a dialogue item for the text below it. It then hands the list to
 * GatherOutBlockFromHeaders so narration covers the remaining lines. Scene headers found by
 * FindSceneHeaders are excluded as cues and copied into the output, so they are meant to exist
 * before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZalriDor.ScreenplayViewer;

namespace A
{
    internal class CapitalCueParser : ScriptParser
    {
        /// <summary>
        /// Passes ScriptLayout.Z to the base constructor, which scans the opening lines and builds
        /// _indexStarts before this body runs.
        /// </summary>
        public CapitalCueParser(System.Xml.XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE) : 
            base(ScriptLayout.Z, scriptNode, skipExtraneousText, handleROBERTAE)
        {         
            
        }

        /// <summary>
        /// Rebuilds storedCharacters from scratch; a name already seen is looked up
        /// case-insensitively, so a cue that recurs reuses one ID.
        /// </summary>
        public override void IdentifyCharacters(System.Collections.Generic.List<ZalriDor.ScreenplayViewer.CharacterItem> storedCharacters)
        {

            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_CHARACTERS);
            

            // The list is rebuilt with the narrator first, under ID VoiceTools.NarratorId, which the gap-filling
            // pass gives to narration.
            storedCharacters.Clear();
            this._speakerNames.Clear();
            this._scenePlusLines.Clear();
            CharacterItem itemNarrator = new CharacterItem(Messages.NARRATOR, VoiceTools.NarratorId);
            storedCharacters.Add(itemNarrator);
            itemNarrator.Orphan = false;
            int indexStart = 0;
            foreach (XmlNode loopNode in _scriptNode.ChildNodes)
            {
                XmlNode valueNode = loopNode.SelectSingleNode(Messages.VALUE);
                string value = valueNode.InnerText;
                // Lines whose index is a scene header key are never taken as cues.
                if (false == base.isStartScene(indexStart))
                {
                    string transformValue = value;
                    // Both span pairs are removed before the case test, so an all-caps name
                    // followed by a lower-case bracketed or possessive extension still counts as
                    // upper case.
                    transformValue = VoiceTools.ReplaceSpans(transformValue, Messages.STRNG_BRACKET_OPEN, Messages.BRACKET_CLOSE, "");
                    transformValue = VoiceTools.ReplaceSpans(transformValue, Messages.SPACE + Messages.POSSESSIVE_S, Messages.SPACE + Messages.DASH_2, "");
                    string transformUpper = transformValue.ToUpper();


                    // The equality holds only when the text has no lower-case letters; empty text
                    // passes here, but IsCenterTextCharacter rejects any string without letters
                    // later.
                    if (transformUpper == transformValue)
                    {
                        // The candidate is kept in lower case, so new CharacterItem names and
                        // later lookups use lower case.
                        string noStart = transformValue.ToLower();

                        string noStartTrim = noStart.Trim();

                        bool isFound = ContainsCharacterName(noStartTrim, storedCharacters);

                        // Two following lines must exist, so the last two lines of the script are
                        // never cues.
                        if (indexStart < _scriptNode.ChildNodes.Count - 2)
                        {
                            XmlNode forwardLine = this._scriptNode.ChildNodes[indexStart + 1].SelectSingleNode(A.Messages.VALUE);
                            XmlNode forward2Line = this._scriptNode.ChildNodes[indexStart + 2].SelectSingleNode(A.Messages.VALUE);
                            string forwardValue = forwardLine.InnerText.Trim();
                            string forward2Value = forward2Line.InnerText.Trim();
                            string forwardUpper = forwardValue.ToUpper();
                            string forward2Upper = forward2Value.ToUpper();
                            bool forwardAllUpperMatch = false;
                            // A following line counts against the cue when it is 1 to 29
                            // characters long, has no lower-case letters and is not itself
                            // accepted by IsCenterTextCharacter.
                            if ((forwardUpper.Length > 0) 
                                && (forwardUpper.Length < 30) 
                                && (false == IsCenterTextCharacter(forwardUpper)) 
                                && (forwardUpper == forwardValue))
                            {
                                forwardAllUpperMatch = true;
                            }
                            if ((forward2Upper.Length > 0) 
                                && (forward2Upper.Length < 30) 
                                && (false == IsCenterTextCharacter(forward2Upper)) 
                                && (forward2Upper == forward2Value))
                            {
                                forwardAllUpperMatch = true;
                            }
                            
                            // A known name is accepted outright here; a new one needs neither
                            // following line to be such a caps line and at least one of them to be
                            // non-empty. Example: JOHN followed by Hello there. and an empty line
                            // passes, because the first has lower case and the second is empty.
                            if (isFound || ((false == forwardAllUpperMatch) && ((forwardValue.Length > 0) || (forward2Value.Length > 0))))
                            {
                                // New names must be shorter than 30 characters.
                                if (isFound || (noStartTrim.Length < 30))
                                {
                                    // Even a known name must pass IsCenterTextCharacter, which
                                    // here receives the lower-cased, trimmed text.
                                    if (IsCenterTextCharacter(noStartTrim))
                                    {
                                        CharacterItem tCharacter = null;
                                        if (false == ContainsCharacterName(noStartTrim, storedCharacters))
                                        {   
                                            tCharacter = new CharacterItem(noStartTrim, System.Guid.NewGuid());
                                            storedCharacters.Add(tCharacter);
                                        }
                                        else
                                        {
                                            tCharacter = FindCharacterByName(noStartTrim, storedCharacters);                                            
                                        }

                                        // Keys are distinct line indices within one pass, so Add
                                        // cannot collide; _scenePlusLines gets the raw line text,
                                        // not the stripped form.
                                        _speakerNames.Add(indexStart, tCharacter.ID);
                                        _scenePlusLines.Add(indexStart, value);
                                    }
                                }
                            }
                        }
                    }

                }
                indexStart++;
                base.setProgressBar(indexStart, 2, _scriptNode.ChildNodes.Count);
            }
            
        }

        /// <summary>
        /// Needs _speakerNames from IdentifyCharacters and a storedCharacters list holding every ID
        /// in it, as IdentifyCharacters leaves it.
        /// </summary>
        public override void IdentifyDialogue(ScriptVoxData sScript, List<CharacterItem> storedCharacters)
        {
            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_DIALOGUE);

            SortedDictionary<int, Guid>.KeyCollection.Enumerator keyEnum = this._speakerNames.Keys.GetEnumerator();
            while (keyEnum.MoveNext())
            {
                int keyStart = keyEnum.Current;
                Guid dataID = _speakerNames[keyStart];
                // A block may run up to the next cue, or to the last line for the final cue.
                int keyEndPre = base.FindNextSpeakerLine(keyStart);
                if (-1 == keyEndPre)
                {
                    keyEndPre = this._scriptNode.ChildNodes.Count - 1;
                }
                bool foundNewChunk = false;
                int keyEnd = keyEndPre;

                // Once a non-empty line that is not a bracketed direction has appeared, the next
                // blank line ends the block; with no such blank, keyEnd stops on keyEndPre, the
                // next cue's index.
                for (int keyLoop = keyStart + 1; keyLoop <= keyEndPre; keyLoop++)
                {
                    XmlNode nextValueChild = this._scriptNode.ChildNodes[keyLoop].SelectSingleNode(Messages.VALUE);
                    string nextValue = nextValueChild.InnerText;
                    keyEnd = keyLoop;
                    if (foundNewChunk)
                    {
                        if (nextValue.Trim().Length == 0)
                        {
                            break;
                        }
                    }

                    bool isCasting = false;
                    // A line opening with STRNG_BRACKET_OPEN counts as a direction when it has no
                    // BRACKET_CLOSE at all or ends with one; a close bracket only in the middle
                    // makes it ordinary text.
                    if (nextValue.StartsWith(Messages.STRNG_BRACKET_OPEN))
                    {
                        int closeIndex = nextValue.IndexOf(Messages.BRACKET_CLOSE);
                        bool closed = true;
                        if (-1 != closeIndex)
                        {
                            closed = false;
                            if (nextValue.EndsWith(Messages.BRACKET_CLOSE))
                            {
                                closed = true;
                            }
                        }
                        if (closed)
                        {
                            isCasting = true;
                        }
                    }
                    if ((nextValue.Length > 0) && (false == isCasting))
                    {
                        foundNewChunk = true;
                    }
                }
                CharacterItem pickupItem = base.findStoredCharacterByID(storedCharacters, dataID);
                pickupItem.Orphan = false;
                // The silent item spans the cue line itself, from its first offset to
                // _indexStarts[keyStart + 1] - 1, the separator position after it.
                SilentScriptItem actingItem = new ZalriDor.ScreenplayViewer.SilentScriptItem(dataID);
                actingItem.AbsoluteStart = this._indexStarts[keyStart];
                actingItem.AbsoluteEnd = this._indexStarts[keyStart + 1] - 1;
                sScript.Action.Add(actingItem);
                DialogueScriptItem scriptItem = new ZalriDor.ScreenplayViewer.DialogueScriptItem(dataID);
                scriptItem.LineNumber = keyStart;
                
                scriptItem.AbsoluteStart = this._indexStarts[keyStart];
                // Example: lines JOHN, Hi. and a blank give offsets 0, 5, 9, 10; with JOHN as the
                // cue at index 0, Hi. starts the chunk and the blank at index 2 breaks, so the
                // silent item is 0 to 4 and the dialogue item 0 to 9.
                scriptItem.AbsoluteEnd = this._indexStarts[keyEnd];
                // A block that runs into the final line, which is neither blank nor another
                // speaker's, takes that line too.
                if (keyEnd == this._scriptNode.ChildNodes.Count - 1 && keyEnd > keyStart && !_speakerNames.ContainsKey(keyEnd)
                    && this._scriptNode.ChildNodes[keyEnd].SelectSingleNode(Messages.VALUE).InnerText.Trim().Length > 0)
                {
                    // _indexStarts has one entry past the last line, so keyEnd + 1 is valid and
                    // the item ends on that line's final character.
                    scriptItem.AbsoluteEnd = this._indexStarts[keyEnd + 1] - 1;
                }
                // Items enter Actions in ascending cue order, which the forward-only cursor in
                // GatherOutBlockFromHeaders relies on.
                sScript.Actions.Add(scriptItem);
            }

            sScript.SceneHeaders.AddRange(this._sceneHeaders.Values);
            // Runs after every dialogue item exists, so narration fills only the lines they leave
            // uncovered.
            base.GatherOutBlockFromHeaders(sScript.Actions);

            ScriptController.Current.RaiseParseFinished(this);
        }
    }
}
