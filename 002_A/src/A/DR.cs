using System;
using System.IO;
using System.Xml.Serialization;

namespace A
{
    /// <summary>
    /// The user's settings: the audio format, devices, folders and recent files. They are read
    /// from a small XML file in the user's application data when first used and written back when
    /// the program exits.
    /// </summary>
    public class DR
    {
        private static DR settings;

        public static DR G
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
        public int z_ = 16;

        /// <summary>
        /// Channels of the audio output and recordings.
        /// </summary>
        public int O = 2;

        /// <summary>
        /// Sample rate of the audio output and recordings.
        /// </summary>
        public double Z = 44100;

        /// <summary>
        /// The recording device.
        /// </summary>
        public string N = string.Empty;

        /// <summary>
        /// What the audio engine opens its output with, through UO.G: the device chosen in the
        /// audio settings (SP.cs's OutputDevice); empty for the default.
        /// </summary>
        public string K = string.Empty;

        /// <summary>
        /// The file the export format that needs one is given.
        /// </summary>
        public string F = string.Empty;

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
        public string L = string.Empty;
        public string R = string.Empty;
        public string V = string.Empty;
        public string I = string.Empty;
        public string Q = string.Empty;

        /// <summary>
        /// The file type last chosen for an export.
        /// </summary>
        public int U = 1;

        /// <summary>
        /// The update version the user chose to skip.
        /// </summary>
        public string H = string.Empty;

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

        private static DR Load()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    using (FileStream file = File.OpenRead(FilePath))
                    {
                        return (DR)new XmlSerializer(typeof(DR)).Deserialize(file);
                    }
                }
                catch (InvalidOperationException)
                {
                    // An unreadable file gives the defaults, and is replaced at exit.
                }
            }
            return new DR();
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (FileStream file = File.Create(FilePath))
            {
                new XmlSerializer(typeof(DR)).Serialize(file, this);
            }
        }
    }
}
