 using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Speech.Synthesis;
using System.Speech.AudioFormat;
using System.Threading;
using System.Drawing.Text;
using Microsoft.Win32;
using System.Configuration;
using System.Globalization;

namespace A
{
	public sealed partial class SP: Form
	{
		private ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions works = null;

		private const long SN_RATE = 60000L;

		private List<ZalriDor.ScreenplayViewer.VoiceItem> voices = new List<ZalriDor.ScreenplayViewer.VoiceItem>();
		private VOXMLClass vClass = new VOXMLClass();
		private List<VOXML10Class> VOXMLParserCollection = new List<VOXML10Class>();
		private List<string> lastLoadFiles = new List<string>(6);		
		private List<string> _skipLineWords = new List<string>();
		protected List<string> _allWords = new List<string>();
		protected List<string> _allWordsIgnoreCase = new List<string>();
		protected List<string> _allCharacters = new List<string>();
		protected List<string> _allCharactersIgnoreCase = new List<string>();
		protected List<string> _ignoreWordsList = new List<string>();
		private SpeechSynthesizerWrapper m_WorkingSpeechSynthRef = null;						

		private JScriptSout mySin;
		private Byte [] m_inBuffer;
		private GCHandle m_inHandle;
		private bool m_DirectSoundOut = false;
		private float m_setVolumeTo = 1.0f;
		private bool m_playThreadWasActive = false;
		private Thread playThread;
		private ZalriDor.ScreenplayViewer.BaseScriptItem playScriptItem = null;
		private string playLine = string.Empty;
		private int playLineStart, playLineStop;
		private bool _isRewind = false;
		private int _rateAdjustCharCount = 0;
		private int _rateAdjustTarget;
		private ZalriDor.ScreenplayViewer.CharacterItem _playingCharacterItem = null;
		private int _idxOfCurSpeechToken = -1;
		private int _idxOfCurSpeechTokenSentenceStart = -1;
		private const int _RATE_ADJUST_CHAR_INTERVAL = 15;
		private Random randomGeneratorPlay = new Random(DateTime.Now.Millisecond);		
		private float[] eqC = new float[2048];
		private string m_filename = string.Empty;
		private string exportISOscriptFileName = string.Empty;
		private int iDocLen;
		private int iLineStart, iLineLen;
		private bool m_IsModified = false;
		private string m_projectFileName = string.Empty;
		private bool _ctrlVExecutedOnWPF = false;
		private bool _ctrlVWPFisEnabled = false;
		private bool _quitApp = false;
		private Font useFont = null;
		private Image _homePageImage = null;
		private bool _addCurLineToBook = false;
		private bool _notp = false;
		private SpeechOut myDS;		
		private const int NOT_PLAYING = 0;
		private const int PLAYING = 1;
		private const int PAUSED = 2;
		private const int PAUSED_AMOUNT = 3;
		private const int _RATE_ADJUST_PAUSE_SLOW = 10;
		private const int _RATE_ADJUST_SLOW = 4000;
		private bool startProd_active = false;
		private bool _isPlaying = false;
		private int iPlayState = NOT_PLAYING;
		private int m_totalSoundBytes;
		private int m_maxConverterLeftMilliseconds, m_playoutDoneMilliSeconds;


		private LookupWord_Worker newLookuPWordThread;
		private AutoResetEvent event_lookupWordStop;

		private Byte[] buffer;
		private GCHandle bufferHandle;
		private Byte[] m_RiffBuffPtr;
		private long m_RIFFBuffPtrPos;
		private GCHandle m_RiffHandle;
		private int ctrlvLookupWordsTotal;
		private int ctrlvLookupWordsDone;
		private float m_loudness;
		private long m_headersTotal;
		private long m_headersDoneTotal;
		private int numSamples;
		private int numBytes;
		private DateTime startProductionProcess = DateTime.MinValue;
		private DateTime previewStartProcess = DateTime.MinValue;
		private bool _cleaningProject = false;

