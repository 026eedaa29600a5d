namespace A
{
    using System.Collections.Generic;
    using ZalriDor.ScreenplayViewer;

    /// <summary>
    /// The undo records a cast row (ActorView) keeps in an UndoAction's Data: the values before and
    /// after one change of a character's voice, picture or colour.
    /// </summary>
    internal sealed class SliderState
    {
        public int OldPitch;
        public int NewPitch;
        public int OldTimbre;
        public int NewTimbre;
        public int OldSpeed;
        public int NewSpeed;
        public int OldVolume;
        public int NewVolume;
    }

    internal sealed class TtsVoiceChange
    {
        public string OldVoiceId;
        public string NewVoiceId;
        public int OldPitch;
        public int NewPitch;
        public int OldTimbre;
        public int NewTimbre;
    }

    internal sealed class PresetChange
    {
        public PresetItem OldPreset;
        public PresetItem NewPreset;
        public int OldPitch;
        public int NewPitch;
        public int OldTimbre;
        public int NewTimbre;
        public float OldTimbreStrength;
        public float NewTimbreStrength;
        public bool OldTdMode;
        public bool NewTdMode;
        public float[] OldSpectralEnvelope;
        public float[] NewSpectralEnvelope;
        public List<EffectItem> OldEffects = new List<EffectItem>();
        public List<EffectItem> NewEffects = new List<EffectItem>();
    }

    internal sealed class EffectsChange
    {
        public List<EffectItem> OldEffects = new List<EffectItem>();
        public List<EffectItem> NewEffects = new List<EffectItem>();
    }

    internal sealed class ImageChange
    {
        public string OldImage;
        public string NewImage;
        public bool OldFromProject;
        public bool NewFromProject;
        public List<ZalriDor.ScreenplayViewer.MediaTrack.MediaItem> MediaItems = new List<ZalriDor.ScreenplayViewer.MediaTrack.MediaItem>();
    }

    internal sealed class ColorChange
    {
        public SerializedColor OldColor;
        public SerializedColor NewColor;
    }

    /// <summary>
    /// How a rename of a character is carried out; a cast row's menu passes none.
    /// </summary>
    public sealed class RenameOptions
    {
    }
}
