/*
 * Declares the serializable, int-backed enums that classify script and media content: text
 * highlighting, voice effects, margins, media item and track kinds, pronunciation and say-as
 * forms, script elements and sentence items. Each member carries an explicit number.
 */
using System;

namespace ZalriDor.ScreenplayViewer
{
    /// <summary>
    /// Serialized enums store the numeric value, so existing numbers must not change. New members
    /// need new values.
    /// </summary>
    [Serializable]
    public enum HighlightedTextMode : int
    {
        /// <summary>
        /// None = 0 is also the value a field of this type holds before anything is assigned.
        /// </summary>
        None = 0,
        Mute = 1,
        Proununciation = 2,
    }

    [Serializable]
    public enum LocalEffectType : int
    {
        None = 0,
        Radio = 1,
        Phone = 2,
        Echo = 3,
        Cavern = 4,
        Reverb = 5,
        Softness = 6,
        Hoarsness = 7,
        Nasal = 8,
        Shakey = 9,
        Robot = 10,
        /// <summary>
        /// LocalEffectType runs contiguously from 0 to 12, so any int in that range casts to a
        /// named effect.
        /// </summary>
        Robot2 = 11,
        Underwater = 12,
    }

    [Serializable]
    public enum MarginType : int
    {
        Left = 0,
        Dialogue = 1,
        Character = 2,
        Fade = 3,
        NonSpecific = 4,
    }

    /// <summary>
    /// Video is 2 here but 1 in MediaTrackType. Convert between the two by member, not by casting
    /// the number.
    /// </summary>
    [Serializable]
    public enum MediaItemType : int
    {
        None = 0,
        Image = 1,
        Video = 2,
        Text = 3,
        OneShotAudio = 4,
        Loop = 5,
        Transition = 6,
        Effect = 7,
        VoiceOver = 8,
        OggVorbisVoiceOver = 9,
    }

    [Serializable]
    public enum MediaTrackType : int
    {
        None = 0,
        Video = 1,
        Audio = 2,
        /// <summary>
        /// VoiceOver is 3 here but 8 in MediaItemType, and Audio has no member of that name there.
        /// </summary>
        VoiceOver = 3,
    }

    [Serializable]
    public enum PronunciationMode : int
    {
        None = 0,
        Phoneme = 1,
        Substitution = 2,
        SayAs = 3,
    }

    [Serializable]
    public enum SayAsMode : int
    {
        None = 0,
        Acronym = 1,
        Spellout = 2,
        Number = 3,
        Date = 4,
        Time = 5,
        Duration = 6,
        Currency = 7,
        Measure = 8,
        Telephone = 9,
        Name = 10,
        Net = 11,
    }

    [Serializable]
    public enum ScriptElementType : int
    {
        None = 0,
        General = 1,
        SceneHeading = 2,
        Narration = 3,
        Action = 4,
        Character = 5,
        Parenthetical = 6,
        Dialogue = 7,
        Transition = 8,
        Shot = 9,
        SoundEffect = 10,
        Music = 11,
        Silence = 12,
        /// <summary>
        /// ScriptElementType runs contiguously from 0 to 13.
        /// </summary>
        Pronunciation = 13,
    }

    [Serializable]
    public enum SentenceItemType : int
    {
        None = 0,
        Standard = 1,
        ParentheticalStart = 2,
        ParentheticalEnd = 3,
        VoiceOver = 4,
        /// <summary>
        /// Value 5 is skipped, so casting 5 to SentenceItemType gives a value that matches no
        /// member.
        /// </summary>
        ActBreak = 6,
    }
}
