 /*
  * Main window of a speech-synthesis script editor. Construction applies the configured culture,
  * creates the output object and answers the controller's form requests. The form keeps six
  * recent-file slots in step with user settings and loads word, character and skip lists from
  * embedded resources, which ContainsWord, IsCharacterLine and ContainsCharacter search to
  * classify script lines. It also loads the installed speech voices. Callbacks that may arrive on
  * other threads re-post themselves to the UI thread with BeginInvoke before touching controls.
  * StartPlayback resets the shared playback fields and then starts a worker thread; while that
  * thread exists, the play commands stop playback instead of starting it again.
  */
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
using JScriptSout = A.JO;
using SpeechOut = A.JO;
using AudioSettings = A.OO;
using ProjectRequestCallback = A.NewVersionHandler;
using SenderCallback = A.ScriptClosedHandler;
using ScriptItemCallback = A.ItemChangedHandler;
using FlagCallback = A.ResetHandler;

namespace A
{
	public sealed partial class MainForm: Form
	{
		/// <summary>
		/// Both the ProjectOptions and Works properties return this one instance.
		/// </summary>
		private ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions works = new ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions();

		private const long SN_RATE = 60000L;

		private List<ZalriDor.ScreenplayViewer.VoiceItem> voices = new List<ZalriDor.ScreenplayViewer.VoiceItem>();
		private ZalriDor.ScreenplayViewer.ScriptVoxData scriptData = new ZalriDor.ScreenplayViewer.ScriptVoxData();
		private List<SpeechSegment> speechSegments = new List<SpeechSegment>();
		/// <summary>
		/// AddRecentFile and RemoveRecentFile keep the count at exactly six, so StoreRecentFiles
		/// can always read indexes 0 to 5.
		/// </summary>
		private List<string> lastLoadFiles = new List<string>(new string[6]);		
		/// <summary>
		/// Filled by LoadSkipLineWords with trimmed, lowercased lines; handed out by
		/// GetSkipLineWords.
		/// </summary>
		private List<string> _skipLineWords = new List<string>();
		/// <summary>
		/// These lists are filled from language resources by the Load methods and searched by the
		/// line classifiers below. Their getters hand out the lists themselves, so a caller's
		/// change affects later lookups.
		/// </summary>
		protected List<string> _allWords = new List<string>();
		protected List<string> _allWordsIgnoreCase = new List<string>();
		protected List<string> _allCharacters = new List<string>();
		protected List<string> _allCharactersIgnoreCase = new List<string>();
		protected List<string> _ignoreWordsList = new List<string>();
		/// <summary>
		/// LoadVoices sets this only while it is null, so after the first successful load it stays
		/// on the first voice ever added, even across reloads.
		/// </summary>
		private TtsVoice m_WorkingSpeechSynthRef = null;						

