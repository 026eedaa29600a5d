/*
 * Describes how one word is to be spoken, in one of three modes: by phoneme string, by substitute
 * text, or read as a kind of value. For each mode it builds two texts: a readable preview for
 * display and the markup element that is handed to speech. SaveToXml and LoadFromXml store the
 * mode, word and three targets under fixed child names, inside an element named so that
 * PronunciationDictionary.Load finds it. Clone and AssignProperties copy the same five fields on
 * top of the base item's properties. IsTempItem is neither copied nor saved.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ZalriDor.ScreenplayViewer
{
    [Serializable]
    public class PronunciationItem : BaseScriptItem
    {
        public PronunciationItem()
            : base(ScriptElementType.Pronunciation)
        {
            _mode = PronunciationMode.Phoneme;
        }

        public PronunciationItem(PronunciationMode mode, string word)
            : base(ScriptElementType.Pronunciation)
        {
            _mode = mode;
            _word = word;
        }


        PronunciationMode _mode;
        bool _isTempItem = false;

        string _word = string.Empty;
        string _targetPhoneme = string.Empty;
        string _targetSubstitute = string.Empty;
        /// <summary>
        /// The value "None" makes CreateVoiceSayAsText spell the word out character by character.
        /// </summary>
        string _targetSayAs = "None";


        public PronunciationMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }


        public string Word
        {
            get { return _word; }
            set { _word = value; }
        }


        public string TargetPhoneme
        {
            get { return _targetPhoneme; }
            set { _targetPhoneme = value; }
        }

        public string TargetSubstitute
        {
            get { return _targetSubstitute; }
            set { _targetSubstitute = value; }
        }


        public string TargetSayAs
        {
            get { return _targetSayAs; }
            set { _targetSayAs = value; }
        }


        public bool IsTempItem
        {
            get { return _isTempItem; }
            set { _isTempItem = value; }
        }


        public override string ToString()
        {
            return _word;
        }


        public string CreateAdvisorPreviewText ()
        {
            string text = string.Empty;

            // A mode outside these three cases yields an empty string; the same holds in
            // CreateVoiceText.
            switch (_mode)
            {
                case PronunciationMode.Phoneme :
                    text = CreatePhonemeText ();
                    break;
                
                case PronunciationMode.Substitution :
                    text = CreateSubstitutionText ();
                    break;

                case PronunciationMode.SayAs:
                    text = CreateSayAsText();
                    break;
            }

            return text;
        }


        public string CreateVoiceText()
        {
            string text = string.Empty;

            switch (_mode)
            {
                case PronunciationMode.Phoneme:
                    text = CreateVoicePhonemeText();
                    break;

                case PronunciationMode.Substitution:
                    text = CreateVoiceSubstitutionText();
                    break;

                case PronunciationMode.SayAs:
                    text = CreateVoiceSayAsText();
                    break;
            }

            return text;
        }


        private string CreateVoicePhonemeText()
        {
            // Word and phoneme are inserted verbatim, e.g. word "read" with phoneme "r eh d" gives
            // <phoneme ph="r eh d">read</phoneme>.
            return "<phoneme ph=\"" + _targetPhoneme + "\">" + _word + "</phoneme>";
        }


        private string CreatePhonemeText()
        {
            return _word + " <Phoneme: " + _targetPhoneme + ">";
        }


        private string CreateVoiceSubstitutionText()
        {
            // Only the substitute is spoken; the word itself is dropped.
            return _targetSubstitute;
        }


        private string CreateSubstitutionText()
        {
            return _word + " <Substitute: " + _targetSubstitute + ">";
        }


        /// <summary>
        /// Emits character-by-character markup when TargetSayAs is "None"; any other value reads
        /// the word as that kind (its name in lower case).
        /// </summary>
        private string CreateVoiceSayAsText()
        {
            string text = string.Empty;

            if (_targetSayAs == "None")
            {
                text = "<say-as interpret-as=\"characters\">";
                text = text + _word;
                text = text + "</say-as>";
            }
            else
            {
                // For example, TargetSayAs "Date" with word "5/1" gives <say-as
                // interpret-as="date">5/1</say-as>.
                text = "<say-as interpret-as=\"" + _targetSayAs.ToLower() + "\">" + _word + "</say-as>";
            }

            return text;
        }


        private string CreateSayAsText()
        {
            return _word + " <SayAs: " + _targetSayAs + ">";
        }


        public override BaseScriptItem Clone()
        {
            // The new item starts with IsTempItem false, and the copy does not change that.
            PronunciationItem thatPro = new PronunciationItem();

            CloneBaseScriptItem(thatPro);

            thatPro.Mode = this._mode;
            thatPro.Word = this._word;
            thatPro.TargetPhoneme = this._targetPhoneme;
            thatPro.TargetSubstitute = this._targetSubstitute;
            thatPro.TargetSayAs = this._targetSayAs;

            return thatPro;
        }


        public override void AssignProperties(BaseScriptItem thatItem)
        {
            // Base properties are assigned first, so they have already been copied when a wrong
            // type is rejected below.
            base.AssignProperties(thatItem);

            PronunciationItem thatPro = thatItem as PronunciationItem;

            if (thatPro != null)
            {
                this._mode = thatPro.Mode;
                this._word = thatPro.Word;
                this._targetPhoneme = thatPro.TargetPhoneme;
                this._targetSubstitute = thatPro.TargetSubstitute;
                this._targetSayAs = thatPro.TargetSayAs;
 
            }
            else
            {
                throw new Exception("PronunciationItem: AssignProperties - Passed in bad type.");
            }
        }


        public void SaveToXml(XmlDocument xmlDocument, XmlNode xmlNode)
        {
            XmlNode thatPronunciation = xmlDocument.CreateElement(A.StringTable.G(5760));

            XmlNode modeNode = xmlDocument.CreateElement("Mode");
            modeNode.InnerText = _mode.ToString();
            thatPronunciation.AppendChild(modeNode);

            XmlNode wordNode = xmlDocument.CreateElement("Word");
            wordNode.InnerText = this._word;
            thatPronunciation.AppendChild(wordNode);

            XmlNode targetPhonemeNode = xmlDocument.CreateElement("TargetPhoneme");
            targetPhonemeNode.InnerText = this._targetPhoneme;
            thatPronunciation.AppendChild(targetPhonemeNode);

            XmlNode targetSubstituteNode = xmlDocument.CreateElement("TargetSubstitute");
            targetSubstituteNode.InnerText = this._targetSubstitute;
            thatPronunciation.AppendChild(targetSubstituteNode);

            XmlNode targetSayAsNode = xmlDocument.CreateElement("TargetSayAs");
            targetSayAsNode.InnerText = this._targetSayAs;
            thatPronunciation.AppendChild(targetSayAsNode);

            // Only these five fields are written; IsTempItem is not stored, so reloaded items
            // always have it false.
            xmlNode.AppendChild(thatPronunciation);
        }


        public void LoadFromXml(XmlNode node)
        {
            // Each child is optional; a missing one keeps the current value, which for a new item
            // is Phoneme mode, empty strings and "None". Enum.Parse throws on a mode name it does
            // not know.
            XmlNode tempNode = node.SelectSingleNode("Mode");
            if (tempNode != null)
            {
                _mode = (PronunciationMode)Enum.Parse(typeof(PronunciationMode), tempNode.InnerText);
            }

            tempNode = node.SelectSingleNode("Word");
            if (tempNode != null)
            {
                _word = tempNode.InnerText;
            }

            tempNode = node.SelectSingleNode("TargetPhoneme");
            if (tempNode != null)
            {
                _targetPhoneme = tempNode.InnerText;
            }

            tempNode = node.SelectSingleNode("TargetSubstitute");
            if (tempNode != null)
            {
                _targetSubstitute = tempNode.InnerText;
            }

            tempNode = node.SelectSingleNode("TargetSayAs");
            if (tempNode != null)
            {
                _targetSayAs = tempNode.InnerText;
            }

        }
    }
}
