/*
 * Runs a dialog that assigns a narration clip to a span of screenplay text. The user can record a
 * take from an input device, pick a .wav or .mp3 file, play the assignment back, and step between
 * lines, optionally only those of one character or of non-narrator characters. Every document
 * query and change goes through ScriptController.Current, and edits wait until ApplyChanges writes
 * them; IsModified (the Yes To All button's Enabled state) marks a pending change. Playback runs
 * on a worker thread that feeds player and paces itself with sleeps, then raises PlaybackFinished,
 * which is marshalled back to the GUI thread to restore the controls. A TCP remoting channel and
 * morphTimer let the form track an external voice application, take recording input from its
 * service and forward voice, morph and listen settings to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.Voice;
using SBZipUtil;

namespace A
{
	/// <summary>
	/// Summary description for SBScreenplayVoiceRecorderForm.
	/// </summary>
	public sealed class SBScreenplayVoiceRecorderForm : Form
	{
		#region Member Variables - the Important stuff
		/// <summary>
		/// Character offsets of the line on screen. ShowRange sets them and replaces them with an
		/// existing clip's CharStart and CharEnd; ApplyChanges and the line navigation read them.
		/// </summary>
		private int rangeStart;
		private int rangeEnd;
		
		/// <summary>
		/// Height saved by viewCheckBox_CheckedChanged before it shrinks the form, so unchecking
		/// can restore it.
		/// </summary>
		private int expandedHeight;

		/// <summary>
		/// The caller's list object itself, not a copy, since the constructor assigns the
		/// reference; FillCharacterList lists its entries only when there is more than one.
		/// </summary>
		private List<CharacterItem> characters = new List<CharacterItem>();

		//----------- Audio Playback --------------//
		private AutoResetEvent readDoneEvent;
		/// <summary>
		/// Buffer that the decoder writes into through readBufferHandle's pinned address;
		/// OnAudioRead copies each read out of it into playBuffer.
		/// </summary>
		private byte[]	readBuffer = null;
		private GCHandle readBufferHandle;

		/// <summary>
		/// OnAudioRead appends reads here at offset bytesBuffered and sends the whole run to player
		/// once a quarter second of audio has built up, then resets bytesBuffered to zero.
		/// </summary>
		private byte[]	playBuffer = null;
		private long	bytesBuffered = 0;
		private GCHandle	playBufferHandle;

		/// <summary>
		/// Created once in the constructor and handed to the decoder in PlayAudioFile; it points at
		/// OnAudioRead.
		/// </summary>
		private LW readCallback;
		/// <summary>
		/// Filled once at load from BackgroundAudio.GetSamples. When mixBackground is true it is
		/// mixed in at offset bytesPlayed, which counts the bytes already sent to player so the mix
		/// stays aligned with the clip.
		/// </summary>
		private byte[] backgroundAudio = null;
		private long	bytesPlayed = 0;
		/// <summary>
		/// Background length in ticks, computed at load; PlayAudioFile and PlayStoredClip take the
		/// longer of it and the clip length as playbackDuration.
		/// </summary>
		private long backgroundDuration = 0;

		//----------- Audio Capture --------------//
		private JO player = null;

		// we play back audio from an asynchronous thread
		private Thread playbackThread = null;
		/// <summary>
		/// Set by StopPlayback on the GUI thread and read by the playback thread's loops and by
		/// OnAudioRead, which stop copying and sending once it is true. StartPlayback and
		/// StartRecording reset it to false.
		/// </summary>
		private bool stopPlayback = false;
		/// <summary>
		/// Set by OpenPlayer after the output opens; the first chunk delivered afterwards calls
		/// player.Z() once, if player.a_ is false, and clears the flag.
		/// </summary>
		private bool startPending = false;
		/// <summary>
		/// Path or stored clip name the playback thread plays. ShowRange, StopRecording and
		/// clearButton_Click set it from the file box; browseButton_Click changes it only when the
		/// file's format matches UserSettings.
		/// </summary>
		private string playbackFile = string.Empty;
		/// <summary>
		/// Stays at long.MaxValue from StartPlayback until the thread sets a real start. In the
		/// meantime playbackTimer_Tick computes a negative elapsed time and leaves the time label
		/// alone.
		/// </summary>
		private long	playbackStartTicks = 0;
		/// <summary>
		/// Clip length in ticks, the upper bound playbackTimer_Tick uses for the time label and the
		/// end of the final wait.
		/// </summary>
		private long	playbackDuration = 0;

		/// <summary>
		/// When true, background audio is mixed into every chunk sent during playback.
		/// </summary>
		private bool mixBackground = false;
		/// <summary>
		/// True while FillVoiceList rebuilds the voice list, so the combo and checkbox handlers do
		/// not push the restored values back to voiceRemote.
		/// </summary>
		private bool updatingVoices = false;
		/// <summary>
		/// Cached result of the last process check; IsMorphVoxRunning and UpdateMorphVoxStatus
		/// overwrite it.
		/// </summary>
		private bool morphVoxRunning = false;
		/// <summary>
		/// Last known state of the remote server. UpdateRemoteStatus updates the labels and
		/// controls only when a probe result differs from it.
		/// </summary>
		private bool remoteOnline = false;
		//----------- Audio Input --------------//

		string tempRecordFile;
		/// <summary>
		/// Time the morph option was last enabled. UpdateRemoteStatus keeps probing a server that
		/// has not answered yet for 20 seconds after it.
		/// </summary>
		DateTime morphEnabledTime = DateTime.Now;
		/// <summary>
		/// Recorder for every take; StartRecording starts it, TogglePause pauses and resumes it,
		/// and StopRecording stops it.
		/// </summary>
		CO		recorder;
		bool recording = false;
		/// <summary>
		/// Rounded length of the last take in milliseconds, set by StopRecording.
		/// </summary>
		long recordedMilliseconds;
		/// <summary>
		/// Start of the current recording stretch in ticks; TogglePause resets it on each resume.
		/// </summary>
		long recordStartTicks;
		/// <summary>
		/// Name the last take was copied to. Only that file may be recorded over again without a
		/// save dialog.
		/// </summary>
		string lastRecordedFile = string.Empty;
		/// <summary>
		/// Ticks recorded before the latest pause; added to the current stretch to give the take's
		/// total time.
		/// </summary>
		long recordedTicksBeforePause = 0;
		bool paused = false;

		/// <summary>
		/// Client channel, registered in RecorderForm_Load and unregistered in
		/// RecorderForm_FormClosing, so each open of the dialog pairs the two.
		/// </summary>
		TcpChannel channel;
		/// <summary>
		/// Remoting proxy. UpdateRemoteStatus creates it lazily while the morph option is checked,
		/// and SetMorphEnabled(false) drops it.
		/// </summary>
		VoiceRemoting voiceRemote = null;

		#endregion


		#region Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.RichTextBox lineTextBox;
		private ImageButton miniStage;
		private System.Windows.Forms.Button recordButton;
		private System.Windows.Forms.Button playPauseButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Button clearButton;
		private System.Windows.Forms.Label selectCharacterLabel;
		private System.Windows.Forms.ComboBox characterComboBox;
		private System.Windows.Forms.TextBox fileTextBox;
		private System.Windows.Forms.Label speakerLabel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Button previousLineButton;
		private System.Windows.Forms.Button nextLineButton;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Timer recordTimer;
		/// <summary>
		/// recordTimer_Tick scales the recorder level by 32,000, the DBRange set for this meter in
		/// InitializeComponent.
		/// </summary>
		private LEDSoundMeter vuMeter;
		private System.Windows.Forms.Timer playbackTimer;
		private System.Windows.Forms.Label timeLabel;
		private System.Windows.Forms.ComboBox voiceComboBox;
		private System.Windows.Forms.Label voiceTypeLabel;
		private System.Windows.Forms.GroupBox narrationGroupBox;
		private System.Windows.Forms.GroupBox morphGroupBox;
		private System.Windows.Forms.Label morphTraxLabel;
		private System.Windows.Forms.Label morphVoxLabel;
		private System.Windows.Forms.GroupBox separatorGroupBox;
		private System.Windows.Forms.Label remoteStatusLabel;
		private System.Windows.Forms.Label processStatusLabel;
		private System.Windows.Forms.CheckBox morphCheckBox;
		private System.Windows.Forms.CheckBox listenCheckBox;
		private System.Windows.Forms.Label remoteControlsLabel;
		private System.Windows.Forms.CheckBox morphEnableCheckBox;
		private System.Windows.Forms.Timer morphTimer;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.LinkLabel morphVoxLinkLabel;
		private System.Windows.Forms.CheckBox viewCheckBox;
		private System.Windows.Forms.ImageList viewImageList;
		private System.Windows.Forms.Button yesToAllButton;
		private System.Windows.Forms.ImageList playPauseImageList;
		#endregion


		private const Int32 BufferSize			=	216000;			// buffer size (in bytes) - approximately 1 second worth of data
		/// <summary>
		/// Interval of recordTimer in milliseconds, set when a take starts.
		/// </summary>
		private const Int32 PollInterval		=	150;			// milliseconds
		/// <summary>
		/// morphTimer slows to this interval once the voice controls are enabled;
		/// SetMorphEnabled(true) sets it back to 1,000 ms.
		/// </summary>
		private const Int32 LongPollInterval		= 5000;				// long poll interval in milliseconds

		
		private const string AllLinesText = "ALL LINES";			// All lines (GUI)
		private const string NonNarratorLinesText = "NON-NARRATOR LINES";	// not all lines (GUI)

		/// <summary>
		/// Index of the first character list entry, the one with no filter. The second entry is the
		/// non-narrator filter, and characters follow from index 2.
		/// </summary>
		private const int AllLinesIndex = 0;
		private const int NonNarratorLinesIndex = 1;

		#region Events

		public delegate void PlaybackFinishedHandler(object sender);

		public event PlaybackFinishedHandler PlaybackFinished;

		/// <summary>
		/// Raised by PlaybackThread after a normal finish, so handlers run on the worker thread;
		/// OnPlaybackFinished, subscribed in the constructor, moves itself onto the GUI thread.
		/// </summary>
		public void RaisePlaybackFinished(object sender)
		{
			if ( null != this.PlaybackFinished )
			{
				this.PlaybackFinished ( sender );
			}
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// Kept as the Yes To All button's Enabled state, so that button can be clicked only while
		/// a change is pending. ApplyChanges clears it after writing.
		/// </summary>
		public bool IsModified
		{
			get
			{
				return this.yesToAllButton.Enabled;
			}
			set
			{
				this.yesToAllButton.Enabled = value;
			}
		}
		#endregion


		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="start">The record start location</param>
		/// <param name="end">The record end location</param>
		/// <param name="characterList">The list of characters for Preview playback</param>
		public SBScreenplayVoiceRecorderForm(int start, int end, ref List<CharacterItem> characterList)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			//
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			// Used with DoubleBuffer so painting goes through WM_PAINT into one off-screen buffer.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);

			//
			rangeStart = start;
			rangeEnd = end;
			// Reference assignment: entries the caller adds or removes later show up here too.
			characters = characterList;

			// Created once per dialog and reused for every take.
			recorder = new CO();

			//
			lineTextBox.SelectionIndent = 25;
			// Indents both sides of the read-only line text by 25 pixels.
			lineTextBox.SelectionRightIndent = 25;

			// The delegate is kept in a field and reused by every PlayAudioFile call.
			this.readCallback = new LW(this.OnAudioRead);
			// Dispose removes this subscription.
			this.PlaybackFinished +=new PlaybackFinishedHandler(this.OnPlaybackFinished);
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Stops the morph poll first so no tick runs against controls being disposed.
			morphTimer.Stop();
			morphTimer.Enabled = false;

			this.PlaybackFinished -= new PlaybackFinishedHandler(this.OnPlaybackFinished);

			// Frees whichever pinned handle is still allocated, so its buffer is no longer fixed
			// in memory. The IsAllocated checks matter because GCHandle.Free throws on a handle
			// that is not allocated.
			if ( readBufferHandle.IsAllocated )
			{
				readBufferHandle.Free();
			}
			if ( playBufferHandle.IsAllocated )
			{
				playBufferHandle.Free();
			}
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SBScreenplayVoiceRecorderForm));
			this.saveButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.lineTextBox = new System.Windows.Forms.RichTextBox();
			this.recordButton = new System.Windows.Forms.Button();
			this.playPauseButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.browseButton = new System.Windows.Forms.Button();
			this.clearButton = new System.Windows.Forms.Button();
			this.selectCharacterLabel = new System.Windows.Forms.Label();
			this.characterComboBox = new System.Windows.Forms.ComboBox();
			this.fileTextBox = new System.Windows.Forms.TextBox();
			this.speakerLabel = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.viewCheckBox = new System.Windows.Forms.CheckBox();
			this.viewImageList = new System.Windows.Forms.ImageList(this.components);
			this.narrationGroupBox = new System.Windows.Forms.GroupBox();
			this.vuMeter = new LEDSoundMeter();
			this.statusLabel = new System.Windows.Forms.Label();
			this.timeLabel = new System.Windows.Forms.Label();
			this.previousLineButton = new System.Windows.Forms.Button();
			this.nextLineButton = new System.Windows.Forms.Button();
			this.miniStage = new ImageButton();
			this.voiceTypeLabel = new System.Windows.Forms.Label();
			this.voiceComboBox = new System.Windows.Forms.ComboBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.morphEnableCheckBox = new System.Windows.Forms.CheckBox();
			this.listenCheckBox = new System.Windows.Forms.CheckBox();
			this.morphCheckBox = new System.Windows.Forms.CheckBox();
			this.morphVoxLabel = new System.Windows.Forms.Label();
			this.morphTraxLabel = new System.Windows.Forms.Label();
			this.remoteControlsLabel = new System.Windows.Forms.Label();
			this.remoteStatusLabel = new System.Windows.Forms.Label();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.recordTimer = new System.Windows.Forms.Timer(this.components);
			this.playbackTimer = new System.Windows.Forms.Timer(this.components);
			this.morphGroupBox = new System.Windows.Forms.GroupBox();
			this.processStatusLabel = new System.Windows.Forms.Label();
			this.separatorGroupBox = new System.Windows.Forms.GroupBox();
			this.morphTimer = new System.Windows.Forms.Timer(this.components);
			this.morphVoxLinkLabel = new System.Windows.Forms.LinkLabel();
			this.yesToAllButton = new System.Windows.Forms.Button();
			this.playPauseImageList = new System.Windows.Forms.ImageList(this.components);
			this.mainPanel.SuspendLayout();
			this.narrationGroupBox.SuspendLayout();
			this.morphGroupBox.SuspendLayout();
			this.SuspendLayout();
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(479, 459);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 2;
			this.saveButton.Text = "Save";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(560, 459);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.lineTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lineTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.lineTextBox.Font = new System.Drawing.Font("Courier New", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lineTextBox.Location = new System.Drawing.Point(124, 37);
			this.lineTextBox.Name = "richTextBox1";
			this.lineTextBox.ReadOnly = true;
			this.lineTextBox.Size = new System.Drawing.Size(502, 197);
			this.lineTextBox.TabIndex = 3;
			this.lineTextBox.Text = Messages.EMPTY;
			this.recordButton.Image = ((System.Drawing.Image)(resources.GetObject("abz.Image")));
			this.recordButton.Location = new System.Drawing.Point(15, 27);
			this.recordButton.Name = "button1";
			this.recordButton.Size = new System.Drawing.Size(42, 23);
			this.recordButton.TabIndex = 0;
			this.toolTip.SetToolTip(this.recordButton, "Start recording");
			this.recordButton.UseVisualStyleBackColor = true;
			this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
			this.playPauseButton.ImageIndex = 0;
			this.playPauseButton.ImageList = this.playPauseImageList;
			this.playPauseButton.Location = new System.Drawing.Point(65, 27);
			this.playPauseButton.Name = "button2";
			this.playPauseButton.Size = new System.Drawing.Size(42, 23);
			this.playPauseButton.TabIndex = 1;
			this.toolTip.SetToolTip(this.playPauseButton, "Play the narration you\'ve assigned");
			this.playPauseButton.UseVisualStyleBackColor = true;
			this.playPauseButton.Click += new System.EventHandler(this.playPauseButton_Click);
			this.stopButton.Image = ((System.Drawing.Image)(resources.GetObject("acb.Image")));
			this.stopButton.Location = new System.Drawing.Point(113, 27);
			this.stopButton.Name = "button3";
			this.stopButton.Size = new System.Drawing.Size(42, 23);
			this.stopButton.TabIndex = 2;
			this.toolTip.SetToolTip(this.stopButton, "Stop playback");
			this.stopButton.UseVisualStyleBackColor = true;
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.browseButton.Location = new System.Drawing.Point(15, 62);
			this.browseButton.Name = "button1";
			this.browseButton.Size = new System.Drawing.Size(87, 23);
			this.browseButton.TabIndex = 3;
			this.browseButton.Text = "Browse...";
			this.toolTip.SetToolTip(this.browseButton, "Find a .mp3 or .wav file to use as narration");
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.clearButton.Image = ((System.Drawing.Image)(resources.GetObject("acd.Image")));
			this.clearButton.Location = new System.Drawing.Point(456, 62);
			this.clearButton.Name = "button2";
			this.clearButton.Size = new System.Drawing.Size(40, 23);
			this.clearButton.TabIndex = 5;
			this.toolTip.SetToolTip(this.clearButton, "Remove the narration for this line");
			this.clearButton.UseVisualStyleBackColor = true;
			this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
			this.selectCharacterLabel.AutoSize = true;
			this.selectCharacterLabel.Location = new System.Drawing.Point(121, 8);
			this.selectCharacterLabel.Name = "label1";
			this.selectCharacterLabel.Size = new System.Drawing.Size(82, 13);
			this.selectCharacterLabel.TabIndex = 20;
			this.selectCharacterLabel.Text = "Select Character";
			this.characterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.characterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.characterComboBox.FormattingEnabled = true;
			this.characterComboBox.Location = new System.Drawing.Point(205, 5);
			this.characterComboBox.Name = "comboBox1";
			this.characterComboBox.Size = new System.Drawing.Size(335, 21);
			this.characterComboBox.TabIndex = 0;
			this.toolTip.SetToolTip(this.characterComboBox, "Select the character you\'d like to see the lines for");
			this.characterComboBox.SelectedIndexChanged += new System.EventHandler(this.characterComboBox_SelectedIndexChanged);
			this.fileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fileTextBox.Location = new System.Drawing.Point(108, 64);
			this.fileTextBox.Name = "textBox1";
			this.fileTextBox.ReadOnly = true;
			this.fileTextBox.Size = new System.Drawing.Size(331, 20);
			this.fileTextBox.TabIndex = 4;
			this.speakerLabel.AutoEllipsis = true;
			this.speakerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.speakerLabel.Location = new System.Drawing.Point(10, 4);
			this.speakerLabel.Name = "label2";
			this.speakerLabel.Size = new System.Drawing.Size(99, 19);
			this.speakerLabel.TabIndex = 23;
			this.speakerLabel.Text = "SpeakingRole";
			this.speakerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.openFileDialog.Title = "Browse for a .mp3 or .wav file to use";
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mainPanel.BackColor = System.Drawing.SystemColors.Control;
			this.mainPanel.Controls.Add(this.viewCheckBox);
			this.mainPanel.Controls.Add(this.narrationGroupBox);
			this.mainPanel.Controls.Add(this.previousLineButton);
			this.mainPanel.Controls.Add(this.nextLineButton);
			this.mainPanel.Controls.Add(this.speakerLabel);
			this.mainPanel.Controls.Add(this.selectCharacterLabel);
			this.mainPanel.Controls.Add(this.characterComboBox);
			this.mainPanel.Controls.Add(this.lineTextBox);
			this.mainPanel.Controls.Add(this.miniStage);
			this.mainPanel.Location = new System.Drawing.Point(2, 3);
			this.mainPanel.Name = "panel1";
			this.mainPanel.Size = new System.Drawing.Size(652, 337);
			this.mainPanel.TabIndex = 0;
			this.viewCheckBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.viewCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
			this.viewCheckBox.ImageIndex = 0;
			this.viewCheckBox.ImageList = this.viewImageList;
			this.viewCheckBox.Location = new System.Drawing.Point(629, 36);
			this.viewCheckBox.Name = "checkBox1";
			this.viewCheckBox.Size = new System.Drawing.Size(24, 24);
			this.viewCheckBox.TabIndex = 24;
			this.toolTip.SetToolTip(this.viewCheckBox, "Workspace view");
			this.viewCheckBox.UseVisualStyleBackColor = true;
			this.viewCheckBox.CheckedChanged += new System.EventHandler(this.viewCheckBox_CheckedChanged);
			this.viewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("adk.ImageStream")));
			this.viewImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.viewImageList.Images.SetKeyName(0, "");
			this.viewImageList.Images.SetKeyName(1, "");
			this.narrationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.narrationGroupBox.Controls.Add(this.vuMeter);
			this.narrationGroupBox.Controls.Add(this.statusLabel);
			this.narrationGroupBox.Controls.Add(this.recordButton);
			this.narrationGroupBox.Controls.Add(this.timeLabel);
			this.narrationGroupBox.Controls.Add(this.playPauseButton);
			this.narrationGroupBox.Controls.Add(this.fileTextBox);
			this.narrationGroupBox.Controls.Add(this.clearButton);
			this.narrationGroupBox.Controls.Add(this.browseButton);
			this.narrationGroupBox.Controls.Add(this.stopButton);
			this.narrationGroupBox.Location = new System.Drawing.Point(124, 239);
			this.narrationGroupBox.Name = "groupBox1";
			this.narrationGroupBox.Size = new System.Drawing.Size(502, 95);
			this.narrationGroupBox.TabIndex = 4;
			this.narrationGroupBox.TabStop = false;
			this.narrationGroupBox.Text = "Narration";
			this.vuMeter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vuMeter.BackColor = System.Drawing.Color.Transparent;
			this.vuMeter.LeftEnergy = 0F;
			this.vuMeter.Location = new System.Drawing.Point(161, 31);
			this.vuMeter.Name = "vUMeter1";
			this.vuMeter.Orientation = MeterOrientation.Horizontal;
			this.vuMeter.RightEnergy = 0F;
			this.vuMeter.Size = new System.Drawing.Size(278, 16);
			this.vuMeter.TabIndex = 26;
			this.vuMeter.Text = "vUMeter1";
			this.toolTip.SetToolTip(this.vuMeter, "Monitors recording levels");
			this.vuMeter.DBRange = 32000F;
			this.vuMeter.EffectImage = (System.Drawing.Image)null;
			this.statusLabel.AutoSize = true;
			this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusLabel.ForeColor = System.Drawing.Color.OrangeRed;
			this.statusLabel.Location = new System.Drawing.Point(160, 14);
			this.statusLabel.Name = "recordLabel";
			this.statusLabel.Size = new System.Drawing.Size(132, 13);
			this.statusLabel.TabIndex = 28;
			this.statusLabel.Text = "Recording Voice Over...";
			this.statusLabel.Visible = false;
			this.timeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.timeLabel.Location = new System.Drawing.Point(445, 29);
			this.timeLabel.Name = "vUTimer1";
			this.timeLabel.Size = new System.Drawing.Size(46, 19);
			this.timeLabel.TabIndex = 27;
			this.timeLabel.Text = "99:99:9";
			this.timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.timeLabel, "Playback position");
			this.previousLineButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.previousLineButton.Image = ((System.Drawing.Image)(resources.GetObject("ack.Image")));
			this.previousLineButton.Location = new System.Drawing.Point(555, 3);
			this.previousLineButton.Name = "button1";
			this.previousLineButton.Size = new System.Drawing.Size(35, 23);
			this.previousLineButton.TabIndex = 1;
			this.toolTip.SetToolTip(this.previousLineButton, "Previous line");
			this.previousLineButton.UseVisualStyleBackColor = true;
			this.previousLineButton.Click += new System.EventHandler(this.previousLineButton_Click);
			this.nextLineButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nextLineButton.Image = ((System.Drawing.Image)(resources.GetObject("acl.Image")));
			this.nextLineButton.Location = new System.Drawing.Point(591, 3);
			this.nextLineButton.Name = "button2";
			this.nextLineButton.Size = new System.Drawing.Size(35, 23);
			this.nextLineButton.TabIndex = 2;
			this.toolTip.SetToolTip(this.nextLineButton, "Next line");
			this.nextLineButton.UseVisualStyleBackColor = true;
			this.nextLineButton.Click += new System.EventHandler(this.nextLineButton_Click);
			this.miniStage.BackColor = System.Drawing.Color.Black;
			this.miniStage.FrameColor = System.Drawing.Color.Black;
			this.miniStage.ImagePath = Messages.EMPTY;
			this.miniStage.FromProjectFile = false;
			this.miniStage.Location = new System.Drawing.Point(13, 37);
			this.miniStage.Name = "miniStage1";
			this.miniStage.Size = new System.Drawing.Size(99, 86);
			this.miniStage.TabIndex = 13;
			this.toolTip.SetToolTip(this.miniStage, "Shows what the character looks like");
			this.voiceTypeLabel.AutoSize = true;
			this.voiceTypeLabel.Location = new System.Drawing.Point(169, 43);
			this.voiceTypeLabel.Name = "label3";
			this.voiceTypeLabel.Size = new System.Drawing.Size(55, 13);
			this.voiceTypeLabel.TabIndex = 29;
			this.voiceTypeLabel.Text = "Voice Type";
			this.voiceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.voiceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.voiceComboBox.Enabled = false;
			this.voiceComboBox.FormattingEnabled = true;
			this.voiceComboBox.Location = new System.Drawing.Point(230, 40);
			this.voiceComboBox.Name = "comboBox1";
			this.voiceComboBox.Size = new System.Drawing.Size(248, 21);
			this.voiceComboBox.TabIndex = 1;
			this.toolTip.SetToolTip(this.voiceComboBox, "Select the voice transform type you want");
			this.voiceComboBox.SelectedIndexChanged += new System.EventHandler(this.voiceComboBox_SelectedIndexChanged);
			this.morphEnableCheckBox.AutoSize = true;
			this.morphEnableCheckBox.Location = new System.Drawing.Point(15, 22);
			this.morphEnableCheckBox.Name = "checkBox3";
			this.morphEnableCheckBox.Size = new System.Drawing.Size(100, 17);
			this.morphEnableCheckBox.TabIndex = 0;
			this.morphEnableCheckBox.Text = "Voice Morphing";
			this.toolTip.SetToolTip(this.morphEnableCheckBox, "Turn voice morphing on or off");
			this.morphEnableCheckBox.UseVisualStyleBackColor = true;
			this.morphEnableCheckBox.CheckedChanged += new System.EventHandler(this.morphEnableCheckBox_CheckedChanged);
			this.listenCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
			this.listenCheckBox.Enabled = false;
			this.listenCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listenCheckBox.Location = new System.Drawing.Point(300, 65);
			this.listenCheckBox.Name = "checkBox2";
			this.listenCheckBox.Size = new System.Drawing.Size(64, 22);
			this.listenCheckBox.TabIndex = 3;
			this.listenCheckBox.Text = "Listen Off";
			this.toolTip.SetToolTip(this.listenCheckBox, "Listen To What You Speak");
			this.listenCheckBox.UseVisualStyleBackColor = true;
			this.listenCheckBox.CheckedChanged += new System.EventHandler(this.listenCheckBox_CheckedChanged);
			this.morphCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
			this.morphCheckBox.Enabled = false;
			this.morphCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.morphCheckBox.Location = new System.Drawing.Point(230, 65);
			this.morphCheckBox.Name = "checkBox1";
			this.morphCheckBox.Size = new System.Drawing.Size(64, 22);
			this.morphCheckBox.TabIndex = 2;
			this.morphCheckBox.Text = "Morph Off";
			this.toolTip.SetToolTip(this.morphCheckBox, "Turn voice morphing on or off");
			this.morphCheckBox.UseVisualStyleBackColor = true;
			this.morphCheckBox.CheckedChanged += new System.EventHandler(this.morphCheckBox_CheckedChanged);
			this.morphVoxLabel.AutoSize = true;
			this.morphVoxLabel.Location = new System.Drawing.Point(12, 67);
			this.morphVoxLabel.Name = "label2";
			this.morphVoxLabel.Size = new System.Drawing.Size(83, 13);
			this.morphVoxLabel.TabIndex = 32;
			this.morphVoxLabel.Text = "MorphVOX Pro:";
			this.toolTip.SetToolTip(this.morphVoxLabel, "The state of the remote voice server");
			this.morphTraxLabel.AutoSize = true;
			this.morphTraxLabel.Location = new System.Drawing.Point(12, 49);
			this.morphTraxLabel.Name = "label1";
			this.morphTraxLabel.Size = new System.Drawing.Size(62, 13);
			this.morphTraxLabel.TabIndex = 30;
			this.morphTraxLabel.Text = "Morph Trax:";
			this.toolTip.SetToolTip(this.morphTraxLabel, "The state of Voice Morph Trax");
			this.remoteControlsLabel.AutoSize = true;
			this.remoteControlsLabel.BackColor = System.Drawing.SystemColors.Control;
			this.remoteControlsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.remoteControlsLabel.ForeColor = System.Drawing.Color.SteelBlue;
			this.remoteControlsLabel.Location = new System.Drawing.Point(169, 19);
			this.remoteControlsLabel.Name = "label3";
			this.remoteControlsLabel.Size = new System.Drawing.Size(158, 13);
			this.remoteControlsLabel.TabIndex = 38;
			this.remoteControlsLabel.Text = "MorphVOX Remote Controls";
			this.toolTip.SetToolTip(this.remoteControlsLabel, "Control the remote transform application features");
			this.remoteStatusLabel.AutoSize = true;
			this.remoteStatusLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.remoteStatusLabel.Location = new System.Drawing.Point(105, 67);
			this.remoteStatusLabel.Name = "label4";
			this.remoteStatusLabel.Size = new System.Drawing.Size(37, 13);
			this.remoteStatusLabel.TabIndex = 34;
			this.remoteStatusLabel.Text = "Offline";
			this.toolTip.SetToolTip(this.remoteStatusLabel, "Control the remote transform application features");
			this.saveFileDialog.Title = "Save As...";
			this.recordTimer.Tick += new System.EventHandler(this.recordTimer_Tick);
			this.playbackTimer.Tick += new System.EventHandler(this.playbackTimer_Tick);
			this.morphGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.morphGroupBox.Controls.Add(this.morphEnableCheckBox);
			this.morphGroupBox.Controls.Add(this.remoteControlsLabel);
			this.morphGroupBox.Controls.Add(this.listenCheckBox);
			this.morphGroupBox.Controls.Add(this.morphCheckBox);
			this.morphGroupBox.Controls.Add(this.remoteStatusLabel);
			this.morphGroupBox.Controls.Add(this.processStatusLabel);
			this.morphGroupBox.Controls.Add(this.morphVoxLabel);
			this.morphGroupBox.Controls.Add(this.separatorGroupBox);
			this.morphGroupBox.Controls.Add(this.morphTraxLabel);
			this.morphGroupBox.Controls.Add(this.voiceComboBox);
			this.morphGroupBox.Controls.Add(this.voiceTypeLabel);
			this.morphGroupBox.Location = new System.Drawing.Point(126, 346);
			this.morphGroupBox.Name = "groupBox1";
			this.morphGroupBox.Size = new System.Drawing.Size(502, 95);
			this.morphGroupBox.TabIndex = 1;
			this.morphGroupBox.TabStop = false;
			this.morphGroupBox.Text = "Voice Transform Properties";
			this.processStatusLabel.AutoSize = true;
			this.processStatusLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.processStatusLabel.Location = new System.Drawing.Point(105, 49);
			this.processStatusLabel.Name = "label5";
			this.processStatusLabel.Size = new System.Drawing.Size(37, 13);
			this.processStatusLabel.TabIndex = 33;
			this.processStatusLabel.Text = "Offline";
			this.separatorGroupBox.Location = new System.Drawing.Point(161, 10);
			this.separatorGroupBox.Name = "groupBox2";
			this.separatorGroupBox.Size = new System.Drawing.Size(2, 77);
			this.separatorGroupBox.TabIndex = 31;
			this.separatorGroupBox.TabStop = false;
			this.separatorGroupBox.Text = "|";
			this.morphTimer.Interval = 2000;
			this.morphTimer.Tick += new System.EventHandler(this.morphTimer_Tick);
			this.morphVoxLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.morphVoxLinkLabel.AutoSize = true;
			this.morphVoxLinkLabel.Location = new System.Drawing.Point(138, 444);
			this.morphVoxLinkLabel.Name = "linkLabel1";
			this.morphVoxLinkLabel.Size = new System.Drawing.Size(123, 13);
			this.morphVoxLinkLabel.TabIndex = 4;
			this.morphVoxLinkLabel.TabStop = true;
			this.morphVoxLinkLabel.Text = "Need MorphVOX Pro?";
			this.morphVoxLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.morphVoxLinkLabel_LinkClicked);
			this.yesToAllButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.yesToAllButton.Enabled = false;
			this.yesToAllButton.Location = new System.Drawing.Point(369, 459);
			this.yesToAllButton.Name = "YesAllButton";
			this.yesToAllButton.Size = new System.Drawing.Size(93, 23);
			this.yesToAllButton.TabIndex = 5;
			this.yesToAllButton.Text = "Yes To All";
			this.yesToAllButton.UseVisualStyleBackColor = true;
			this.yesToAllButton.Click += new System.EventHandler(this.yesToAllButton_Click);
			this.playPauseImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("adm.ImageStream")));
			this.playPauseImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.playPauseImageList.Images.SetKeyName(0, "");
			this.playPauseImageList.Images.SetKeyName(1, "");
			this.AcceptButton = this.saveButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(657, 494);
			this.Controls.Add(this.yesToAllButton);
			this.Controls.Add(this.morphVoxLinkLabel);
			this.Controls.Add(this.morphGroupBox);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.cancelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(580, 320);
			this.Name = "SBScreenplayVoiceRecorderForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Voice Over Recorder";
			this.Load += new System.EventHandler(this.RecorderForm_Load);
			this.ResizeBegin += new System.EventHandler(this.RecorderForm_ResizeBegin);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecorderForm_FormClosing);
			this.Resize += new System.EventHandler(this.RecorderForm_Resize);
			this.ResizeEnd += new System.EventHandler(this.RecorderForm_ResizeEnd);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.narrationGroupBox.ResumeLayout(false);
			this.narrationGroupBox.PerformLayout();
			this.morphGroupBox.ResumeLayout(false);
			this.morphGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		#region Form Events

		/// <summary>
		/// Perform initial dialog setup
		/// </summary>
		void RecorderForm_Load(object sender, System.EventArgs e)
		{
			// Set the file dialog filters
			this.openFileDialog.Filter = StringTable.G(27305);
			// The filters come from string table entries and start at the first one.
			this.openFileDialog.FilterIndex = 0;

			this.saveFileDialog.Filter = StringTable.G(27805);
			this.saveFileDialog.FilterIndex = 0;

			// We're communicating with remoting so
			// Create a channel object for the client...
			this.channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel();
			// Registers the client channel with security disabled (the second argument);
			// RecorderForm_FormClosing unregisters this same object.
			System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel( this.channel, false );

			// try to fetch the active screenplay id...
			int id = ScriptController.Current.RaisePositionRequested(this);
			BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested(this, id, true, false);
			//---------------
			// Get the morph settings
			this.morphGroupBox.Enabled = this.IsRemoteAvailable();
			//---------------
			// fetch the background audio buffer
			this.backgroundAudio = BackgroundAudio.GetSamples();
			// Background length in ticks: bytes over the product of the three UserSettings values, times
			// 1,000, truncated to whole milliseconds by the cast, then times 10,000. Example:
			// 441,000 bytes over 176,400 is 2.5, giving 2,500 ms and 25,000,000 ticks.
			this.backgroundDuration = (long)(backgroundAudio.Length / (UserSettings.Default.SampleRate*UserSettings.Default.Channels*(UserSettings.Default.BitsPerSample/8))*1000.0)*10000;
			//---------------
			// Display what state morph is in;
			this.FillVoiceList();
			// set the character in the drop-down list to the one from the workspace.
			ShowRange(this.rangeStart, this.rangeEnd);
			// Build the list of characters in the drop-down list control
			FillCharacterList();
			//
			this.player = ScriptController.Current.GetDocument(this).Sout;
			//
			EnableMorphTimer(this.IsRemoteAvailable());
			// IsMorphVoxRunning also refreshes morphVoxRunning. Checking morphEnableCheckBox below
			// raises its CheckedChanged handler, which saves the setting back and runs
			// SetMorphEnabled(true).
			bool bMorphOn = this.IsMorphVoxRunning();
			// At load, morphing is re-enabled only when UserSettings.Default.MorphEnabled is set and the application is
			// already running, so loading never launches it.
			if(UserSettings.Default.MorphEnabled==true && bMorphOn==true)
				morphEnableCheckBox.Checked = true;
			// The link to get the application is shown only when its process is not found.
			morphVoxLinkLabel.Visible = false;
			if(bMorphOn==false)
				morphVoxLinkLabel.Visible = true;
		}

		#region Morph Stuff
		/// <summary>
		/// When the user checks or unchecks the morph checkbox in the controls, we call this to 
		/// discover or clean up the remote connections for morphing.
		/// </summary>
		/// <param name="bChecked"></param>
		void SetMorphEnabled( bool bChecked )
		{
			// Enabling restarts the poll at 1 second and records the time, which opens the
			// 20-second probe window in UpdateRemoteStatus.
			if( true == bChecked )
			{
				morphTimer.Stop();
				morphTimer.Interval = 1000;
				morphTimer.Start();

				morphEnabledTime = System.DateTime.Now;

				// Launches the application only when no process of that name exists and its path
				// exists on disk. WaitForInputIdle blocks until the new process is ready for
				// input.
				if( false == this.IsMorphVoxRunning() )
				{
					try
					{
						string sAudioApp = VoiceTools.GetVoiceChangerPath();
						if( File.Exists(sAudioApp) == true )
						{
							// try to start the voice transformation engine
							System.Diagnostics.Process ps = System.Diagnostics.Process.Start(sAudioApp);
							ps.WaitForInputIdle();
						}
					}
					catch
					{
						// Any failure in the path lookup, the start or the wait ends here with a
						// message; the voice list is still refreshed below.
						MessageBox.Show(Messages.UNABLE_LAUNCH_MORPHVOX);
					}
				}
				// set the gui properties
				this.FillVoiceList();
			}
			else
			{
				// Disabling drops the proxy. UpdateRemoteStatus creates a new one only while the
				// checkbox is checked.
				this.voiceRemote = null;

				// set the gui properties
				this.FillVoiceList();

				// Refreshes both status labels now instead of waiting for the next morphTimer
				// tick.
				this.UpdateMorphVoxStatus();
				this.UpdateRemoteStatus();
			}

			// Right after enabling, voiceRemote may still be null, so IsServerAlive fails and the
			// controls stay disabled until UpdateRemoteStatus sees the server come online.
			this.EnableVoiceControls( bChecked );
		}

		/// <summary>
		/// The WinForms timer's Enabled and Start/Stop have the same effect; both are set here.
		/// </summary>
		void EnableMorphTimer(bool bEnable)
		{
			if(bEnable==true)
			{
				morphTimer.Enabled = true;
				morphTimer.Start();
			}
			else
			{
				morphTimer.Stop();
				morphTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Enables the voice combo and the morph and listen toggles only when asked to and the
		/// remote server answers a call.
		/// </summary>
		void EnableVoiceControls(bool bVisible)
		{
			bool bEnable = false;
			if (bVisible == true)
			{
				if (IsServerAlive() == true)
				{
					bEnable = true;
				}
			}

			this.voiceComboBox.Enabled = bEnable;
			this.listenCheckBox.Enabled = bEnable;
			this.morphCheckBox.Enabled = bEnable;
		}

		/// <summary>
		/// Look for the remote server
		/// </summary>
		/// <returns></returns>
		bool IsRemoteAvailable()
		{
			// try to discover if remote voice control is available
			bool ret = false;

			try
			{
				//---------------------
				// Find the audio service of the remote voice input
				System.Collections.Generic.List<ZO> services = UO.G();
				
				foreach(ZO service in services)
				{
					if (service.G.Contains(StringTable.G(27862)) == true)
					{
						ret = true;
						
						break;
					}
				}

				// A matching service is not enough when the application is not running: it must
				// also exist at the configured path so SetMorphEnabled can launch it.
				if(ret==true)
				{
					// check for morph pro
					if( false == this.IsMorphVoxRunning() )
					{
						// but if morphvox itself isn't there then we can't start the voice interface
						string sAudioApp = VoiceTools.GetVoiceChangerPath();
						// When the application is not running, it must at least exist at the path
						// GetVoiceChangerPath returns so it can be launched.
						if ( false == File.Exists(sAudioApp) )
						{
							ret = false;
						}
					}
				}
			}
			catch
			{
				// Any exception while listing services or checking the path counts as unavailable.
				ret = false;
			}

			return ret;
		}

		bool IsServerAlive()
		{
			// try to discover if remote voice control is available
			bool ret = false;

			try
			{
				// The call's result is ignored: true means only that the proxy call returned
				// without throwing. A null proxy gives false.
				if( null != this.voiceRemote )
				{
					this.voiceRemote.IsServerAlive();
					ret = true;
				}
			}
			catch
			{
				// if it fails we don't unregister since that gets our remote handle removed!
			}
			return ret;
		}

		/// <summary>
		/// Look for the main process image (not remoting server)
		/// </summary>
		/// <returns></returns>
		bool IsMorphVoxRunning()
		{
			morphVoxRunning = false;
			try
			{
				// Looks up processes by the name in string table entry 27881. Any exception leaves
				// the result false.
				if (System.Diagnostics.Process.GetProcessesByName(StringTable.G(27881)).Length > 0)
				{
					morphVoxRunning = true;
				}
			}
			catch
			{
			}

			return morphVoxRunning;
		}



		/// <summary>
		/// Update the display for MV Pro
		/// </summary>
		void UpdateMorphVoxStatus()
		{
			// Shows the process state and hides the link to get the application while it runs.
			if (IsMorphVoxRunning() == true)
			{
				processStatusLabel.Text = Messages.ONLINE;
				processStatusLabel.ForeColor = Color.Green;
				morphVoxRunning = true;
				morphVoxLinkLabel.Visible = false;
			}
			else
			{
				processStatusLabel.Text = Messages.OFFLINE;
				processStatusLabel.ForeColor = Color.DarkRed;
				morphVoxRunning = false;
				morphVoxLinkLabel.Visible = true;
			}
		}

		/// <summary>
		/// Update the display for the principle process
		/// </summary>
		void UpdateRemoteStatus()
		{
			// Activator.GetObject only builds a proxy for the URL in string table entry 27904;
			// nothing is contacted until the first call on it.
			if(this.morphEnableCheckBox.Checked==true)
			{
				if( null == this.voiceRemote )
				{
					this.voiceRemote = (VoiceRemoting)Activator.GetObject( typeof (ZalriDor.Voice.VoiceRemoting), StringTable.G(27904) );
				}
			}

			bool bMorphOn = false;
			TimeSpan ts = System.DateTime.Now - morphEnabledTime;
			// Probes when the server was already online, or when it is offline but the option was
			// enabled less than 20 seconds ago. For example, 25 seconds after enabling with no
			// answer, probing stops and the status stays offline until the option is enabled
			// again.
			if ((this.remoteOnline == false && (this.morphEnableCheckBox.Checked == true && ts.TotalMilliseconds < 20000)) || this.remoteOnline == true)
			{
				bMorphOn = this.IsServerAlive();
			}

			// Acts only on a change of state, so the voice list is not rebuilt on every tick.
			if(this.remoteOnline!=bMorphOn)
			{
				if(bMorphOn==false)
				{
					this.remoteStatusLabel.Text = Messages.OFFLINE;
					this.remoteStatusLabel.ForeColor = System.Drawing.Color.DarkRed;
					this.voiceComboBox.Enabled = false;
					this.listenCheckBox.Enabled = false;
					this.morphCheckBox.Enabled = false;
					this.remoteOnline = false;
				}
				else
				{
					this.remoteStatusLabel.Text = Messages.ONLINE;
					this.remoteStatusLabel.ForeColor = System.Drawing.Color.Green;
					this.voiceComboBox.Enabled = true;
					this.listenCheckBox.Enabled = true;
					this.morphCheckBox.Enabled = true;
					this.remoteOnline = true;
				}

				// Rebuilds the voice list so it matches the new remote state.
				this.FillVoiceList();
			}
		}
		#endregion


		#region Character stuff
		/// <summary>
		/// Fill the combobox
		/// </summary>
		void FillCharacterList()
		{
			// The first entry means no filter. The non-narrator entry and the characters are added
			// only when there is more than one character, so with one character only the no-filter
			// entry exists.
			characterComboBox.Items.Clear();
			characterComboBox.Items.Add(StringTable.G(27975));
			if( characters.Count > 1 )
			{
				characterComboBox.Items.Add(StringTable.G(27994));
				// fill the combobox with CharacterItem objects
				foreach( CharacterItem item in characters )
				{
					characterComboBox.Items.Add( item );
				}
			}
			// Setting index 0 raises characterComboBox_SelectedIndexChanged. With the no-filter
			// entry selected neither filter applies, so the handler moves nothing.
			characterComboBox.SelectedIndex = AllLinesIndex;
		}

		/// <summary>
		/// Populate the voice options from the remote
		/// </summary>
		void FillVoiceList()
		{
			// Blocks the change handlers while the combo and toggles are rebuilt; they are
			// released at the end.
			this.updatingVoices = true;

			this.morphVoxRunning = false;
			this.voiceComboBox.Items.Clear();

			try
			{
				if(true==this.morphEnableCheckBox.Checked)
				{
					// The voice list is read only while the morph option is checked and the
					// application's process exists. Otherwise a single placeholder entry explains
					// why there are no voices.
					if(this.IsMorphVoxRunning()==true)
					{
						// get the current voice
						string vid = this.voiceRemote.GetCurrentVoiceID();

						// fetch the voices available
						List<string> voices = this.voiceRemote.GetVoiceList();
						// viter tracks the index of the entry just added, so the voice whose ID
						// equals the remote's current ID becomes the selection.
						int viter = 0;
						if(voices.Count>0)
						{
							foreach(string voice in voices)
							{
								VoiceComboItem v = new VoiceComboItem(this.voiceRemote.GetVoiceName(voice),voice);
								this.voiceComboBox.Items.Add( v );
								if(voice==vid)
									this.voiceComboBox.SelectedIndex = viter;

								viter++;
							}

							//-------- get tooltips set here...
							toolTip.SetToolTip(voiceComboBox, Messages.SELECT_VOICE_RECORD);

							// The toggles take the remote's values. Because updatingVoices is
							// true, their CheckedChanged handlers only update the texts and do not
							// send SetMorph or SetListen back.
							this.morphCheckBox.Checked = this.voiceRemote.GetMorph();
							this.listenCheckBox.Checked = this.voiceRemote.GetListen();

							// Change the texts
							this.UpdateListenText();
							this.UpdateMorphText();
						}
					}
					else
					{
						this.listenCheckBox.Enabled = false;
						this.morphCheckBox.Enabled = false;
						this.voiceComboBox.Items.Add(Messages.RECORDING_SILENCE);
						toolTip.SetToolTip(voiceComboBox, Messages.ENABLE_VOICE_MORPHING );
					}
				}
				else
				{
					this.voiceComboBox.Items.Add(Messages.VOICE_MORPH_DISABLED);
					toolTip.SetToolTip(voiceComboBox, Messages.CHECK_MORPH_ON );
				}
			}
			catch
			{
				// Any exception thrown while querying the remote proxy replaces the list content
				// with the unavailable message.
				this.voiceComboBox.Items.Add(Messages.REMOTE_NOT_AVAILABLE);
				toolTip.SetToolTip(voiceComboBox, Messages.CHECK_REMOTE );
			}

			// When no voice matched the current one, the first entry is selected; updatingVoices
			// is still true, so this sends no SetVoice.
			if(voiceComboBox.SelectedIndex<0)
				this.voiceComboBox.SelectedIndex = 0;

			this.updatingVoices = false;
		}


		/// <summary>
		/// Given the start and end values of a selected range of text in the Screenplay, 
		/// assign the settings from the Voice Track at this location (if any) and any UI 
		/// accommodations for the state of the app
		/// </summary>
		/// <param name="iStart"></param>
		/// <param name="iEnd"></param>
		void ShowRange( int iStart, int iEnd )
		{
			// we need to know the character id of the speaker. Search for a Dialogue item.

			BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, iStart, true, false );
			
			// When no item exists at iStart, the fields keep their old values and only the
			// duration and script selection below are refreshed.
			if(null!=bsi)
			{
				// Silent items within the found item's extent, used only to strip a leading
				// silence from the shown text.
				List<BaseScriptItem> oItems = ScriptController.Current.RaiseSilentItemsRequested( this, bsi.AbsoluteStart, bsi.AbsoluteEnd );
			
				rangeStart = iStart;
				rangeEnd = iEnd;

				// get the screenplay id of the selected dialogue line
				DialogueScriptItem di = bsi as DialogueScriptItem;
				CharacterItem ci = ScriptController.Current.RaiseCharacterRequested( this, di.CharacterID );

				// get the text for this section
				string sTxt = ScriptController.Current.RaiseTextRequested( this, iStart, iEnd );

				// if the first screenplay item is a silence we need to remove its text
				if(oItems.Count>0)
				{
					// A silence item that starts exactly where the item starts has its length cut
					// from the front of the text. Example: silence 100–104 on an item starting at
					// 100 removes the first 4 characters.
					BaseScriptItem itm1 = oItems[0];
					if(null!=itm1)
					{
						if(itm1.AbsoluteStart==bsi.AbsoluteStart)
						{
							if(itm1.ElementType==ScriptElementType.Silence)
							{
								sTxt = sTxt.Remove(0,itm1.AbsoluteEnd-itm1.AbsoluteStart);
							}
						}
					}
				}
				
				// set the spoken line
				lineTextBox.Text = sTxt;

				// set the speaker name 
				speakerLabel.Text = ci.Name.ToUpper();

				// Clears the subtitle and shows a 320×240 thumbnail taken at the item's start.
				ScriptController.Current.RaiseSubtitleChanged(this, string.Empty);
				Image bi = ScriptController.Current.RaiseThumbnailRequested(this, (float)bsi.AbsoluteStart, 320, 240 );
				if(null!=bi)
				{
					miniStage.SetImage(bi);
				}
				else
					miniStage.ClearImage();

				// is there a media item for this range?
				List<MediaItem> oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, iStart, iEnd, MediaTrackType.VoiceOver, false );
				// Only the first voice-over clip in the range is shown; its file goes into the box
				// and its range replaces the requested one.
				if(oMis.Count>0)
				{
					// select that voice over if so
					MediaItem mi = oMis[0];

					// get file info
					fileTextBox.Text = mi.MediaFile;


					// An existing clip overrides the requested range, and the text is reread for
					// the clip's own extent when that differs (the text above has its cue cut).
					rangeStart = mi.CharStart;
					rangeEnd = mi.CharEnd;
					if(rangeStart!=iStart || rangeEnd!=iEnd)
						lineTextBox.Text = ScriptController.Current.RaiseTextRequested( this, rangeStart, rangeEnd );

					// Only voice-over items carry a stored voice ID, which is selected in the
					// voice combo if listed.
					if(mi is VoiceOverMediaItem)
					{
						VoiceOverMediaItem voi = mi as VoiceOverMediaItem;
						this.SelectVoice(voi.MVVoiceOverID);
					}
				}
				else
				{
					fileTextBox.Text = string.Empty;
				}
			}

			// Runs whether or not an item was found, so the time label always matches the file
			// box.
			this.ShowDuration(fileTextBox.Text);

			// Select the range in the script for the extent of the speaking role
			ScriptController.Current.RaiseSelectRangeRequested( this, rangeStart, rangeEnd-rangeStart, true );

			// Playback follows the file box after every move.
			this.playbackFile = fileTextBox.Text;
		} // ShowRange

		/// <summary>
		/// Matches on VoiceId rather than on text; when nothing matches, the current selection
		/// stays.
		/// </summary>
		void SelectVoice(string sVOXID)
		{
			// since the collection of strings in the morph engine could contain dupes, 
			// we need to resolve this differently.
			int viter = 0;
			foreach(object obj in voiceComboBox.Items)
			{
				if(obj is VoiceComboItem)
				{
					if((obj as VoiceComboItem).VoiceId == sVOXID)
					{
						this.voiceComboBox.SelectedIndex = viter;
						break;
					}
				}
				// viter counts every item, VoiceComboItem or not, so it stays equal to the item's
				// index.
				viter++;
			}

		} // SelectVoice
		#endregion


		#region "Narration Event Handling"

		/// <summary>
		/// Attempt to read a .wav or .mp3 source
		/// </summary>
		void browseButton_Click( object sender, System.EventArgs e )
		{
			// fe.G(s) must return true before the format is read. A format that differs from
			// UserSettings triggers the three-value fe.G call, and the format is then read again
			// to check the result.
			if( DialogResult.OK==this.openFileDialog.ShowDialog() )
			{
				string s = openFileDialog.FileName;

				SO fe = new SO();
				if( true == fe.G(s) )
				{
					// see if the format matches the standard.
					int iBits, iChannels, iRate;
					fe.G( out iBits, out iChannels, out iRate );
					if(UserSettings.Default.BitsPerSample != iBits || UserSettings.Default.Channels != iChannels || (int)UserSettings.Default.SampleRate != iRate )
					{
						// Try to resample it if it needs it
						fe.G( UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate );
					}

					// Then re-read the audio info for it.
					fe.G( out iBits, out iChannels, out iRate );
					if( UserSettings.Default.BitsPerSample == iBits && UserSettings.Default.Channels == iChannels && (int)UserSettings.Default.SampleRate == iRate )
					{
						// playbackFile changes only when the format now matches UserSettings, but
						// the file box and IsModified below are updated either way.
						this.playbackFile = s;
					}

					// terminate the file.
					fe.G();
				}

				fileTextBox.Text = s;
				// update the gui
				this.ShowDuration(s);
				
				// Mark as changed
				this.IsModified = true;
			}	
		}

		void RecorderForm_Resize( object sender, System.EventArgs e )
		{
		}

		void RecorderForm_ResizeEnd( object sender, System.EventArgs e )
		{
		}

		void RecorderForm_ResizeBegin( object sender, System.EventArgs e )
		{
		}

		/// <summary>
		/// Move to the next line of the selected character(s)
		/// </summary>
		void nextLineButton_Click( object sender, System.EventArgs e )
		{
			// Writes the pending change to the current range before rangeStart and rangeEnd move
			// on.
			this.ApplyChanges();
			ScriptRange current = new ScriptRange(rangeStart, rangeEnd);

			bool bNonNarrator = false;
			CharacterItem ci = null;
			// The first string entry means no filter. The second, present only with more than one
			// character, matches any dialogue whose CharacterID differs from VoiceTools.NarratorId.
			object obj = characterComboBox.SelectedItem;
			if(obj is CharacterItem)
			{
				ci = obj as CharacterItem;
			}
			else if((string)obj!=StringTable.G(27975))
			{
				bNonNarrator = true;
			}

			// Without a filter, the first range FindNextRange returns is taken as is, even one
			// that is not dialogue.
			bool bSatis = false;
			ScriptRange range = this.FindNextRange(current);
			if(bNonNarrator==false && null==ci)
			{
				bSatis = true;
			}
			else
			{
				// With a filter, ranges are skipped until one starts on a dialogue item that
				// matches: any non-narrator for the second entry, or the selected character's ID.
				// A null range ends the search and the view stays put.
				while(null!=range && bSatis==false)
				{
					BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, range.Start, false, false );
					if(null!=bsi)
					{
						DialogueScriptItem di = bsi as DialogueScriptItem;
						if(null!=di)
						{
							if(bNonNarrator==true)
							{
								if(di.CharacterID != VoiceTools.NarratorId)
									bSatis = true;
							}
							else if(di.CharacterID == ci.ID)
							{
								bSatis = true;
							}
						}
					}
					if(bSatis==false)
					{
						range = this.FindNextRange(range);
					}
				}
			}

			// When no matching range exists, nothing changes on screen.
			if(null!=range && bSatis==true)
			{
				this.ShowRange(range.Start, range.End);
			}
		}

		/// <summary>
		/// Move to the previous line of the selected character(s)
		/// </summary>
		void previousLineButton_Click( object sender, System.EventArgs e )
		{
			// As with Next, the pending change goes to the line it was made on before the range
			// moves back.
			this.ApplyChanges();
			ScriptRange current = new ScriptRange(rangeStart, rangeEnd);

			bool bNonNarrator = false;
			CharacterItem ci = null;
			object obj = characterComboBox.SelectedItem;
			if(obj is CharacterItem)
			{
				ci = obj as CharacterItem;
			}
			else if((string)obj!=StringTable.G(27975))
			{
				bNonNarrator = true;
			}

			bool bSatis = false;
			// Same filter logic as nextLineButton_Click, walking backwards with FindPreviousRange.
			ScriptRange range = this.FindPreviousRange(current);
			if(bNonNarrator==false && null==ci)
			{
				bSatis = true;
			}
			else
			{
				while(null!=range && bSatis==false)
				{
					BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, range.Start, false, false );
					if(null!=bsi)
					{
						DialogueScriptItem di = bsi as DialogueScriptItem;
						if(null!=di)
						{
							if(bNonNarrator==true)
							{
								if(di.CharacterID != VoiceTools.NarratorId)
									bSatis = true;
							}
							else if(di.CharacterID == ci.ID)
							{
								bSatis = true;
							}
						}
					}
					if(bSatis==false)
					{
						range = this.FindPreviousRange(range);
					}
				}
			}

			if(null!=range && bSatis==true)
			{
				this.ShowRange(range.Start, range.End);
			}
		}

		/// <summary>
		/// Find the range that follows the given one, split at voice over clips
		/// </summary>
		ScriptRange FindNextRange(ScriptRange range)
		{
			ScriptRange result = null;
			bool bFound = false;

			// A later clip inside the current range comes first, so a line split into several
			// clips is visited clip by clip. Example: range 100–200 with clips starting at 100 and
			// 150 gives the second clip's range.
			List<MediaItem> oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, range.Start, range.End, MediaTrackType.VoiceOver, false );
			if(oMis.Count>0)
			{
				foreach(MediaItem mi in oMis)
				{
					if(mi.CharStart > range.Start)
					{
						result = new ScriptRange(mi.CharStart, mi.CharEnd);
						bFound = true;
						break;
					}
				}
			}

			if(bFound==false)
			{
				BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, range.Start, false, false );
				if(null!=bsi)
				{
					// The range reaches the item's end, so the search moves to the next script
					// item.
					if(bsi.AbsoluteEnd <= range.End)
					{
						// the range reaches the end of this item, so move on to the next one
						BaseScriptItem next = ScriptController.Current.RaiseNextItemRequested( this, bsi );
						if(null!=next)
						{
							// In the next item, a clip starting at its start gives that clip; a
							// clip starting later gives the text before it. Example: item 300–400
							// with a clip at 350 gives 300–349. If every clip starts before the
							// item's start, result stays null.
							oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, next.AbsoluteStart, next.AbsoluteEnd, MediaTrackType.VoiceOver, false );
							if(oMis.Count>0)
							{
								foreach(MediaItem mi in oMis)
								{
									if(mi.CharStart == next.AbsoluteStart)
									{
										result = new ScriptRange(next.AbsoluteStart, mi.CharEnd);
										bFound = true;
										break;
									}
									if(mi.CharStart > next.AbsoluteStart)
									{
										result = new ScriptRange(next.AbsoluteStart, mi.CharStart - 1);
										bFound = true;
										break;
									}
								}
							}
							else
							{
								// An item without clips is taken whole.
								result = new ScriptRange(next.AbsoluteStart, next.AbsoluteEnd);
							}
						}
					}
					else
					{
						// The range ends inside the item: a later clip in the item comes next, or
						// else the rest of the item. Example: item 100–200 and range 100–149 with
						// no later clip gives 150–200.
						oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, bsi.AbsoluteStart, bsi.AbsoluteEnd, MediaTrackType.VoiceOver, false );
						bFound = false;
						if(oMis.Count>0)
						{
							foreach(MediaItem mi in oMis)
							{
								if(mi.CharStart > range.Start)
								{
									result = new ScriptRange(mi.CharStart, mi.CharEnd);
									bFound = true;
									break;
								}
							}
						}
						if(bFound==false)
						{
							result = new ScriptRange(range.End + 1, bsi.AbsoluteEnd);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Find the range that precedes the given one, split at voice over clips
		/// </summary>
		ScriptRange FindPreviousRange(ScriptRange range)
		{
			ScriptRange result = null;
			bool bFound = false;

			// Walks the clips from last to first and takes the last one that ends before the
			// current range does.
			List<MediaItem> oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, range.Start, range.End, MediaTrackType.VoiceOver, false );
			if(oMis.Count>0)
			{
				for(int i = oMis.Count - 1; i >= 0; i--)
				{
					MediaItem mi = oMis[i];
					if(mi.CharEnd < range.End)
					{
						result = new ScriptRange(mi.CharStart, mi.CharEnd);
						bFound = true;
						break;
					}
				}
			}

			if(bFound==false)
			{
				BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, range.Start, false, false );
				if(null!=bsi)
				{
					// The range starts at the item's start, so the search moves to the previous
					// script item.
					if(bsi.AbsoluteStart >= range.Start)
					{
						// the range starts at the beginning of this item, so move back to the previous one
						BaseScriptItem prev = ScriptController.Current.RaisePreviousItemRequested( this, bsi );
						if(null!=prev)
						{
							oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, prev.AbsoluteStart, prev.AbsoluteEnd, MediaTrackType.VoiceOver, false );
							if(oMis.Count>0)
							{
								for(int i = oMis.Count - 1; i >= 0; i--)
								{
									MediaItem mi = oMis[i];
									// A clip ending at the previous item's end, or one character
									// past it, is taken whole. A clip ending earlier gives the
									// text after it. Example: item 300–400 with a last clip of
									// 300–350 gives 351–400.
									if(mi.CharEnd - prev.AbsoluteEnd < 2 && mi.CharEnd - prev.AbsoluteEnd >= 0)
									{
										result = new ScriptRange(mi.CharStart, mi.CharEnd);
										bFound = true;
										break;
									}
									if(mi.CharEnd < prev.AbsoluteEnd)
									{
										result = new ScriptRange(mi.CharEnd + 1, prev.AbsoluteEnd);
										bFound = true;
										break;
									}
								}
							}
							else
							{
								// Without clips, the range runs from the previous item's start to
								// just before the current range.
								result = new ScriptRange(prev.AbsoluteStart, range.Start - 1);
							}
						}
					}
					else
					{
						// The range starts inside the item: an earlier clip in it, or else the
						// item's text before the range.
						oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, bsi.AbsoluteStart, bsi.AbsoluteEnd, MediaTrackType.VoiceOver, false );
						bFound = false;
						if(oMis.Count>0)
						{
							for(int i = oMis.Count - 1; i >= 0; i--)
							{
								MediaItem mi = oMis[i];
								if(mi.CharEnd < range.End)
								{
									result = new ScriptRange(mi.CharStart, mi.CharEnd);
									bFound = true;
									break;
								}
							}
						}
						if(bFound==false)
						{
							result = new ScriptRange(bsi.AbsoluteStart, range.Start - 1);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Pause or resume the current recording
		/// </summary>
		void TogglePause()
		{
			if(this.paused==true)
			{
				// The same recorder.bir() call is made to resume and to pause; paused alone
				// records which state the form is in.
				recorder.bir();
				this.recordStartTicks = System.DateTime.Now.Ticks;
				this.paused = false;
				// Image 1 is the one StartRecording sets while a take runs, and image 0 the one
				// restored when it stops.
				playPauseButton.ImageIndex = 1;
				toolTip.SetToolTip(playPauseButton, Messages.PAUSE_RECORDING );
			}
			else
			{
				// recordedTicksBeforePause collects the recorded time before each pause. On resume
				// recordStartTicks restarts, so the elapsed time is recordedTicksBeforePause plus (now -
				// recordStartTicks). Example: record 3 s, pause, resume, record 2 s: the total is
				// 5 s.
				this.recordedTicksBeforePause += System.DateTime.Now.Ticks - this.recordStartTicks;
				recorder.bir();
				this.paused = true;
				playPauseButton.ImageIndex = 0;
				toolTip.SetToolTip(playPauseButton, Messages.RESUME_RECORDING );
			}
		}

		void playPauseButton_Click( object sender, System.EventArgs e )
		{
			// During a take the play button pauses and resumes instead of playing.
			if(this.recording==true)
			{
				this.TogglePause();
				return;
			}

			this.StartPlayback();
		}

		/// <summary>
		/// Start playing the assigned narration on a separate thread
		/// </summary>
		void StartPlayback()
		{
			// If a playback thread still exists, the call stops it instead of starting a second
			// one.
			if(null!=this.playbackThread)
			{
				this.StopPlayback();
				return;
			}

			// Stops the document's own playback and cancels previews before this clip starts.
			ScriptController.Current.StopPlayback(this, false);
			ScriptController.Current.CancelPreviews(this);

			// StopPlayback leaves the flag true, so it must be cleared before a new thread reads
			// it.
			this.stopPlayback = false;

			// The morph poll and every control that could change the line, file or recording stay
			// off until StopPlayback.
			this.EnableMorphTimer(false);
			this.morphGroupBox.Enabled = false;
			this.recordButton.Enabled = false;
			this.playPauseButton.Enabled = false;
			this.browseButton.Enabled = false;
			this.clearButton.Enabled = false;
			this.nextLineButton.Enabled = false;
			this.previousLineButton.Enabled = false;
			this.characterComboBox.Enabled = false;

			// Keeps the time label still until the thread sets the real start.
			this.playbackStartTicks = long.MaxValue;

			statusLabel.ForeColor = Color.DarkGreen;
			this.statusLabel.Text = Messages.PLAYING_SOUND_CLIP;
			statusLabel.Visible = true;

			// The thread body reads playbackFile at its start.
			this.playbackThread = new Thread(new ThreadStart(this.PlaybackThread));
			this.playbackThread.Start();

			this.playbackTimer.Enabled = true;
			this.playbackTimer.Start();
		}

		/// <summary>
		/// Stop the playback thread and restore the gui
		/// </summary>
		/// <returns>true if a playback thread was running</returns>
		bool StopPlayback()
		{
			// The GUI is restored first, so it is usable even when no thread was running.
			this.playbackTimer.Stop();
			this.playbackTimer.Enabled = false;
			statusLabel.Visible = false;

			bool bStopped = false;

			this.recordButton.Enabled = true;
			this.playPauseButton.Enabled = true;
			this.browseButton.Enabled = true;
			this.clearButton.Enabled = true;
			this.nextLineButton.Enabled = true;
			this.previousLineButton.Enabled = true;
			this.characterComboBox.Enabled = true;

			this.vuMeter.LeftEnergy = 0;
			this.vuMeter.RightEnergy = 0;

			// The thread's loops and OnAudioRead check this flag. Join then waits up to 2 seconds
			// before Interrupt, which raises ThreadInterruptedException in the thread once it next
			// blocks or sleeps.
			this.stopPlayback = true;
			if(null!=this.playbackThread)
			{
				if(false==this.playbackThread.Join(2000))
				{
					this.playbackThread.Interrupt();
				}
				// Dropping the reference lets the next StartPlayback start afresh.
				this.playbackThread = null;
				bStopped = true;
			}

			this.ShowDuration(fileTextBox.Text);
			// Re-enables the morph group and its poll only if the remote is still available.
			morphGroupBox.Enabled = IsRemoteAvailable();
			EnableMorphTimer(morphGroupBox.Enabled);

			return bStopped;
		}

		/// <summary>
		/// Playback thread body
		/// </summary>
		void PlaybackThread()
		{
			// Copies the path once, so later changes to playbackFile do not affect this run.
			string s = this.playbackFile;
			try
			{
				// OpenPlayer runs on this worker thread, so its message boxes are shown from it.
				this.OpenPlayer();
				// A path found on disk is decoded from the file; anything else is looked up as a
				// clip stored in the project package.
				if(File.Exists(s)==true)
				{
					this.PlayAudioFile(s);
				}
				else
				{
					this.PlayStoredClip(s);
				}
				this.ClosePlayer();
				// Cleared before the event is raised, so the StopPlayback it queues through
				// BeginInvoke finds no thread and skips the Join.
				this.playbackThread = null;
				this.RaisePlaybackFinished(this);
			}
			catch(ThreadInterruptedException)
			{
				// Reached when StopPlayback interrupts the thread after its 2-second Join times
				// out; the player is still closed.
				this.ClosePlayer();
			}
			catch(ThreadAbortException)
			{
				this.ClosePlayer();
			}
			finally
			{
				// Runs on every exit path, so the timer and StartPlayback never see a finished
				// thread.
				this.playbackThread = null;
			}
		}

		/// <summary>
		/// Decode a .wav or .mp3 file and feed it to the player
		/// </summary>
		void PlayAudioFile(string s)
		{
			// Same format check and conversion as browseButton_Click; nothing plays unless the
			// format ends up matching UserSettings.
			SO fe = new SO();
			if( true == fe.G(s) )
			{
				// see if the format matches the standard.
				int iBits, iChannels, iRate;
				fe.G( out iBits, out iChannels, out iRate );
				if(UserSettings.Default.BitsPerSample != iBits || UserSettings.Default.Channels != iChannels || (int)UserSettings.Default.SampleRate != iRate )
				{
					// Try to resample it if it needs it
					fe.G( UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate );
				}

				// Then re-read the audio info for it.
				fe.G( out iBits, out iChannels, out iRate );
				if( UserSettings.Default.BitsPerSample == iBits && UserSettings.Default.Channels == iChannels && (int)UserSettings.Default.SampleRate == iRate )
				{
					// bufLen is twice the product used as iSz and iDiv below, since the format
					// check has just matched these three values to UserSettings. playBuffer is twice
					// bufLen again because OnAudioRead appends reads to it until a quarter of iDiv
					// has built up. Example: a product of 176,400 gives bufLen 352,800 and a
					// playBuffer of 705,600 bytes.
					int bufLen = iRate * iChannels * ( iBits / 8 ) * 2;
					readBuffer = new byte[bufLen];
					playBuffer = new byte[ bufLen * 2];
					// The background mix restarts at offset 0 for each play.
					bytesPlayed = 0;
					// Create pinned objects for playback
					if( readBufferHandle.IsAllocated )
					{
						readBufferHandle.Free();
					}
					// Pinned so the address passed to the decoder stays valid while it writes.
					readBufferHandle = GCHandle.Alloc( readBuffer, GCHandleType.Pinned );

					if( playBufferHandle.IsAllocated )
					{
						playBufferHandle.Free();
					}
					playBufferHandle = GCHandle.Alloc( playBuffer, GCHandleType.Pinned );

					// The decoder gets the pinned address, the buffer length and readCallback;
					// playback goes on only if this call returns true.
					if( true == fe.G(readBufferHandle.AddrOfPinnedObject(), bufLen, readCallback) )
					{
						// Create event for sync'ing read notifications
						readDoneEvent = new AutoResetEvent(false);

						// fe.bio() is scaled by 10,000, the ticks in a millisecond, as GetDuration
						// also does.
						playbackDuration = fe.bio()*10000L;
						if(this.mixBackground==true)
						{
							playbackDuration = Math.Max(fe.bio()*10000L,backgroundDuration);
						}
						// The start is placed 4,000,000 ticks (0.4 s) ahead, so the time label and
						// the final wait count from slightly after now.
						playbackStartTicks = System.DateTime.Now.Ticks + 4000000;

						if( true == fe.bin() )
						{
							// wait for the read thread to notify us.
							readDoneEvent.WaitOne();
							// now terminate processing for this file.
							fe.Z();
							readBufferHandle.Free();
						}
					}
					// Audio under the quarter-second threshold is still buffered and is sent here.
					// The sleep is its play time: 44,100 bytes with a product of 176,400 bytes per
					// second gives 250 ms.
					if(false==stopPlayback)
					{
						// copy over whatever was left in the state buffer from the last read into the play buffer
						if(bytesBuffered>0)
						{
							int iSz = (int)(UserSettings.Default.SampleRate*UserSettings.Default.Channels*(UserSettings.Default.BitsPerSample/8));
							int iWait = (int)(((double)bytesBuffered / (double)iSz ) * (double)1000);
							if(mixBackground==true)
								BackgroundAudio.Mix( ref playBuffer, backgroundAudio, (int)bytesPlayed );
							player.G(playBufferHandle.AddrOfPinnedObject(), (int)bytesBuffered);
							bytesPlayed += bytesBuffered;
							bytesBuffered = 0;
							// lazy buffering...
							System.Threading.Thread.Sleep( iWait );
						}

						// if overlay mode is on, and we havent matched the movie end yet then keep adding the movie as background...
						if(this.mixBackground == true && bytesPlayed < backgroundAudio.Length )
						{
							int iExtra = (int)(backgroundAudio.Length - bytesPlayed);
							int iSz = (int)(UserSettings.Default.SampleRate*UserSettings.Default.Channels*(UserSettings.Default.BitsPerSample/8));
							int iWait = (int)(((double)iExtra / (double)iSz ) * (double)1000);
							new byte[iExtra].CopyTo(this.playBuffer,0);
							BackgroundAudio.Mix( ref playBuffer, backgroundAudio, (int)bytesPlayed );
							player.G(playBufferHandle.AddrOfPinnedObject(), iExtra);

							// lazy buffering...
							System.Threading.Thread.Sleep( iWait );
						}

						// play out the rest of the buffer time
						long st = System.DateTime.Now.Ticks - this.playbackStartTicks;
						int oTime = (int)((playbackDuration - st)/10000);
						if(oTime>0)
						{
							System.Threading.Thread.Sleep(oTime);
						}

						// free the pinned buffer
						playBufferHandle.Free();
					}
				}
				// terminate the file.
				fe.G();
			}
		}

		/// <summary>
		/// Play a clip that is kept in the screenplay's storage rather than on disk
		/// </summary>
		void PlayStoredClip(string s)
		{
			// Opens the project package from the document's file name; a name the package does not
			// contain plays nothing.
			ZipPathList package = new ZipPathList(ScriptController.Current.GetDocument(null).ProjectFileName);
			if(package.Contains(s)==true)
			{
				// Reads 22,050-byte chunks into an 88,200-byte pinned buffer; the zero-filled
				// buffer of the same size is used for silence.
				int iChunk = 22050;
				int iBufSize = 88200;
				readBuffer = new byte[iBufSize];
				byte[] silence = new byte[iBufSize];
				if( readBufferHandle.IsAllocated )
				{
					readBufferHandle.Free();
				}
				readBufferHandle = GCHandle.Alloc( readBuffer, GCHandleType.Pinned );

				Stream stream = null;
				MemoryStream ms = package.Read(s);
				if( null != ms )
				{
					// Only entries that SoundClips.IsWave accepts are decoded to PCM in the
					// UserSettings format; others play nothing.
					if( A.SoundClips.IsWave(ms) == true )
					{
						playbackStartTicks = System.DateTime.Now.Ticks;
						bytesPlayed = 0;
						stream = A.SoundClips.DecodeToPcm(ms, 1.0, UserSettings.Default.BitsPerSample,UserSettings.Default.Channels,UserSettings.Default.SampleRate);
						stream.Seek(0, SeekOrigin.Begin);

						// Background is skipped when mixing is off. For a clip shorter than the
						// background, rnd.Next(100) < 50 also skips it on about half the plays.
						bool bNoBackground = !mixBackground;
						long length = stream.Length;
						Random rnd = new Random((int)System.DateTime.Now.Ticks);
						if(length < backgroundAudio.Length)
						{
							if(rnd.Next(100) < 50)
								bNoBackground = true;
						}

						long offset = 0;
						// Duration assumes 176,400 bytes per second: a 1,764,000-byte decode gives
						// 1,764,000×1000/88,200/2 = 10,000 ms.
						long durationMs = length * 1000 / 88200 / 2;
						playbackDuration = durationMs * 10000;
						if(bNoBackground==false)
						{
							durationMs = Math.Max(backgroundAudio.Length * 1000L / 88200, durationMs);
							playbackDuration = Math.Max(backgroundDuration, playbackDuration);
						}

						DateTime start = System.DateTime.Now;
						int iRead;
						// Sends chunks while any remain and stopPlayback is false, sleeping 60 ms
						// between them.
						for(iRead = stream.Read(readBuffer, 0, iChunk); iRead > 0 && stopPlayback == false; iRead = stream.Read(readBuffer, 0, iChunk), offset += iRead)
						{
							if(bNoBackground==false)
							{
								BackgroundAudio.Mix( ref readBuffer, backgroundAudio, (int)offset );
								bytesPlayed += iRead;
							}
							player.G(readBufferHandle.AddrOfPinnedObject(), iRead);
							// The first chunk after OpenPlayer calls player.Z() once if player.a_
							// is false; continue skips that pass's sleep.
							if(true==startPending)
							{
								if(false==player.a_)
								{
									player.Z();
									startPending = false;
									continue;
								}
							}
							System.Threading.Thread.Sleep(60);
						}
						stream.Close();

						// keep adding the background until its end is reached
						if(bytesPlayed < backgroundAudio.Length && bNoBackground==false)
						{
							// Background left after the clip goes out in zero-filled chunks of at
							// most the buffer size, the last one cut to the remainder. Example:
							// 100,000 bytes left go out as 88,200 then 11,800.
							int iRemaining = (int)(backgroundAudio.Length - bytesPlayed);
							int iSize = Math.Min(readBuffer.Length, iRemaining);
							while(bytesPlayed < backgroundAudio.Length)
							{
								silence.CopyTo(readBuffer, 0);
								int iSz = (int)(UserSettings.Default.SampleRate*UserSettings.Default.Channels*(UserSettings.Default.BitsPerSample/8));
								int iWait = (int)(((double)iSize / (double)iSz ) * (double)1000);
								BackgroundAudio.Mix( ref readBuffer, backgroundAudio, (int)bytesPlayed );
								player.G(readBufferHandle.AddrOfPinnedObject(), iSize);
								bytesPlayed += iSize;
								if(backgroundAudio.Length - bytesPlayed < iSize)
								{
									iSize = (int)(backgroundAudio.Length - bytesPlayed);
								}
								System.Threading.Thread.Sleep(iWait);
							}
						}

						// Ends with 4,800 zero bytes sent to the player.
						silence.CopyTo(readBuffer, 0);
						player.G(readBufferHandle.AddrOfPinnedObject(), 4800);

						// play out the rest of the buffer time
						if(false==stopPlayback)
						{
							TimeSpan elapsed = System.DateTime.Now - start;
							int oTime = (int)(durationMs - elapsed.TotalMilliseconds);
							if(oTime>0)
							{
								System.Threading.Thread.Sleep(oTime);
							}
						}
					}
				}
				// Freed here on every path that pinned it.
				readBufferHandle.Free();
			}
		}

		/// <summary>
		/// Called when the playback thread has finished; restores the gui on the gui thread.
		/// </summary>
		void OnPlaybackFinished(object sender)
		{
			// BeginInvoke rather than Invoke: the worker never blocks on the GUI thread, which may
			// itself be in StopPlayback's Join waiting for this worker.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new PlaybackFinishedHandler(this.OnPlaybackFinished), new object[] { sender });
				return;
			}

			this.StopPlayback();
		}

		/// <summary>
		/// Read callback used during playback.
		/// Called as buffers are delivered by the decoding thread.
		/// Also used to shut down thread processing.
		/// </summary>
		/// <param name="bytesRead"></param>
		void OnAudioRead(int bytesRead)
		{
			// A zero-byte call marks the end of decoding and wakes PlayAudioFile's wait.
			if( 0 == bytesRead )
			{
				readDoneEvent.Set();
				return;
			}

			// don't copy anything if we are unloading
			if ( false == stopPlayback )
			{
				// copy buffers over
				VoiceTools.CopyBytes( this.readBuffer, 0, this.playBuffer, this.bytesBuffered, bytesRead );
				this.bytesBuffered += bytesRead;

				// The first read after OpenPlayer calls player.Z() once and returns; its bytes
				// stay buffered and go out with the next send.
				if ( true == startPending && false == player.a_ )
				{
					player.Z();
					startPending = false;
					return;
				}

				// check for playback requirement
				int iDiv = (int)(UserSettings.Default.SampleRate*UserSettings.Default.Channels*(UserSettings.Default.BitsPerSample/8));
				// Sends once a quarter second has built up: 44,100 bytes when the product is
				// 176,400 bytes per second.
				if(this.bytesBuffered >= iDiv/4)
				{
					// Sleep time is the buffered audio's length minus 60 ms, less the time
					// player.G took. Example: 44,100 bytes give 250 − 60 = 190 ms, or 150 ms if
					// the send took 40 ms.
					int iWait = (int)(((double)this.bytesBuffered / (double)iDiv ) * (double)1000) - 60;

					DateTime now = System.DateTime.Now;

					// Concatenate sound clip. Overwrite whatever we read into it
					if(this.mixBackground==true)
					{
						BackgroundAudio.Mix( ref this.playBuffer, this.backgroundAudio, (int)this.bytesPlayed );
					}
				
					player.G( this.playBufferHandle.AddrOfPinnedObject(), (int)this.bytesBuffered );

					// the above call may block for a while, so only wait for the rest of the time
					TimeSpan diff = System.DateTime.Now - now;

					iWait-=(int)diff.TotalMilliseconds;
					if(iWait>0)
					{
						System.Threading.Thread.Sleep(iWait);
					}

					// clear out buffer
					this.bytesPlayed += this.bytesBuffered;
					this.bytesBuffered = 0;
				}
			}
		}

		/// <summary>
		/// Close the player after playback.
		/// </summary>
		void ClosePlayer()
		{
			if( null != player )
			{
				// Locks on player, as OpenPlayer does, so opening and closing never overlap.
				lock(player)
				{
					player.G();
				}
			}
		}

		/// <summary>
		/// Prepare the player for a new playback.
		/// </summary>
		void OpenPlayer()
		{
			if( null != this.player )
			{
				try
				{
					// The device string comes from UO.G applied to
					// UserSettings.Default.OutputDevice.
					string s = UO.G(UserSettings.Default.OutputDevice);

					lock(this.player)
					{
						// On success, player.G is given a null OO and startPending is set; on
						// failure a message shows and startPending stays unchanged.
						if ( this.player.G(s, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate) == true )
						{
							this.player.G((OO)null);
							this.startPending = true;
						}
						else
						{
							MessageBox.Show(StringTable.G(28031));
						}
					}
				}
				catch(Exception f)
				{
					MessageBox.Show(f.Message);
				}
			}
		}

		#endregion

		private void stopButton_Click( object sender, System.EventArgs e )
		{
			// During a take, Stop ends the recording instead of playback.
			if(this.recording==true)
			{
				this.StopRecording();
				return;
			}

			this.StopPlayback();
		}

		void RecorderForm_FormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
			// a take still running is stopped and named (or dropped) before the dialog goes
			if(this.recording==true)
				this.StopRecording();
			// Unregisters the channel registered at load; any running playback is stopped after
			// it.
			System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel( this.channel );
			StopPlayback();
		}

		void saveButton_Click( object sender, System.EventArgs e )
		{
			// The Save button has DialogResult.OK, so the form closes after this. Stopping the
			// take first lets it be named and marked modified before ApplyChanges writes it.
			if(this.recording==true)
				this.StopRecording();
			this.ApplyChanges();
		}

		void ShowDuration(string sFile)
		{
			TimeSpan ts = new TimeSpan(this.GetDuration(sFile));
			// Shows minutes, seconds and tenths of a second, e.g. 83,450 ms as 01:23'4 and 83,045 ms
			// as 01:23'0.
			this.timeLabel.Text = ts.Minutes.ToString().PadLeft(2,'0') +":" + ts.Seconds.ToString().PadLeft(2,'0') +"'" + (ts.Milliseconds/100).ToString();
		}

		long GetDuration(string sFile)
		{
			long oRes = 0;
			// An empty name gives zero; a name that is not on disk is looked up in the project
			// package.
			if(sFile.Length>0)
			{
				if(File.Exists(sFile)==true)
				{
					SO fe = new SO();
					if(fe.G(sFile)==true)
					{
						// fe.bio() is scaled by 10,000 into ticks for the TimeSpan in
						// ShowDuration.
						oRes = fe.bio()*10000;

						fe.G();
					}
				}
				else
				{
					ZipPathList package = new ZipPathList(ScriptController.Current.GetDocument(null).ProjectFileName);
					if(package.Contains(sFile)==true)
					{
						MemoryStream ms = package.Read(sFile);
						if( null != ms )
						{
							Stream s = null;
							// Package entries of 5,000 bytes or less, or not accepted by IsWave,
							// give zero.
							if(ms.Length > 5000)
							{
								if( A.SoundClips.IsWave(ms) == true )
								{
									s = A.SoundClips.DecodeToPcm(ms, 1.0, UserSettings.Default.BitsPerSample,UserSettings.Default.Channels,UserSettings.Default.SampleRate);
									if(null!=s)
									{
										// bytes in size
										oRes = ((s.Length * 1000) / (88200) / 2 )*10000;
										s.Close();
									}
								}
							}
						}
					}
				}
			}
			return oRes;
		}

		void ApplyChanges()
		{
			// apply changes to media item
			if(true==this.IsModified)
			{
				if(fileTextBox.Text.Length>0)
				{
					// Clips already in the range are handed to RemoveMediaItems before the new item is
					// created for the same range.
					List<MediaItem> oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, rangeStart, rangeEnd, MediaTrackType.VoiceOver, false );
					// Every clip already in the range is removed before one new item covers the
					// whole range.
					ScriptController.Current.RemoveMediaItems(this, oMis);
				
					bool projectFile = false;

					// A path that is not on disk is a stored clip name and is passed on with
					// projectFile set to true.
					if(File.Exists(fileTextBox.Text)==false)
						projectFile = true;

					// The voice ID is stored only when a real voice entry is selected; placeholder
					// entries store an empty ID.
					string vocId=string.Empty;
					object obj = voiceComboBox.SelectedItem;
					if(obj is VoiceComboItem)
					{
						vocId = (obj as VoiceComboItem).VoiceId;
					}

					VoiceOverMediaItem mi = ScriptController.Current.RaiseMediaFileAddRequested( this, fileTextBox.Text,projectFile, rangeStart, rangeEnd) as VoiceOverMediaItem;
					mi.MVVoiceOverID = vocId;
				}
				else
				{
					// find any media item based on the start end region, remove it if there is one. 
					List<MediaItem> oMis = ScriptController.Current.RaiseMediaItemsInRangeRequested( this, rangeStart, rangeEnd, MediaTrackType.VoiceOver, false );
					// With the file box empty, only the first clip found in the range is removed.
					if(oMis.Count>0)
					{
						MediaItem mi = oMis[0];
						ScriptController.Current.RaiseMediaItemRemoveRequested(this, mi.ID);
					}
				}
				// the project now holds a change to save
				ScriptController.Current.SetModified(this, true);
								
				// Clearing the flag also disables Yes To All until the next edit.
				this.IsModified = false;
			}
		}

		void recordButton_Click( object sender, System.EventArgs e )
		{
			// The audio is first captured to a temporary file
			this.tempRecordFile = System.IO.Path.GetTempFileName();
			this.StartRecording();
		}

		void StartRecording()
		{
			try
			{
				// Any playback is stopped first. A second start while already recording does
				// nothing.
				this.StopPlayback();
				if(this.recording==false)
				{
					this.stopPlayback = false;

					this.recordButton.Enabled = false;
					this.playPauseButton.ImageIndex = 1;
					toolTip.SetToolTip(playPauseButton, Messages.PAUSE_RECORDING );
					toolTip.SetToolTip(stopButton, Messages.STOP_RECORDING );
					this.browseButton.Enabled = false;
					this.clearButton.Enabled = false;
					this.nextLineButton.Enabled = false;
					this.previousLineButton.Enabled = false;
					this.characterComboBox.Enabled = false;
					this.EnableMorphTimer(false);
					this.morphGroupBox.Enabled = false;
					// np is the OO settings object passed to recorder.G; its window is 2,048
					// entries of 1.0, matching FrameSize.
					OO np = new OO();
					np.G = 1.0f;
					np.FrameSize = 2048;
					np.Z = 4;
					np.Offset = 0f;
					np.U = 1.0f;
					np.HopSize = 1024;
					np.J = 10;
					np.Enabled = true;
					np.K = 0;
					np.Normalize = false;
					np.Mono = false;
					np.Threshold = 60f;
					np.S = 0f;
					float[] window = new float[2048];
					for (int i = 0; i < 2048; i++) window[i] = 1.0F;
					np.Window = window;
					np.UseWindow = true;

					// Input defaults to the configured recording device.
					string sVdev = UserSettings.Default.RecordingDevice;
					if(this.morphEnableCheckBox.Checked==true)
					{
						if(this.IsMorphVoxRunning()==true)
						{
							// Same service-name match as IsRemoteAvailable. With morphing on and
							// the voice application running, recording takes its input from that
							// service instead of RecordingDevice.
							foreach(ZO service in UO.G())
							{
								if (service.G.Contains(StringTable.G(27862)) == true)
								{
									sVdev = service.G;
									break;
								}
							}
						}
					}
					statusLabel.ForeColor = Color.OrangeRed;
					this.statusLabel.Text = Messages.RECORDING_VOICE_OVER;
					statusLabel.Visible = true;
					// Pause accounting restarts for each take.
					this.recordedTicksBeforePause = 0;
					this.paused = false;
					// Only a true result from recorder.G starts the take, its clock and
					// recordTimer at PollInterval; exceptions show their message.
					if(recorder.G(this.tempRecordFile, sVdev, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate, np, 300, true)==true)
					{
						recorder.G();

						this.recording = true;
						recordedMilliseconds = 0;
						recordStartTicks = System.DateTime.Now.Ticks;

						this.recordTimer.Interval = PollInterval;
						this.recordTimer.Enabled = true;
						this.recordTimer.Start();
					}
				}
			}
			catch(Exception f)
			{
				MessageBox.Show(f.Message);
			}
		}
		private void StopRecording()
		{
			// Cleared first so recordTimer_Tick stops drawing. The length is rounded to the
			// nearest millisecond: 4,999.6 ms becomes 5,000.
			this.recording = false;
			statusLabel.Visible = false;
			TimeSpan ts = new TimeSpan(System.DateTime.Now.Ticks - this.recordStartTicks + this.recordedTicksBeforePause);
			recordedMilliseconds = (int)(ts.TotalMilliseconds+.5);

			this.recordTimer.Stop();

			this.vuMeter.LeftEnergy = 0;
			this.vuMeter.RightEnergy = 0;

			// recorder.Z() is called before the file is copied.
			recorder.Z();

			// Get the file name for this new WAV - or a path already set that we returned to

			string WAVfilename = this.fileTextBox.Text;
			bool bRenamed = false;
			bool keepTake = false;
			// The take overwrites the file in the box without asking only when that file exists
			// and is the one this dialog copied the previous take to.
			if(File.Exists(WAVfilename)==true)
			{
				// re-use the file recorded last time
				if(this.lastRecordedFile == WAVfilename)
				{
					bRenamed = true;
				}
			}
			if(bRenamed==false)
			{
				// The suggested name is the sanitized speaker, the separator from string table
				// entry 4049, then the sanitized line text. That text has entry 2178's text
				// removed and is cut to 30 characters, so a 45-character line keeps its first 30.
				string sTxt = VoiceTools.SanitizeFileName(this.lineTextBox.Text);
				sTxt = sTxt.Replace(StringTable.G(2178),string.Empty);
				if(sTxt.Length>30)
					sTxt = sTxt.Substring(0,30);

				sTxt = VoiceTools.SanitizeFileName(this.speakerLabel.Text) + StringTable.G(4049) + sTxt;
				this.saveFileDialog.FileName = sTxt;
				// Cancelling leaves bRenamed false, so nothing is copied and the temporary take is
				// deleted below.
				if(DialogResult.OK==this.saveFileDialog.ShowDialog())
				{
					WAVfilename = this.saveFileDialog.FileName;
					bRenamed = true;
				}
			}

			if(bRenamed==true)
			{
				// copy the file from our temporary name
				try
				{
					// On a copy error the file box and IsModified stay as they were.
					File.Copy(tempRecordFile, WAVfilename,true);
					this.fileTextBox.Text = WAVfilename;
					this.IsModified = true;
					// only a file this take was copied to may be recorded over without asking
					this.lastRecordedFile = WAVfilename;
				}
				catch(Exception f)
				{
					// The take is kept in the temporary file, which the message names.
					MessageBox.Show(f.Message + Environment.NewLine + tempRecordFile);
					// keepTake stops the temporary file from being deleted below.
					keepTake = true;
				}
			}

			// update the gui
			this.ShowDuration(fileTextBox.Text);

			// Tooltips, the play image and the controls locked by StartRecording are restored.
			toolTip.SetToolTip(playPauseButton, Messages.PLAY_SAMPLE );
			playPauseButton.ImageIndex = 0;
			toolTip.SetToolTip(stopButton, Messages.STOP_PLAYBACK );
			this.recordButton.Enabled = true;
			this.browseButton.Enabled = true;
			this.clearButton.Enabled = true;
			this.nextLineButton.Enabled = true;
			this.previousLineButton.Enabled = true;
			this.characterComboBox.Enabled = true;

			// remove the temporary recording, unless it holds a take that could not be copied
			try
			{
				// Delete errors are ignored.
				if(!keepTake && true==File.Exists(tempRecordFile))
					File.Delete(tempRecordFile);
			}
			catch
			{
			}

			// make sure the playback works...
			this.playbackFile = WAVfilename;

			// so we can reset the name used again
			this.tempRecordFile = string.Empty;
			// The morph group and its poll come back only if the remote is still available.
			morphGroupBox.Enabled = IsRemoteAvailable();
			EnableMorphTimer(morphGroupBox.Enabled);
		}

		private void recordTimer_Tick( object sender, System.EventArgs e )
		{
			// Nothing is drawn while paused, so the meter and time label stay as they were.
			if(true==this.recording)
			{
				if(this.paused==false)
				{
					// Level is scaled by 32,000 to the meter's DBRange.
					float fVal = this.recorder.bis();

					this.vuMeter.LeftEnergy = fVal * 32000f;
					this.vuMeter.RightEnergy = fVal * 32000f;

					// Elapsed time includes the stretches recorded before pauses.
					long tix = System.DateTime.Now.Ticks - this.recordStartTicks + this.recordedTicksBeforePause;
					if(tix>=0)
					{
						TimeSpan ts = new TimeSpan(tix);
						timeLabel.Text = ts.Minutes.ToString().PadLeft(2,'0') +":" + ts.Seconds.ToString().PadLeft(2,'0') +"'" + (ts.Milliseconds/100).ToString();
					}
				}
			}
		}

		private void playbackTimer_Tick( object sender, System.EventArgs e )
		{
			// Updates only while a playback thread exists. The label changes only for elapsed
			// times between zero and playbackDuration, so it stays still before the start and
			// after the end.
			if(null!=this.playbackThread)
			{
				int level = this.player.Level;

				this.vuMeter.LeftEnergy = level;
				this.vuMeter.RightEnergy = level;

				long st = System.DateTime.Now.Ticks - this.playbackStartTicks;
				if(st>=0 && st<=this.playbackDuration)
				{
					TimeSpan ts = new TimeSpan(st);
					timeLabel.Text = ts.Minutes.ToString().PadLeft(2,'0') +":" + ts.Seconds.ToString().PadLeft(2,'0') +"'" + (ts.Milliseconds/100).ToString();
				}
			}
		}

		private void clearButton_Click( object sender, System.EventArgs e )
		{
			// Clearing an empty box changes nothing. A cleared box becomes a removal when
			// ApplyChanges runs.
			if(fileTextBox.Text!=string.Empty)
			{
				this.playbackFile = string.Empty;
				this.fileTextBox.Text = string.Empty;
				this.IsModified = true;
			}
		}

		private void characterComboBox_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// get the character
			bool bNonNarrator = false;

			// Same reading of the selected entry as the navigation handlers.
			CharacterItem ci=null;
			object obj = characterComboBox.SelectedItem;
			if(obj is CharacterItem)
			{
				ci = obj as CharacterItem;
			}
			else if((string)obj!=StringTable.G(27975))
			{
				bNonNarrator = true;
			}

			// get the postion of the last thing we processed - not necessarily at the beginning.
			BaseScriptItem bsi = ScriptController.Current.RaiseItemAtRequested( this, rangeStart, true, false);
			DialogueScriptItem di = null;
			if(bsi is DialogueScriptItem)
			{
				di = bsi as DialogueScriptItem;
			}

			// The view moves only with a filter set and only when the current line does not match
			// it.
			if(bNonNarrator==true || null!=ci)
			{
				bool bNext = false;
				if(bNonNarrator==true)
				{
					if(di.CharacterID == VoiceTools.NarratorId)
					{
						bNext = true;
					}
				}
				else
				{
					if(di.CharacterID != ci.ID)
					{
						bNext = true;
					}
				}
				if(bNext==true)
				{
					// move to the first line of text for this character...
					bool bSatis = false;

					// Scans forward from the item at offset 0 until a dialogue item matches the
					// filter; if none matches, the view stays.
					BaseScriptItem bsiTmp = ScriptController.Current.RaiseItemAtRequested( this, 0, true, false );
					while(bSatis==false && null!=bsiTmp)
					{
						di = bsiTmp as DialogueScriptItem;
						if(null!=di)
						{
							if(bNonNarrator==true)
							{
								if(di.CharacterID != VoiceTools.NarratorId)
								{
									bSatis = true;
								}
							}
							else
							{
								if(di.CharacterID == ci.ID)
								{
									bSatis = true;
								}
							}
						}

						if(bSatis==false)
						{
							bsiTmp = ScriptController.Current.RaiseNextItemRequested( this, bsiTmp );
						}
					}
	
					if(null!=bsiTmp)
					{
						// as Next and Previous do, the pending change goes to the line it was made on
						this.ApplyChanges();
						this.ShowRange( bsiTmp.AbsoluteStart, bsiTmp.AbsoluteEnd );
					}
				}
			}
		}

		void voiceComboBox_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// Changes made by FillVoiceList are not sent back. Placeholder entries send an empty
			// voice ID, and any exception from the remote is ignored.
			if(this.updatingVoices==false)
			{
				object obj = this.voiceComboBox.SelectedItem;
				try
				{
					if(obj is VoiceComboItem)
					{
						// apply it to the remote object
						this.voiceRemote.SetVoice((obj as VoiceComboItem).VoiceId);
					}
					else
					{
						this.voiceRemote.SetVoice(string.Empty);
					}
				}
				catch
				{
				}
			}
		}

		private void morphCheckBox_CheckedChanged( object sender, System.EventArgs e )
		{
			// The text updates even without a proxy; SetMorph is sent only when one exists and the
			// list is not being rebuilt.
			UpdateMorphText();
			if(this.voiceRemote != null)
			{
				if(this.updatingVoices==false)
					this.voiceRemote.SetMorph(this.morphCheckBox.Checked);
			}
		}

		void UpdateMorphText()
		{
			if(this.morphCheckBox.Checked==true)
			{
				this.morphCheckBox.Text = Messages.MORPH_ON;
				this.morphCheckBox.ForeColor = System.Drawing.Color.Green;
			}
			else
			{
				this.morphCheckBox.Text = Messages.MORPH_OFF;
				this.morphCheckBox.ForeColor = System.Drawing.Color.DarkRed;
			}
		}

		void listenCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same pattern as the morph toggle, sending SetListen.
			this.UpdateListenText();
			if(this.voiceRemote != null)
			{
				if(this.updatingVoices==false)
					this.voiceRemote.SetListen(this.listenCheckBox.Checked);
			}
		}

		void UpdateListenText()
		{
			if(this.listenCheckBox.Checked==true)
			{
				this.listenCheckBox.Text = Messages.LISTEN_ON;
				this.listenCheckBox.ForeColor = System.Drawing.Color.Green;
			}
			else
			{
				this.listenCheckBox.Text = Messages.LISTEN_OFF;
				this.listenCheckBox.ForeColor = System.Drawing.Color.DarkRed;
			}
		}

		void morphEnableCheckBox_CheckedChanged( object sender, System.EventArgs e )
		{
			// submit changes made to application settings to the setting manager...
			UserSettings.Default.MorphEnabled = this.morphEnableCheckBox.Checked;

			// SetMorphEnabled does the launch or teardown work for the new state.
			this.SetMorphEnabled( this.morphEnableCheckBox.Checked );
		}

		/// <summary>
		/// Timer to watch for any changes in the state of the remoting.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void morphTimer_Tick( object sender, System.EventArgs e )
		{
			// Both status displays refresh on every tick.
			this.UpdateMorphVoxStatus();
			UpdateRemoteStatus();

			// If the application's process is gone, the option is unchecked, which raises its
			// handler, saves false to UserSettings and runs SetMorphEnabled(false).
			if(this.morphEnableCheckBox.Checked==true)
			{
				if(this.IsMorphVoxRunning() == false)
				{
					// uncheck automatically if the application is gone
					this.morphEnableCheckBox.Checked = false;
				}
			}

			// Once the voice controls are enabled the poll slows to LongPollInterval (5 s);
			// SetMorphEnabled(true) sets it back to 1 s.
			if(this.IsMorphVoxRunning()==true)
			{
				// we want to slow this timer down from 1 second (looking for remoting) to 5 seconds
				if(this.voiceComboBox.Enabled==true)
				{
					this.morphTimer.Interval = LongPollInterval;
				}
			}
		}

		private void morphVoxLinkLabel_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
		{
			// Opens the address held in string table entry 28099.
			LinkOpener.Open( this, StringTable.G(28099) );
		}

		/// <summary>
		/// Toggle between utility vs. workspace view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void viewCheckBox_CheckedChanged( object sender, System.EventArgs e )
		{
			// Checked shrinks the form to its minimum height after saving the current one;
			// unchecked restores the saved height. The first change is always to checked, so a
			// height is saved before it is restored.
			if(viewCheckBox.Checked==true)
			{
				viewCheckBox.ImageIndex = 1;
				expandedHeight = this.Height;
				this.Height = this.MinimumSize.Height;
				toolTip.SetToolTip(viewCheckBox, StringTable.G(28208));
			}
			else
			{
				viewCheckBox.ImageIndex = 0;
				this.Height = expandedHeight;
				toolTip.SetToolTip(viewCheckBox, StringTable.G(28241));
			}
		}

		private void yesToAllButton_Click( object sender, System.EventArgs e )
		{
			// Applies the pending change without closing, since this button has no DialogResult;
			// it is enabled only while IsModified is true.
			this.ApplyChanges();
		}

		
		#endregion
	} // Class
} // Namespace
