/*
 * Holds one voice preset: its name and ID, pitch and timbre values, an equalizer, an optional list
 * of post effects, gender, age, a favorite flag and a fixed 1024-value spectral envelope.
 * SaveToXml writes these as one element of child elements, and LoadFromXml reads them back from
 * the same element names. Numbers in both directions use the FileCulture format provider. Product
 * name, ID, version and the two requirement flags are marked XmlIgnore and are never written by
 * SaveToXml; they come only from the full constructor or SetProductInfo.
 */
using System;
using System.Collections;
using System.Speech.Synthesis;
using System.Xml;
using System.Xml.Serialization;
using ZalriDor.SVGlue;

namespace ZalriDor.ScreenplayViewer
{
    [Serializable]
    public class PresetItem
    {
        string _presetName;
        Guid _presetID;
        string _sampleFile;
        string _icon;
        string _comments;
        float _timbreOffset;
        float _truePitch;
        float _timbreStrength;
        EqualizerItem _eq;
        string _presetFile;
        ArrayList _effects;
        string _productName;
        string _productID;
        string _productVersion;
        bool _requiresCertificate;
        bool _requiresPurchase;
        VoiceGender _gender;
        VoiceAge _age;
        bool _favorite;
        /// <summary>
        /// Always 1024 floats. LoadFromXml overwrites it in place and only when the stored data has
        /// exactly this many values.
        /// </summary>
        float[] _spectralEnvelope = new float[1024];
        /// <summary>
        /// True by default; stays true when a loaded preset has no element for it.
        /// </summary>
        bool _tdMode = true;


        /// <summary>
        /// Leaves PresetID as Guid.Empty and SampleFile, Icon, Comments and Effects null.
        /// SampleFile must be set before SaveToXml, which calls ToString on it.
        /// </summary>
        public PresetItem(string presetFile)
        {
            _presetFile = presetFile;
            _productID = string.Empty;
            _productVersion = A.StringTable.G(736);
            _presetName = string.Empty;
            _requiresCertificate = false;
            _requiresPurchase = false;
            _age = VoiceAge.Adult;
            _gender = VoiceGender.Male;
            _eq = new EqualizerItem();
        }

        /// <summary>
        /// Leaves TimbreStength at 0 and gender and age at their default enum values, unlike the
        /// other constructor, which sets Male and Adult.
        /// </summary>
        public PresetItem(string presetName, Guid presetID, string productName, string productVersion, string productID, bool requiresCertificate, bool requiresPurchase, string presetFile)
        {
            _presetFile = presetFile;
            _presetName = presetName;
            _presetID = presetID;
            _sampleFile = string.Empty;
            _icon = string.Empty;
            _comments = string.Empty;
            _timbreOffset = 0f;
            _truePitch = 0f;
            _eq = new EqualizerItem(presetName + A.StringTable.G(5284));
            _tdMode = true;
            _favorite = false;
            _productName = productName;
            _productID = productID;
            _productVersion = productVersion;
            _requiresCertificate = requiresCertificate;
            _requiresPurchase = requiresPurchase;
        }


        public string PresetName
        {
            get { return _presetName; }
            set { _presetName = value; }
        }

        /// <summary>
        /// Read-only: only the full constructor and LoadFromXml assign it.
        /// </summary>
        public Guid PresetID
        {
            get { return _presetID; }
        }

        public string SampleFile
        {
            get { return _sampleFile; }
            set { _sampleFile = value; }
        }

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        public float TimbreOffset
        {
            get { return _timbreOffset; }
            set { _timbreOffset = value; }
        }

        public float TruePitch
        {
            get { return _truePitch; }
            set { _truePitch = value; }
        }

        public float TimbreStength
        {
            get { return _timbreStrength; }
            set { _timbreStrength = value; }
        }

        public EqualizerItem EQ
        {
            get { return _eq; }
            set { _eq = value; }
        }

        public string PresetFile
        {
            get { return _presetFile; }
            set { _presetFile = value; }
        }

        public ArrayList Effects
        {
            get { return _effects; }
            set { _effects = value; }
        }

