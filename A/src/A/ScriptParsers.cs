using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// Script layouts that ScriptLayoutDetector tells apart, each read by one ScriptParser.
    /// </summary>
    public enum ScriptLayout
    {
        /// <summary>A cue alone on its line, found by its indent (IndentedCueParser).</summary>
        G,
        /// <summary>A cue in capitals alone on its line, the speech below it (CapitalCueParser).</summary>
        Z,
        /// <summary>"NAME: speech" on one line (ColonCueParser).</summary>
        U,
        /// <summary>"NAME. speech" on one line, the name in capitals (PeriodCueParser).</summary>
        S,
        /// <summary>Nothing detected: everything is narration (PlainTextParser).</summary>
        O,
        /// <summary>The program's own preset format.</summary>
        W
    }

    /// <summary>
    /// Detects the layout of a script whose lines are the children of a node (text in Messages.VALUE, the
    /// indent in the "indent" attribute). The layout with the most cue lines wins; fewer than two cue
    /// lines of any layout means none was found.
    /// </summary>
    public sealed class ScriptLayoutDetector
    {
        internal static readonly Regex ColonCue = new Regex(@"^([A-Za-z][A-Za-z0-9'\- ]{0,29}):\s*(\S.*)$");
        internal static readonly Regex PeriodCue = new Regex(@"^([A-Z][A-Z0-9'\- ]{0,29})\.\s+(\S.*)$");

        private readonly XmlDocument document;
        private int firstLine;
        private List<int> markedLines = new List<int>();

        public ScriptLayoutDetector(XmlDocument document)
        {
            this.document = document;
        }

        /// <summary>Index of the first cue line of the detected layout.</summary>
        public int FirstLine
        {
            get { return firstLine; }
        }

        /// <summary>Indices of the cue lines of the detected layout.</summary>
        public List<int> MarkedLines
        {
            get { return markedLines; }
        }

        public ScriptLayout Detect(XmlNode scriptNode)
        {
            List<string> lines = new List<string>();
            List<int> indents = new List<int>();
            foreach (XmlNode line in scriptNode.ChildNodes)
            {
                lines.Add(line.SelectSingleNode(Messages.VALUE).InnerText);
                indents.Add(Indent(line));
            }
            Dictionary<ScriptLayout, List<int>> found = new Dictionary<ScriptLayout, List<int>>();
            foreach (ScriptLayout layout in new ScriptLayout[] { ScriptLayout.G, ScriptLayout.Z, ScriptLayout.U, ScriptLayout.S })
            {
                found[layout] = new List<int>();
            }
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                // An inline cue may stand at the start of any line of a paragraph; each one counts.
                string[] paragraphLines = lines[i].Split(new string[] { StringTable.G(2268) }, StringSplitOptions.None);
                int colonCues = paragraphLines.Count(line => IsInlineCue(ColonCue, line.Trim()));
                int periodCues = paragraphLines.Count(line => IsInlineCue(PeriodCue, line.Trim()));
                if (colonCues > 0)
                {
                    found[ScriptLayout.U].AddRange(Enumerable.Repeat(i, colonCues));
                }
                else if (periodCues > 0)
                {
                    found[ScriptLayout.S].AddRange(Enumerable.Repeat(i, periodCues));
                }
                else if (IsCueAlone(text))
                {
                    int next = i + 1;
                    while (next < lines.Count && lines[next].Trim().Length == 0)
                    {
                        next++;
                    }
                    if (next < lines.Count && lines[next].Trim() != lines[next].Trim().ToUpper())
                    {
                        found[ScriptLayout.Z].Add(i);
                        if (indents[i] > indents[next])
                        {
                            found[ScriptLayout.G].Add(i);
                        }
                    }
                }
            }
            // A cue found by its indent is also a cue in capitals: the indent decides when most of them
            // stand deeper than their speech.
            ScriptLayout result = ScriptLayout.O;
            int best = 1;
            foreach (ScriptLayout layout in new ScriptLayout[] { ScriptLayout.U, ScriptLayout.S, ScriptLayout.Z })
            {
                if (found[layout].Count > best)
                {
                    best = found[layout].Count;
                    result = layout;
                }
            }
            if (result == ScriptLayout.Z && found[ScriptLayout.G].Count * 2 > found[ScriptLayout.Z].Count)
            {
                result = ScriptLayout.G;
            }
            if (result != ScriptLayout.O)
            {
                markedLines = found[result];
                firstLine = markedLines[0];
            }
            return result;
        }

        internal static int Indent(XmlNode line)
        {
            int indent = 0;
            if (line.Attributes != null && line.Attributes["indent"] != null)
            {
                int.TryParse(line.Attributes["indent"].Value, out indent);
            }
            return indent;
        }

        /// <summary>A name and then speech with lower-case letters, which a scene heading lacks.</summary>
        internal static bool IsInlineCue(Regex pattern, string text)
        {
            Match match = pattern.Match(text);
            return match.Success
                && match.Groups[2].Value != match.Groups[2].Value.ToUpper()
                && match.Groups[1].Value.Trim().Split(' ').Length <= 3;
        }

        private static bool IsCueAlone(string text)
        {
            string name = VoiceTools.ReplaceSpans(text, Messages.STRNG_BRACKET_OPEN, Messages.BRACKET_CLOSE, "").Trim();
            return name.Length > 0 && name.Length < 30 && name == name.ToUpper() && ScriptParser.IsCenterTextCharacter(name.ToLower());
        }
    }

    /// <summary>
    /// Reads cues alone on their line that stand deeper than the speech below them.
    /// </summary>
    internal sealed class IndentedCueParser : CapitalCueParser
    {
        public IndentedCueParser(XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
            : base(scriptNode, skipExtraneousText, handleROBERTAE)
        {
            this._sourceType = ScriptLayout.G;
        }

        public override void IdentifyCharacters(List<CharacterItem> storedCharacters)
        {
            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_CHARACTERS);
            storedCharacters.Clear();
            this._speakerNames.Clear();
            CharacterItem narrator = new CharacterItem(Messages.NARRATOR, VoiceTools.NarratorId);
            narrator.Orphan = false;
            storedCharacters.Add(narrator);
            XmlNodeList lines = _scriptNode.ChildNodes;
            for (int index = 0; index < lines.Count; index++)
            {
                string value = VoiceTools.ReplaceSpans(lines[index].SelectSingleNode(Messages.VALUE).InnerText, Messages.STRNG_BRACKET_OPEN, Messages.BRACKET_CLOSE, "").Trim();
                int next = index + 1;
                while (next < lines.Count && lines[next].SelectSingleNode(Messages.VALUE).InnerText.Trim().Length == 0)
                {
                    next++;
                }
                if (!isStartScene(index) && next < lines.Count && value.Length > 0 && value.Length < 30
                    && value == value.ToUpper() && ScriptLayoutDetector.Indent(lines[index]) > ScriptLayoutDetector.Indent(lines[next])
                    && IsCenterTextCharacter(value.ToLower()))
                {
                    string name = value.ToLower();
                    CharacterItem character = FindCharacterByName(name, storedCharacters);
                    if (character == null)
                    {
                        character = new CharacterItem(name, Guid.NewGuid());
                        storedCharacters.Add(character);
                    }
                    _speakerNames.Add(index, character.ID);
                }
                setProgressBar(index + 1, 2, lines.Count);
            }
        }
    }

    /// <summary>
    /// Reads "NAME: speech" lines: the cue and its colon are the silent part, the speech runs to the
    /// next cue or the end of the paragraph. A paragraph of the script may hold several lines joined
    /// by the load's separator; a cue at the start of any of them begins a new speech there.
    /// </summary>
    internal class ColonCueParser : ScriptParser
    {
        private readonly Regex cuePattern;
        // Keyed, as _speakerNames is here, by where the cue's line starts in the script text.
        private readonly SortedDictionary<int, int> cueLengths = new SortedDictionary<int, int>();
        private readonly SortedDictionary<int, int> cueParagraphs = new SortedDictionary<int, int>();

        public ColonCueParser(XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
            : this(ScriptLayout.U, ScriptLayoutDetector.ColonCue, scriptNode, skipExtraneousText, handleROBERTAE)
        {
        }

        protected ColonCueParser(ScriptLayout sourceType, Regex cuePattern, XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
            : base(sourceType, scriptNode, skipExtraneousText, handleROBERTAE)
        {
            this.cuePattern = cuePattern;
        }

        public override void IdentifyCharacters(List<CharacterItem> storedCharacters)
        {
            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_CHARACTERS);
            storedCharacters.Clear();
            this._speakerNames.Clear();
            cueLengths.Clear();
            cueParagraphs.Clear();
            CharacterItem narrator = new CharacterItem(Messages.NARRATOR, VoiceTools.NarratorId);
            narrator.Orphan = false;
            storedCharacters.Add(narrator);
            XmlNodeList lines = _scriptNode.ChildNodes;
            for (int index = 0; index < lines.Count; index++)
            {
                int lineStart = _indexStarts[index];
                foreach (string value in lines[index].SelectSingleNode(Messages.VALUE).InnerText.Split(new string[] { StringTable.G(2268) }, StringSplitOptions.None))
                {
                    string text = value.TrimStart();
                    if (!isStartScene(index) && ScriptLayoutDetector.IsInlineCue(cuePattern, text.TrimEnd()))
                    {
                        string name = cuePattern.Match(text.TrimEnd()).Groups[1].Value.Trim();
                        if (IsCenterTextCharacter(name))
                        {
                            CharacterItem character = FindCharacterByName(name, storedCharacters);
                            if (character == null)
                            {
                                character = new CharacterItem(name, Guid.NewGuid());
                                storedCharacters.Add(character);
                            }
                            _speakerNames.Add(lineStart, character.ID);
                            cueParagraphs.Add(lineStart, index);
                            // The silent part runs to the end of the separator after the name.
                            cueLengths.Add(lineStart, value.Length - text.Length + text.IndexOf(name) + name.Length + 1);
                        }
                    }
                    lineStart += value.Length + StringTable.G(2268).Length;
                }
                setProgressBar(index + 1, 2, lines.Count);
            }
        }

        public override void IdentifyDialogue(ScriptVoxData script, List<CharacterItem> storedCharacters)
        {
            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_DIALOGUE);
            int previousParagraph = -1;
            foreach (KeyValuePair<int, Guid> speaker in _speakerNames)
            {
                int paragraph = cueParagraphs[speaker.Key];
                // Lines of the paragraph before its first cue stay narration.
                if (paragraph != previousParagraph && speaker.Key > _indexStarts[paragraph])
                {
                    DialogueScriptItem narration = new DialogueScriptItem(VoiceTools.NarratorId);
                    narration.AbsoluteStart = _indexStarts[paragraph];
                    narration.AbsoluteEnd = speaker.Key - 1;
                    script.Actions.Add(narration);
                }
                previousParagraph = paragraph;
                findStoredCharacterByID(storedCharacters, speaker.Value).Orphan = false;
                SilentScriptItem cue = new SilentScriptItem(speaker.Value);
                cue.AbsoluteStart = speaker.Key;
                cue.AbsoluteEnd = speaker.Key + cueLengths[speaker.Key];
                script.Action.Add(cue);
                DialogueScriptItem dialogue = new DialogueScriptItem(speaker.Value);
                dialogue.LineNumber = paragraph;
                dialogue.AbsoluteStart = speaker.Key;
                dialogue.AbsoluteEnd = _indexStarts[paragraph + 1] - 1;
                int next = FindNextSpeakerLine(speaker.Key);
                if (next >= 0 && next < dialogue.AbsoluteEnd)
                {
                    dialogue.AbsoluteEnd = next - 1;
                }
                script.Actions.Add(dialogue);
            }
            script.SceneHeaders.AddRange(_sceneHeaders.Values);
            GatherOutBlockFromHeaders(script.Actions);
            ScriptController.Current.RaiseParseFinished(this);
        }
    }

    /// <summary>
    /// Reads "NAME. speech" lines with the name in capitals.
    /// </summary>
    internal sealed class PeriodCueParser : ColonCueParser
    {
        public PeriodCueParser(XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
            : base(ScriptLayout.S, ScriptLayoutDetector.PeriodCue, scriptNode, skipExtraneousText, handleROBERTAE)
        {
        }
    }

    /// <summary>
    /// Plain text: every line is narration.
    /// </summary>
    internal sealed class PlainTextParser : ScriptParser
    {
        public PlainTextParser(XmlNode scriptNode, bool skipExtraneousText, bool handleROBERTAE)
            : base(ScriptLayout.O, scriptNode, skipExtraneousText, handleROBERTAE)
        {
        }

        public override void IdentifyCharacters(List<CharacterItem> storedCharacters)
        {
            storedCharacters.Clear();
            CharacterItem narrator = new CharacterItem(Messages.NARRATOR, VoiceTools.NarratorId);
            narrator.Orphan = false;
            storedCharacters.Add(narrator);
        }

        public override void IdentifyDialogue(ScriptVoxData script, List<CharacterItem> storedCharacters)
        {
            ScriptController.Current.RaiseStatusChanged(this, Messages.PARSING_FOR_DIALOGUE);
            script.SceneHeaders.AddRange(_sceneHeaders.Values);
            GatherOutBlockFromHeaders(script.Actions);
            ScriptController.Current.RaiseParseFinished(this);
        }
    }
}