		private JScriptSout mySin;
		private Byte [] m_inBuffer;
		private GCHandle m_inHandle;
		private bool outputStartPending = false;
		private float m_setVolumeTo = 1.0f;
		private bool m_playThreadWasActive = false;
		/// <summary>
		/// Non-null means a playback thread exists; PlayFromCursor and StartPlayback then stop
		/// playback rather than start a second thread.
		/// </summary>
		private Thread playThread;
		private ZalriDor.ScreenplayViewer.BaseScriptItem shownScriptItem = null;
		/// <summary>
		/// StartPlayback copies the whole editor text here when playback begins.
		/// </summary>
		private string playLine = string.Empty;
		/// <summary>
		/// PlayFromCursor sets this range from the editor selection; see the trace there.
		/// </summary>
		private int playLineStart, playLineStop;
		private bool _stopRequested = false;
		private int _rateAdjustCharCount = 0;
		private int nu;
		private ZalriDor.ScreenplayViewer.CharacterItem _playingCharacterItem = null;
		/// <summary>
		/// A value of -1 means no token has been reached yet; StartPlayback resets both indexes to
		/// -1.
		/// </summary>
		private int _idxOfCurSpeechToken = -1;
		private int _idxOfCurSpeechTokenEnd = -1;
		private const int _RATE_ADJUST_CHAR_INTERVAL = 15;
		/// <summary>
		/// Seeded with the current millisecond, so the seed is always between 0 and 999.
		/// </summary>
		private Random nz = new Random(DateTime.Now.Millisecond);		
		/// <summary>
		/// Same length as the equalizer built in OpenAudioOutput; ResetEqualizer sets every entry
		/// to 1.
		/// </summary>
		private float[] eqC = new float[2048];
		private string m_filename = string.Empty;
		private string exportISOscriptFileName = string.Empty;
		private int iDocLen;
		private int iLineStart, iLineLen;
		private bool m_IsModified = false;
		private string m_projectFileName = string.Empty;
		private bool _ctrlVExecutedOnWPF = false;
		private bool _ctrlVWPFisEnabled = false;
		private bool _forceSaveAs = false;
		private Font useFont = null;
		private Image _homePageImage = null;
		private bool _addCurLineToBook = false;
		private bool _notp = false;
		private SpeechOut myDS;		
		/// <summary>
		/// The three states below are the values iPlayState can take; it starts as NOT_PLAYING.
		/// </summary>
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


		private LW clipReadCallback;
		private AutoResetEvent clipDoneEvent;

		private Byte[] buffer;
		private GCHandle bufferHandle;
		private Byte[] m_RiffBuffPtr;
		private long m_RIFFBuffPtrPos;
		private GCHandle m_RiffHandle;
		private int clipStart;
		private int clipEnd;
		private float clipPosition;
		private long clipDuration;
		private long batchDuration;
		private int batchStart;
		private int batchEnd;
		private DateTime batchStartTime = DateTime.MinValue;
		private DateTime clipStartTime = DateTime.MinValue;
		private bool _cleaningProject = false;

