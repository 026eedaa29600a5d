using System;
using System.IO;
using System.Xml.Serialization;

namespace A
{
    /// <summary>
    /// The user's settings: the audio format, devices, folders and recent files. They are read
    /// from a small XML file in the user's application data when first used and written back when
    /// the program exits. The file keeps the element names it has always had.
    /// </summary>
    [XmlRoot("DR")]
    public class UserSettings
    {
        private static UserSettings settings;

        public static UserSettings Default
        {
            get
            {
                if (settings == null)
                {
                    settings = Load();
                    AppDomain.CurrentDomain.ProcessExit += delegate { settings.Save(); };
                }
                return settings;
            }
        }

        /// <summary>
        /// Bits per sample of the audio output and recordings.
        /// </summary>
        [XmlElement("z_")]
        public int BitsPerSample = 16;

        /// <summary>
        /// Channels of the audio output and recordings.
        /// </summary>
        [XmlElement("O")]
        public int Channels = 2;

        /// <summary>
        /// Sample rate of the audio output and recordings.
        /// </summary>
        [XmlElement("Z")]
        public double SampleRate = 44100;

        /// <summary>
        /// The recording device.
        /// </summary>
        [XmlElement("N")]
        public string RecordingDevice = string.Empty;

        /// <summary>
        /// The output device chosen in the audio settings, which UO.G resolves for the audio engine;
        /// empty for the default.
        /// </summary>
        [XmlElement("K")]
        public string OutputDevice = string.Empty;

        /// <summary>
        /// The file the export format that needs one is given.
        /// </summary>
        [XmlElement("F")]
        public string ExportAuxFile = string.Empty;

        public string TempAudioFile = Path.Combine(Path.GetTempPath(), "screenplay-output.wav");

        /// <summary>
        /// The voice changer's program, which the recorder starts; none is known until set.
        /// </summary>
        public string VoiceChangerPath = string.Empty;

        public bool MorphEnabled;

        public bool ShowWelcomeOnFail = true;

        /// <summary>
        /// Last folders of: opening a project, saving a project, exporting, choosing an image,
        /// importing a script.
        /// </summary>
        [XmlElement("L")]
        public string LastOpenFolder = string.Empty;
        [XmlElement("R")]
        public string LastSaveFolder = string.Empty;
        [XmlElement("V")]
        public string LastExportFolder = string.Empty;
        [XmlElement("I")]
        public string LastImageFolder = string.Empty;
        [XmlElement("Q")]
        public string LastImportFolder = string.Empty;

        /// <summary>
        /// The file type last chosen for an export.
        /// </summary>
        [XmlElement("U")]
        public int ExportFilterIndex = 1;

        /// <summary>
        /// The update version the automatic check last offered; it is not offered again.
        /// </summary>
        [XmlElement("H")]
        public string LastOfferedVersion = string.Empty;

        public string RecentFile1 = string.Empty;
        public string RecentFile2 = string.Empty;
        public string RecentFile3 = string.Empty;
        public string RecentFile4 = string.Empty;
        public string RecentFile5 = string.Empty;
        public string RecentFile6 = string.Empty;

        private static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ScreenplayReader", "settings.xml"); }
        }

        private static UserSettings Load()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    using (FileStream file = File.OpenRead(FilePath))
                    {
                        return (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(file);
                    }
                }
                catch (InvalidOperationException)
                {
                    // An unreadable file gives the defaults, and is replaced at exit.
                }
            }
            return new UserSettings();
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (FileStream file = File.Create(FilePath))
            {
                new XmlSerializer(typeof(UserSettings)).Serialize(file, this);
            }
        }
    }
}
