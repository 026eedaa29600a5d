namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ScriptVOX;
    using ZalriDor.ScreenplayViewer;
    using ZalriDor.SVGlue;

    /// <summary>
    /// Edits a character's local effects: the entries of its effect list whose LocalEffect is not
    /// None (the preset's own entries stay as they are). It works on copies; OK writes the checked
    /// effects back into the list it was given, Cancel leaves the list untouched.
    /// </summary>
    public sealed class EffectsDialog : Form
    {
        // The engine effect each local effect is made of, by LocalEffectType value; Radio and
        // Phone are equalizer curves only.
        private static readonly EffectType[] PostEffectTypes = new EffectType[]
        {
            EffectType.No, EffectType.No, EffectType.No, EffectType.Echo, EffectType.Reverb, EffectType.Reverb,
            EffectType.Breathy, EffectType.Gravel, EffectType.Nasal, EffectType.Tremolo, EffectType.Monotone,
            EffectType.Shifter, EffectType.Underwater
        };

        private List<EffectItem> effects;
        private Dictionary<LocalEffectType, EffectItem> working = new Dictionary<LocalEffectType, EffectItem>();
        private CheckedListBox effectList;
        private MixPanel editor;
        private Button okButton;
        private Button cancelButton;

        public EffectsDialog(List<EffectItem> effects, TtsVoice voice, PresetItem preset, CharacterItem character)
        {
            this.effects = effects;
            InitializeComponent();
            Text = Messages.CHANGE_EFFECTS + " - " + character.Name;
            foreach (EffectItem effect in effects)
            {
                if (effect.LocalEffect != LocalEffectType.None)
                {
                    working[effect.LocalEffect] = Copy(effect);
                }
            }
            foreach (LocalEffectType type in Enum.GetValues(typeof(LocalEffectType)))
            {
                if (type != LocalEffectType.None)
                {
                    effectList.Items.Add(type, working.ContainsKey(type));
                }
            }
        }

        private static EffectItem CreateEffect(LocalEffectType type)
        {
            EffectItem item = new EffectItem(type.ToString(), type);
            EffectType postType = PostEffectTypes[(int)type];
            if (postType != EffectType.No)
            {
                PostEffect post = new PostEffect(postType);
                post.DryLevel = 1f;
                post.WetLevel = 0.5f;
                post.Mix = 0.5f;
                if (postType == EffectType.Echo)
                {
                    post.DelayTime = 0.3f;
                    post.DecayTime = 0.5f;
                }
                else if (postType == EffectType.Reverb)
                {
                    post.ReverbFactor = type == LocalEffectType.Cavern ? 0.9f : 0.3f;
                }
                else if (postType == EffectType.Gravel)
                {
                    post.DistortionLevel = 0.3f;
                }
                item.EffectsList.Add(post);
            }
            else
            {
                EqualizerItem eq = new EqualizerItem(type.ToString());
                eq.Bands = type == LocalEffectType.Radio
                    ? new float[] { 0.1f, 0.2f, 0.5f, 1f, 1.5f, 1.5f, 1f, 0.5f, 0.2f, 0.1f }
                    : new float[] { 0f, 0.1f, 0.3f, 1f, 1.5f, 1f, 0.3f, 0.1f, 0f, 0f };
                item.EQ = eq;
                item.Refresh();
            }
            return item;
        }

        private static EffectItem Copy(EffectItem effect)
        {
            EffectItem item = new EffectItem(effect.Name, effect.LocalEffect);
            foreach (PostEffect post in effect.EffectsList)
            {
                PostEffect copy = new PostEffect(post.EffectsType);
                copy.DecayTime = post.DecayTime;
                copy.DelayTime = post.DelayTime;
                copy.DistortionLevel = post.DistortionLevel;
                copy.DryLevel = post.DryLevel;
                copy.Mix = post.Mix;
                copy.ReverbFactor = post.ReverbFactor;
                copy.WetLevel = post.WetLevel;
                item.EffectsList.Add(copy);
            }
            item.EQ = effect.EQ;
            item.Refresh();
            return item;
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            LocalEffectType type = (LocalEffectType)effectList.Items[e.Index];
            if (e.NewValue == CheckState.Checked && !working.ContainsKey(type))
            {
                working[type] = CreateEffect(type);
            }
            effectList.SelectedIndex = e.Index;
            ShowEffect(type, e.NewValue == CheckState.Checked);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (effectList.SelectedIndex >= 0)
            {
                LocalEffectType type = (LocalEffectType)effectList.SelectedItem;
                ShowEffect(type, effectList.GetItemChecked(effectList.SelectedIndex));
            }
        }

        private void ShowEffect(LocalEffectType type, bool active)
        {
            EffectItem effect = null;
            if (active)
            {
                working.TryGetValue(type, out effect);
            }
            editor.SetEffect(effect);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            effects.RemoveAll(delegate(EffectItem effect) { return effect.LocalEffect != LocalEffectType.None; });
            foreach (LocalEffectType type in effectList.CheckedItems)
            {
                effects.Add(working[type]);
            }
        }

        private void InitializeComponent()
        {
            effectList = new CheckedListBox();
            editor = new MixPanel();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            effectList.CheckOnClick = true;
            effectList.IntegralHeight = false;
            effectList.Location = new Point(12, 12);
            effectList.Size = new Size(150, 200);
            effectList.TabIndex = 0;
            effectList.ItemCheck += OnItemCheck;
            effectList.SelectedIndexChanged += OnSelectedIndexChanged;
            editor.Location = new Point(172, 12);
            editor.Size = new Size(200, 60);
            editor.TabIndex = 1;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(216, 224);
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = StringTable.G(1039);
            okButton.Click += OnOkClick;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(297, 224);
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = StringTable.G(2454);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 259);
            Controls.Add(effectList);
            Controls.Add(editor);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>
        /// The editor of one local effect: the wet/dry mix of its engine effects.
        /// </summary>
        private sealed class MixPanel : EffectPanel
        {
            private Label mixLabel = new Label();
            private TrackBar mixBar = new TrackBar();

            public MixPanel()
            {
                mixLabel.Location = new Point(0, 4);
                mixLabel.Size = new Size(40, 20);
                mixLabel.Text = "Mix";
                mixBar.Location = new Point(40, 0);
                mixBar.Size = new Size(160, 45);
                mixBar.Maximum = 100;
                mixBar.TickFrequency = 10;
                mixBar.ValueChanged += OnMixChanged;
                Controls.Add(mixLabel);
                Controls.Add(mixBar);
                SetEffect(null);
            }

            public override void SetEffect(EffectItem effect)
            {
                this.effect = effect;
                Enabled = effect != null && effect.EffectsList.Count > 0;
                mixBar.Value = Enabled ? (int)(effect.EffectsList[0].Mix * 100f) : 0;
            }

            private void OnMixChanged(object sender, EventArgs e)
            {
                if (Enabled)
                {
                    foreach (PostEffect post in effect.EffectsList)
                    {
                        post.Mix = mixBar.Value / 100f;
                        post.WetLevel = post.Mix;
                    }
                }
            }
        }
    }
}
