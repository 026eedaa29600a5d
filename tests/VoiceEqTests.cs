using A;
using Xunit;
using ZalriDor.ScreenplayViewer;

public class VoiceEqTests
{
    [Fact]
    public void GlobalEqFollowsTheVoiceEffects()
    {
        // As when a preset is chosen: its equalizer becomes an effect of the voice.
        PresetItem preset = new PresetItem("bright.xml");
        preset.EQ.Bands[9] = 2.0f;
        EffectItem equalizer = new EffectItem(StringTable.G(52343), LocalEffectType.None);
        equalizer.EQ = preset.EQ;
        equalizer.Refresh();
        VoiceItem voice = new VoiceItem("Anna");
        voice.Effects.Add(equalizer);

        voice.UpdateGlobalEQ();
        Assert.Equal(2.0f, voice.GlobalEQ[1500]);
        Assert.Equal(1.0f, voice.GlobalEQ[100]);

        voice.Effects.Clear();
        voice.UpdateGlobalEQ();
        Assert.Equal(1.0f, voice.GlobalEQ[1500]);
    }
}