		private IContainer components;
		private MenuStrip mainMenuStrip;
		private ToolStrip mainToolStrip;
		private StatusStrip statusStrip;
		private SplitContainer splitContainer;
		private Panel editorView;
		private ToolStripMenuItem fileMenu;
		private ToolStripMenuItem quickHelpMenu;
		private Button playButton;
		private ToolStripStatusLabel statusLabel;
		private VoiceManagement voiceManagement;
		private ToolStripMenuItem newMenuItem;
		private ToolStripMenuItem openMenuItem;
		private ToolStripMenuItem saveMenuItem;
		private ToolStripMenuItem saveAsMenuItem;
		private ToolStripSeparator fileSeparator1;
		private ToolStripMenuItem exportBookMenu;
		private ToolStripSeparator fileSeparator2;
		private ToolStripMenuItem quitMenuItem;
		private ToolStripMenuItem editMenu;
		private ToolStripMenuItem copyMenuItem;
		private ToolStripMenuItem selectAllMenuItem;
		private ToolStripMenuItem resetLayoutMenu;
		private ToolStripSeparator quickHelpSeparator1;
		private ToolStripMenuItem whatsNewMenu;
		private ToolStripSeparator quickHelpSeparator2;
		private ToolStripMenuItem playbackHelpMenu;
		private ToolStripMenuItem groupInformationMenu;
		private ToolStripSeparator quickHelpSeparator3;
		private ToolStripMenuItem quickTourMenu;
		private ToolStripMenuItem quickTourAuthorItem;
		private ToolStripMenuItem quickTourConsumerItem;
		private ToolStripMenuItem aboutMenu;
		private ToolStripMenuItem printPreviewMenuItem;
		private ToolStripSeparator fileSeparator3;
		private ToolStripMenuItem settingsMenuItem;
		private SaveFileDialog saveAsDialog;
		private SaveFileDialog saveProjectDialog;
		private OpenFileDialog openDialog;
		private ScriptEditor scriptEditor;
		private ToolStripMenuItem resetMouseButtonsMenu;
		private ToolStripButton openButton;
		private ToolStripButton newButton;
		private ToolStripSeparator toolbarSeparator1;
		private ToolStripButton saveToolStripButton;
		private ToolStripButton exportButton;
		private ToolStripSeparator toolbarSeparator2;
		private ToolStripStatusLabel locationLabel;
		private SaveFileDialog exportDialog;
		private System.Timers.Timer positionTimer;
		private ToolStripMenuItem helpMenu;
		private ToolStripMenuItem viewHelpFileMenu;
		private ToolStripMenuItem visitWebsiteMenu;
		private ToolStripMenuItem checkForUpdatesMenu;
		private ToolStripMenuItem recentFilesMenu;
		private ToolStripSeparator fileSeparator4;
		private ToolStripMenuItem recentFile1MenuItem;
		private ToolStripMenuItem recentFile2MenuItem;
		private ToolStripMenuItem recentFile3MenuItem;
		private ToolStripMenuItem recentFile4MenuItem;
		private ToolStripMenuItem recentFile5MenuItem;
		private ToolStripMenuItem recentFile6MenuItem;
		private ImageList imageList;
		private Button stopButton;
		private Button playToolButton;
		private ToolStripButton nextButton;
		private ToolStripButton editScriptButton;
		private ToolTip toolTip;
		private ImageButton mediaPreview;
		private Button goLeftButton;
		private Button goHomeButton;
		private Button goEndButton;
		private Button goRightButton;
		private ToolStripMenuItem editItemMenu;
		private ToolStripMenuItem fontMenu;
		private ToolStripMenuItem playbackMenu;
		private ToolStripMenuItem incrFontMenu;
		private ToolStripMenuItem decrFontMenu;
		private ToolStripSeparator fontSeparator1;
		private ToolStripMenuItem resetFontMenu;
		private ToolStripMenuItem nextMenu;
		private ToolStripMenuItem fastMenu;
		private ToolStripMenuItem slowMenu;
		private ToolStripMenuItem previousMenu;
		private ToolStripSeparator editSeparator3;
		private ToolStripMenuItem findMenuItem;
		private ToolStripSeparator toolbarSeparator3;
		private ToolStripButton toggleTrackButton;
		private System.Windows.Forms.Timer timer2;
		private TabControl tabControl;
		private TabPage tabPage;
		private ZalriDor.ScreenplayViewer.MediaTrack.MediaTrackView mediaTrackView;
		private ToolStripMenuItem undoMenuItem;
		private ToolStripMenuItem redoMenuItem;
		private ToolStripSeparator editSeparator2;
		private ToolStripMenuItem resumePauseMenu;
		private ToolStripMenuItem stopMenu;
		private ToolStripSeparator playbackSeparator1;
		private ToolStripSeparator playbackSeparator2;
		private ToolStripMenuItem voiceRecMenu;
		private ToolStripMenuItem ttsMenu;
		private ToolStripMenuItem suspendMenu;
		private ToolStripButton undoButton;
		private ToolStripButton redoButton;
		private ToolStripSeparator helpSeparator1;
		private ToolStripMenuItem speakSpeakSpeakMenu;
		private ToolStripMenuItem toottootootMenu;
		private ToolStripSeparator helpSeparator2;
		private ToolStripMenuItem moveItemUpMenu;
		private ToolStripMenuItem moveItemDownMenu;
		private ToolStripSeparator itemSeparator2;
		private ToolStripMenuItem setPlayTimeMenu;
		private ToolStripMenuItem justTestMenu;
		private OpenFileDialog openMediaDialog;
		private ToolStripSeparator toolbarSeparator4;
		private ToolStrip formatToolStrip;
		private ToolStripComboBox fontComboBox;
		private ToolStripComboBox fontSizeComboBox;
		private ToolStripSeparator formatSeparator1;
		private ToolStripButton createButton;
		private ToolStripButton deleteButton;
		private ToolStripButton mergeButton;
		private ToolStripButton splitButton;
		private ToolStripSeparator formatSeparator2;
		private ToolStripButton toggleUnionButton;
		private ToolStripButton separateButton;
		private ToolStripButton keepButton;
		private ToolStripSeparator formatSeparator3;
		private ToolStripButton moveLeftButton;
		private ToolStripButton moveRightButton;
		private ToolStripLabel gotoLayerLabel;
		private ToolStripTextBox gotoLayerText;
		private ToolStripLabel dataLabel;
		private ToolStripTextBox layerDataText;
		private ToolStripMenuItem cutMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripMenuItem playFromMenu;
		private ToolStripMenuItem setCueItemMenu;
		private ToolStripMenuItem editScriptItemMenu;
		private ToolStripSeparator editSeparator1;
		private ToolStripSeparator itemSeparator3;
		private ToolStripMenuItem removeCueItemMenu;
		private ValueSlider mediaVolumeSlider;
		private LEDSoundMeter levelMeter;
		private Panel mediaControlView;
		private System.Windows.Forms.Timer playTimer;
		private ToolStripMenuItem debugDumpMenu;
		private ToolStripSeparator itemSeparator4;
		private ToolStripMenuItem importMediaMenu;
		private ToolStripMenuItem deleteMediaMenu;
		private ToolStripButton playMediaButton;
		private ToolStripButton removeCueButton;
		private ToolStripButton setCueButton;
		private ToolStripMenuItem mediaHelpMenu;
		private ToolStripMenuItem itemPropertiesMenu;
		private ToolStripSeparator itemSeparator1;
		private Panel mediaTrackContainer;
		private ToolStripMenuItem speaktasticMenu;
		private ToolStripMenuItem useSpokenAudioMenu;
		private ToolStripMenuItem useSampleAudioMenu;
		private ToolStripSeparator playbackSeparator3;
		private ToolStripMenuItem gotoCueItemMenu;
		private ToolStripMenuItem viewMenu;
		private ToolStripMenuItem showMediaTrackMenu;
		private ToolStripMenuItem resetMediaMenu;
		private ToolStripSeparator viewSeparator1;
		private ToolStripMenuItem incrMediaZoomInMenu;
		private ToolStripMenuItem incrMediaZoomOutMenu;
		private ToolStripButton toggleSpeaktasticButton;
		private ToolStripButton gotoCueButton;
		private ToolStripSeparator toolbarSeparator5;
		private ToolStripButton helpTourButton;
		private ToolStripMenuItem debugMenu;