		private IContainer components;
		private MenuStrip mainMenuStrip;
		private ToolStrip mainToolStrip;
		private StatusStrip statusStrip;
		private SplitContainer splitContainer;
		private Panel panel1;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private Button playButton;
		private ToolStripStatusLabel statusLabel;
		private VoiceManagement voiceManagement;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem toolStripMenuItem6;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItem7;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem toolStripMenuItem8;
		private ToolStripMenuItem toolStripMenuItem9;
		private ToolStripMenuItem toolStripMenuItem10;
		private ToolStripMenuItem toolStripMenuItem11;
		private ToolStripMenuItem toolStripMenuItem12;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem toolStripMenuItem13;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem toolStripMenuItem14;
		private ToolStripMenuItem toolStripMenuItem15;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem toolStripMenuItem16;
		private ToolStripMenuItem toolStripMenuItem17;
		private ToolStripMenuItem toolStripMenuItem18;
		private ToolStripMenuItem toolStripMenuItem19;
		private ToolStripMenuItem toolStripMenuItem20;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem toolStripMenuItem21;
		private SaveFileDialog saveFileDialog1;
		private SaveFileDialog saveFileDialog2;
		private OpenFileDialog openFileDialog1;
		private ScriptEditor scriptEditor;
		private ToolStripMenuItem toolStripMenuItem22;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton saveToolStripButton;
		private ToolStripButton toolStripButton3;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripStatusLabel statusLabel2;
		private SaveFileDialog saveFileDialog3;
		private System.Timers.Timer timer1;
		private ToolStripMenuItem toolStripMenuItem23;
		private ToolStripMenuItem toolStripMenuItem24;
		private ToolStripMenuItem toolStripMenuItem25;
		private ToolStripMenuItem toolStripMenuItem26;
		private ToolStripMenuItem toolStripMenuItem27;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem recentFile1MenuItem;
		private ToolStripMenuItem recentFile2MenuItem;
		private ToolStripMenuItem recentFile3MenuItem;
		private ToolStripMenuItem recentFile4MenuItem;
		private ToolStripMenuItem recentFile5MenuItem;
		private ToolStripMenuItem recentFile6MenuItem;
		private ImageList imageList;
		private Button button1;
		private Button button2;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
		private ToolTip toolTip;
		private NavigatorControl navigatorControl;
		private Button button3;
		private Button button4;
		private Button button5;
		private Button button6;
		private ToolStripMenuItem toolStripMenuItem28;
		private ToolStripMenuItem toolStripMenuItem29;
		private ToolStripMenuItem toolStripMenuItem30;
		private ToolStripMenuItem toolStripMenuItem31;
		private ToolStripMenuItem toolStripMenuItem32;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem toolStripMenuItem33;
		private ToolStripMenuItem toolStripMenuItem34;
		private ToolStripMenuItem toolStripMenuItem35;
		private ToolStripMenuItem toolStripMenuItem36;
		private ToolStripMenuItem toolStripMenuItem37;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem toolStripMenuItem38;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripButton toolStripButton6;
		private System.Windows.Forms.Timer timer2;
		private TabControl tabControl;
		private TabPage tabPage;
		private ZalriDor.ScreenplayViewer.MediaTrack.MediaTrackView mediaTrackView;
		private ToolStripMenuItem toolStripMenuItem39;
		private ToolStripMenuItem toolStripMenuItem40;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem toolStripMenuItem41;
		private ToolStripMenuItem toolStripMenuItem42;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem toolStripMenuItem43;
		private ToolStripMenuItem toolStripMenuItem44;
		private ToolStripMenuItem toolStripMenuItem45;
		private ToolStripButton toolStripButton7;
		private ToolStripButton toolStripButton8;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem toolStripMenuItem46;
		private ToolStripMenuItem toolStripMenuItem47;
		private ToolStripSeparator toolStripSeparator17;
		private ToolStripMenuItem toolStripMenuItem48;
		private ToolStripMenuItem toolStripMenuItem49;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripMenuItem toolStripMenuItem50;
		private ToolStripMenuItem toolStripMenuItem51;
		private OpenFileDialog openFileDialog2;
		private ToolStripSeparator toolStripSeparator19;
		private ToolStrip formatToolStrip;
		private ToolStripComboBox fontComboBox;
		private ToolStripComboBox fontSizeComboBox;
		private ToolStripSeparator toolStripSeparator20;
		private ToolStripButton toolStripButton9;
		private ToolStripButton toolStripButton10;
		private ToolStripButton toolStripButton11;
		private ToolStripButton toolStripButton12;
		private ToolStripSeparator toolStripSeparator21;
		private ToolStripButton toolStripButton13;
		private ToolStripButton toolStripButton14;
		private ToolStripButton toolStripButton15;
		private ToolStripSeparator toolStripSeparator22;
		private ToolStripButton toolStripButton16;
		private ToolStripButton toolStripButton17;
		private ToolStripLabel toolStripLabel1;
		private ToolStripTextBox toolStripTextBox1;
		private ToolStripLabel toolStripLabel2;
		private ToolStripTextBox toolStripTextBox2;
		private ToolStripMenuItem toolStripMenuItem52;
		private ToolStripMenuItem toolStripMenuItem53;
		private ToolStripMenuItem toolStripMenuItem54;
		private ToolStripMenuItem toolStripMenuItem55;
		private ToolStripMenuItem toolStripMenuItem56;
		private ToolStripSeparator toolStripSeparator23;
		private ToolStripSeparator toolStripSeparator24;
		private ToolStripMenuItem toolStripMenuItem57;
		private DocumentOverview documentOverview;
		private HintPanel hintPanel;
		private Panel panel2;
		private System.Windows.Forms.Timer playTimer;
		private ToolStripMenuItem toolStripMenuItem58;
		private ToolStripSeparator toolStripSeparator25;
		private ToolStripMenuItem toolStripMenuItem59;
		private ToolStripMenuItem toolStripMenuItem60;
		private ToolStripButton toolStripButton18;
		private ToolStripButton toolStripButton19;
		private ToolStripButton toolStripButton20;
		private ToolStripMenuItem toolStripMenuItem61;
		private ToolStripMenuItem toolStripMenuItem62;
		private ToolStripSeparator toolStripSeparator26;
		private Panel panel3;
		private ToolStripMenuItem toolStripMenuItem63;
		private ToolStripMenuItem toolStripMenuItem64;
		private ToolStripMenuItem toolStripMenuItem65;
		private ToolStripSeparator toolStripSeparator27;
		private ToolStripMenuItem toolStripMenuItem66;
		private ToolStripMenuItem toolStripMenuItem67;
		private ToolStripMenuItem toolStripMenuItem68;
		private ToolStripMenuItem toolStripMenuItem69;
		private ToolStripSeparator toolStripSeparator28;
		private ToolStripMenuItem toolStripMenuItem70;
		private ToolStripMenuItem toolStripMenuItem71;
		private ToolStripButton toolStripButton21;
		private ToolStripButton toolStripButton22;
		private ToolStripSeparator toolStripSeparator29;
		private ToolStripButton toolStripButton23;
		private ToolStripMenuItem toolStripMenuItem72;

