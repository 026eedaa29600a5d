using System;
using System.Speech.Synthesis;
using System.Xml.Serialization;

namespace ZalriDor.ScreenplayViewer
{
	/// <summary>
	/// One character of the cast with its voice, picture and colour. Projects store it with
	/// XmlSerializer. Characters sort by name, the narrator first.
	/// </summary>
	[Serializable]
	public class CharacterItem : IComparable
	{
		private Guid _id;
		private string _name;
		private VoiceItem _voice;
		private VoiceGender _actorGender;
		private VoiceAge _actorAge;
		private string _characterImage = string.Empty;
		private bool _imageFromProjectFile = false;
		private SerializedColor _textColor = new SerializedColor();
		/// <summary>
		/// The importer sets it false once it finds a line for the character.
		/// </summary>
		private bool _orphan = true;

		public CharacterItem()
			: this(string.Empty, Guid.Empty)
		{
		}

		public CharacterItem(string name, Guid id)
		{
			_name = name;
			_id = id;
			_voice = new VoiceItem(name);
		}

		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public VoiceItem Voice
		{
			get { return _voice; }
			set { _voice = value; }
		}

		public VoiceGender ActorGender
		{
			get { return _actorGender; }
			set { _actorGender = value; }
		}

		public VoiceAge ActorAge
		{
			get { return _actorAge; }
			set { _actorAge = value; }
		}

		public string CharacterImage
		{
			get { return _characterImage; }
			set { _characterImage = value; }
		}

		public bool ImageFromProjectFile
		{
			get { return _imageFromProjectFile; }
			set { _imageFromProjectFile = value; }
		}

		public SerializedColor TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		[XmlIgnore]
		public bool Orphan
		{
			get { return _orphan; }
			set { _orphan = value; }
		}

		public int CompareTo(object obj)
		{
			CharacterItem other = (CharacterItem)obj;
			if ((_id == A.VoiceTools.NarratorId) != (other._id == A.VoiceTools.NarratorId))
			{
				return _id == A.VoiceTools.NarratorId ? -1 : 1;
			}
			return string.Compare(_name, other._name);
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
