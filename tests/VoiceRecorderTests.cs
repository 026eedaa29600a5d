using System;
using System.Collections.Generic;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;

public class VoiceRecorderTests
{
    [Fact]
    public void AssignedClipBecomesTheLinesVoiceOverAndClearingRemovesIt()
    {
        List<MediaItem> assigned = null;
        List<MediaItem> cleared = null;
        bool projectChanged = false;
        Sta.Run(delegate()
        {
            using (SP window = new SP())
            {
                window.Show();
                CharacterItem hero = new CharacterItem("HERO", Guid.NewGuid());
                window.Characters.Add(hero);
                DialogueScriptItem line = new DialogueScriptItem(hero.ID);
                line.AbsoluteEnd = 17;
                window.ScriptItems.Add(line);
                List<CharacterItem> cast = window.Characters;
                using (SBScreenplayVoiceRecorderForm recorder = new SBScreenplayVoiceRecorderForm(0, 17, ref cast))
                {
                    recorder.Show();
                    // The file box, as Browse or a recorded take fills it, then Yes To All.
                    TextBox file = (TextBox)recorder.Controls.Find("textBox1", true)[0];
                    Button yesToAll = (Button)recorder.Controls.Find("YesAllButton", true)[0];
                    Button clear = (Button)Array.Find(recorder.Controls.Find("button2", true), delegate(Control c) { return c.Parent == file.Parent && c.Left > file.Right; });
                    foreach (string clip in new string[] { "first.wav", "second.wav" })
                    {
                        file.Text = clip;
                        recorder.IsModified = true;
                        yesToAll.PerformClick();
                    }
                    assigned = OC.G.G(null, 0, 17, MediaTrackType.VoiceOver, false);
                    clear.PerformClick();
                    yesToAll.PerformClick();
                    cleared = OC.G.G(null, 0, 17, MediaTrackType.VoiceOver, false);
                    recorder.Close();
                }
                projectChanged = window.IsModified;
                window.SetModified(false);
                window.Close();
            }
        });

        VoiceOverMediaItem voiceOver = Assert.IsType<VoiceOverMediaItem>(Assert.Single(assigned));
        Assert.Equal("second.wav", voiceOver.MediaFile);
        Assert.Equal(0, voiceOver.CharStart);
        Assert.Equal(17, voiceOver.CharEnd);
        Assert.Empty(cleared);
        Assert.True(projectChanged);
    }

    [Fact]
    public void PlaybackTakesAnAssignedClipOnceThenGoesOnWithTheText()
    {
        string text = "HERO\nHello there.\nBye now.";
        using (MediaTrackView track = new MediaTrackView())
        {
            OC.G.G(null, "hello.wav", false, 5, 17);

            // As the play thread walks: from just before the line, each sentence or the clip over it.
            YC clip = BaseScriptItem.S(BaseScriptItem.S(new YC(string.Empty, 4, 4), text));
            YC after = BaseScriptItem.S(BaseScriptItem.S(clip, text));

            Assert.Equal(SentenceItemType.VoiceOver, clip.Kind);
            Assert.Equal("hello.wav", clip.ClipFile);
            Assert.NotEqual(SentenceItemType.VoiceOver, after.Kind);
            Assert.Equal("Bye now.", after.G);
        }
    }
}
