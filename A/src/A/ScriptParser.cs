/*
 * Base class for parsing a script whose lines are child nodes of an XML element, each with a value
 * node and a line-number node. The constructor scans the opening lines, up to 37, for a credits
 * line, the fade-in opening and dates, then records each line's character offset in _indexStarts.
 * FindSceneHeaders fills _sceneHeaders and _lineNumberMatch. Subclasses then implement
 * IdentifyCharacters to map cue line indices to character IDs in _speakerNames, and
 * IdentifyDialogue to turn those into script items. Shared helpers match names and IDs, screen
 * candidate names, find the next cue and fill uncovered lines with narrator items; status and
 * progress go through ScriptController.Current.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;
using ZalriDor.ScreenplayViewer;

namespace A
{
    public abstract class ScriptParser
    {
        protected XmlNode _scriptNode;
        protected List<string> _contents;
        /// <summary>
        /// _indexStarts[i] is line i's offset in the text formed by joining all line values with
        /// one separator character each; it has one more entry than there are lines, the last being
        /// the total length.
        /// </summary>
        protected List<int> _indexStarts;
        /// <summary>
        /// One entry per line index in the order FindSceneHeaders reaches it: the parsed line
        /// number for a non-blank line, 10000 for a blank one.
        /// </summary>
        protected List<int> _lineNumberMatch;

        /// <summary>
        /// Stays -1 unless setupContents finds a line the document checker accepts, in which case
        /// it holds that line's index.
        /// </summary>
        protected int _startScriptIndex;
        protected string _creditsLine;
        /// <summary>
        /// The first text after the fade-in marker: either the rest of the marker's own line or the
        /// next non-empty line.
        /// </summary>
        protected string _firstLineFlush;
        protected DateTime _foundDate;
        /// <summary>
        /// Holds the opening text gathered between that first line and _startScriptIndex; it is set
        /// only when setupContents finds the start.
        /// </summary>
        protected string _continuityScriptDate;
        protected int _lastUneditedLineNumber;

        /// <summary>
        /// Maps a cue line index to a character ID; being sorted, its keys visit cues in script
        /// order.
        /// </summary>
        protected SortedDictionary<int, Guid> _speakerNames;
        /// <summary>
        /// Maps a cue line index to that line's raw text.
        /// </summary>
        protected SortedDictionary<int, string> _scenePlusLines;
        /// <summary>
        /// Maps a header line index to its header item; isStartScene tests these keys.
        /// </summary>
        protected SortedDictionary<int, HeaderScriptItem> _sceneHeaders;
        /// <summary>
        /// Maps an index into _contents to the flag ContainsWord returned for that entry.
        /// </summary>
        protected SortedDictionary<int, bool> _specialNames;

        /// <summary>
        /// Raises the line-number limit in FindSceneHeaders, which accepts numbers below
        /// _actorsCount + 250.
        /// </summary>
        protected int _actorsCount;

        protected ScriptLayout _sourceType;
        protected bool _skipExtraneousText;
        protected bool _handleROBERTAE;

        public ScriptParser(ScriptLayout sourceType, XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
        {
            this._contents = new List<string>();
            this._indexStarts = new List<int>();
            this._lineNumberMatch = new List<int>();
            _startScriptIndex = -1;
            this._creditsLine = string.Empty;
            this._firstLineFlush = string.Empty;
            this._foundDate = DateTime.MinValue;
            this._continuityScriptDate = string.Empty;
            this._speakerNames = new SortedDictionary<int, Guid>();
            this._scenePlusLines = new SortedDictionary<int, string>();

            this._sceneHeaders = new SortedDictionary<int, HeaderScriptItem>();
            this._specialNames = new SortedDictionary<int, bool>();

            this._sourceType = sourceType;

            this._skipExtraneousText = skipExtraneousText;
            this._handleROBERTAE = handleROBERTAE;

            this._scriptNode = scriptNode;

            // Runs before _indexStarts is built and reads the scriptNode argument directly.
            this.setupContents(scriptNode);

            ScriptController.Current.RaiseStatusChanged(this, "Processing base document structure");
            int cnt = 0;
            _scenePlusLines.Clear();
            _speakerNames.Clear();
            _sceneHeaders.Clear();
            _specialNames.Clear();
            _indexStarts.Clear();
            int indx = 0;
            foreach (XmlNode currLineNode in this._scriptNode.ChildNodes)
            {
                this._indexStarts.Add(indx);
                XmlNode valueNode = currLineNode.SelectSingleNode(A.Messages.VALUE);
                // Each line adds its untrimmed length plus one for a separator. Example: lines AB,
                // empty and CDE give 0, 3 and 4, with a final total of 8.
                indx += valueNode.InnerText.Length + 1;

                cnt++;

                setProgressBar(cnt, 1, this._scriptNode.ChildNodes.Count);
            }
            // This closing total lets code read _indexStarts[i + 1] for the last line i.
            this._indexStarts.Add(indx);
        }

        public int Actors
        {
            get
            {
                return this._actorsCount;
            }
            set
            {
                this._actorsCount = value;
            }
        }

        #region Returned Methods

        public List<int> LineNumberMatch
        {
            get { return this._lineNumberMatch; }
        }

        public bool SkipExtraneousText
        {
            get { return this._skipExtraneousText; }
            set { this._skipExtraneousText = value; }
        }

        public bool HandleROBERTAE
        {
            get { return this._handleROBERTAE; }
            set { this._handleROBERTAE = value; }
        }

        public string FirstLineFlush
        {
            get { return this._firstLineFlush; }
        }

        public string CreditsLine
        {
            get { return this._creditsLine; }
        }

        public DateTime FoundDate
        {
            get { return this._foundDate; }
        }

        public string ContinuityScriptDate
        {
            get { return this._continuityScriptDate; }
        }

        #endregion

        /// <summary>
        /// Scans the opening lines in order. Before the start it keeps the first short line as
        /// credits; a line containing Messages.FADE_IN marks the fade-in, and the text after it
        /// becomes _firstLineFlush. Lines after that are gathered as opening text. It returns as
        /// soon as the checker accepts a line, recording that index.
        /// </summary>
        private void setupContents(XmlNode scriptNode)
        {
            MainForm checker = ScriptController.Current.GetDocument(null);
            bool foundStart = false;
            bool foundFadeIn = false;
            string previousLine = string.Empty;
            string openingText = string.Empty;

            int cnt = 0;
            foreach (XmlNode valueNode in scriptNode)
            {
                string line = valueNode.SelectSingleNode(A.Messages.VALUE).InnerText.Trim();

                string lineLower = line.ToLower();
                bool breakLoop = false;
                // The first line the checker takes as a word or character line ends the scan, and
                // the opening text gathered so far is kept.
                if (checker.ContainsWord(line, ref breakLoop) || checker.IsCharacterLine(line))
                {
                    _continuityScriptDate = openingText.Trim();
                    _startScriptIndex = cnt;
                    return;
                }

                // Opening text is gathered only after the start; a blank line is kept only when
                // the line before it was non-blank, so a run of blanks collapses to one line
                // break.
                if ((false == foundFadeIn) && foundStart)
                {
                    if ((previousLine != string.Empty) || (line.Trim().Length != 0))
                    {
                        openingText += line.Trim() + A.Messages.LINE_BREAK;
                    }
                }
                // This check comes before the marker search, so the marker line is never taken as
                // its own first line; the next non-empty line is.
                if (foundFadeIn)
                {
                    if (line.Length > 0)
                    {
                        foundFadeIn = false;
                        foundStart = true;
                        _firstLineFlush = line;
                    }
                }
                if (false == foundStart)
                {
                    // Each of the four tests implies Contains, so any line containing the marker
                    // matches.
                    if (
                        (lineLower == Messages.FADE_IN)
                        || lineLower.EndsWith(Messages.FADE_IN)
                        || lineLower.StartsWith(Messages.FADE_IN)
                        || lineLower.Contains(Messages.FADE_IN)
                        )
                    {
                        foundFadeIn = true;
                        if (false == lineLower.EndsWith(Messages.FADE_IN))
                        {
                            int idx = lineLower.IndexOf(Messages.FADE_IN);
                            if (-1 != idx)
                            {
                                // idx2 is two characters past where the marker begins; if idx2 + 1
                                // < Length - 1 and the character at idx2 is neither letter nor
                                // digit, the trimmed rest from idx2 becomes _firstLineFlush and
                                // the start is set at once. Example: a match at index 10 of a
                                // 20-character line gives idx2 12, and 13 < 19 holds.
                                int idx2 = idx + 2;
                                if (idx2 + 1 < (lineLower.Length - 1))
                                {
                                    if (false == char.IsLetterOrDigit(lineLower[idx2]))
                                    {
                                        foundStart = true;
                                        foundFadeIn = false;
                                        _firstLineFlush = line.Substring(idx2).Trim();
                                    }
                                }
                            }
                        }
                    }
                }
                if ((false == foundFadeIn) && (false == foundStart) && (line.Length > 0))
                {
                    // Before any fade-in, the first non-empty line shorter than 60 characters is
                    // kept as the credits line; later lines never replace it.
                    if (line.Length < 60)
                    {
                        if (_creditsLine.Length == 0)
                        {
                            _creditsLine = line;
                        }
                    }
                }
                // Extract post-production date line, e.g., January 26, 2009
                if (false == foundFadeIn)
                {
                    // Skipped while foundFadeIn is set, including on a marker line whose text runs
                    // on to the next line; the latest date parsed wins, and since _foundDate
                    // starts at DateTime.MinValue, any successful parse replaces it.
                    char[] splitter2 = new char[] { ' ', '-', ':', '?', '!', ';' };
                    IFormatProvider dtProvider = FileCulture.FormatProvider();
                    foreach (string word in line.Split(splitter2))
                    {
                        DateTime dt = DateTime.MinValue;
                        // Parse standard DateTime formats.
                        if (DateTime.TryParse(word, dtProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                        {
                            if (dt > _foundDate)
                            {
                                _foundDate = dt;
                            }
                        }
                    }
                    foreach (string be in new string[] { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" })
                    {
                        // The whole tail from a month abbreviation is parsed as one string, so a
                        // date that the word split broke apart can still be read; only the first
                        // occurrence of each abbreviation is tried.
                        int indxx = lineLower.IndexOf(be);
                        if (-1 != indxx)
                        {
                            DateTime dt = DateTime.MinValue;
                            if (DateTime.TryParse(lineLower.Substring(indxx), dtProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                            {
                                // Later in script tends to be when it was finalized.
                                if (dt > _foundDate)
                                {
                                    _foundDate = dt;
                                }
                            }

                        }
                    }
                }
                cnt++;
                // _startScriptIndex is still -1 here because it is set only just before returning,
                // so at most 37 lines are scanned.
                if (cnt > 36)
                {
                    if (_startScriptIndex == -1)
                    {
                        /* bail */
                        break;
                    }
                }
                previousLine = line;
            }
        }

        #region Methods that Subclasses must Implement

        /// <summary>
        /// Identify the likely character names for the script.  
        /// </summary>
        /// <param name="listOfCharacters"></param>
        public abstract void IdentifyCharacters(List<CharacterItem> listOfCharacters);

        /// <summary>
        /// Iterate through the paragraphs, and identify the actual dialogue
        /// they contain.  Do not, however, strip out the names and parentheticals.
        /// This [mostly] to make indexing and segmenting easier later on.
        /// </summary>
        /// <param name="script"></param>
        /// <param name="listOfCharacters"></param>
        public abstract void IdentifyDialogue(ScriptVoxData script, List<CharacterItem> listOfCharacters);

        /// <summary>
        /// Makes the first non-blank line a header. Then it adds each later line with no lower-case
        /// letters, more than five trimmed characters and a line number below _actorsCount + 250,
        /// if the checker calls it a character line or its first and last words match as a scene
        /// number.
        /// </summary>
        public virtual void FindSceneHeaders()
        {
            _sceneHeaders.Clear();
            ScriptController.Current.RaiseStatusChanged(this, Messages.FIND_CHARACTER_NAMES);
            MainForm checker = ScriptController.Current.GetDocument(null);

            string lineLower = string.Empty;

            int lineThatMightBeNumber = -1;

            for (int loop = 0; loop < _scriptNode.ChildNodes.Count; loop++)
            {
                XmlNode extractedChild = this._scriptNode.ChildNodes[loop];
                XmlNode valueChild = extractedChild.SelectSingleNode(A.Messages.VALUE);
                XmlNode lineNumberChild = extractedChild.SelectSingleNode(A.Messages.LINENUMBER);

                // Leading blank lines add 10000 to _lineNumberMatch; the first non-blank line adds
                // its parsed number and ends this search.
                if (valueChild.InnerText.Trim().Length > 0)
                {
                    _lineNumberMatch.Add(int.Parse(lineNumberChild.InnerText));
                    lineThatMightBeNumber = loop;
                    break;
                }
                else
                {
                    _lineNumberMatch.Add(10000);
                }
            }


            // Needs a non-blank line: with none, lineThatMightBeNumber stays -1 and
            // _indexStarts[-1] throws ArgumentOutOfRangeException.
            HeaderScriptItem dataItem = new HeaderScriptItem();
            dataItem.LineNumber = lineThatMightBeNumber;
            dataItem.AbsoluteStart = this._indexStarts[lineThatMightBeNumber];
            dataItem.AbsoluteEnd = this._indexStarts[lineThatMightBeNumber + 1];
            _sceneHeaders.Add(lineThatMightBeNumber, dataItem);

            bool foundHeaderYet = false;
            for (int cnt = lineThatMightBeNumber + 1; cnt < this._scriptNode.ChildNodes.Count; cnt++)
            {
                
                XmlNode extractedChild = this._scriptNode.ChildNodes[cnt];
                XmlNode valueChild = extractedChild.SelectSingleNode(A.Messages.VALUE);
                XmlNode lineNumberChild = extractedChild.SelectSingleNode(A.Messages.LINENUMBER);

                // int.Parse throws FormatException when a line-number node does not hold an
                // integer.
                int number = int.Parse(lineNumberChild.InnerText);
                string content = valueChild.InnerText;

                if (content.Trim().Length > 0)
                {
                    _lineNumberMatch.Add(int.Parse(lineNumberChild.InnerText));
                }
                else
                {
                    _lineNumberMatch.Add(10000);
                }
                if (content == content.ToUpper())
                {
                    if (content.Trim().Length > 5)
                    {
                        // Example: with Actors left at 0, a line numbered 249 qualifies and one
                        // numbered 250 does not.
                        if (number < _actorsCount + 250)
                        {
                            bool possiblePlace = false;
                            if (checker.IsCharacterLine(content))
                            {
                                possiblePlace = true;
                            }

                            // Also accepts a line whose first and last words, split on Messages.SPACE, are
                            // equal and pass VoiceTools.IsSceneNumber; the two occurrences must be at different
                            // positions.
                            bool useLast = false;
                            int indexOfScene = content.IndexOf(Messages.SPACE);
                            if (-1 != indexOfScene)
                            {
                                string firstSceneWord = content.Substring(0, indexOfScene).Trim();
                                int lastIndexScene = content.LastIndexOf(Messages.SPACE);
                                if (-1 != lastIndexScene)
                                {
                                    if (indexOfScene < lastIndexScene)
                                    {
                                        string lastSceneWord = content.Substring(lastIndexScene).Trim();
                                        if (firstSceneWord == lastSceneWord)
                                        {
                                            if (VoiceTools.IsSceneNumber(firstSceneWord))
                                            {
                                                useLast = true;
                                            }
                                        }
                                    }
                                }
                            }
                            if (possiblePlace || useLast)
                            {
                                HeaderScriptItem dataItem2 = new HeaderScriptItem();
                                dataItem2.LineNumber = cnt;
                                // The header spans from this line's first offset to the next
                                // line's first offset.
                                dataItem2.AbsoluteStart = this._indexStarts[cnt];
                                int nextCount = Math.Min(this._indexStarts.Count - 1, cnt + 1);
                                dataItem2.AbsoluteEnd = this._indexStarts[nextCount];
                                _sceneHeaders.Add(cnt, dataItem2);

                                if (false == foundHeaderYet)
                                {
                                    foundHeaderYet = true;
                                }
                            }
                        }
                    }
                }
                setProgressBar(cnt, 1, this._scriptNode.ChildNodes.Count);
            }

        }

        /// <summary>
        /// Records each _contents index whose text the checker's ContainsWord accepts, with the
        /// flag that call returns; _specialNames is not cleared here, so a second call would Add
        /// existing keys and throw ArgumentException.
        /// </summary>
        public virtual void CreateSceneAndHeaderList()
        {
            MainForm checker = ScriptController.Current.GetDocument(this);
            int count = 0;
            while (count < this._contents.Count)
            {
                string currLine = _contents[count];

                bool possible = false;
                if (checker.ContainsWord(currLine, ref possible))
                {
                    _specialNames.Add(count, possible);
                }
                count++;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Linear search returning the first item with the given ID, or null when none has it.
        /// </summary>
        public static CharacterItem FindCharacterInGroup(Guid dataID, List<CharacterItem> listOfCharacters)
        {
            CharacterItem pickupItem = null;
            foreach (CharacterItem item in listOfCharacters)
            {
                if (dataID == item.ID)
                {
                    pickupItem = item;
                    break;
                }
            }
            return pickupItem;
        }

        /// <summary>
        /// True exactly when FindCharacterByName returns a match.
        /// </summary>
        protected bool ContainsCharacterName(string characterCheck, List<CharacterItem> storedCharacters)
        {
            bool found = false;
            CharacterItem pickupItem = FindCharacterByName(characterCheck, storedCharacters);
            if (null != pickupItem)
            {
                found = true;
            }

            return found;
        }

        /// <summary>
        /// Compares names case-insensitively by lower-casing both sides and returns the first
        /// match, or null.
        /// </summary>
        protected CharacterItem FindCharacterByName(string characterCheck, List<CharacterItem> storedCharacters)
        {
            CharacterItem pickupItem = null;
            foreach (CharacterItem currItem in storedCharacters)
            {
                string currCharacter = currItem.Name;
                if (characterCheck.ToLower() == currCharacter.ToLower())
                {
                    pickupItem = currItem;
                    break;
                }
            }
            return pickupItem;
        }

        /// <summary>
        /// Returns true only when the text survives every rejection below: keyword matches on the
        /// lower-cased text, the checker's word and character lists, whole integers, fully
        /// bracketed text, text without letters, and a set of endings and inner markers. Empty text
        /// has no letters, so it always yields false.
        /// </summary>
        public static bool IsCenterTextCharacter(string characterCheck)
        {
            bool found = true;
            if (characterCheck.ToLower().Contains(Messages.ROBERT_E))
            {
                found = false;
            }
            // Keywords are matched in lower case; BY must equal the whole string or end it after a
            // space.
            if ((characterCheck.ToLower().Contains(Messages.TITLE))
                || (characterCheck.ToLower().Contains(Messages.CREDITS))
                || (characterCheck.ToLower().Contains(Messages.CONTINUED))
                || (characterCheck.ToLower().Contains(Messages.CONT_D))
                || (characterCheck.ToLower().Contains(Messages.UPDATED))
                || (characterCheck.ToLower().Contains(Messages.MORE_TAG))
                || (characterCheck.ToLower().Contains(Messages.SCREEN))
                || (characterCheck.ToLower().Contains(Messages.SCRIPT))
                || (characterCheck.ToLower().Contains(Messages.REVISION))
                || (characterCheck.ToLower() == Messages.BY)
                || (characterCheck.ToLower().EndsWith(Messages.DRAFT))
                || (characterCheck.ToLower().Contains(Messages.TRANSITION))
                || (characterCheck.ToLower().EndsWith(Messages.SPACE + Messages.BY))
                )
            {
                found = false;
            }
            MainForm checker = ScriptController.Current.GetDocument(null);
            // The checker is asked only while found is still true, and always with the text in
            // upper case.
            if (found)
            {
                bool result = false;
                if (checker.ContainsWord(characterCheck.ToUpper(), ref result))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (checker.ContainsCharacter(characterCheck.ToUpper()))
                {
                    found = false;
                }
            }
            if (found)
            {
                int peopleCheckCount = 0;
                // A string that parses as an integer, such as 42, is rejected here if nothing
                // earlier rejected it.
                if (int.TryParse(characterCheck, out peopleCheckCount))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (characterCheck.StartsWith(Messages.STRNG_BRACKET_OPEN))
                {
                    if (characterCheck.EndsWith(Messages.BRACKET_CLOSE))
                    {
                        found = false;
                    }
                }
            }
            if (found)
            {
                bool onlyPunc = true;
                foreach (char someChar in characterCheck)
                {
                    if (char.IsLetter(someChar))
                    {
                        onlyPunc = false;
                    }
                }
                if (onlyPunc)
                {
                    found = false;
                }
            }
            // These tests use the text as passed, not lowered, so whether they match depends on
            // the caller's casing; CapitalCueParser passes lower-cased cue candidates.
            if (found)
            {
                if (characterCheck.EndsWith(Messages.SPACE + Messages.CONT))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (characterCheck.EndsWith(Messages.SPACE + Messages.AND + Messages.SPACE))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (characterCheck.EndsWith(Messages.POSSESSIVE_S + Messages.SPACE))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (characterCheck.Contains(Messages.STRJOIN_2))
                {
                    found = false;
                }
            }
            if (found)
            {
                if (characterCheck.Contains(Messages.ISALSO))
                {
                    found = false;
                }
            }
            return found;
        }

        /// <summary>
        /// Walks the sorted keys and returns the key after startScriptItem, or -1 when it is the
        /// last key or not a key at all. Example: keys 3, 8 and 15 give 8 for 3, and -1 for 15 or
        /// 5.
        /// </summary>
        protected int FindNextSpeakerLine(int startScriptItem)
        {
            int found = -1;
            bool foundStart = false;

            foreach (int key in this._speakerNames.Keys)
            {
                if (foundStart)
                {
                    found = key;
                    break;
                }
                else if (key == startScriptItem)
                {
                    foundStart = true;
                }
            }

            return found;
        }

        /// <summary>
        /// Fills the gaps between existing items with items carrying VoiceTools.NarratorId, the ID
        /// CapitalCueParser gives its narrator. contents must be sorted by AbsoluteStart without overlaps, since the cursor
        /// only moves forward. Each non-blank line outside every item becomes its own item, and
        /// blank lines after it extend it.
        /// </summary>
        protected void GatherOutBlockFromHeaders(List<BaseScriptItem> contents)
        {
            
            int contentIndex = 0;
            int countContents = contents.Count;

            BaseScriptItem lastItem = null;
            for (int loop = 0; loop < _scriptNode.ChildNodes.Count; loop++)
            {
                string value = _scriptNode.ChildNodes[loop].SelectSingleNode(A.Messages.VALUE).InnerText;
                // Example: with one item spanning 0 to 9 and a line at offsets 10 to 14, the item
                // ends before 10 and is the last one, so a narrator item 10 to 14 is appended; a
                // blank line at 15 then stretches it to 15.
                int itemStart = _indexStarts[loop];
                int itemEnd = _indexStarts[loop + 1] - 1;

                BaseScriptItem item = null;
                if (countContents > 0)
                {
                    item = contents[contentIndex];
                    // Moves the cursor past items that end before this line; it never moves back.
                    while ((contentIndex < (contents.Count - 1)) && (item.AbsoluteEnd < itemStart))
                    {
                        contentIndex++;
                        item = contents[contentIndex];
                    }

                    bool add = false;
                    // add is set when the cursor is on the last item and that item ends before
                    // this line, so the new item goes at the end rather than in front of it.
                    if (contentIndex == (contents.Count - 1))
                    {
                        if (item.AbsoluteEnd < itemStart)
                        {
                            add = true;
                        }
                    }
                    // The line lies wholly outside the current item.
                    if ((itemEnd < item.AbsoluteStart) || (itemStart > item.AbsoluteEnd))
                    {
                        if (value.Trim().Length > 0)
                        {
                            BaseScriptItem actingItem = new DialogueScriptItem(VoiceTools.NarratorId);
                            actingItem.AbsoluteStart = itemStart;
                            actingItem.AbsoluteEnd = itemEnd;
                            if (false == add)
                            {
                                // Inserting at the cursor places the narrator item before the
                                // later item; the cursor then points at the new item, which ends
                                // before the next line, so the while loop steps past it on the
                                // next line.
                                contents.Insert(contentIndex, actingItem);
                            }
                            else
                            {
                                contents.Add(actingItem);
                            }
                            lastItem = actingItem;
                        }
                        else
                        {
                            // A blank uncovered line extends the last narrator item made, so
                            // trailing blanks are covered.
                            if (null != lastItem)
                            {
                                if (itemEnd > lastItem.AbsoluteEnd)
                                {
                                    lastItem.AbsoluteEnd = itemEnd;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A line inside an existing item stops later blank lines from being
                        // attached to an earlier narrator item.
                        lastItem = null;
                    }

                }
                else
                {
                    // Add to the first one
                    if (value.Trim().Length > 0)
                    {
                        // With no items at all, each non-blank line becomes its own narrator item
                        // and blank lines stay uncovered.
                        BaseScriptItem actingItem = new DialogueScriptItem(VoiceTools.NarratorId);
                        actingItem.AbsoluteStart = itemStart;
                        actingItem.AbsoluteEnd = itemEnd;
                        contents.Add(actingItem);
                    }
                }
                setProgressBar(loop, 3, _scriptNode.ChildNodes.Count);
            }
        }

        /// <summary>
        /// Turns currCount out of totalCount into a percentage rounded to nearest and capped at
        /// 100; example: 2 of 3 gives 66.67 + 0.5, truncated to 67. Callers here pass subStep 1
        /// from the constructor and FindSceneHeaders, 2 from CapitalCueParser.IdentifyCharacters
        /// and 3 from GatherOutBlockFromHeaders.
        /// </summary>
        protected void setProgressBar(int currCount, int subStep, int totalCount)
        {
            float progressStepFloat = (float)currCount / (float)totalCount;
            int progressStepInt = (int)Math.Min(100f, progressStepFloat * 100f + 0.5f);
            ScriptController.Current.RaiseTaskProgress(this, subStep, progressStepInt);
        }

        /// <summary>
        /// True when the index is a header key stored by FindSceneHeaders.
        /// </summary>
        protected bool isStartScene(int itemNumber)
        {
            bool isTrue = false;
            if (_sceneHeaders.ContainsKey(itemNumber))
            {
                isTrue = true;
            }
            return isTrue;
        }

        /// <summary>
        /// Same search as FindCharacterInGroup: the first item with the ID, or null.
        /// </summary>
        protected CharacterItem findStoredCharacterByID(List<CharacterItem> storedCharacters, Guid currentSpeakerID)
        {
            CharacterItem foundItem = null;
            foreach (CharacterItem item in storedCharacters)
            {
                if (item.ID == currentSpeakerID)
                {
                    foundItem = item;
                    break;
                }
            }
            return foundItem;
        }

        #endregion
    }
}
