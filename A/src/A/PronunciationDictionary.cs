/*
 * Keeps one shared list of pronunciation entries together with a lookup keyed by each entry's
 * word, trimmed and lower-cased, so matching ignores case and surrounding spaces. Load reads the
 * entries from an XML file in the user's application-data folder, or from an embedded resource
 * when no file exists, and then rebuilds the lookup. Save writes the list back to that file. Add,
 * Remove and Clear change the list and the lookup together; entries put straight into Items are
 * not in the lookup until the next Load. FindItems splits free text into words and returns the
 * entries that match, which feed the voice markup that CreateSsml wraps.
 */
namespace A
{
    using ZalriDor.ScreenplayViewer;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    public sealed class PronunciationDictionary
    {
        private const string PronunciationFileName = "Pronunciation.xml";
        /// <summary>
        /// Created once by the static constructor, when the type is first used.
        /// </summary>
        private static PronunciationDictionary _instance;
        private List<PronunciationItem> _items = new List<PronunciationItem>();
        /// <summary>
        /// Mirrors _items by normalized word. Contains, Add, Remove and FindItems consult only this
        /// dictionary.
        /// </summary>
        private Dictionary<string, PronunciationItem> _lookup = new Dictionary<string, PronunciationItem>();

        static PronunciationDictionary()
        {
            _instance = new PronunciationDictionary();
        }

        private PronunciationDictionary()
        {
        }

        public static PronunciationDictionary Instance
        {
            get
            {
                return _instance;
            }
        }

        public List<PronunciationItem> Items
        {
            get
            {
                return this._items;
            }
        }

        private void RebuildLookup()
        {
            this._lookup.Clear();
            foreach (PronunciationItem item in this._items)
            {
                // Of two items whose words differ only in case or surrounding spaces, the first is
                // looked up, as Add keeps the first.
                string key = item.Word.Trim().ToLower();
                if (!this._lookup.ContainsKey(key))
                {
                    this._lookup.Add(key, item);
                }
            }
        }

        public bool Contains(PronunciationItem item)
        {
            bool flag = false;
            // Matches by word, not by instance: an item for "Hello " counts as present when
            // "hello" is stored.
            if (this._lookup.ContainsKey(item.Word.Trim().ToLower()))
            {
                flag = true;
            }
            return flag;
        }

        public bool Add(PronunciationItem item)
        {
            bool flag = false;
            // Duplicates are refused by normalized word, returning false and leaving both
            // collections unchanged.
            if (!this._lookup.ContainsKey(item.Word.Trim().ToLower()))
            {
                this._items.Add(item);
                this._lookup.Add(item.Word.Trim().ToLower(), item);
                flag = true;
            }
            return flag;
        }

        public bool Remove(PronunciationItem item)
        {
            bool flag = false;
            if (this._lookup.ContainsKey(item.Word.Trim().ToLower()))
            {
                // The lookup entry goes by word, while the list entry goes through List.Remove's
                // equality on the instance passed in.
                this._lookup.Remove(item.Word.Trim().ToLower());
                this._items.Remove(item);
                flag = true;
            }
            return flag;
        }

        public void Clear()
        {
            this._lookup.Clear();
            this._items.Clear();
        }

        public List<BaseScriptItem> FindItems(string text)
        {
            List<BaseScriptItem> list = new List<BaseScriptItem>();
            char[] separator = new char[] { ' ', '?', ',', '-', '"', ')', '(', '[', ']', '!', '/', '\\', ':', ';', '\t' };
            // For example, "Hello, world!" gives "hello" and "world", and runs of separators leave
            // no empty words.
            string[] strArray = text.ToLower().Split(separator, StringSplitOptions.RemoveEmptyEntries);
            List<string> list2 = new List<string>();
            foreach (string word in strArray)
            {
                string str = word;
                // When a word starts or ends with either of two StringTable strings, one character
                // is cut from that end. Each end is checked once per string.
                if (str.EndsWith(StringTable.G(2271)))
                {
                    str = str.Substring(0, str.Length - 1);
                }
                if (str.StartsWith(StringTable.G(2271)))
                {
                    str = str.Substring(1, str.Length - 1);
                }
                if (str.EndsWith(StringTable.G(5536)))
                {
                    str = str.Substring(0, str.Length - 1);
                }
                if (str.StartsWith(StringTable.G(5536)))
                {
                    str = str.Substring(1, str.Length - 1);
                }
                list2.Add(str);
            }
            // Results follow the order of the words in the text, and a word that appears twice
            // yields its entry twice.
            foreach (string str3 in list2)
            {
                string str4 = str3.Trim().ToLower();
                if (this._lookup.ContainsKey(str4))
                {
                    list.Add(this._lookup[str4]);
                }
            }
            return list;
        }

        public string GetDataFolder(bool create)
        {
            // With create false the path is only computed and the disk is untouched; with true
            // each of the three levels is created if missing.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.G(65));
            if (create)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            string str2 = Path.Combine(path, StringTable.G(5539));
            if (create)
            {
                if (!Directory.Exists(str2))
                {
                    Directory.CreateDirectory(str2);
                }
            }
            string str3 = Path.Combine(str2, StringTable.G(5572));
            if (create)
            {
                if (!Directory.Exists(str3))
                {
                    Directory.CreateDirectory(str3);
                }
            }
            return str3;
        }

        public void Load()
        {
            string path = Path.Combine(this.GetDataFolder(false), StringTable.G(5599));
            this._items.Clear();
            XmlDocument document = new XmlDocument();
            // No resolver, so no external resources are fetched while parsing.
            document.XmlResolver = null;
            if (File.Exists(path))
            {
                document.Load(path);
            }
            else
            {
                // When neither the file nor the resource is present the document stays empty, the
                // root lookup finds nothing, and the dictionary ends up with no items.
                using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.G(5639) + StringTable.G(5634) + StringTable.G(4869)))
                {
                    if (manifestResourceStream != null)
                    {
                        document.Load(manifestResourceStream);
                    }
                }
            }
            XmlNode node = document.SelectSingleNode(StringTable.G(5572));
            if (node != null)
            {
                foreach (XmlNode node2 in node.SelectNodes(StringTable.G(5760)))
                {
                    PronunciationItem item = new PronunciationItem();
                    item.LoadFromXml(node2);
                    this._items.Add(item);
                }
            }
            this.RebuildLookup();
        }

        public void Save()
        {
            string filename = Path.Combine(this.GetDataFolder(true), StringTable.G(5599));
            XmlDocument document = new XmlDocument();
            // The root and per-item element names are the ones Load selects, so a saved file loads
            // back into the same list.
            XmlNode node = document.CreateElement(StringTable.G(5572));
            foreach (PronunciationItem item in this._items)
            {
                item.SaveToXml(document, node);
            }
            document.AppendChild(node);
            // Overwrites any existing file at the path.
            document.Save(filename);
        }

        public string CreateSsml(string text, string attributeValue)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StringTable.G(5795));
            builder.Append(StringTable.G(5872) + attributeValue + StringTable.G(6024));
            // The text is appended as is, so it can carry markup such as the elements
            // PronunciationItem.CreateVoiceText builds.
            builder.Append(text);
            builder.Append(StringTable.G(6029));
            return builder.ToString();
        }
    }
}