		public MainForm()
		{
			try
			{
				// A culture named in the application settings is applied to the thread's culture
				// and UI culture before InitializeComponent, so the controls are built under it.
				// An unknown culture name makes CultureInfo throw, and the empty catch then keeps
				// the default culture.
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
			// With these two styles, painting goes through an off-screen buffer and background
			// erasing is skipped, which reduces flicker.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// The output is created, and the window answers the hub's requests for itself, before
			// anything else can reach the output through Sout.
			mySin = new JScriptSout();
			ScriptController.Current.FormRequested += GetForm;
			// The temporary audio file is deleted only when neither startup option 16 nor 17 is
			// found; a negative result is read as absent. A failed delete is ignored.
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
				// Set from a stored file by LoadStoredFileNames.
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

		public bool IsModified
		{
			get
			{
				return m_IsModified;
			}
			set
			{
				m_IsModified = value;
				// While m_playThreadWasActive is set, the toolbar and menu states are left alone.
				// The title is refreshed in every case, using only the file-name part of the
				// project path.
				if (!m_playThreadWasActive)
				{
					saveToolStripButton.Enabled = m_IsModified;
					// Export (and its Ctrl+E) is there once a script is.
					exportBookMenu.Enabled = scriptEditor.Text.Length > 0;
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
		/// Handler for FormRequested; the sender is ignored and this window is always returned.
		/// </summary>
		private MainForm GetForm(object sender)
		{
			return this;
		}

		public List<ZalriDor.ScreenplayViewer.BaseScriptItem> ScriptItems
		{
			get
			{
				return scriptData.Actions;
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
		/// Indexes 0 to 5 of lastLoadFiles exist: the list is created with six empty slots.
		/// A menu entry is hidden when its setting gives an empty
		/// file name.
		/// </summary>
		private void UpdateRecentFilesMenu()
		{
			// The menu item shows only the file name, while the slot keeps the full path. Writing
			// each slot here makes lastLoadFiles mirror the six stored settings.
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
		/// Writes the six slots back in order, then rebuilds the menu from the settings so that the
		/// menu, the settings and the list all agree.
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

		private void AddRecentFile(string fileName)
		{
			// List.Contains compares strings ordinally and case-sensitively, so two spellings of
			// one path count as different entries. Example: [a,b,c,d,e,f] plus c gives
			// [c,a,b,d,e,f]; plus g gives [g,a,b,c,d,e,f], and RemoveAt(6) drops f.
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

		private void RemoveRecentFile(string fileName)
		{
			// Only the first occurrence is removed, and an empty slot is appended so the count
			// stays six. Example: [a,b,c,d,e,f] minus b gives [a,c,d,e,f,""]. A name not in the
			// list changes nothing and stores nothing.
			if (lastLoadFiles.Contains(fileName))
			{
				lastLoadFiles.Remove(fileName);
				lastLoadFiles.Add(string.Empty);
				StoreRecentFiles();
			}
		}

		private void LoadStoredFileNames()
		{
			// The whole file content becomes the name, including any trailing line break. A
			// missing file leaves the field as it was.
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

		private static string ReadResourceText(Stream stream)
		{
			// Reads the resource in one call and decodes it as ASCII, which turns any byte above
			// 127 into '?'. The stream is closed here, so callers must not use it afterwards.
			int length = (int)stream.Length;
			byte[] data = new byte[length];
			stream.Read(data, 0, length);
			string text = Encoding.ASCII.GetString(data);
			stream.Close();
			return text;
		}

		private static Stream OpenLanguageResource(Assembly assembly, int prefixKey)
		{
			string language = StringTable.Get(5634);
			// The resource name is a prefix chosen by the caller, then the language string, then a
			// fixed suffix. GetManifestResourceStream returns null when no resource has that name,
			// and every caller checks for it.
			return assembly.GetManifestResourceStream(StringTable.Get(prefixKey) + language + StringTable.Get(7050));
		}

		private void LoadSkipLineWords()
		{
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.Get(6832));
			// Cleared before reading, so a missing resource leaves an empty list rather than older
			// entries.
			_skipLineWords.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				// The text is split on '\n' only; Trim also removes any '\r' left at a line end,
				// and lowercasing lets callers compare in lower case. Blank lines are kept as
				// empty strings.
				foreach (string line in text.Split(new char[] { '\n' }))
				{
					_skipLineWords.Add(line.Trim().ToLower());
				}
			}
		}

		/// <summary>
		/// Entries are not trimmed, but those that are blank after trimming are dropped, as in
		/// LoadWordLists: ContainsWord would find a blank entry in every line. LoadCharactersIgnoreCase
		/// and LoadIgnoreWords keep blank lines as empty strings.
		/// </summary>
		private void LoadAllWords()
		{
			Stream stream = OpenLanguageResource(Assembly.GetExecutingAssembly(), 6947);
			_allWords.Clear();
			if (stream != null)
			{
				string text = ReadResourceText(stream);
				// Every occurrence of one table string is removed from the whole text before it is
				// split into lines.
				foreach (string word in text.Replace(StringTable.Get(7059), "").Split(new char[] { '\n' }))
				{
					if (word.Trim().Length > 0)
					{
						_allWords.Add(word);
					}
				}
			}
		}

		private void LoadWordLists()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The one stream variable is reused for both resources. Each list is cleared even when
			// its resource is missing, so no stale entries survive.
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
			// Clearing first means a missing resource leaves the list empty instead of keeping
			// earlier entries.
			Stream stream = OpenLanguageResource(Assembly.GetExecutingAssembly(), 7272);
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
			Stream stream = OpenLanguageResource(Assembly.GetExecutingAssembly(), 7373);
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
			// If the resource is missing, the image stays null and GetHomePageImage returns null.
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.Get(7470));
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
			// Each getter returns the field list itself, not a copy.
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

		public bool ContainsWord(string line, ref bool endsWithMarker)
		{
			bool found = false;
			// The first entry of _allWords found in the line decides the result. string.Contains
			// is an ordinal, case-sensitive substring test. When no entry matches, the method
			// returns false and leaves endsWithMarker as the caller passed it.
			foreach (string word in _allWords)
			{
				if (line.Contains(word))
				{
					// Set true only when both the trimmed line and the trimmed matched entry end
					// with the same table string; a match where either one lacks it sets the flag
					// false.
					endsWithMarker = line.Trim().EndsWith(StringTable.Get(3998)) && word.Trim().EndsWith(StringTable.Get(3998));
					found = true;
					break;
				}
			}
			return found;
		}

		public bool IsCharacterLine(string line)
		{
			// Three tests are tried in order, and the first hit returns true: a character name
			// anywhere in the line, a line ending that matches an entry of _allWordsIgnoreCase,
			// then a line equal to a character name once both are trimmed.
			bool found = ContainsCharacter(line);
			if (!found)
			{
				foreach (string ending in _allWordsIgnoreCase)
				{
					// String.EndsWith(string) compares with the current culture and is
					// case-sensitive. Trailing whitespace is removed from the line, but not from
					// the entry.
					if (line.TrimEnd().EndsWith(ending))
					{
						found = true;
						break;
					}
				}
			}
			if (!found)
			{
				foreach (string character in _allCharacters)
				{
					// This catches entries that carry extra whitespace. The entry "BOB " fails the
					// substring test against the line "BOB", but it matches here once both sides
					// are trimmed.
					if (line.Trim() == character.Trim())
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		public bool ContainsCharacter(string line)
		{
			bool found = false;
			foreach (string character in _allCharacters)
			{
				// Only leading whitespace is removed before the ordinal substring test. Blank
				// entries were dropped when the list was loaded, so an empty name cannot match
				// every line.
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
		/// form closes.
		/// </summary>
		private bool LoadVoices()
		{
			bool result = false;
			// The old list is cleared first, so a reload reflects only the voices installed now.
			voiceManagement.ClearVoices();
			try
			{
				string errors = string.Empty;
				// The synthesizer is used only to enumerate the installed voices and is disposed
				// when the loop ends.
				using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
				{
					foreach (InstalledVoice installedVoice in synthesizer.GetInstalledVoices())
					{
						TtsVoice voice = new TtsVoice(installedVoice);
						// Each voice gets its own try, so one failing voice does not stop the
						// others from loading. Its name, culture and error message are appended to
						// the errors text.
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
							errors = string.Concat(new string[] { errors, StringTable.Get(7579), voice.Name, StringTable.Get(7592), voice.Culture.Name, StringTable.Get(7603), ex.Message, StringTable.Get(7614) });
						}
					}
				}
				// The error dialog shows the collected per-voice errors after the no-voices
				// message. Whenever Close is called here, the method returns false.
				if (voiceManagement.Voices.Count == 0)
				{
					ErrorDialog dialog = new ErrorDialog(StringTable.Get(1699) + StringTable.Get(1949) + StringTable.Get(2079) + StringTable.Get(2079) + Messages.NO_TTS_VOICES + StringTable.Get(2084) + errors);
					dialog.ShowDialog();
					result = false;
					Close();
				}
			}
			catch (PlatformNotSupportedException)
			{
				MessageBox.Show(Messages.SAPI_NOT_FOUND);
				result = false;
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringTable.Get(7621) + ex.Message);
				result = false;
				Close();
			}
			return result;
		}

		/// <summary>
		/// Overload with a delegate-style signature; the sender is ignored.
		/// </summary>
		private List<TtsVoice> GetVoices(object sender)
		{
			return GetVoices();
		}

		public List<TtsVoice> GetVoices()
		{
			return voiceManagement.Voices;
		}

		private void ResetTimeline()
		{
			mediaTrackView.Clear();
		}

		private void ResetEqualizer()
		{
			// Every entry is given a gain of 1.
			for (int i = 0; i < 2048; i++)
			{
				eqC[i] = 1f;
			}
		}

		private void FillFontCombos()
		{
			InstalledFontCollection installedFonts = new InstalledFontCollection();
			// The last installed family whose name equals the table string is selected. If none
			// matches, the first family is used.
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
			// Sixteen sizes are added. The selection is made after the fifth, so index 4 is the
			// default, and adding more items does not move it. Tag records the text of that
			// starting size.
			fontSizeComboBox.Items.Clear();
			fontSizeComboBox.Items.Add(StringTable.Get(7675));
			fontSizeComboBox.Items.Add(StringTable.Get(7678));
			fontSizeComboBox.Items.Add(StringTable.Get(7681));
			fontSizeComboBox.Items.Add(StringTable.Get(7686));
			fontSizeComboBox.Items.Add(StringTable.Get(7691));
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
			fontSizeComboBox.Tag = fontSizeComboBox.Text;
		}

		private void OpenAudioOutput()
		{
			if (mySin != null)
			{
				try
				{
					string device = UO.G(UserSettings.Default.OutputDevice);
					AudioSettings settings = new AudioSettings();
					settings.G = 1f;
					// HopSize is half of FrameSize: 1024 of 2048.
					settings.FrameSize = 2048;
					settings.Z = 4;
					settings.Offset = 0f;
					settings.U = 1f;
					settings.HopSize = 1024;
					settings.J = 0;
					settings.Enabled = true;
					settings.K = 0;
					settings.Normalize = false;
					settings.Mono = false;
					settings.Threshold = 60f;
					settings.S = 0f;
					// The equalizer length must equal FrameSize. Every band starts at a gain of 1.
					float[] equalizer = new float[2048];
					for (int i = 0; i < 2048; i++)
					{
						equalizer[i] = 1f;
					}
					settings.Window = equalizer;
					settings.UseWindow = true;
					// Settings are applied, and the direct output flag is set, only after opening
					// succeeds. A thrown error is shown to the user and leaves the flag unchanged.
					if (mySin.G(device, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate))
					{
						mySin.G(settings);
						outputStartPending = true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Does nothing when the output object was never created.
		/// </summary>
		private void CloseAudioOutput()
		{
			if (mySin != null)
			{
				mySin.S();
			}
		}

		public void FocusButton()
		{
			playToolButton.Focus();
		}

		private void OnProjectRequest(object sender, string first, string second, string third)
		{
			// A call from another thread is re-posted to the UI thread with the same arguments and
			// returns at once, so the body runs exactly once, on the UI thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ProjectRequestCallback(OnProjectRequest), new object[] { sender, first, second, third });
				return;
			}
			// When CheckForUpdates returns false, the welcome page is shown only if the user
			// setting asks for it.
			if (!this.CheckForUpdates(false, true, true, first, second, third))
			{
				if (UserSettings.Default.ShowWelcomeOnFail)
				{
					ShowWelcome();
				}
			}
		}

		/// <summary>
		/// Delegate-style overload: the sender is ignored, and the character is looked up by id
		/// among the managed characters.
		/// </summary>
		public ZalriDor.ScreenplayViewer.CharacterItem GetCharacter(object sender, Guid id)
		{
			return this.GetCharacter(id);
		}

		public ZalriDor.ScreenplayViewer.CharacterItem GetCharacter(Guid id)
		{
			return ScriptParser.FindCharacterInGroup(id, voiceManagement.Characters);
		}

		private void AddNarrator()
		{
			// The narrator always uses the fixed NarratorId and defaults to an adult male voice
			// profile. The index passed by ref is not read afterwards.
			ZalriDor.ScreenplayViewer.CharacterItem narrator = new ZalriDor.ScreenplayViewer.CharacterItem(Messages.NARRATOR, VoiceTools.NarratorId);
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

		/// <summary>
		/// Re-posts to the UI thread when needed, then empties the status label.
		/// </summary>
		private void ClearStatus(object sender)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new SenderCallback(ClearStatus), new object[] { sender });
				return;
			}
			statusLabel.Text = string.Empty;
		}

		/// <summary>
		/// Marshals to the UI thread before opening any editor for the item.
		/// </summary>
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
			// A pronunciation item opens the pronunciation editor. OK keeps the entry: a word just
			// selected becomes an item on the script, and the user's dictionary takes (and saves)
			// the entry of its word.
			ZalriDor.ScreenplayViewer.PronunciationItem word = item as ZalriDor.ScreenplayViewer.PronunciationItem;
			if (word != null)
			{
				using (PronunciationDialog dialog = new PronunciationDialog(word))
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						if (word.IsTempItem)
						{
							word.IsTempItem = false;
							this.ScriptItems.Add(word);
						}
						// The lookup ignores case and surrounding whitespace, so "Hello " and
						// "hello" find the same entry. A known entry takes the edited properties;
						// an unknown word is added through Clone rather than as the script's own
						// object.
						ZalriDor.ScreenplayViewer.PronunciationItem entry = Pronunciations.Dictionary.Items.Find(delegate(ZalriDor.ScreenplayViewer.PronunciationItem known)
						{
							return known.Word.Trim().ToLower() == word.Word.Trim().ToLower();
						});
						if (entry != null)
						{
							entry.AssignProperties(word);
						}
						else
						{
							Pronunciations.Dictionary.Add((ZalriDor.ScreenplayViewer.PronunciationItem)word.Clone());
						}
						// The dictionary is saved on every OK, and the project is marked modified.
						Pronunciations.Dictionary.Save();
						this.SetModified(true);
					}
				}
			}
		}

		private void ShowScriptItem(ZalriDor.ScreenplayViewer.BaseScriptItem item, TreeNode node)
		{
		}

		/// <summary>
		/// Re-posts to the UI thread, then passes the flag on to StopPlayback.
		/// </summary>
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

		private void PlayFromCursor()
		{
			// Acts as a toggle: while a play thread exists, this call stops playback and returns.
			if (playThread != null)
			{
				this.StopPlayback(true);
				return;
			}
			iLineStart = scriptEditor.SelectionStart;
			iLineLen = scriptEditor.SelectionLength;
			// Example: with SelectionStart 10 and SelectionLength 5, the range is 9 to 14. With no
			// selection at 10 in a 200-character text, it is 9 to 200. A caret at 0 gives a start
			// of -1.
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

		private void StartPlayback()
		{
			// Same toggle as PlayFromCursor, so a direct call cannot start a second thread.
			if (playThread != null)
			{
				this.StopPlayback(true);
				return;
			}
			// UI mode is entered, previews are cancelled and the play timer is running before any
			// playback state is reset.
			EnterPlaybackMode();
			ScriptController.Current.CancelPreviews(this);
			playTimer.Enabled = true;
			playTimer.Start();
			iDocLen = scriptEditor.Text.Length;
			// All shared playback fields are reset and the editor text is copied before the thread
			// starts, so PlayThreadProc begins from a clean state.
			_stopRequested = false;
			_rateAdjustCharCount = 0;
			// Random.Next with an exclusive bound of 15 returns a value from 0 to 14.
			nu = nz.Next(_RATE_ADJUST_CHAR_INTERVAL);
			_playingCharacterItem = null;
			_idxOfCurSpeechToken = -1;
			_idxOfCurSpeechTokenEnd = -1;
			batchStart = 0;
			batchEnd = 0;
			batchDuration = 0L;
			batchStartTime = DateTime.Now;
			playLine = scriptEditor.Text;
			// The thread is started last, after every field it may read has been set.
			playThread = new Thread(new ThreadStart(PlayThreadProc));
			playThread.Start();
			toolTip.SetToolTip(playButton, StringTable.Get(7796));
		}

	}
}