        public bool TDMode
        {
            get { return _tdMode; }
            set { _tdMode = value; }
        }

        public VoiceAge PresetAge
        {
            get { return _age; }
            set { _age = value; }
        }

        public VoiceGender PresetGender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        public bool Favorite
        {
            get { return _favorite; }
            set { _favorite = value; }
        }

        [XmlIgnore]
        public string ProductName
        {
            get { return _productName; }
        }

        [XmlIgnore]
        public string ProductID
        {
            get { return _productID; }
        }

        [XmlIgnore]
        public string ProductVersion
        {
            get { return _productVersion; }
        }

        [XmlIgnore]
        public bool RequiresCertificate
        {
            get { return _requiresCertificate; }
        }

        [XmlIgnore]
        public bool RequiresPurchase
        {
            get { return _requiresPurchase; }
        }

        public float[] SpectralEnvelope
        {
            get { return _spectralEnvelope; }
        }


        public void SetProductInfo(string productName, string productID, string productVersion, bool requiresCertificate, bool requiresPurchase)
        {
            _productName = productName;
            _productID = productID;
            _productVersion = productVersion;
            _requiresCertificate = requiresCertificate;
            _requiresPurchase = requiresPurchase;

            // Any product ID other than one StringTable value forces both flags to true,
            // overriding the arguments passed in.
            if (_productID != A.StringTable.G(5021))
            {
                _requiresCertificate = true;
                _requiresPurchase = true;
            }
        }


        public PresetItem Clone()
        {
            // The copy is shallow. The clone shares the EQ, the Effects list and the
            // spectral-envelope array with the original, so writing into the envelope of one
            // changes both. LoadFromXml replaces EQ and Effects with new objects rather than
            // editing the shared ones.
            return (PresetItem)MemberwiseClone();
        }


        public override string ToString()
        {
            return _presetName;
        }


