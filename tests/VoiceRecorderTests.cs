using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using A;
using NAudio.Wave;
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
            using (MainForm window = new MainForm())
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
                    assigned = ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 0, 17, MediaTrackType.VoiceOver, false);
                    clear.PerformClick();
                    yesToAll.PerformClick();
                    cleared = ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 0, 17, MediaTrackType.VoiceOver, false);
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
    public void ASoundImportedOnASpeechLineTakesItsItemAndTheRecorderWalksOnFromIt()
    {
        MediaItem clip = null;
        string shown = null;
        string speaker = null;
        string wave = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
        new WaveFileWriter(wave, new WaveFormat(44100, 16, 2)).Dispose();
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                // JOHN 0-19, MARY 20-49 (her speech line 25-48), JOHN 50-63.
                PlaybackTests.AddLine(window, "JOHN", string.Empty, 100, 0, 0, 4, 19);
                PlaybackTests.AddLine(window, "MARY", string.Empty, 100, 0, 20, 24, 49);
                window.ScriptItems.Add(new DialogueScriptItem(window.Characters[1].ID) { AbsoluteStart = 50, AbsoluteEnd = 63 });
                window.SilentItems.Add(new SilentScriptItem(window.Characters[1].ID) { AbsoluteStart = 50, AbsoluteEnd = 54 });
                ((RichTextBox)window.Controls.Find("_editor", true)[0]).Text = "JOHN\nGood morning.\n\nMARY\nThere is always coffee.\n\nJOHN\nBye now.";
                clip = ((MediaTrackView)window.Controls.Find("_mediaTrack", true)[0]).ImportFile(wave, 30, 30);
                List<CharacterItem> cast = window.Characters;
                using (SBScreenplayVoiceRecorderForm recorder = new SBScreenplayVoiceRecorderForm(20, 49, ref cast))
                {
                    recorder.Show();
                    Control panel = recorder.Controls.Find("panel1", true)[0];
                    ((Button)Array.Find(panel.Controls.Find("button2", false), c => c is Button)).PerformClick();
                    shown = recorder.Controls.Find("richTextBox1", true)[0].Text;
                    speaker = panel.Controls.Find("label2", false)[0].Text;
                    recorder.Close();
                }
                window.SetModified(false);
                window.Close();
            }
        });

        File.Delete(wave);
        Assert.Equal(20, clip.CharStart);
        Assert.Equal(49, clip.CharEnd);
        Assert.Equal("Bye now.", shown.Trim());
        Assert.Equal("JOHN", speaker);
    }

    [Fact]
    public void PlaybackTakesAnAssignedClipOnceThenGoesOnWithTheText()
    {
        string text = "HERO\nHello there.\nBye now.";
        using (MediaTrackView track = new MediaTrackView())
        {
            ScriptController.Current.RaiseMediaFileAddRequested(null, "hello.wav", false, 5, 17);

            // As the play thread walks: from just before the line, each sentence or the clip over it.
            SentenceItem clip = BaseScriptItem.ResolveVoiceOver(BaseScriptItem.NextSentence(new SentenceItem(string.Empty, 4, 4), text));
            SentenceItem after = BaseScriptItem.ResolveVoiceOver(BaseScriptItem.NextSentence(clip, text));

            Assert.Equal(SentenceItemType.VoiceOver, clip.Kind);
            Assert.Equal("hello.wav", clip.ClipFile);
            Assert.NotEqual(SentenceItemType.VoiceOver, after.Kind);
            Assert.Equal("Bye now.", after.Text);
        }
    }
}