		/// <summary>
		/// The culture must be set before InitializeComponent so the form's controls load their
		/// resources for it. A missing, empty or unknown culture name leaves the thread's default
		/// culture in place, and the error is swallowed.
		/// </summary>
		public SP()
		{
			try
			{
				string culture = ConfigurationManager.AppSettings.Get(StringTable.Get(22177));
				if (culture != null)
				{
					if (culture.Length > 0)
					{
						CultureInfo cultureInfo = new CultureInfo(culture);
						Thread.CurrentThread.CurrentCulture = cultureInfo;
						Thread.CurrentThread.CurrentUICulture = cultureInfo;
					}
				}
			}
			catch
			{
			}
			InitializeComponent();
			// Double buffering with all painting in WM_PAINT reduces flicker while the editor and
			// panels redraw.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// The output is created and handed to MediaController before anything else can reach
			// it through Sout.
			mySin = new JScriptSout();
			MediaController.Instance.SetOutput(mySin);
			// The temp audio file survives startup only when startup option 16 or 17 is found. A
			// failed delete is ignored so startup continues.
			if (FindStartupOption(16) < 0)
			{
				if (FindStartupOption(17) < 0)
				{
					try
					{
						if (File.Exists(UserSettings.Default.TempAudioFile))
						{
							File.Delete(UserSettings.Default.TempAudioFile);
						}
					}
					catch
					{
					}
				}
			}
		}

		public string FileName
		{
			get
			{
				return m_filename;
			}
		}

		public string ExportIsoScriptFileName
		{
			get
			{
				return exportISOscriptFileName;
			}
		}

		public string ProjectFileName
		{
			get
			{
				return m_projectFileName;
			}
		}

		/// <summary>
		/// ProjectOptions and Works both return the same field.
		/// </summary>
		public ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions ProjectOptions
		{
			get
			{
				return works;
			}
		}

