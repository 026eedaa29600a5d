using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Speech.Synthesis;
using System.Xml;
using System.Xml.Serialization;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.SVGlue;

public class VoiceXmlTests
{
    [Fact]
    public void PresetWrittenToXmlReadsBackTheSame()
    {
        Guid id = Guid.NewGuid();
        PresetItem preset = new PresetItem("Deep", id, "Voices", "1.0", "42", false, false, "deep.xml");
        preset.TruePitch = 95.5f;
        preset.TimbreOffset = -0.25f;
        preset.TimbreStength = 0.75f;
        preset.SampleFile = "deep.wav";
        preset.TDMode = false;
        preset.PresetGender = VoiceGender.Female;
        preset.PresetAge = VoiceAge.Senior;
        preset.EQ.Bands[3] = 1.5f;
        PostEffect echo = new PostEffect(EffectType.Echo);
        echo.DecayTime = 0.4f;
        echo.WetLevel = 0.3f;
        preset.Effects = new ArrayList { echo };
        preset.SpectralEnvelope[7] = 0.5f;

        XmlDocument document = new XmlDocument();
        XmlNode root = document.AppendChild(document.CreateElement("Presets"));
        preset.SaveToXml(document, root);
        XmlDocument reread = new XmlDocument();
        reread.LoadXml(document.OuterXml);
        PresetItem loaded = new PresetItem("deep.xml");
        loaded.LoadFromXml(reread.DocumentElement.SelectSingleNode(StringTable.G(5004)));

        Assert.Equal("Deep", loaded.PresetName);
        Assert.Equal(id, loaded.PresetID);
        Assert.Equal(95.5f, loaded.TruePitch);
        Assert.Equal(-0.25f, loaded.TimbreOffset);
        Assert.Equal(0.75f, loaded.TimbreStength);
        Assert.Equal("deep.wav", loaded.SampleFile);
        Assert.False(loaded.TDMode);
        Assert.Equal(VoiceGender.Female, loaded.PresetGender);
        Assert.Equal(VoiceAge.Senior, loaded.PresetAge);
        Assert.Equal(preset.EQ.Bands, loaded.EQ.Bands);
        PostEffect loadedEcho = (PostEffect)Assert.Single(loaded.Effects);
        Assert.Equal(EffectType.Echo, loadedEcho.EffectsType);
        Assert.Equal(0.4f, loadedEcho.DecayTime);
        Assert.Equal(0.3f, loadedEcho.WetLevel);
        Assert.Equal(preset.SpectralEnvelope, loaded.SpectralEnvelope);
    }

    [Fact]
    public void CharacterWithItsVoiceWrittenToXmlReadsBackTheSame()
    {
        Guid id = Guid.NewGuid();
        CharacterItem anna = new CharacterItem("Anna", id);
        anna.ActorGender = VoiceGender.Female;
        anna.ActorAge = VoiceAge.Teen;
        anna.CharacterImage = "anna.png";
        anna.TextColor = new SerializedColor(Color.Crimson);
        anna.Voice.TTSVoiceID = "en-gb";
        anna.Voice.PresetID = Guid.NewGuid().ToString();
        anna.Voice.PitchShift = 1.25f;
        anna.Voice.Speed = -2;
        anna.Voice.Volume = 80;
        EffectItem reverb = new EffectItem("Reverb", LocalEffectType.Reverb);
        PostEffect tail = new PostEffect(EffectType.Reverb);
        tail.ReverbFactor = 0.6f;
        reverb.EffectsList.Add(tail);
        reverb.EQ = new EqualizerItem("Hall");
        reverb.EQ.Bands[9] = 0.5f;
        anna.Voice.Effects.Add(reverb);

        // The project writer and reader use these extra types for the cast.
        XmlSerializer serializer = new XmlSerializer(typeof(CharacterItem), new Type[] { typeof(VoiceItem), typeof(EffectItem), typeof(PostEffect) });
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, anna);
        CharacterItem loaded = (CharacterItem)serializer.Deserialize(new StringReader(writer.ToString()));

        Assert.Equal(id, loaded.ID);
        Assert.Equal("Anna", loaded.Name);
        Assert.Equal(VoiceGender.Female, loaded.ActorGender);
        Assert.Equal(VoiceAge.Teen, loaded.ActorAge);
        Assert.Equal("anna.png", loaded.CharacterImage);
        Assert.Equal(Color.Crimson.ToArgb(), loaded.TextColor.ToColor().ToArgb());
        Assert.Equal("en-gb", loaded.Voice.TTSVoiceID);
        Assert.Equal(anna.Voice.PresetID, loaded.Voice.PresetID);
        Assert.Equal(1.25f, loaded.Voice.PitchShift);
        Assert.Equal(-2, loaded.Voice.Speed);
        Assert.Equal(80, loaded.Voice.Volume);
        EffectItem loadedReverb = Assert.Single(loaded.Voice.Effects);
        Assert.Equal(LocalEffectType.Reverb, loadedReverb.LocalEffect);
        Assert.Equal(0.6f, Assert.Single(loadedReverb.EffectsList).ReverbFactor);
        Assert.Equal(reverb.EQ.Bands, loadedReverb.EQ.Bands);
    }
}