        public void SaveToXml(XmlDocument xmlDocument, XmlNode xmlNode)
        {
            IFormatProvider provider = A.FileCulture.FormatProvider();
            XmlNode presetNode = xmlDocument.CreateElement(A.StringTable.G(5004));

            XmlNode node = xmlDocument.CreateElement(A.StringTable.G(5030));
            node.InnerText = PresetID.ToString();
            presetNode.AppendChild(node);
            // Each child is followed by a newline node so that every element sits on its own line
            // in the saved file.
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5051));
            node.InnerText = PresetName.ToString();
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5072));
            node.InnerText = TruePitch.ToString(provider);
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5091));
            node.InnerText = TimbreOffset.ToString(provider);
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5116));
            node.InnerText = TimbreStength.ToString(provider);
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5145));
            node.InnerText = SampleFile.ToString();
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            // Icon and Comments are omitted when null. LoadFromXml keeps the current values when
            // these elements are absent.
            if (Icon != null)
            {
                node = xmlDocument.CreateElement(A.StringTable.G(5166));
                node.InnerText = Icon.ToString();
                presetNode.AppendChild(node);
                presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
            }

            if (Comments != null)
            {
                node = xmlDocument.CreateElement(A.StringTable.G(5177));
                node.InnerText = Comments;
                presetNode.AppendChild(node);
                presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
            }

            // The equalizer writes its own element here. LoadFromXml reads it back from the child
            // named by StringTable.G(4492).
            _eq.SaveToXml(xmlDocument, presetNode);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            // With no effects list nothing is written. An empty list still writes the wrapper
            // element, which loads back as an empty list.
            if (_effects != null)
            {
                bool first = true;
                node = xmlDocument.CreateElement(A.StringTable.G(5194));

                foreach (PostEffect effect in _effects)
                {
                    XmlNode effectNode = xmlDocument.CreateElement(A.StringTable.G(5209));
                    effect.SaveToXml(xmlDocument, effectNode);

                    // The leading newline before the first effect puts every effect element on its
                    // own line inside the wrapper.
                    if (first)
                    {
                        node.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
                    }

                    node.AppendChild(effectNode);
                    node.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
                    first = false;
                }

                presetNode.AppendChild(node);
                presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
            }

            node = xmlDocument.CreateElement(A.StringTable.G(5222));
            // Written as "True" or "False", which bool.Parse accepts on load.
            node.InnerText = _tdMode.ToString();
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5235));
            // Gender and age are written by enum name for Enum.Parse to read back.
            node.InnerText = _gender.ToString();
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            node = xmlDocument.CreateElement(A.StringTable.G(5248));
            node.InnerText = _age.ToString();
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            // Written in the form LoadFromXml reads: the floats' bytes in machine order, Base64.
            byte[] data = new byte[_spectralEnvelope.Length * 4];
            // 1024 floats × 4 bytes = 4096 bytes before Base64 encoding.
            Buffer.BlockCopy(_spectralEnvelope, 0, data, 0, data.Length);
            node = xmlDocument.CreateElement(A.StringTable.G(5255));
            node.InnerText = Convert.ToBase64String(data);
            presetNode.AppendChild(node);
            presetNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

            xmlNode.AppendChild(presetNode);
            xmlNode.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
        }


        public void LoadFromXml(XmlNode xmlNode)
        {
            IFormatProvider provider = A.FileCulture.FormatProvider();

            // The name, ID, pitch, timbre offset, timbre strength and sample-file elements are
            // read without a null check, so each must be present. The ID text must be a valid
            // Guid.
            XmlNode node = xmlNode.SelectSingleNode(A.StringTable.G(5051));
            _presetName = node.InnerText;

            node = xmlNode.SelectSingleNode(A.StringTable.G(5030));
            _presetID = new Guid(node.InnerText);

            node = xmlNode.SelectSingleNode(A.StringTable.G(5072));
            _truePitch = float.Parse(node.InnerText, provider);

            node = xmlNode.SelectSingleNode(A.StringTable.G(5091));
            _timbreOffset = float.Parse(node.InnerText, provider);

            node = xmlNode.SelectSingleNode(A.StringTable.G(5116));
            _timbreStrength = float.Parse(node.InnerText, provider);

            node = xmlNode.SelectSingleNode(A.StringTable.G(5145));
            SampleFile = node.InnerText;

            node = xmlNode.SelectSingleNode(A.StringTable.G(5166));
            if (node != null)
            {
                Icon = node.InnerText;
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(5177));
            if (node != null)
            {
                Comments = node.InnerText;
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(4492));
            // A new EqualizerItem is loaded rather than the existing one, so a clone that shares
            // the old EQ is left as it was.
            EQ = new EqualizerItem();
            EQ.LoadFromXml(node);

            node = xmlNode.SelectSingleNode(A.StringTable.G(5194));
            // Without an effects element, _effects keeps whatever it held before the call.
            if (node != null)
            {
                XmlNodeList effectNodes = node.SelectNodes(A.StringTable.G(5209));
                if (effectNodes != null)
                {
                    _effects = new ArrayList();

                    foreach (XmlNode effectNode in effectNodes)
                    {
                        PostEffect effect = new PostEffect(EffectType.No);
                        effect.LoadFromXml(effectNode);
                        _effects.Add(effect);
                    }
                }
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(5222));
            if (node != null)
            {
                TDMode = bool.Parse(node.InnerText);
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(5235));
            if (node != null)
            {
                PresetGender = (VoiceGender)Enum.Parse(typeof(VoiceGender), node.InnerText);
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(5248));
            if (node != null)
            {
                PresetAge = (VoiceAge)Enum.Parse(typeof(VoiceAge), node.InnerText);
            }

            node = xmlNode.SelectSingleNode(A.StringTable.G(5255));
            if (node != null)
            {
                byte[] data = Convert.FromBase64String(node.InnerText);
                // For example, 4096 decoded bytes give 1024 values and are copied. Any other
                // length leaves the envelope unchanged.
                int count = data.Length / 4;

                if (count == _spectralEnvelope.Length)
                {
                    for (int i = 0; i < count; i++)
                    {
                        _spectralEnvelope[i] = BitConverter.ToSingle(data, i * 4);
                    }
                }
            }
        }
    }
}