		public JScriptSout Sout
		{
			get
			{
				return mySin;
			}
		}

		/// <summary>
		/// Every set refreshes the title, even when the value has not changed. The save button is
		/// left alone while playback was active, so playback keeps control of its state.
		/// </summary>
		public bool IsModified
		{
			get
			{
				return m_IsModified;
			}
			set
			{
				m_IsModified = value;
				if (!m_playThreadWasActive)
				{
					saveToolStripButton.Enabled = m_IsModified;
				}
				UpdateTitle(Path.GetFileName(m_projectFileName));
			}
		}

		public float Volume
		{
			get
			{
				return m_setVolumeTo;
			}
		}

		public ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions Works
		{
			get
			{
				return works;
			}
		}

		public bool CleaningProject
		{
			get
			{
				return _cleaningProject;
			}
			set
			{
				_cleaningProject = value;
			}
		}

		/// <summary>
		/// The sender is ignored; this form is always returned.
		/// </summary>
		private SP GetForm(object sender)
		{
			return this;
		}

		public List<ZalriDor.ScreenplayViewer.BaseScriptItem> ScriptItems
		{
			get
			{
				return vClass.Items;
			}
		}

		public List<ZalriDor.ScreenplayViewer.CharacterItem> Characters
		{
			get
			{
				return voiceManagement.Characters;
			}
		}

