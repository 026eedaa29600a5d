namespace A
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Speech.Synthesis;
    using System.Windows.Forms;
    using ZalriDor.ScreenplayViewer;
    using ZalriDor.SVGlue;
    using MediaTrack = ZalriDor.ScreenplayViewer.MediaTrack;
    using VoiceEngine = JO;
    using EngineSettings = OO;

    public sealed class ActorView : UserControl
    {
        private CharacterItem character;
        private int position;
        private int imageIndex;
        private bool loadingVoices;
        private VoiceManagement owner;
        private Color normalBackColor;
        private TtsVoice currentVoice;
        private bool suppressUndo;
        private VoiceEngine voiceEngine;
        private Thread previewThread;
        private bool stopPreview;
        private byte[] previewBuffer;
        private GCHandle previewHandle;
        private bool engineReady;
        private TtsVoice previewVoice;
        private bool cancelImageScan;
        private bool isSelected;

        /// <summary>
        /// Needed by designer
        /// </summary>
        private IContainer components;
        private Panel characterPanel;
        private Panel voicePanel;
        private SplitContainer voiceSplit;
        private Label pitchLabel;
        private ValueSlider speedSlider;
        private ValueSlider timbreSlider;
        private ValueSlider pitchSlider;
        private Label speedValueLabel;
        private Label timbreValueLabel;
        private Label pitchValueLabel;
        private Label speedLabel;
        private Label timbreLabel;
        private Label volumeValueLabel;
        private Label volumeLabel;
        private ValueSlider volumeSlider;
        private GroupBox effectsDivider;
        private GroupBox voiceDivider;
        private GroupBox imageDivider;
        private Label characterNameLabel;
        private Label characterNumberLabel;
        private GroupBox numberDivider;
        private Label speakerLabel;
        private ComboBox ttsVoiceCombo;
        private SplitContainer mainSplit;
        private ImageList avatarImages;
        private ImageList actorImages;
        private ToolTip toolTip;
        private OpenFileDialog chooseImageDialog;
        private Label effectsLabel;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem renameMenu;
        private ToolStripMenuItem moveUpMenu;
        private ToolStripSeparator separator1;
        private ToolStripMenuItem mergeCharactersMenu;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem changeCharacterMenu;
        private ToolStripMenuItem highlightLinesMenu;
        private ToolStripMenuItem changeVoiceMenu;
        private ToolStripMenuItem effectsMenu;
        private ToolStripMenuItem removeCharacterMenu;
        private ToolStripMenuItem resetSlidersMenu;
        private ToolStripMenuItem chooseImageMenu;
        private ToolStripSeparator separator3;
        private ToolStripMenuItem clearImageMenu;
        private ImageButton pictureButton;
        private ComboBox presetCombo;
        private ColorDialog colorDialog;
        private Button presetButton;
        private CheckBox previewCheck;
        private ImageList previewImages;
        private Button effectsButton;
        private ImageList effectsImages;
        private Button resetButton;

        public ActorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A row of the cast panel owner for character, previewing through voiceEngine.
        /// </summary>
        public ActorView(CharacterItem character, VoiceManagement owner, VoiceEngine voiceEngine)
            : this()
        {
            this.character = character;
            this.owner = owner;
            this.voiceEngine = voiceEngine;
        }

        public event ActorSelectedHandler SelectionRequested;

        public Guid CharacterId
        {
            get { return character.ID; }
        }

        public CharacterItem Character
        {
            get { return character; }
        }

        public Image ActorImage
        {
            get { return actorImages.Images[imageIndex]; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        private void OnViewLoad(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                LoadCharacter();
                UpdatePosition();
            }
        }

        public void UpdatePosition()
        {
            position = owner.Controls.IndexOf(this);
            characterNameLabel.Text = character.Name.ToUpper();
            characterNumberLabel.Text = (position + 1).ToString() + StringTable.Get(3998);
            TabStop = true;
            TabIndex = position;
            if (position % 2 == 0)
            {
                BackColor = SystemColors.ControlLightLight;
            }
            else
            {
                BackColor = SystemColors.ControlLight;
            }
            normalBackColor = BackColor;
            SetSelected(isSelected);
        }

        public void LoadCharacter()
        {
            LoadTtsVoices();
            LoadPresets();
            imageIndex = 0;
            PresetItem preset = presetCombo.SelectedItem as PresetItem;
            TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
            ApplyPreset(VoiceProfiles.Instance.GetProfile(voice.Id), preset, character.Voice.FirstRun);
            if (!character.Voice.FirstRun)
            {
                SetPitch(character.Voice.PitchShift);
                SetTimbre(character.Voice.Timbre);
                SetSpeed(character.Voice.Speed);
                SetVolume(character.Voice.Volume);
            }
            for (int i = character.Voice.Effects.Count - 1; i >= 0; i--)
            {
                EffectItem effect = character.Voice.Effects[i];
                if (effect.LocalEffect == LocalEffectType.None)
                {
                    character.Voice.Effects.Remove(effect);
                }
                else
                {
                    effect.Refresh();
                }
            }
            if (preset.Effects != null && preset.Effects.Count > 0)
            {
                foreach (PostEffect postEffect in preset.Effects)
                {
                    EffectItem item = new EffectItem(postEffect.EffectsType.ToString(), LocalEffectType.None);
                    item.EffectsList.Add(postEffect);
                    character.Voice.Effects.Add(item);
                }
            }
            bool hasPresetEffects = false;
            foreach (EffectItem effect in character.Voice.Effects)
            {
                if (effect.LocalEffect == LocalEffectType.None)
                {
                    effect.Refresh();
                    hasPresetEffects = true;
                }
            }
            if (!hasPresetEffects)
            {
                EffectItem equalizer = new EffectItem(StringTable.Get(52343), LocalEffectType.None);
                equalizer.EQ = preset.EQ;
                equalizer.Refresh();
                character.Voice.Effects.Add(equalizer);
            }
            character.Voice.UpdateGlobalEQ();
            character.Voice.TDMode = preset.TDMode;
            character.Voice.SpectralEnvelope = preset.SpectralEnvelope;
            character.Voice.FirstRun = false;
            string imagePath = character.CharacterImage;
            if (imagePath.Length > 0)
            {
                bool fromProject = true;
                if (File.Exists(imagePath))
                {
                    fromProject = false;
                }
                pictureButton.LoadImage(character.CharacterImage, fromProject, true);
            }
            else
            {
                Image image = (Image)ScriptController.Current.GetDocument(this).GetHomePageImage().Clone();
                SetImage(image);
            }
            UpdateEffectsLabel();
            characterNumberLabel.BackColor = character.TextColor.ToColor();
        }

        private void UpdateEffectsLabel()
        {
            if (character.Voice.Effects.Count > 0)
            {
                effectsButton.ImageIndex = 0;
                effectsLabel.Text = string.Empty;
                int count = 0;
                foreach (EffectItem effect in character.Voice.Effects)
                {
                    if (effect.LocalEffect != LocalEffectType.None)
                    {
                        if (count > 0)
                        {
                            effectsLabel.Text += StringTable.Get(698);
                        }
                        effectsLabel.Text += effect.Name;
                        count++;
                    }
                }
                if (count > 0)
                {
                    effectsButton.ImageIndex = 1;
                }
            }
            else
            {
                effectsButton.ImageIndex = 0;
                effectsLabel.Text = StringTable.Get(23128) + Messages.NONE + StringTable.Get(3416);
            }
        }

        private void SetImage(Image image)
        {
            pictureButton.SetImage(image);
        }

        private void LoadTtsVoices()
        {
            loadingVoices = true;
            ttsVoiceCombo.Items.Clear();
            foreach (TtsVoice voice in owner.Voices)
            {
                ttsVoiceCombo.Items.Add(voice);
                if (voice.Id == character.Voice.TTSVoiceID)
                {
                    ttsVoiceCombo.SelectedIndex = ttsVoiceCombo.Items.Count - 1;
                }
            }
            if (ttsVoiceCombo.Items.Count > 0 && ttsVoiceCombo.SelectedIndex == -1)
            {
                VoiceGender gender = character.ActorGender;
                TtsVoice best = VoiceTools.FindBestVoice(owner.Voices, character);
                if (best != null)
                {
                    foreach (TtsVoice voice in ttsVoiceCombo.Items)
                    {
                        if (voice.Id == best.Id)
                        {
                            ttsVoiceCombo.SelectedItem = voice;
                            character.Voice.TTSVoiceID = best.Id;
                            if (best.Gender != gender)
                            {
                                character.Voice.FirstRun = true;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    ttsVoiceCombo.SelectedIndex = 0;
                    TtsVoice first = ttsVoiceCombo.SelectedItem as TtsVoice;
                    character.Voice.TTSVoiceID = first.Id;
                    character.Voice.FirstRun = true;
                }
            }
            currentVoice = ttsVoiceCombo.SelectedItem as TtsVoice;
            loadingVoices = false;
        }

        private void SelectTtsVoice(string voiceId)
        {
            foreach (TtsVoice voice in ttsVoiceCombo.Items)
            {
                if (voice.Id == voiceId)
                {
                    ttsVoiceCombo.SelectedItem = voice;
                    return;
                }
            }
        }

        public void LoadPresets()
        {
            suppressUndo = true;
            presetCombo.Items.Clear();
            foreach (PresetItem preset in InstalledPresets.Library.Presets)
            {
                presetCombo.Items.Add(preset);
                if (preset.PresetID.ToString() == character.Voice.PresetID)
                {
                    if (presetCombo.Items.Contains(preset))
                    {
                        presetCombo.SelectedItem = preset;
                        presetCombo.Tag = preset;
                    }
                }
            }
            if (presetCombo.Items.Count > 0)
            {
                if (presetCombo.SelectedIndex == -1)
                {
                    presetCombo.SelectedIndex = 0;
                    presetCombo.Tag = presetCombo.SelectedItem;
                }
            }
            RefreshPresetState();
            suppressUndo = false;
        }

        private void RefreshPresetState()
        {
            PresetItem preset = InstalledPresets.Library.FindPreset(character.Voice.PresetID);
            if (preset != null)
            {
                presetCombo.Tag = preset;
                presetCombo.SelectedItem = preset;
            }
            IsPresetModified();
        }

        private void OnViewPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.DarkGray, new Point(Left + 2, Height - 1), new Point(Right - 3, Height - 1));
        }

        private void OnPitchChanged(object sender, int value, bool userChange)
        {
            float octaves = value / 100f;
            float pitch = (float)Math.Pow(2d, octaves);
            float shown = (float)Math.Log(pitch, 2d);
            pitchValueLabel.Text = string.Format(StringTable.Get(52360), shown);
            if (userChange)
            {
                if (!suppressUndo)
                {
                    SliderState state = new SliderState();
                    state.OldPitch = PitchToSlider(character.Voice.PitchShift);
                    state.NewPitch = PitchToSlider(pitch);
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_PITCH;
                    action.Data = state;
                    action.Apply += UndoPitch;
                    UndoManager.Instance.Add(action);
                }
                character.Voice.PitchShift = pitch;
            }
            RefreshPresetState();
            MarkModified();
        }

        private void SetPitch(float pitch)
        {
            float shown = (float)Math.Log(pitch, 2d);
            pitchSlider.Value = PitchToSlider(pitch);
            pitchValueLabel.Text = string.Format(StringTable.Get(52360), shown);
        }

        private int PitchToSlider(float pitch)
        {
            return (int)Math.Round((float)Math.Log(pitch, 2d) * 100f);
        }

        private void OnTimbreChanged(object sender, int value, bool userChange)
        {
            float timbre = 0f;
            if (value < 0)
            {
                timbre = value / 100f;
            }
            else
            {
                timbre = value / 200f;
            }
            float shown = timbre;
            if (timbre > 0f)
            {
                shown *= 2f;
            }
            timbreValueLabel.Text = string.Format(StringTable.Get(52360), shown);
            if (userChange)
            {
                if (!suppressUndo)
                {
                    SliderState state = new SliderState();
                    state.OldTimbre = TimbreToSlider(character.Voice.Timbre);
                    state.NewTimbre = TimbreToSlider(timbre);
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_TIMBRE;
                    action.Data = state;
                    action.Apply += UndoTimbre;
                    UndoManager.Instance.Add(action);
                }
                character.Voice.Timbre = timbre;
            }
            RefreshPresetState();
            MarkModified();
        }

        private void SetTimbre(float timbre)
        {
            timbreSlider.Value = TimbreToSlider(timbre);
            float shown = timbre;
            if (timbre > 0f)
            {
                shown *= 2f;
            }
            timbreValueLabel.Text = string.Format(StringTable.Get(52360), shown);
        }

        private int TimbreToSlider(float timbre)
        {
            int value = 0;
            if (timbre < 0f)
            {
                value = (int)Math.Round(timbre * 100f);
            }
            else
            {
                value = (int)Math.Round(timbre * 200f);
            }
            return value;
        }

        private void OnSpeedChanged(object sender, int value, bool userChange)
        {
            speedValueLabel.Text = speedSlider.Value.ToString();
            if (userChange)
            {
                if (!suppressUndo)
                {
                    SliderState state = new SliderState();
                    state.OldSpeed = character.Voice.Speed;
                    state.NewSpeed = speedSlider.Value;
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_SPEED;
                    action.Data = state;
                    action.Apply += UndoSpeed;
                    UndoManager.Instance.Add(action);
                }
                character.Voice.Speed = speedSlider.Value;
            }
            volumeValueLabel.Text = volumeSlider.Value + StringTable.Get(52371);
            MarkModified();
        }

        private void OnVolumeChanged(object sender, int value, bool userChange)
        {
            volumeValueLabel.Text = volumeSlider.Value + StringTable.Get(52371);
            if (userChange)
            {
                if (!suppressUndo)
                {
                    SliderState state = new SliderState();
                    state.OldVolume = character.Voice.Volume;
                    state.NewVolume = volumeSlider.Value;
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_VOLUME;
                    action.Data = state;
                    action.Apply += UndoVolume;
                    UndoManager.Instance.Add(action);
                }
                character.Voice.Volume = volumeSlider.Value;
            }
            MarkModified();
        }

        private void SetVolume(int volume)
        {
            volumeSlider.Value = volume;
            volumeValueLabel.Text = volumeSlider.Value + StringTable.Get(52371);
        }

        private void SetSpeed(int speed)
        {
            speedSlider.Value = speed;
            speedValueLabel.Text = speedSlider.Value.ToString();
        }

        private void OnTtsVoiceChanged(object sender, EventArgs e)
        {
            if (!loadingVoices)
            {
                TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
                character.Voice.TTSVoiceID = voice.Id;
                TtsVoiceChange change = new TtsVoiceChange();
                if (!suppressUndo)
                {
                    change.OldVoiceId = currentVoice.Id;
                    change.NewVoiceId = voice.Id;
                    change.OldPitch = pitchSlider.Value;
                    change.OldTimbre = timbreSlider.Value;
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_TTS_SPEAKER;
                    action.Data = change;
                    action.Apply += UndoTtsVoice;
                    UndoManager.Instance.Add(action);
                }
                currentVoice = voice;
                PresetItem preset = presetCombo.SelectedItem as PresetItem;
                ApplyPreset(VoiceProfiles.Instance.GetProfile(voice.Id), preset, true);
                if (!suppressUndo)
                {
                    change.NewPitch = pitchSlider.Value;
                    change.NewTimbre = timbreSlider.Value;
                }
                RefreshPresetState();
                MarkModified();
            }
        }

        private bool IsPresetModified()
        {
            bool modified = false;
            if (!character.Voice.FirstRun)
            {
                TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
                PresetItem preset = presetCombo.SelectedItem as PresetItem;
                float basePitch = VoiceProfiles.Instance.GetProfile(voice.Id).BasePitch;
                float targetPitch = preset.TruePitch;
                float presetPitch = Math.Max(Math.Min(targetPitch / basePitch, 2f), 0.5f);
                float presetTimbre = 0f;
                if (preset != null)
                {
                    presetTimbre = VoiceTools.ComputeTimbre(basePitch, targetPitch) + preset.TimbreOffset;
                }
                float octaves = pitchSlider.Value / 100f;
                float pitch = (float)Math.Pow(2d, octaves);
                float timbre = 0f;
                if (timbreSlider.Value < 0)
                {
                    timbre = timbreSlider.Value / 100f;
                }
                else
                {
                    timbre = timbreSlider.Value / 200f;
                }
                float pitchDifference = Math.Abs(presetPitch - pitch);
                float timbreDifference = Math.Abs(presetTimbre - timbre);
                if (pitchDifference > 0.01 || timbreDifference > 0.01)
                {
                    modified = true;
                }
            }
            return modified;
        }

        private void ApplyPreset(VoiceProfile profile, PresetItem preset, bool store)
        {
            float basePitch = profile.BasePitch;
            float targetPitch = basePitch;
            if (preset != null)
            {
                targetPitch = preset.TruePitch;
            }
            float pitch = Math.Max(Math.Min(targetPitch / basePitch, 2f), 0.5f);
            float timbre = 0f;
            if (preset != null)
            {
                timbre = VoiceTools.ComputeTimbre(basePitch, targetPitch) + preset.TimbreOffset;
            }
            SetPitch(pitch);
            SetTimbre(timbre);
            if (store)
            {
                character.Voice.PitchShift = pitch;
                character.Voice.Timbre = timbre;
            }
            character.Voice.RegVoice = false;
            int productId = 0;
            int.TryParse(preset.ProductID, out productId);
            string productName = null;
            int daysLeft = 0;
            if (productId != -987 || preset.RequiresPurchase)
            {
                if (WS.Z != JS.G(productId, ref productName, ref daysLeft))
                {
                    character.Voice.RegVoice = true;
                }
            }
        }

        private void OnResetSlidersClick(object sender, EventArgs e)
        {
            suppressUndo = true;
            SliderState state = CaptureSliders();
            pitchSlider.Value = 0;
            timbreSlider.Value = 0;
            speedSlider.Value = 0;
            volumeSlider.Value = 100;
            PushSliderUndo(Messages.RESET_SLIDERS, state);
            OnTimbreChanged(this, 0, true);
            OnPitchChanged(this, 0, true);
            OnSpeedChanged(this, 0, true);
            OnVolumeChanged(this, 50, true);
            RefreshPresetState();
            MarkModified();
            suppressUndo = false;
        }

        private SliderState CaptureSliders()
        {
            return new SliderState
            {
                OldPitch = pitchSlider.Value,
                OldTimbre = timbreSlider.Value,
                OldSpeed = speedSlider.Value,
                OldVolume = volumeSlider.Value
            };
        }

        private void PushSliderUndo(string description, SliderState state)
        {
            state.NewPitch = pitchSlider.Value;
            state.NewTimbre = timbreSlider.Value;
            state.NewSpeed = speedSlider.Value;
            state.NewVolume = volumeSlider.Value;
            UndoAction action = new UndoAction();
            action.Description = description;
            action.Apply += UndoSliders;
            action.Data = state;
            UndoManager.Instance.Add(action);
        }

        private void UndoSliders(UndoAction action, bool redo)
        {
            suppressUndo = true;
            SliderState state = (SliderState)action.Data;
            if (redo)
            {
                pitchSlider.Value = state.NewPitch;
                timbreSlider.Value = state.NewTimbre;
                speedSlider.Value = state.NewSpeed;
                volumeSlider.Value = state.NewVolume;
                OnTimbreChanged(this, state.NewTimbre, true);
                OnPitchChanged(this, state.NewPitch, true);
                OnSpeedChanged(this, state.NewSpeed, true);
                OnVolumeChanged(this, state.NewVolume, true);
            }
            else
            {
                pitchSlider.Value = state.OldPitch;
                timbreSlider.Value = state.OldTimbre;
                speedSlider.Value = state.OldSpeed;
                volumeSlider.Value = state.OldVolume;
                OnTimbreChanged(this, state.OldTimbre, true);
                OnPitchChanged(this, state.OldPitch, true);
                OnSpeedChanged(this, state.OldSpeed, true);
                OnVolumeChanged(this, state.OldVolume, true);
            }
            RefreshPresetState();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoTimbre(UndoAction action, bool redo)
        {
            suppressUndo = true;
            SliderState state = (SliderState)action.Data;
            if (redo)
            {
                timbreSlider.Value = state.NewTimbre;
                OnTimbreChanged(this, state.NewTimbre, true);
            }
            else
            {
                timbreSlider.Value = state.OldTimbre;
                OnTimbreChanged(this, state.OldTimbre, true);
            }
            RefreshPresetState();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoPitch(UndoAction action, bool redo)
        {
            suppressUndo = true;
            SliderState state = (SliderState)action.Data;
            if (redo)
            {
                pitchSlider.Value = state.NewPitch;
                OnPitchChanged(this, state.NewPitch, true);
            }
            else
            {
                pitchSlider.Value = state.OldPitch;
                OnPitchChanged(this, state.OldPitch, true);
            }
            RefreshPresetState();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoSpeed(UndoAction action, bool redo)
        {
            suppressUndo = true;
            SliderState state = (SliderState)action.Data;
            if (redo)
            {
                speedSlider.Value = state.NewSpeed;
                OnSpeedChanged(this, state.NewSpeed, true);
            }
            else
            {
                speedSlider.Value = state.OldSpeed;
                OnSpeedChanged(this, state.OldSpeed, true);
            }
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoVolume(UndoAction action, bool redo)
        {
            suppressUndo = true;
            SliderState state = (SliderState)action.Data;
            if (redo)
            {
                volumeSlider.Value = state.NewVolume;
                OnVolumeChanged(this, state.NewVolume, true);
            }
            else
            {
                volumeSlider.Value = state.OldVolume;
                OnVolumeChanged(this, state.OldVolume, true);
            }
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private ImageChange CaptureImage()
        {
            ImageChange change = new ImageChange();
            change.OldImage = character.CharacterImage;
            change.OldFromProject = character.ImageFromProjectFile;
            return change;
        }

        private void PushImageUndo(string description, ImageChange change)
        {
            change.NewImage = pictureButton.ImagePath;
            change.NewFromProject = pictureButton.FromProjectFile;
            UndoAction action = new UndoAction();
            action.Description = description;
            action.Apply += UndoImage;
            action.Data = change;
            UndoManager.Instance.Add(action);
        }

        private void UndoImage(UndoAction action, bool redo)
        {
            ImageChange change = (ImageChange)action.Data;
            if (redo)
            {
                if (change.NewImage == string.Empty)
                {
                    pictureButton.ClearImage();
                    Image image = ScriptController.Current.GetDocument(this).GetHomePageImage().Clone() as Image;
                    SetImage(image);
                    character.CharacterImage = string.Empty;
                    ScriptController.Current.RemoveImageItems(this, character.ID);
                }
                else
                {
                    character.CharacterImage = change.NewImage;
                    character.ImageFromProjectFile = change.NewFromProject;
                    pictureButton.LoadImage(change.NewImage, change.NewFromProject, true);
                    ApplyImage(character, null);
                }
            }
            else if (change.OldImage == string.Empty)
            {
                pictureButton.ClearImage();
                Image image = ScriptController.Current.GetDocument(this).GetHomePageImage().Clone() as Image;
                SetImage(image);
                character.CharacterImage = string.Empty;
                ScriptController.Current.RemoveImageItems(this, character.ID);
            }
            else
            {
                character.CharacterImage = change.OldImage;
                character.ImageFromProjectFile = change.OldFromProject;
                pictureButton.LoadImage(change.OldImage, change.OldFromProject, true);
                ApplyImage(character, null);
            }
            ScriptController.Current.RefreshMediaTrack(this);
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
                return;
            }
            MarkModified();
        }

        private void UndoTtsVoice(UndoAction action, bool redo)
        {
            suppressUndo = true;
            TtsVoiceChange change = action.Data as TtsVoiceChange;
            if (redo)
            {
                SelectTtsVoice(change.NewVoiceId);
                pitchSlider.Value = change.NewPitch;
                timbreSlider.Value = change.NewTimbre;
                OnTimbreChanged(this, change.NewTimbre, true);
                OnPitchChanged(this, change.NewPitch, true);
            }
            else
            {
                SelectTtsVoice(change.OldVoiceId);
                pitchSlider.Value = change.OldPitch;
                timbreSlider.Value = change.OldTimbre;
                OnTimbreChanged(this, change.OldTimbre, true);
                OnPitchChanged(this, change.OldPitch, true);
            }
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoPreset(UndoAction action, bool redo)
        {
            suppressUndo = true;
            PresetChange change = action.Data as PresetChange;
            PresetItem preset = null;
            if (redo)
            {
                preset = change.NewPreset;
                pitchSlider.Value = change.NewPitch;
                timbreSlider.Value = change.NewTimbre;
                OnTimbreChanged(this, change.NewTimbre, true);
                OnPitchChanged(this, change.NewPitch, true);
                character.Voice.TimbreStrength = change.NewTimbreStrength;
                character.Voice.Effects.Clear();
                character.Voice.Effects.AddRange(change.NewEffects);
                character.Voice.TDMode = change.NewTdMode;
                character.Voice.SpectralEnvelope = change.NewSpectralEnvelope;
            }
            else
            {
                preset = change.OldPreset;
                pitchSlider.Value = change.OldPitch;
                timbreSlider.Value = change.OldTimbre;
                OnTimbreChanged(this, change.OldTimbre, true);
                OnPitchChanged(this, change.OldPitch, true);
                character.Voice.TimbreStrength = change.OldTimbreStrength;
                character.Voice.Effects.Clear();
                character.Voice.Effects.AddRange(change.OldEffects);
                character.Voice.TDMode = change.OldTdMode;
                character.Voice.SpectralEnvelope = change.OldSpectralEnvelope;
            }
            character.Voice.PresetID = preset.PresetID.ToString();
            character.ActorGender = preset.PresetGender;
            character.ActorAge = preset.PresetAge;
            character.Voice.RegVoice = false;
            int productId = 0;
            int.TryParse(preset.ProductID, out productId);
            string productName = null;
            int daysLeft = 0;
            if (productId != -987 || preset.RequiresPurchase)
            {
                if (WS.Z != JS.G(productId, ref productName, ref daysLeft))
                {
                    character.Voice.RegVoice = true;
                }
            }
            presetCombo.SelectedItem = preset;
            presetCombo.Tag = preset;
            UpdateEffectsLabel();
            character.Voice.UpdateGlobalEQ();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
            }
            else
            {
                MarkModified();
            }
            suppressUndo = false;
        }

        private void UndoEffects(UndoAction action, bool redo)
        {
            EffectsChange change = action.Data as EffectsChange;
            if (redo)
            {
                character.Voice.Effects.Clear();
                character.Voice.Effects.AddRange(change.NewEffects);
            }
            else
            {
                character.Voice.Effects.Clear();
                character.Voice.Effects.AddRange(change.OldEffects);
            }
            UpdateEffectsLabel();
            character.Voice.UpdateGlobalEQ();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
                return;
            }
            MarkModified();
        }

        private void MarkModified()
        {
            ScriptController.Current.SetModified(this, true);
        }

        private void MarkUnmodified()
        {
            ScriptController.Current.SetModified(this, false);
        }

        private void OnPresetButtonClick(object sender, EventArgs e)
        {
            ScriptController.Current.StopPlayback(this, false);
            ScriptController.Current.CancelPreviews(this);
            PresetItem preset = presetCombo.SelectedItem as PresetItem;
            TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
            PresetSelectionForm dialog = new PresetSelectionForm(preset, voice);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                PresetItem selected = dialog.SelectedPreset;
                if (!ReferenceEquals(selected, preset))
                {
                    ChangePreset(preset, selected);
                }
            }
        }

        private void ChangePreset(PresetItem oldPreset, PresetItem newPreset)
        {
            PresetChange change = new PresetChange();
            change.OldPreset = oldPreset;
            change.NewPreset = newPreset;
            change.OldPitch = pitchSlider.Value;
            change.OldTimbre = timbreSlider.Value;
            change.OldTimbreStrength = character.Voice.TimbreStrength;
            change.OldTdMode = character.Voice.TDMode;
            change.OldSpectralEnvelope = character.Voice.SpectralEnvelope;
            change.OldEffects.AddRange(character.Voice.Effects);
            UndoAction action = new UndoAction();
            action.Description = Messages.CHANGE_VOICE_MOD;
            action.Data = change;
            action.Apply += UndoPreset;
            character.Voice.PresetID = newPreset.PresetID.ToString();
            character.ActorAge = newPreset.PresetAge;
            character.ActorGender = newPreset.PresetGender;
            TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
            ApplyPreset(VoiceProfiles.Instance.GetProfile(voice.Id), newPreset, true);
            change.NewPitch = pitchSlider.Value;
            change.NewTimbre = timbreSlider.Value;
            character.Voice.TimbreStrength = newPreset.TimbreStength;
            change.NewTimbreStrength = character.Voice.TimbreStrength;
            for (int i = character.Voice.Effects.Count - 1; i >= 0; i--)
            {
                EffectItem effect = character.Voice.Effects[i];
                if (effect.LocalEffect == LocalEffectType.None)
                {
                    character.Voice.Effects.Remove(effect);
                }
            }
            if (newPreset.Effects != null)
            {
                if (newPreset.Effects.Count > 0)
                {
                    foreach (PostEffect postEffect in newPreset.Effects)
                    {
                        EffectItem item = new EffectItem(postEffect.EffectsType.ToString(), LocalEffectType.None);
                        item.EffectsList.Add(postEffect);
                        character.Voice.Effects.Add(item);
                    }
                }
            }
            EffectItem equalizer = new EffectItem(StringTable.Get(52343), LocalEffectType.None);
            equalizer.EQ = newPreset.EQ;
            equalizer.Refresh();
            character.Voice.Effects.Add(equalizer);
            character.Voice.UpdateGlobalEQ();
            character.Voice.TDMode = newPreset.TDMode;
            change.NewTdMode = newPreset.TDMode;
            character.Voice.SpectralEnvelope = newPreset.SpectralEnvelope;
            change.NewSpectralEnvelope = newPreset.SpectralEnvelope;
            change.NewEffects.AddRange(character.Voice.Effects);
            UndoManager.Instance.Add(action);
            character.Voice.RegVoice = false;
            int productId = 0;
            int.TryParse(newPreset.ProductID, out productId);
            string productName = null;
            int daysLeft = 0;
            if (productId != -987 || newPreset.RequiresPurchase)
            {
                if (WS.Z != JS.G(productId, ref productName, ref daysLeft))
                {
                    character.Voice.RegVoice = true;
                }
            }
            suppressUndo = true;
            RefreshPresetState();
            suppressUndo = false;
            MarkModified();
        }

        private void OnEffectsButtonClick(object sender, EventArgs e)
        {
            ScriptController.Current.StopPlayback(this, false);
            ScriptController.Current.CancelPreviews(this);
            TtsVoice voice = ttsVoiceCombo.SelectedItem as TtsVoice;
            PresetItem preset = presetCombo.SelectedItem as PresetItem;
            EffectsChange change = new EffectsChange();
            change.OldEffects.AddRange(character.Voice.EffectList);
            EffectsDialog dialog = new EffectsDialog(character.Voice.Effects, voice, preset, character);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                if (EffectsDiffer(change.OldEffects, character.Voice.Effects))
                {
                    change.NewEffects.AddRange(character.Voice.EffectList);
                    UndoAction action = new UndoAction();
                    action.Description = Messages.CHANGE_EFFECTS;
                    action.Data = change;
                    action.Apply += UndoEffects;
                    UndoManager.Instance.Add(action);
                    MarkModified();
                }
                UpdateEffectsLabel();
                character.Voice.UpdateGlobalEQ();
            }
        }

        private bool EffectsDiffer(List<EffectItem> first, List<EffectItem> second)
        {
            bool differ = false;
            if (first.Count != second.Count)
            {
                differ = true;
            }
            if (!differ)
            {
                for (int i = 0; i < first.Count && !differ; i++)
                {
                    EffectItem a = first[i];
                    EffectItem b = second[i];
                    if (a.LocalEffect != b.LocalEffect || a.EffectsList.Count != b.EffectsList.Count)
                    {
                        differ = true;
                        break;
                    }
                    for (int j = 0; j < a.EffectsList.Count; j++)
                    {
                        PostEffect left = a.EffectsList[j];
                        PostEffect right = b.EffectsList[j];
                        if (left.DecayTime != right.DecayTime
                            || left.DelayTime != right.DelayTime
                            || left.DistortionLevel != right.DistortionLevel
                            || left.DryLevel != right.DryLevel
                            || left.EffectsType != right.EffectsType
                            || left.Mix != right.Mix
                            || left.ReverbFactor != right.ReverbFactor
                            || left.WetLevel != right.WetLevel)
                        {
                            differ = true;
                            break;
                        }
                    }
                }
            }
            return differ;
        }

        private void RaiseSelection(object sender)
        {
            if (SelectionRequested != null)
            {
                SelectionRequested(sender, this);
            }
        }

        public void SetSelected(bool selected)
        {
            isSelected = selected;
            if (isSelected)
            {
                BackColor = SystemColors.Highlight;
                ForeColor = SystemColors.HighlightText;
                return;
            }
            BackColor = normalBackColor;
            ForeColor = SystemColors.ControlText;
        }

        private void OnPanelMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnNameMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnNumberMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnSpeakerLabelMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnVoiceComboMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnVoiceAreaMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnEffectsAreaMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnPitchSliderMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnTimbreSliderMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnPresetButtonMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnEffectsButtonMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnEffectsLabelMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(this);
        }

        private void OnVolumeSliderMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnSpeedSliderMouseDown(object sender, MouseEventArgs e)
        {
            RaiseSelection(sender);
        }

        private void OnRenameClick(object sender, EventArgs e)
        {
            ScriptController.Current.RenameCharacter(this, false, null);
        }

        private void OnMoveUpClick(object sender, EventArgs e)
        {
            ScriptController.Current.MoveCharacterUp(this, this);
        }

        private void OnMergeCharactersClick(object sender, EventArgs e)
        {
            ScriptController.Current.MergeCharacters(this, this, false);
        }

        private void OnChangeCharacterClick(object sender, EventArgs e)
        {
            ScriptController.Current.ChangeCharacter(this, this);
        }

        private void OnHighlightLinesClick(object sender, EventArgs e)
        {
            ScriptController.Current.HighlightLines(this, this);
        }

        private void OnChooseImageClick(object sender, EventArgs e)
        {
            ChooseImage();
        }

        private void OnPictureClick(object sender, MouseEventArgs e)
        {
            ChooseImage();
        }

        private void ChooseImage()
        {
            bool proceed = true;
            if (character.ID == VoiceTools.NarratorId)
            {
                if (DialogResult.No == MessageBox.Show(Messages.CHANGE_NARRATION_IMAGE, StringTable.Get(52374), MessageBoxButtons.YesNo))
                {
                    proceed = false;
                }
            }
            if (proceed)
            {
                if (UserSettings.Default.LastImageFolder.Length > 0)
                {
                    chooseImageDialog.InitialDirectory = UserSettings.Default.LastImageFolder;
                }
                else
                {
                    chooseImageDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                chooseImageDialog.FileName = string.Empty;
                if (DialogResult.OK == chooseImageDialog.ShowDialog())
                {
                    UserSettings.Default.LastImageFolder = Path.GetDirectoryName(chooseImageDialog.FileName);
                    ChangeImage(chooseImageDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Gives the character the picture in file (chosen or dropped), on its lines too.
        /// </summary>
        private void ChangeImage(string file)
        {
            ImageChange change = CaptureImage();
            character.CharacterImage = file;
            character.ImageFromProjectFile = false;
            ApplyImage(character, change);
            PushImageUndo(Messages.CHANGE_IMAGE, change);
            MarkModified();
        }

        public void ReloadImage()
        {
            ApplyImage(character, null);
        }

        private bool ApplyImage(CharacterItem item, ImageChange change)
        {
            bool applied = false;
            if (item.CharacterImage.Length > 0)
            {
                pictureButton.LoadImage(item.CharacterImage, item.ImageFromProjectFile, true);
            }
            else
            {
                Image image = ScriptController.Current.GetDocument(this).GetHomePageImage().Clone() as Image;
                pictureButton.SetImage(image);
            }
            ScriptController.Current.RemoveImageItems(this, item.ID);
            if (string.Empty != item.CharacterImage)
            {
                List<MediaTrack.MediaItem> items = CollectImageItems();
                if (change != null)
                {
                    change.MediaItems.AddRange(items);
                }
            }
            if (!cancelImageScan)
            {
                applied = true;
            }
            ScriptController.Current.RefreshMediaTrack(this);
            return applied;
        }

        private List<MediaTrack.MediaItem> CollectImageItems()
        {
            List<MediaTrack.MediaItem> items = new List<MediaTrack.MediaItem>();
            try
            {
                MainForm document = ScriptController.Current.GetDocument(this);
                int i = 0;
                while (i < document.ScriptItems.Count && !cancelImageScan)
                {
                    BaseScriptItem scriptItem = document.ScriptItems[i];
                    if (ScriptElementType.Dialogue == scriptItem.ElementType)
                    {
                        DialogueScriptItem dialogue = scriptItem as DialogueScriptItem;
                        if (dialogue.CharacterID == character.ID)
                        {
                            MediaTrack.MediaItem mediaItem = ScriptController.Current.AddImageItem(this, character.ID, character.CharacterImage, character.ImageFromProjectFile, dialogue.AbsoluteStart, dialogue.AbsoluteEnd + 1);
                            if (mediaItem != null)
                            {
                                items.Add(mediaItem.Clone());
                            }
                        }
                    }
                    i++;
                }
            }
            catch
            {
            }
            return items;
        }

        private void OnClearImageClick(object sender, EventArgs e)
        {
            if (character.CharacterImage.Length > 0)
            {
                ImageChange change = CaptureImage();
                Image image = ScriptController.Current.GetDocument(this).GetHomePageImage().Clone() as Image;
                SetImage(image);
                character.CharacterImage = string.Empty;
                List<MediaTrack.MediaItem> removed = ScriptController.Current.RemoveImageItems(this, character.ID);
                ScriptController.Current.RefreshMediaTrack(this);
                change.MediaItems.AddRange(removed);
                PushImageUndo(Messages.RESET_IMAGE, change);
                change.NewImage = string.Empty;
                MarkModified();
            }
        }

        private void OnPictureDragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files.Length != 0 && File.Exists(files[0]))
            {
                ChangeImage(files[0]);
            }
        }

        public bool HasImageFile(DragEventArgs e)
        {
            bool found = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    FileInfo info = new FileInfo(file);
                    if (info.Extension.ToLower() == StringTable.Get(45873)
                        || info.Extension.ToLower() == StringTable.Get(45882)
                        || info.Extension.ToLower() == StringTable.Get(45891))
                    {
                        found = true;
                    }
                }
            }
            return found;
        }

        private void OnPictureDragEnter(object sender, DragEventArgs e)
        {
            if (HasImageFile(e))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        private void OnChangeVoiceMenuClick(object sender, EventArgs e)
        {
            OnPresetButtonClick(this, e);
        }

        private void OnEffectsMenuClick(object sender, EventArgs e)
        {
            OnEffectsButtonClick(this, e);
        }

        private void OnRemoveCharacterClick(object sender, EventArgs e)
        {
        }

        private void OnResetSlidersMenuClick(object sender, EventArgs e)
        {
            OnResetSlidersClick(this, e);
        }

        private void OnPresetChanged(object sender, EventArgs e)
        {
            if (!suppressUndo)
            {
                PresetItem oldPreset = presetCombo.Tag as PresetItem;
                PresetItem newPreset = presetCombo.SelectedItem as PresetItem;
                ChangePreset(oldPreset, newPreset);
                presetCombo.Tag = newPreset;
            }
        }

        private void OnPreviewClick(object sender, EventArgs e)
        {
            TogglePreview();
        }

        private void TogglePreview()
        {
            if (previewThread != null)
            {
                StopPreview();
                return;
            }
            ScriptController.Current.StopPlayback(this, false);
            ScriptController.Current.CancelPreviews(this);
            stopPreview = false;
            previewCheck.Checked = true;
            toolTip.SetToolTip(previewCheck, Messages.STOP_VOICE_PREVIEW);
            previewCheck.ImageIndex = 1;
            previewVoice = ttsVoiceCombo.SelectedItem as TtsVoice;
            previewThread = new Thread(new ThreadStart(RunPreview));
            previewThread.Priority = ThreadPriority.BelowNormal;
            previewThread.IsBackground = true;
            previewThread.Start();
        }

        public bool StopPreview()
        {
            bool stopped = false;
            stopPreview = true;
            if (previewThread != null)
            {
                previewThread.Join();
                previewThread = null;
                stopped = true;
            }
            previewCheck.Checked = false;
            toolTip.SetToolTip(previewCheck, Messages.VOICE_PREVIEW);
            previewCheck.ImageIndex = 0;
            return stopped;
        }

        /// <summary>
        /// A running preview stops with the row.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopPreview();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void RunPreview()
        {
            SpeechSynthesizer synthesizer = null;
            try
            {
                InitEngine();
                MainForm document = ScriptController.Current.GetDocument(this);
                synthesizer = new SpeechSynthesizer();
                while (!stopPreview)
                {
                    VoiceInfo voiceInfo = VoiceTools.FindInstalledVoice(synthesizer, previewVoice.Id);
                    synthesizer.SelectVoice(voiceInfo.Name);
                    int volume = (int)(character.Voice.Volume * document.Volume);
                    synthesizer.Volume = Math.Min(volume, 100);
                    synthesizer.Rate = character.Voice.Speed;
                    if (voiceEngine != null)
                    {
                        voiceEngine.G(character.Voice.PitchShift);
                        voiceEngine.O(character.Voice.Timbre, character.Voice.TimbreStrength);
                        voiceEngine.J();
                        foreach (EffectItem effect in character.Voice.Effects)
                        {
                            if (stopPreview)
                            {
                                break;
                            }
                            foreach (PostEffect postEffect in effect.EffectsList)
                            {
                                if (stopPreview)
                                {
                                    break;
                                }
                                voiceEngine.G(postEffect);
                            }
                        }
                        character.Voice.UpdateGlobalEQ();
                        voiceEngine.G(character.Voice.GlobalEQ);
                        voiceEngine.Z(character.Voice.SpectralEnvelope);
                    }
                    string text = string.Concat(new object[]
                    {
                        StringTable.Get(52403), pitchValueLabel.Text,
                        StringTable.Get(52422), timbreValueLabel.Text,
                        StringTable.Get(52447), character.Voice.Volume,
                        StringTable.Get(52472), character.Voice.Speed
                    });
                    using (MemoryStream wave = new MemoryStream())
                    {
                        synthesizer.SetOutputToWaveStream(wave);
                        synthesizer.SpeakSsml(Pronunciations.Dictionary.CreateSsml(text, voiceInfo.Culture.Name));
                        wave.Seek(0L, SeekOrigin.Begin);
                        using (MemoryStream pcm = VoiceTools.ConvertToPcm(1, wave))
                        {
                            pcm.Seek(0L, SeekOrigin.Begin);
                            byte[] samples = pcm.ToArray();
                            int start = 0;
                            int end = samples.Length;
                            for (int i = samples.Length - 1; i >= 0; i--)
                            {
                                if (samples[i] != 0)
                                {
                                    int tail = 11025;
                                    if (samples.Length < 88100)
                                    {
                                        tail = 22050;
                                    }
                                    end = i + tail;
                                    end = Math.Min(end, samples.Length);
                                    break;
                                }
                            }
                            int remaining = (int)(end / 44100d * 1000d);
                            previewBuffer = new byte[end * 2];
                            int offset = 0;
                            for (int i = start; i < end / 2; i++)
                            {
                                previewBuffer[offset] = samples[i * 2];
                                previewBuffer[offset + 2] = previewBuffer[offset];
                                offset++;
                                previewBuffer[offset] = samples[i * 2 + 1];
                                previewBuffer[offset + 2] = previewBuffer[offset];
                                offset += 3;
                            }
                            float gain = 1f;
                            if (volume > 100)
                            {
                                gain = volume / 100f;
                            }
                            for (int i = 0; i < previewBuffer.Length / 2; i++)
                            {
                                int index = i * 2;
                                int low = previewBuffer[index];
                                int high = previewBuffer[index + 1] * 256;
                                int sample = high + low;
                                if (sample > 32768)
                                {
                                    sample -= 65536;
                                }
                                sample = (int)(VoiceTools.Clip(sample * gain / 32768f) * 32768f);
                                previewBuffer[index] = (byte)(sample & 255);
                                previewBuffer[index + 1] = (byte)(sample >> 8);
                            }
                            if (previewHandle.IsAllocated)
                            {
                                previewHandle.Free();
                            }
                            previewHandle = GCHandle.Alloc(previewBuffer, GCHandleType.Pinned);
                            if (voiceEngine != null)
                            {
                                voiceEngine.G(previewHandle.AddrOfPinnedObject(), end * 2);
                            }
                            if (engineReady && !voiceEngine.a_)
                            {
                                voiceEngine.Z();
                                engineReady = false;
                            }
                            else
                            {
                                while (remaining > 0 && !stopPreview)
                                {
                                    Thread.Sleep(20);
                                    remaining -= 20;
                                }
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            finally
            {
                ShutdownEngine();
                if (synthesizer != null)
                {
                    synthesizer.Dispose();
                }
            }
        }

        private void InitEngine()
        {
            if (voiceEngine != null)
            {
                try
                {
                    string path = UO.G(UserSettings.Default.OutputDevice);
                    EngineSettings settings = new EngineSettings();
                    settings.G = 1f;
                    settings.FrameSize = 2048;
                    settings.Z = 4;
                    settings.Offset = 0f;
                    settings.U = 1f;
                    settings.HopSize = 1024;
                    settings.J = 10;
                    settings.Enabled = true;
                    settings.K = 0;
                    settings.Normalize = false;
                    settings.Mono = false;
                    settings.Threshold = 60f;
                    settings.S = 0f;
                    float[] window = new float[2048];
                    for (int i = 0; i < 2048; i++)
                    {
                        window[i] = 1f;
                    }
                    settings.Window = window;
                    settings.UseWindow = true;
                    if (voiceEngine.G(path, UserSettings.Default.BitsPerSample, 1, (int)UserSettings.Default.SampleRate))
                    {
                        voiceEngine.G(settings);
                        engineReady = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void ShutdownEngine()
        {
            if (voiceEngine != null)
            {
                voiceEngine.S();
            }
        }

        private void OnNumberClick(object sender, EventArgs e)
        {
            colorDialog.Color = characterNumberLabel.BackColor;
            if (DialogResult.OK == colorDialog.ShowDialog())
            {
                Color chosen = colorDialog.Color;
                SerializedColor oldColor = character.TextColor;
                SerializedColor newColor = new SerializedColor(chosen);
                if (!newColor.Equals(oldColor))
                {
                    newColor = ScriptController.Current.ResolveCharacterColor(this, character, newColor);
                    characterNumberLabel.BackColor = newColor.ToColor();
                    character.TextColor = newColor;
                    ScriptController.Current.UpdateCharacterColor(this, oldColor, newColor);
                    ColorChange change = new ColorChange();
                    change.OldColor = oldColor;
                    change.NewColor = newColor;
                    UndoAction action = new UndoAction();
                    action.Data = change;
                    action.Apply += UndoColor;
                    action.Description = Messages.CHANGE_ACTOR_COLOR;
                    UndoManager.Instance.Add(action);
                    MarkModified();
                }
            }
        }

        private void UndoColor(UndoAction action, bool redo)
        {
            ColorChange change = action.Data as ColorChange;
            if (redo)
            {
                character.TextColor = change.NewColor;
                ScriptController.Current.UpdateCharacterColor(this, change.OldColor, change.NewColor);
            }
            else
            {
                character.TextColor = change.OldColor;
                ScriptController.Current.UpdateCharacterColor(this, change.NewColor, change.OldColor);
            }
            characterNumberLabel.BackColor = character.TextColor.ToColor();
            if (UndoManager.Instance.IsAtSavePoint())
            {
                MarkUnmodified();
                return;
            }
            MarkModified();
        }

        public void RefreshRegistration(string productId)
        {
            PresetItem preset = presetCombo.SelectedItem as PresetItem;
            string productName = null;
            int daysLeft = 0;
            if (preset.ProductID == productId)
            {
                character.Voice.RegVoice = false;
                int id = 0;
                int.TryParse(productId, out id);
                if (id != -987 || preset.RequiresPurchase)
                {
                    if (WS.Z != JS.G(id, ref productName, ref daysLeft))
                    {
                        character.Voice.RegVoice = true;
                    }
                }
            }
        }

        private void OnSpeedSliderClick(object sender, EventArgs e)
        {
        }

        private void OnVoiceComboDropDown(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            int width = combo.DropDownWidth;
            Graphics graphics = combo.CreateGraphics();
            Font font = combo.Font;
            int scrollBarWidth = combo.Items.Count > combo.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
            int itemWidth;
            foreach (TtsVoice voice in combo.Items)
            {
                itemWidth = (int)graphics.MeasureString(voice.Name, font).Width + scrollBarWidth;
                if (width < itemWidth)
                {
                    width = itemWidth;
                }
            }
            graphics.Dispose();
            combo.DropDownWidth = width;
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActorView));
            characterPanel = new Panel();
            contextMenu = new ContextMenuStrip(components);
            changeCharacterMenu = new ToolStripMenuItem();
            moveUpMenu = new ToolStripMenuItem();
            separator1 = new ToolStripSeparator();
            renameMenu = new ToolStripMenuItem();
            highlightLinesMenu = new ToolStripMenuItem();
            chooseImageMenu = new ToolStripMenuItem();
            clearImageMenu = new ToolStripMenuItem();
            separator2 = new ToolStripSeparator();
            mergeCharactersMenu = new ToolStripMenuItem();
            separator3 = new ToolStripSeparator();
            changeVoiceMenu = new ToolStripMenuItem();
            effectsMenu = new ToolStripMenuItem();
            removeCharacterMenu = new ToolStripMenuItem();
            resetSlidersMenu = new ToolStripMenuItem();
            ttsVoiceCombo = new ComboBox();
            pictureButton = new ImageButton();
            speakerLabel = new Label();
            characterNameLabel = new Label();
            characterNumberLabel = new Label();
            numberDivider = new GroupBox();
            imageDivider = new GroupBox();
            voicePanel = new Panel();
            voiceSplit = new SplitContainer();
            previewCheck = new CheckBox();
            previewImages = new ImageList(components);
            presetButton = new Button();
            presetCombo = new ComboBox();
            timbreLabel = new Label();
            voiceDivider = new GroupBox();
            pitchLabel = new Label();
            timbreValueLabel = new Label();
            pitchValueLabel = new Label();
            pitchSlider = new ValueSlider();
            timbreSlider = new ValueSlider();
            resetButton = new Button();
            effectsButton = new Button();
            effectsImages = new ImageList(components);
            volumeLabel = new Label();
            speedLabel = new Label();
            effectsDivider = new GroupBox();
            speedValueLabel = new Label();
            speedSlider = new ValueSlider();
            volumeSlider = new ValueSlider();
            volumeValueLabel = new Label();
            effectsLabel = new Label();
            mainSplit = new SplitContainer();
            avatarImages = new ImageList(components);
            actorImages = new ImageList(components);
            toolTip = new ToolTip(components);
            chooseImageDialog = new OpenFileDialog();
            colorDialog = new ColorDialog();
            characterPanel.SuspendLayout();
            contextMenu.SuspendLayout();
            voicePanel.SuspendLayout();
            ((ISupportInitialize)(voiceSplit)).BeginInit();
            voiceSplit.Panel1.SuspendLayout();
            voiceSplit.Panel2.SuspendLayout();
            voiceSplit.SuspendLayout();
            ((ISupportInitialize)(mainSplit)).BeginInit();
            mainSplit.Panel1.SuspendLayout();
            mainSplit.Panel2.SuspendLayout();
            mainSplit.SuspendLayout();
            SuspendLayout();
            // 
            // characterPanel
            // 
            characterPanel.ContextMenuStrip = contextMenu;
            characterPanel.Controls.Add(ttsVoiceCombo);
            characterPanel.Controls.Add(pictureButton);
            characterPanel.Controls.Add(speakerLabel);
            characterPanel.Controls.Add(characterNameLabel);
            characterPanel.Controls.Add(characterNumberLabel);
            characterPanel.Controls.Add(numberDivider);
            characterPanel.Controls.Add(imageDivider);
            characterPanel.Dock = DockStyle.Fill;
            characterPanel.Location = new Point(0, 0);
            characterPanel.Margin = new Padding(0);
            characterPanel.Name = StringTable.Get(52513);
            characterPanel.Size = new Size(280, 62);
            characterPanel.TabIndex = 0;
            characterPanel.TabStop = true;
            characterPanel.MouseDown += OnPanelMouseDown;
            // 
            // contextMenu
            // 
            contextMenu.Items.AddRange(new ToolStripItem[] {
            changeCharacterMenu,
            moveUpMenu,
            separator1,
            renameMenu,
            highlightLinesMenu,
            chooseImageMenu,
            clearImageMenu,
            separator2,
            mergeCharactersMenu,
            separator3,
            changeVoiceMenu,
            effectsMenu,
            removeCharacterMenu,
            resetSlidersMenu});
            contextMenu.Name = StringTable.Get(52542);
            contextMenu.Size = new Size(193, 264);
            // 
            // changeCharacterMenu
            // 
            changeCharacterMenu.Name = StringTable.Get(52585);
            changeCharacterMenu.Size = new Size(192, 22);
            changeCharacterMenu.Text = StringTable.Get(52644);
            changeCharacterMenu.Click += OnChangeCharacterClick;
            // 
            // moveUpMenu
            // 
            moveUpMenu.Name = StringTable.Get(52673);
            moveUpMenu.Size = new Size(192, 22);
            moveUpMenu.Text = StringTable.Get(52740);
            moveUpMenu.Click += OnMoveUpClick;
            // 
            // separator1
            // 
            separator1.Name = StringTable.Get(10265);
            separator1.Size = new Size(189, 6);
            // 
            // renameMenu
            // 
            renameMenu.Name = StringTable.Get(52783);
            renameMenu.Size = new Size(192, 22);
            renameMenu.Text = StringTable.Get(52840);
            renameMenu.Click += OnRenameClick;
            // 
            // highlightLinesMenu
            // 
            highlightLinesMenu.Name = StringTable.Get(13669);
            highlightLinesMenu.Size = new Size(192, 22);
            highlightLinesMenu.Text = StringTable.Get(13722);
            highlightLinesMenu.Click += OnHighlightLinesClick;
            // 
            // chooseImageMenu
            // 
            chooseImageMenu.Name = StringTable.Get(52875);
            chooseImageMenu.Size = new Size(192, 22);
            chooseImageMenu.Text = StringTable.Get(52942);
            chooseImageMenu.Click += OnChooseImageClick;
            // 
            // clearImageMenu
            // 
            clearImageMenu.Name = StringTable.Get(52985);
            clearImageMenu.Size = new Size(192, 22);
            clearImageMenu.Text = StringTable.Get(53050);
            clearImageMenu.Click += OnClearImageClick;
            // 
            // separator2
            // 
            separator2.Name = StringTable.Get(10522);
            separator2.Size = new Size(189, 6);
            // 
            // mergeCharactersMenu
            // 
            mergeCharactersMenu.Name = StringTable.Get(13792);
            mergeCharactersMenu.Size = new Size(192, 22);
            mergeCharactersMenu.Text = StringTable.Get(13849);
            mergeCharactersMenu.Click += OnMergeCharactersClick;
            // 
            // separator3
            // 
            separator3.Name = StringTable.Get(16219);
            separator3.Size = new Size(189, 6);
            // 
            // changeVoiceMenu
            // 
            changeVoiceMenu.Name = StringTable.Get(53085);
            changeVoiceMenu.Size = new Size(192, 22);
            changeVoiceMenu.Text = StringTable.Get(53142);
            changeVoiceMenu.Click += OnChangeVoiceMenuClick;
            // 
            // effectsMenu
            // 
            effectsMenu.Name = StringTable.Get(53175);
            effectsMenu.Size = new Size(192, 22);
            effectsMenu.Text = StringTable.Get(53236);
            effectsMenu.Click += OnEffectsMenuClick;
            // 
            // removeCharacterMenu
            // 
            removeCharacterMenu.Name = StringTable.Get(53273);
            removeCharacterMenu.Size = new Size(192, 22);
            removeCharacterMenu.Text = StringTable.Get(53316);
            removeCharacterMenu.Visible = false;
            removeCharacterMenu.Click += OnRemoveCharacterClick;
            // 
            // resetSlidersMenu
            // 
            resetSlidersMenu.Name = StringTable.Get(53339);
            resetSlidersMenu.Size = new Size(192, 22);
            resetSlidersMenu.Text = StringTable.Get(53398);
            resetSlidersMenu.Click += OnResetSlidersMenuClick;
            // 
            // ttsVoiceCombo
            // 
            ttsVoiceCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ttsVoiceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            ttsVoiceCombo.DropDownWidth = 120;
            ttsVoiceCombo.FormattingEnabled = true;
            ttsVoiceCombo.Location = new Point(68, 29);
            ttsVoiceCombo.Name = StringTable.Get(53439);
            ttsVoiceCombo.Size = new Size(137, 21);
            ttsVoiceCombo.TabIndex = 1;
            toolTip.SetToolTip(ttsVoiceCombo, StringTable.Get(53472));
            ttsVoiceCombo.DropDown += OnVoiceComboDropDown;
            ttsVoiceCombo.SelectedIndexChanged += OnTtsVoiceChanged;
            ttsVoiceCombo.MouseDown += OnVoiceComboMouseDown;
            // 
            // pictureButton
            // 
            pictureButton.AllowDrop = true;
            pictureButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureButton.BackColor = System.Drawing.Color.Black;
            pictureButton.FrameColor = System.Drawing.Color.Black;
            pictureButton.Cursor = Cursors.Hand;
            pictureButton.ImagePath = StringTable.Get(53536);
            pictureButton.FromProjectFile = false;
            pictureButton.Location = new Point(219, 6);
            pictureButton.Name = StringTable.Get(21586);
            pictureButton.Size = new Size(56, 50);
            pictureButton.TabIndex = 2;
            toolTip.SetToolTip(pictureButton, StringTable.Get(53513));
            pictureButton.DragDrop += OnPictureDragDrop;
            pictureButton.DragEnter += OnPictureDragEnter;
            pictureButton.MouseClick += OnPictureClick;
            // 
            // speakerLabel
            // 
            speakerLabel.AutoSize = true;
            speakerLabel.ContextMenuStrip = contextMenu;
            speakerLabel.Location = new Point(19, 33);
            speakerLabel.Name = StringTable.Get(53574);
            speakerLabel.Size = new Size(50, 13);
            speakerLabel.TabIndex = 22;
            speakerLabel.Text = StringTable.Get(53591);
            speakerLabel.MouseDown += OnSpeakerLabelMouseDown;
            // 
            // characterNameLabel
            // 
            characterNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            characterNameLabel.AutoEllipsis = true;
            characterNameLabel.ContextMenuStrip = contextMenu;
            characterNameLabel.Font = new Font(StringTable.Get(1071), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            characterNameLabel.Location = new Point(60, 5);
            characterNameLabel.Name = StringTable.Get(53608);
            characterNameLabel.Size = new Size(145, 17);
            characterNameLabel.TabIndex = 20;
            characterNameLabel.Text = StringTable.Get(49081);
            characterNameLabel.MouseDown += OnNameMouseDown;
            // 
            // characterNumberLabel
            // 
            characterNumberLabel.BackColor = System.Drawing.Color.Black;
            characterNumberLabel.Cursor = Cursors.Hand;
            characterNumberLabel.Font = new Font(StringTable.Get(1071), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            characterNumberLabel.ForeColor = System.Drawing.Color.White;
            characterNumberLabel.Location = new Point(21, 5);
            characterNumberLabel.Name = StringTable.Get(53637);
            characterNumberLabel.Size = new Size(33, 13);
            characterNumberLabel.TabIndex = 0;
            characterNumberLabel.Text = StringTable.Get(53666);
            characterNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            toolTip.SetToolTip(characterNumberLabel, StringTable.Get(53671));
            characterNumberLabel.Click += OnNumberClick;
            characterNumberLabel.MouseDown += OnNumberMouseDown;
            // 
            // numberDivider
            // 
            numberDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            numberDivider.Location = new Point(13, -2);
            numberDivider.Name = StringTable.Get(53708);
            numberDivider.Size = new Size(2, 62);
            numberDivider.TabIndex = 18;
            numberDivider.TabStop = false;
            numberDivider.Text = StringTable.Get(22923);
            // 
            // imageDivider
            // 
            imageDivider.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            imageDivider.Location = new Point(211, -2);
            imageDivider.Name = StringTable.Get(30776);
            imageDivider.Size = new Size(2, 58);
            imageDivider.TabIndex = 16;
            imageDivider.TabStop = false;
            imageDivider.Text = StringTable.Get(22923);
            // 
            // voicePanel
            // 
            voicePanel.Controls.Add(voiceSplit);
            voicePanel.Dock = DockStyle.Fill;
            voicePanel.Location = new Point(0, 0);
            voicePanel.Margin = new Padding(0);
            voicePanel.Name = StringTable.Get(53727);
            voicePanel.Size = new Size(391, 62);
            voicePanel.TabIndex = 1;
            // 
            // voiceSplit
            // 
            voiceSplit.Dock = DockStyle.Fill;
            voiceSplit.Location = new Point(0, 0);
            voiceSplit.Margin = new Padding(0);
            voiceSplit.Name = StringTable.Get(53746);
            // 
            // voiceSplit.Panel1
            // 
            voiceSplit.Panel1.ContextMenuStrip = contextMenu;
            voiceSplit.Panel1.Controls.Add(previewCheck);
            voiceSplit.Panel1.Controls.Add(presetButton);
            voiceSplit.Panel1.Controls.Add(presetCombo);
            voiceSplit.Panel1.Controls.Add(timbreLabel);
            voiceSplit.Panel1.Controls.Add(voiceDivider);
            voiceSplit.Panel1.Controls.Add(pitchLabel);
            voiceSplit.Panel1.Controls.Add(timbreValueLabel);
            voiceSplit.Panel1.Controls.Add(pitchValueLabel);
            voiceSplit.Panel1.Controls.Add(pitchSlider);
            voiceSplit.Panel1.Controls.Add(timbreSlider);
            voiceSplit.Panel1.MouseDown += OnVoiceAreaMouseDown;
            // 
            // voiceSplit.Panel2
            // 
            voiceSplit.Panel2.ContextMenuStrip = contextMenu;
            voiceSplit.Panel2.Controls.Add(resetButton);
            voiceSplit.Panel2.Controls.Add(effectsButton);
            voiceSplit.Panel2.Controls.Add(volumeLabel);
            voiceSplit.Panel2.Controls.Add(speedLabel);
            voiceSplit.Panel2.Controls.Add(effectsDivider);
            voiceSplit.Panel2.Controls.Add(speedValueLabel);
            voiceSplit.Panel2.Controls.Add(speedSlider);
            voiceSplit.Panel2.Controls.Add(volumeSlider);
            voiceSplit.Panel2.Controls.Add(volumeValueLabel);
            voiceSplit.Panel2.Controls.Add(effectsLabel);
            voiceSplit.Panel2.MouseDown += OnEffectsAreaMouseDown;
            voiceSplit.Size = new Size(391, 62);
            voiceSplit.SplitterDistance = 207;
            voiceSplit.SplitterWidth = 1;
            voiceSplit.TabIndex = 1;
            voiceSplit.TabStop = false;
            // 
            // previewCheck
            // 
            previewCheck.Appearance = Appearance.Button;
            previewCheck.AutoCheck = false;
            previewCheck.BackColor = System.Drawing.SystemColors.AppWorkspace;
            previewCheck.BackgroundImageLayout = ImageLayout.None;
            previewCheck.Cursor = Cursors.Hand;
            previewCheck.FlatAppearance.BorderSize = 0;
            previewCheck.FlatStyle = FlatStyle.Flat;
            previewCheck.ImageIndex = 0;
            previewCheck.ImageList = previewImages;
            previewCheck.Location = new Point(52, 2);
            previewCheck.Name = StringTable.Get(53789);
            previewCheck.Size = new Size(19, 19);
            previewCheck.TabIndex = 4;
            toolTip.SetToolTip(previewCheck, StringTable.Get(53810));
            previewCheck.UseVisualStyleBackColor = false;
            previewCheck.Click += OnPreviewClick;
            // 
            // previewImages
            // 
            previewImages.ImageStream = (ImageListStreamer)(resources.GetObject(StringTable.Get(53841)));
            previewImages.TransparentColor = System.Drawing.Color.Transparent;
            previewImages.Images.SetKeyName(0, StringTable.Get(53898));
            previewImages.Images.SetKeyName(1, StringTable.Get(53939));
            // 
            // presetButton
            // 
            presetButton.BackgroundImage = (Image)(resources.GetObject(StringTable.Get(53990)));
            presetButton.BackgroundImageLayout = ImageLayout.Center;
            presetButton.Cursor = Cursors.Hand;
            presetButton.FlatStyle = FlatStyle.Flat;
            presetButton.Location = new Point(8, 3);
            presetButton.Name = StringTable.Get(54053);
            presetButton.Size = new Size(40, 18);
            presetButton.TabIndex = 3;
            toolTip.SetToolTip(presetButton, StringTable.Get(54084));
            presetButton.UseVisualStyleBackColor = true;
            presetButton.Click += OnPresetButtonClick;
            presetButton.MouseDown += OnPresetButtonMouseDown;
            // 
            // presetCombo
            // 
            presetCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            presetCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            presetCombo.FormattingEnabled = true;
            presetCombo.Location = new Point(78, 2);
            presetCombo.Name = StringTable.Get(54129);
            presetCombo.Size = new Size(124, 21);
            presetCombo.TabIndex = 5;
            toolTip.SetToolTip(presetCombo, StringTable.Get(54160));
            presetCombo.SelectedIndexChanged += OnPresetChanged;
            // 
            // timbreLabel
            // 
            timbreLabel.Location = new Point(5, 42);
            timbreLabel.Name = StringTable.Get(34964);
            timbreLabel.Size = new Size(41, 13);
            timbreLabel.TabIndex = 9;
            timbreLabel.Text = StringTable.Get(34987);
            // 
            // voiceDivider
            // 
            voiceDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            voiceDivider.Location = new Point(0, -2);
            voiceDivider.Name = StringTable.Get(54189);
            voiceDivider.Size = new Size(2, 62);
            voiceDivider.TabIndex = 16;
            voiceDivider.TabStop = false;
            // 
            // pitchLabel
            // 
            pitchLabel.AutoSize = true;
            pitchLabel.Location = new Point(5, 26);
            pitchLabel.Name = StringTable.Get(35002);
            pitchLabel.Size = new Size(34, 13);
            pitchLabel.TabIndex = 8;
            pitchLabel.Text = StringTable.Get(35023);
            // 
            // timbreValueLabel
            // 
            timbreValueLabel.Location = new Point(47, 42);
            timbreValueLabel.Name = StringTable.Get(54224);
            timbreValueLabel.Size = new Size(39, 14);
            timbreValueLabel.TabIndex = 12;
            timbreValueLabel.Text = StringTable.Get(54253);
            timbreValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pitchValueLabel
            // 
            pitchValueLabel.Location = new Point(44, 25);
            pitchValueLabel.Name = StringTable.Get(54262);
            pitchValueLabel.Size = new Size(42, 14);
            pitchValueLabel.TabIndex = 11;
            pitchValueLabel.Text = StringTable.Get(54253);
            pitchValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pitchSlider
            // 
            pitchSlider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pitchSlider.BackColor = System.Drawing.Color.Transparent;
            pitchSlider.ThumbImage = (Image)(resources.GetObject(StringTable.Get(35701)));
            pitchSlider.Value = 0;
            pitchSlider.ShowCenterLine = true;
            pitchSlider.Location = new Point(96, 25);
            pitchSlider.Margin = new Padding(1);
            pitchSlider.Maximum = 100;
            pitchSlider.Minimum = -100;
            pitchSlider.Name = StringTable.Get(35744);
            pitchSlider.Size = new Size(96, 16);
            pitchSlider.TabIndex = 6;
            pitchSlider.Text = StringTable.Get(35173);
            pitchSlider.TrackImage = (Image)(resources.GetObject(StringTable.Get(35767)));
            pitchSlider.FillImage = (Image)(resources.GetObject(StringTable.Get(35830)));
            toolTip.SetToolTip(pitchSlider, StringTable.Get(54285));
            pitchSlider.ValueChanged += OnPitchChanged;
            pitchSlider.MouseDown += OnPitchSliderMouseDown;
            // 
            // timbreSlider
            // 
            timbreSlider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            timbreSlider.BackColor = System.Drawing.Color.Transparent;
            timbreSlider.ThumbImage = (Image)(resources.GetObject(StringTable.Get(54322)));
            timbreSlider.Value = 0;
            timbreSlider.ShowCenterLine = true;
            timbreSlider.Location = new Point(96, 43);
            timbreSlider.Margin = new Padding(1);
            timbreSlider.Maximum = 100;
            timbreSlider.Minimum = -100;
            timbreSlider.Name = StringTable.Get(54367);
            timbreSlider.Size = new Size(96, 16);
            timbreSlider.TabIndex = 7;
            timbreSlider.Text = StringTable.Get(35173);
            timbreSlider.TrackImage = (Image)(resources.GetObject(StringTable.Get(54392)));
            timbreSlider.FillImage = (Image)(resources.GetObject(StringTable.Get(54457)));
            toolTip.SetToolTip(timbreSlider, StringTable.Get(54504));
            timbreSlider.ValueChanged += OnTimbreChanged;
            timbreSlider.MouseDown += OnTimbreSliderMouseDown;
            // 
            // resetButton
            // 
            resetButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            resetButton.BackgroundImage = (Image)(resources.GetObject(StringTable.Get(54531)));
            resetButton.BackgroundImageLayout = ImageLayout.Center;
            resetButton.Cursor = Cursors.Hand;
            resetButton.FlatAppearance.BorderSize = 0;
            resetButton.FlatStyle = FlatStyle.Flat;
            resetButton.Location = new Point(152, 3);
            resetButton.Name = StringTable.Get(54594);
            resetButton.Size = new Size(19, 19);
            resetButton.TabIndex = 11;
            toolTip.SetToolTip(resetButton, StringTable.Get(54625));
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += OnResetSlidersClick;
            // 
            // effectsButton
            // 
            effectsButton.BackColor = System.Drawing.SystemColors.ButtonShadow;
            effectsButton.Cursor = Cursors.Hand;
            effectsButton.FlatAppearance.BorderSize = 0;
            effectsButton.FlatStyle = FlatStyle.Flat;
            effectsButton.ImageIndex = 0;
            effectsButton.ImageList = effectsImages;
            effectsButton.Location = new Point(6, 3);
            effectsButton.Name = StringTable.Get(34929);
            effectsButton.Size = new Size(33, 19);
            effectsButton.TabIndex = 8;
            toolTip.SetToolTip(effectsButton, StringTable.Get(54668));
            effectsButton.UseVisualStyleBackColor = false;
            effectsButton.Click += OnEffectsButtonClick;
            effectsButton.MouseDown += OnEffectsButtonMouseDown;
            // 
            // effectsImages
            // 
            effectsImages.ImageStream = (ImageListStreamer)(resources.GetObject(StringTable.Get(54713)));
            effectsImages.TransparentColor = System.Drawing.Color.Transparent;
            effectsImages.Images.SetKeyName(0, StringTable.Get(54760));
            effectsImages.Images.SetKeyName(1, StringTable.Get(54813));
            // 
            // volumeLabel
            // 
            volumeLabel.AutoSize = true;
            volumeLabel.Location = new Point(3, 29);
            volumeLabel.Name = StringTable.Get(34891);
            volumeLabel.Size = new Size(25, 13);
            volumeLabel.TabIndex = 11;
            volumeLabel.Text = StringTable.Get(54882);
            // 
            // speedLabel
            // 
            speedLabel.AutoSize = true;
            speedLabel.Location = new Point(3, 45);
            speedLabel.Name = StringTable.Get(34821);
            speedLabel.Size = new Size(41, 13);
            speedLabel.TabIndex = 10;
            speedLabel.Text = StringTable.Get(34842);
            // 
            // effectsDivider
            // 
            effectsDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            effectsDivider.Location = new Point(0, -2);
            effectsDivider.Name = StringTable.Get(54891);
            effectsDivider.Size = new Size(2, 62);
            effectsDivider.TabIndex = 15;
            effectsDivider.TabStop = false;
            // 
            // speedValueLabel
            // 
            speedValueLabel.Location = new Point(37, 45);
            speedValueLabel.Name = StringTable.Get(54924);
            speedValueLabel.Size = new Size(36, 14);
            speedValueLabel.TabIndex = 1;
            speedValueLabel.Text = StringTable.Get(31983);
            speedValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // speedSlider
            // 
            speedSlider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            speedSlider.BackColor = System.Drawing.Color.Transparent;
            speedSlider.ThumbImage = (Image)(resources.GetObject(StringTable.Get(35107)));
            speedSlider.Value = 0;
            speedSlider.ShowCenterLine = true;
            speedSlider.Location = new Point(79, 43);
            speedSlider.Margin = new Padding(1);
            speedSlider.Maximum = 10;
            speedSlider.Minimum = -10;
            speedSlider.Name = StringTable.Get(35150);
            speedSlider.Size = new Size(78, 16);
            speedSlider.TabIndex = 10;
            speedSlider.Text = StringTable.Get(35173);
            speedSlider.TrackImage = (Image)(resources.GetObject(StringTable.Get(35212)));
            speedSlider.FillImage = (Image)(resources.GetObject(StringTable.Get(35275)));
            toolTip.SetToolTip(speedSlider, StringTable.Get(54947));
            speedSlider.ValueChanged += OnSpeedChanged;
            speedSlider.Click += OnSpeedSliderClick;
            speedSlider.MouseDown += OnSpeedSliderMouseDown;
            // 
            // volumeSlider
            // 
            volumeSlider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            volumeSlider.BackColor = System.Drawing.Color.Transparent;
            volumeSlider.ThumbImage = (Image)(resources.GetObject(StringTable.Get(35320)));
            volumeSlider.Value = 100;
            volumeSlider.ShowCenterLine = true;
            volumeSlider.Location = new Point(79, 26);
            volumeSlider.Maximum = 200;
            volumeSlider.Minimum = 0;
            volumeSlider.Name = StringTable.Get(35365);
            volumeSlider.Size = new Size(78, 16);
            volumeSlider.TabIndex = 9;
            volumeSlider.Text = StringTable.Get(35173);
            volumeSlider.TrackImage = (Image)(resources.GetObject(StringTable.Get(35390)));
            volumeSlider.FillImage = (Image)(resources.GetObject(StringTable.Get(35455)));
            toolTip.SetToolTip(volumeSlider, StringTable.Get(54972));
            volumeSlider.ValueChanged += OnVolumeChanged;
            volumeSlider.MouseDown += OnVolumeSliderMouseDown;
            // 
            // volumeValueLabel
            // 
            volumeValueLabel.Location = new Point(37, 28);
            volumeValueLabel.Name = StringTable.Get(54999);
            volumeValueLabel.Size = new Size(36, 13);
            volumeValueLabel.TabIndex = 14;
            volumeValueLabel.Text = StringTable.Get(55024);
            volumeValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // effectsLabel
            // 
            effectsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            effectsLabel.AutoEllipsis = true;
            effectsLabel.Location = new Point(40, 6);
            effectsLabel.Name = StringTable.Get(55033);
            effectsLabel.Size = new Size(88, 15);
            effectsLabel.TabIndex = 18;
            effectsLabel.Text = StringTable.Get(55048);
            effectsLabel.MouseDown += OnEffectsLabelMouseDown;
            // 
            // mainSplit
            // 
            mainSplit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainSplit.Location = new Point(0, 0);
            mainSplit.Margin = new Padding(0);
            mainSplit.Name = StringTable.Get(55061);
            // 
            // mainSplit.Panel1
            // 
            mainSplit.Panel1.Controls.Add(characterPanel);
            mainSplit.Panel1MinSize = 200;
            mainSplit.Panel2.Controls.Add(voicePanel);
            mainSplit.Size = new Size(672, 62);
            mainSplit.SplitterDistance = 280;
            mainSplit.SplitterWidth = 1;
            mainSplit.TabIndex = 0;
            mainSplit.TabStop = false;
            // 
            // avatarImages
            // 
            avatarImages.ImageStream = (ImageListStreamer)(resources.GetObject(StringTable.Get(55098)));
            avatarImages.TransparentColor = System.Drawing.Color.Transparent;
            avatarImages.Images.SetKeyName(0, StringTable.Get(55143));
            avatarImages.Images.SetKeyName(1, StringTable.Get(55164));
            avatarImages.Images.SetKeyName(2, StringTable.Get(55181));
            avatarImages.Images.SetKeyName(3, StringTable.Get(55204));
            avatarImages.Images.SetKeyName(4, StringTable.Get(55249));
            avatarImages.Images.SetKeyName(5, StringTable.Get(55264));
            // 
            // actorImages
            // 
            actorImages.ImageStream = (ImageListStreamer)(resources.GetObject(StringTable.Get(55301)));
            actorImages.TransparentColor = System.Drawing.Color.Transparent;
            actorImages.Images.SetKeyName(0, StringTable.Get(55143));
            actorImages.Images.SetKeyName(1, StringTable.Get(55164));
            actorImages.Images.SetKeyName(2, StringTable.Get(55181));
            actorImages.Images.SetKeyName(3, StringTable.Get(55204));
            actorImages.Images.SetKeyName(4, StringTable.Get(55249));
            actorImages.Images.SetKeyName(5, StringTable.Get(55264));
            // 
            // chooseImageDialog
            // 
            chooseImageDialog.Filter = StringTable.Get(46505);
            chooseImageDialog.Title = StringTable.Get(55346);
            // 
            // colorDialog
            // 
            colorDialog.AnyColor = true;
            colorDialog.FullOpen = true;
            // 
            // ActorView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainSplit);
            Margin = new Padding(0);
            Name = StringTable.Get(55377);
            Size = new Size(672, 64);
            Load += OnViewLoad;
            Paint += OnViewPaint;
            characterPanel.ResumeLayout(false);
            characterPanel.PerformLayout();
            contextMenu.ResumeLayout(false);
            voicePanel.ResumeLayout(false);
            voiceSplit.Panel1.ResumeLayout(false);
            voiceSplit.Panel1.PerformLayout();
            voiceSplit.Panel2.ResumeLayout(false);
            voiceSplit.Panel2.PerformLayout();
            ((ISupportInitialize)(voiceSplit)).EndInit();
            voiceSplit.ResumeLayout(false);
            mainSplit.Panel1.ResumeLayout(false);
            mainSplit.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(mainSplit)).EndInit();
            mainSplit.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
