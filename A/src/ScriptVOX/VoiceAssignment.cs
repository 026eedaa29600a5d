/*
 * Holds one actor's voice settings: name, voice gender, age, voice name and enabled flag, plus the
 * linked ActorView entry. Each setting has a Previous counterpart that is stored separately from
 * the current value. The class has no logic, and nothing here copies current values into the
 * Previous fields, so callers must set both.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using ZalriDor.ScreenplayViewer;
using System.Speech.Synthesis;
using A;
namespace ScriptVOX
{
    internal sealed class VoiceAssignment
    {
		// Fields
		private string name = string.Empty;
		/// <summary>
		/// Stays null until a caller assigns an ActorView.
		/// </summary>
		private ActorView entry = null;
		/// <summary>
		/// Gender and age have no initializer, so they and their Previous counterparts start at
		/// each enum's zero value.
		/// </summary>
		private VoiceGender gender;
		private VoiceAge age;
		/// <summary>
		/// The string fields start as empty strings and both enabled flags start false.
		/// </summary>
		private string voice = string.Empty;
		private bool enabled = false;
		private string previousName = string.Empty;
		private VoiceGender previousGender;
		private VoiceAge previousAge;
		private string previousVoice = string.Empty;
		private bool previousEnabled = false;

		// Methods
		public VoiceAssignment()
		{
		}

		// Properties
		public ActorView Entry
		{
			get
			{
				return this.entry;
			}
			set
			{
				this.entry = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public VoiceGender Gender
		{
			get
			{
				return this.gender;
			}
			set
			{
				this.gender = value;
			}
		}

		public VoiceAge Age
		{
			get
			{
				return this.age;
			}
			set
			{
				this.age = value;
			}
		}

		public string Voice
		{
			get
			{
				return this.voice;
			}
			set
			{
				this.voice = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		public string PreviousName
		{
			get
			{
				return this.previousName;
			}
			set
			{
				this.previousName = value;
			}
		}

		public VoiceGender PreviousGender
		{
			get
			{
				return this.previousGender;
			}
			set
			{
				this.previousGender = value;
			}
		}

		public VoiceAge PreviousAge
		{
			get
			{
				return this.previousAge;
			}
			set
			{
				this.previousAge = value;
			}
		}

		public string PreviousVoice
		{
			get
			{
				return this.previousVoice;
			}
			set
			{
				this.previousVoice = value;
			}
		}

		public bool PreviousEnabled
		{
			get
			{
				return this.previousEnabled;
			}
			set
			{
				this.previousEnabled = value;
			}
		}
	}
}