		/// <summary>
		/// Indexes 0 to 5 of lastLoadFiles must already exist. The 6 given to its constructor is
		/// only a capacity, not a count. A menu entry is hidden when its setting gives an empty
		/// file name.
		/// </summary>
		private void UpdateRecentFilesMenu()
		{
			recentFile1MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile1);
			recentFile1MenuItem.Visible = recentFile1MenuItem.Text.Length > 0;
			lastLoadFiles[0] = UserSettings.Default.RecentFile1;
			recentFile2MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile2);
			recentFile2MenuItem.Visible = recentFile2MenuItem.Text.Length > 0;
			lastLoadFiles[1] = UserSettings.Default.RecentFile2;
			recentFile3MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile3);
			recentFile3MenuItem.Visible = recentFile3MenuItem.Text.Length > 0;
			lastLoadFiles[2] = UserSettings.Default.RecentFile3;
			recentFile4MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile4);
			recentFile4MenuItem.Visible = recentFile4MenuItem.Text.Length > 0;
			lastLoadFiles[3] = UserSettings.Default.RecentFile4;
			recentFile5MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile5);
			recentFile5MenuItem.Visible = recentFile5MenuItem.Text.Length > 0;
			lastLoadFiles[4] = UserSettings.Default.RecentFile5;
			recentFile6MenuItem.Text = Path.GetFileName(UserSettings.Default.RecentFile6);
			recentFile6MenuItem.Visible = recentFile6MenuItem.Text.Length > 0;
			lastLoadFiles[5] = UserSettings.Default.RecentFile6;
		}

		/// <summary>
		/// Slots are written back in list order, so slot 1 is always the most recent file.
		/// </summary>
		private void StoreRecentFiles()
		{
			UserSettings.Default.RecentFile1 = lastLoadFiles[0];
			UserSettings.Default.RecentFile2 = lastLoadFiles[1];
			UserSettings.Default.RecentFile3 = lastLoadFiles[2];
			UserSettings.Default.RecentFile4 = lastLoadFiles[3];
			UserSettings.Default.RecentFile5 = lastLoadFiles[4];
			UserSettings.Default.RecentFile6 = lastLoadFiles[5];
			UpdateRecentFilesMenu();
		}

		/// <summary>
		/// The list keeps at most six entries, newest first, and matching is case-sensitive. For
		/// example, adding g to [a,b,c,d,e,f] gives [g,a,b,c,d,e] and drops f. Adding c instead
		/// gives [c,a,b,d,e,f], so the count stays the same.
		/// </summary>
		private void AddRecentFile(string fileName)
		{
			if (lastLoadFiles.Contains(fileName))
			{
				lastLoadFiles.Remove(fileName);
				lastLoadFiles.Insert(0, fileName);
			}
			else
			{
				lastLoadFiles.Insert(0, fileName);
				if (lastLoadFiles.Count > 6)
				{
					lastLoadFiles.RemoveAt(6);
				}
			}
			StoreRecentFiles();
		}

		/// <summary>
		/// An empty string is appended so six slots remain for StoreRecentFiles. The empty slot
		/// then hides the last menu entry. Only the first matching entry is removed, and an unknown
		/// name changes nothing.
		/// </summary>
		private void RemoveRecentFile(string fileName)
		{
			if (lastLoadFiles.Contains(fileName))
			{
				lastLoadFiles.Remove(fileName);
				lastLoadFiles.Add(string.Empty);
				StoreRecentFiles();
			}
		}

		/// <summary>
		/// Each file's whole content becomes the stored name, including any trailing line break. A
		/// missing file leaves the current value unchanged.
		/// </summary>
		private void LoadStoredFileNames()
		{
			if (File.Exists(StringTable.Get(6794)))
			{
				TextReader reader = new StreamReader(StringTable.Get(6794));
				m_filename = reader.ReadToEnd();
				reader.Close();
			}
			if (File.Exists(StringTable.Get(6811)))
			{
				TextReader reader = new StreamReader(StringTable.Get(6811));
				exportISOscriptFileName = reader.ReadToEnd();
				reader.Close();
			}
		}

		/// <summary>
		/// The bytes are decoded as ASCII, so every byte above 127 becomes '?'. The stream is
		/// closed here, so callers must not reuse it.
		/// </summary>
		private static string ReadResourceText(Stream stream)
		{
			int length = (int)stream.Length;
			byte[] data = new byte[length];
			stream.Read(data, 0, length);
			string text = Encoding.ASCII.GetString(data);
			stream.Close();
			return text;
		}

		/// <summary>
		/// The resource name is built as prefix, then language, then suffix.
		/// GetManifestResourceStream returns null when no such resource exists, and every caller
		/// then leaves its list empty.
		/// </summary>
		private static Stream OpenLanguageResource(Assembly assembly, int prefixKey)
		{
			string language = StringTable.Get(5634);
			return assembly.GetManifestResourceStream(StringTable.Get(prefixKey) + language + StringTable.Get(7050));
		}

		/// <summary>
		/// Lines are trimmed, which also removes any '\r', and lowercased in the current culture.
		/// Blank lines are kept as empty entries.
		/// </summary>
		private void LoadSkipLineWords()
		{
			Stream stream = Assembly.GetEntryAssembly().GetManifestResourceStream(StringTable.Get(6832));
			_skipLineWords.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string line in text.Split(new char[] { '\n' }))
				{
					_skipLineWords.Add(line.Trim().ToLower());
				}
			}
		}

		/// <summary>
		/// Entries are neither trimmed nor filtered, so blank lines stay as empty strings. The same
		/// holds in LoadCharactersIgnoreCase and LoadIgnoreWords. LoadWordLists instead drops
		/// entries that are blank after trimming.
		/// </summary>
		private void LoadAllWords()
		{
			Stream stream = OpenLanguageResource(Assembly.GetEntryAssembly(), 6947);
			_allWords.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					_allWords.Add(word);
				}
			}
		}

		/// <summary>
		/// Entries that are blank after trimming are dropped, but the entries that are kept are
		/// stored untrimmed.
		/// </summary>
		private void LoadWordLists()
		{
			Assembly assembly = Assembly.GetEntryAssembly();
			Stream stream = OpenLanguageResource(assembly, 7062);
			_allWordsIgnoreCase.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					if (word.Trim().Length > 0)
					{
						_allWordsIgnoreCase.Add(word);
					}
				}
			}
			stream = OpenLanguageResource(assembly, 7163);
			_allCharacters.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					if (word.Trim().Length > 0)
					{
						_allCharacters.Add(word);
					}
				}
			}
		}

		private void LoadCharactersIgnoreCase()
		{
			Stream stream = OpenLanguageResource(Assembly.GetEntryAssembly(), 7272);
			_allCharactersIgnoreCase.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					_allCharactersIgnoreCase.Add(word);
				}
			}
		}

		private void LoadIgnoreWords()
		{
			Stream stream = OpenLanguageResource(Assembly.GetEntryAssembly(), 7373);
			_ignoreWordsList.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					_ignoreWordsList.Add(word);
				}
			}
		}

		private void LoadHomePageImage()
		{
			Stream stream = Assembly.GetEntryAssembly().GetManifestResourceStream(StringTable.Get(7470));
			if (stream != null)
			{
				_homePageImage = Image.FromStream(stream);
				stream.Close();
			}
		}

		public Image GetHomePageImage()
		{
			return _homePageImage;
		}

		public List<string> GetSkipLineWords()
		{
			return _skipLineWords;
		}

		public List<string> GetAllWords()
		{
			return _allWords;
		}

		public List<string> GetAllWordsIgnoreCase()
		{
			return _allWordsIgnoreCase;
		}

		public List<string> GetAllCharacters()
		{
			return _allCharacters;
		}

		public List<string> GetAllCharactersIgnoreCase()
		{
			return _allCharactersIgnoreCase;
		}

		public List<string> GetIgnoreWords()
		{
			return _ignoreWordsList;
		}

		/// <summary>
		/// The first entry of _allWords found anywhere in the line decides the result.
		/// endsWithMarker is written only on a match and is otherwise left as the caller passed it.
		/// It becomes true only when both the trimmed line and the matched entry end with the
		/// marker.
		/// </summary>
		public bool ContainsWord(string line, ref bool endsWithMarker)
		{
			bool found = false;
			foreach (string word in _allWords)
			{
				if (line.Contains(word))
				{
					endsWithMarker = line.Trim().EndsWith(StringTable.Get(3998)) && word.Trim().EndsWith(StringTable.Get(3998));
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// The three checks run in order and stop at the first hit: a list entry found inside the
		/// line, then a line ending taken from _allWordsIgnoreCase, then an exact match after
		/// trimming both sides. EndsWith is case-sensitive here.
		/// </summary>
		public bool IsCharacterLine(string line)
		{
			bool found = ContainsCharacter(line);
			if (!found)
			{
				foreach (string ending in _allWordsIgnoreCase)
				{
					if (line.TrimEnd().EndsWith(ending))
					{
						found = true;
						break;
					}
				}
			}
			if (!found)
			{
				// This check catches entries that carry their own spaces. For example, the entry "
				// BOB " is not found inside "BOB", but it matches once both sides are trimmed.
				foreach (string character in _allCharacters)
				{
					if (line.Trim() == character.Trim())
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Only leading whitespace is removed before the substring test, and the test is
		/// case-sensitive.
		/// </summary>
		public bool ContainsCharacter(string line)
		{
			bool found = false;
			foreach (string character in _allCharacters)
			{
				if (line.TrimStart().Contains(character))
				{
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// The first voice that is added without error becomes the working synthesizer. Voices that
		/// fail are collected into one error text. If no voice is left, that text is shown and the
		/// form closes. SetVoices still runs on every path, including after Close.
		/// </summary>
		private bool LoadVoices()
		{
			bool result = false;
			voiceManagement.ClearVoices();
			try
			{
				string errors = string.Empty;
				using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
				{
					foreach (InstalledVoice installedVoice in synthesizer.GetInstalledVoices())
					{
						SpeechSynthesizerWrapper voice = new SpeechSynthesizerWrapper(installedVoice);
						try
						{
							voiceManagement.AddVoice(voice);
							if (m_WorkingSpeechSynthRef == null)
							{
								m_WorkingSpeechSynthRef = voice;
							}
							result = true;
						}
						catch (Exception ex)
						{
							errors = string.Concat(new string[] { errors, StringTable.Get(7579), voice.Name, StringTable.Get(7592), voice.Culture, StringTable.Get(7603), ex.Message, StringTable.Get(7614) });
						}
					}
				}
				if (voiceManagement.Voices.Count == 0)
				{
					ErrorDialog dialog = new ErrorDialog(StringTable.Get(1699) + StringTable.Get(1949) + StringTable.Get(2079) + StringTable.Get(2079) + AppStrings.NO_TTS_VOICES + StringTable.Get(2084) + errors);
					dialog.ShowDialog();
					result = false;
					Close();
				}
			}
			catch (PlatformNotSupportedException)
			{
				MessageBox.Show(AppStrings.SAPI_NOT_FOUND);
				result = false;
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringTable.Get(7621) + ex.Message);
				result = false;
				Close();
			}
			MediaController.Instance.SetVoices(voiceManagement.Voices);
			return result;
		}

		private List<SpeechSynthesizerWrapper> GetVoices(object sender)
		{
			return GetVoices();
		}

		public List<SpeechSynthesizerWrapper> GetVoices()
		{
			return voiceManagement.Voices;
		}

		private void ResetTimeline()
		{
			TimelineController.Instance.Reset();
		}

		/// <summary>
		/// The 2048 entries match the length of eqC and the FFT size used in OpenAudioOutput. A
		/// value of 1 means flat gain.
		/// </summary>
		private void ResetEqualizer()
		{
			for (int i = 0; i < 2048; i++)
			{
				eqC[i] = 1f;
			}
		}

		private void FillFontCombos()
		{
			InstalledFontCollection installedFonts = new InstalledFontCollection();
			// The named default font is selected if it is installed; otherwise the first family is
			// selected.
			foreach (FontFamily family in installedFonts.Families)
			{
				fontComboBox.Items.Add(family.Name);
				if (family.Name == StringTable.Get(7652))
				{
					fontComboBox.SelectedIndex = fontComboBox.Items.Count - 1;
				}
			}
			if (fontComboBox.SelectedIndex < 0)
			{
				fontComboBox.SelectedIndex = 0;
			}
			fontSizeComboBox.Items.Clear();
			fontSizeComboBox.Items.Add(StringTable.Get(7675));
			fontSizeComboBox.Items.Add(StringTable.Get(7678));
			fontSizeComboBox.Items.Add(StringTable.Get(7681));
			fontSizeComboBox.Items.Add(StringTable.Get(7686));
			fontSizeComboBox.Items.Add(StringTable.Get(7691));
			// The size is selected at this point, so the fifth entry stays the default no matter
			// how many entries follow it.
			fontSizeComboBox.SelectedIndex = fontSizeComboBox.Items.Count - 1;
			fontSizeComboBox.Items.Add(StringTable.Get(7696));
			fontSizeComboBox.Items.Add(StringTable.Get(7701));
			fontSizeComboBox.Items.Add(StringTable.Get(7706));
			fontSizeComboBox.Items.Add(StringTable.Get(7711));
			fontSizeComboBox.Items.Add(StringTable.Get(7716));
			fontSizeComboBox.Items.Add(StringTable.Get(7721));
			fontSizeComboBox.Items.Add(StringTable.Get(7726));
			fontSizeComboBox.Items.Add(StringTable.Get(7731));
			fontSizeComboBox.Items.Add(StringTable.Get(7736));
			fontSizeComboBox.Items.Add(StringTable.Get(7741));
			fontSizeComboBox.Items.Add(StringTable.Get(7746));
			// Tag keeps the starting size text so a later change can be compared against it.
			fontSizeComboBox.Tag = fontSizeComboBox.Text;
		}

		private void OpenAudioOutput()
		{
			if (mySin != null)
			{
				try
				{
					string device = DeviceNames.Resolve(UserSettings.Default.OutputDevice);
					AudioSettings settings = new AudioSettings();
					settings.Gain = 1f;
					settings.FftSize = 2048;
					settings.Overlap = 4;
					settings.Balance = 0f;
					settings.Speed = 1f;
					settings.BlockSize = 1024;
					settings.Channel = 0;
					settings.Enabled = true;
					settings.Latency = 0;
					settings.Mute = false;
					settings.Loop = false;
					settings.Threshold = 60f;
					settings.Offset = 0f;
					// The equalizer length must equal FftSize. Every band starts at a gain of 1.
					float[] equalizer = new float[2048];
					for (int i = 0; i < 2048; i++)
					{
						equalizer[i] = 1f;
					}
					settings.Equalizer = equalizer;
					settings.UseEqualizer = true;
					// Settings are applied, and the direct output flag is set, only after Open
					// succeeds. A thrown error is shown to the user and leaves the flag unchanged.
					if (mySin.Open(device, UserSettings.Default.OutputFormat, UserSettings.Default.TempAudioFile, (int)UserSettings.Default.OutputMode))
					{
						mySin.Configure(settings);
						m_DirectSoundOut = true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void CloseAudioOutput()
		{
			if (mySin != null)
			{
				mySin.Close();
			}
		}

		public void FocusButton()
		{
			button2.Focus();
		}

		/// <summary>
		/// Calls from other threads are queued to the UI thread with BeginInvoke and return before
		/// the load runs. ClearStatus, OnScriptItem and OnStopRequest follow the same pattern.
		/// </summary>
		private void OnProjectRequest(object sender, string first, string second, string third)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ProjectRequestCallback(OnProjectRequest), new object[] { sender, first, second, third });
				return;
			}
			if (!this.LoadProject(false, true, true, first, second, third))
			{
				// The welcome page appears only when the load fails and the setting allows it.
				if (UserSettings.Default.ShowWelcomeOnFail)
				{
					ShowWelcome();
				}
			}
		}

		public ZalriDor.ScreenplayViewer.CharacterItem GetCharacter(object sender, Guid id)
		{
			return this.GetCharacter(id);
		}

		public ZalriDor.ScreenplayViewer.CharacterItem GetCharacter(Guid id)
		{
			return CharacterLookup.FindById(id, voiceManagement.Characters);
		}

		private void AddNarrator()
		{
			// The narrator is always added with the fixed narrator id and adult male defaults.
			ZalriDor.ScreenplayViewer.CharacterItem narrator = new ZalriDor.ScreenplayViewer.CharacterItem(AppStrings.NARRATOR, CharacterDefaults.NarratorId);
			if (narrator != null)
			{
				narrator.ActorAge = VoiceAge.Adult;
				narrator.ActorGender = VoiceGender.Male;
				int index = -1;
				voiceManagement.AddCharacter(narrator, false, ref index);
				return;
			}
			MessageBox.Show(StringTable.Get(7751));
		}

		private void ClearStatus(object sender)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new SenderCallback(ClearStatus), new object[] { sender });
				return;
			}
			statusLabel.Text = string.Empty;
		}

		private void OnScriptItem(object sender, ZalriDor.ScreenplayViewer.BaseScriptItem item)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ScriptItemCallback(OnScriptItem), new object[] { sender, item });
				return;
			}
			this.ShowScriptItem(item);
		}

		private void ShowScriptItem(ZalriDor.ScreenplayViewer.BaseScriptItem item)
		{
		}

		private void ShowScriptItem(ZalriDor.ScreenplayViewer.BaseScriptItem item, TreeNode node)
		{
		}

		private void OnStopRequest(object sender, bool value)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FlagCallback(OnStopRequest), new object[] { sender, value });
				return;
			}
			this.StopPlayback(value);
		}

		private void playFromCursor_Click(object sender, EventArgs e)
		{
			this.PlayFromCursor();
		}

		/// <summary>
		/// A second call while playing stops playback instead of restarting it. For example, a
		/// selection starting at 10 with length 5 gives start 9 and stop 14. With no selection, the
		/// stop is the end of the text.
		/// </summary>
		private void PlayFromCursor()
		{
			if (playThread != null)
			{
				this.StopPlayback(true);
				return;
			}
			iLineStart = scriptEditor.SelectionStart;
			iLineLen = scriptEditor.SelectionLength;
			playLineStart = iLineStart - 1;
			if (iLineLen > 0)
			{
				playLineStop = playLineStart + iLineLen;
			}
			else
			{
				playLineStop = scriptEditor.Text.Length;
			}
			this.StartPlayback();
		}

		/// <summary>
		/// This is also a toggle: a running thread means the call stops playback.
		/// </summary>
		private void StartPlayback()
		{
			if (playThread != null)
			{
				this.StopPlayback(true);
				return;
			}
			PreparePlayback();
			PlaybackMonitor.Instance.Register(this);
			playTimer.Enabled = true;
			playTimer.Start();
			iDocLen = scriptEditor.Text.Length;
			// All per-run counters are reset before the thread starts so no values carry over from
			// the previous run.
			_isRewind = false;
			_rateAdjustCharCount = 0;
			// Random.Next(15) returns a value from 0 to 14. The random generator is seeded from
			// the current millisecond, from 0 to 999.
			_rateAdjustTarget = randomGeneratorPlay.Next(_RATE_ADJUST_CHAR_INTERVAL);
			_playingCharacterItem = null;
			_idxOfCurSpeechToken = -1;
			_idxOfCurSpeechTokenSentenceStart = -1;
			numSamples = 0;
			numBytes = 0;
			m_headersDoneTotal = 0L;
			startProductionProcess = DateTime.Now;
			// The worker gets this snapshot of the editor text, which is taken on the UI thread
			// before the thread starts.
			playLine = scriptEditor.Text;
			playThread = new Thread(new ThreadStart(PlayThreadProc));
			playThread.Start();
			toolTip.SetToolTip(playButton, StringTable.Get(7796));
		}

	}
}
