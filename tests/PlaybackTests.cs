using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;

/// <summary>
/// The play button reads the script through the window's worker into the output stand-in, which
/// appends what it plays to the file SCREENPLAY_AUDIO_OUT names.
/// </summary>
public class PlaybackTests
{
    private sealed class Playback
    {
        // Each range the editor was asked to mark: start, length, and the output's length then.
        public List<long[]> Marks = new List<long[]>();
        // The output's length when playback stopped.
        public long End = -1;
        public byte[] Played;
    }

    [Fact]
    public void PlayButtonSpeaksEachLineInItsCharactersVoiceIntoTheOutputAndMarksIt()
    {
        // Positions: TOM 0-2, his line 4-15; ANNA 18-21, her line 23-34.
        Playback playback = Play("TOM\nHello there.\n\nANNA\nHello there.", delegate(MainForm window, string voice)
        {
            AddLine(window, "TOM", voice, 100, 3, 0, 3, 16);
            AddLine(window, "ANNA", voice, 30, 8, 18, 22, 35);
        });

        List<long[]> marks = playback.Marks;
        Assert.Equal(2, marks.Count);
        Assert.Equal(new long[] { 4, 12 }, new long[] { marks[0][0], marks[0][1] });
        Assert.Equal(new long[] { 23, 12 }, new long[] { marks[1][0], marks[1][1] });
        // Each line's speech went out after it was marked: Tom's at full volume, Anna's quieter
        // (volume 30) and faster (speed 8 against his 3).
        int tomPeak = Peak(playback.Played, marks[0][2], marks[1][2]);
        int annaPeak = Peak(playback.Played, marks[1][2], playback.End);
        Assert.True(annaPeak > 1000, "Anna's line is silent");
        Assert.True(tomPeak > 2 * annaPeak, "Tom " + tomPeak + ", Anna " + annaPeak);
        Assert.True(marks[1][2] - marks[0][2] > playback.End - marks[1][2], "Anna's line is not the shorter");
    }

    [Fact]
    public void LevelMeterHoldsAFullScalePeakAtItsTop()
    {
        Sta.Run(delegate()
        {
            // Laid out as the window's meter, whose bars start two pixels in from the edges.
            using (LEDSoundMeter meter = new LEDSoundMeter())
            {
                meter.Orientation = MeterOrientation.Vertical;
                meter.Size = new Size(14, 157);
                meter.LeftEnergy = 32000f;
                // A quieter level: the bar drops, the peak stays as a line a row inside the top.
                meter.LeftEnergy = 600f;
                Assert.Equal(3, FirstLitRow(meter));
            }
        });
    }

    // The first lit row of the left meter's middle column.
    private static int FirstLitRow(LEDSoundMeter meter)
    {
        using (Bitmap picture = new Bitmap(meter.Width, meter.Height))
        {
            meter.DrawToBitmap(picture, new Rectangle(Point.Empty, meter.Size));
            for (int y = 2; y < meter.Height - 2; y++)
            {
                if (picture.GetPixel(3, y).ToArgb() != Color.Black.ToArgb())
                {
                    return y;
                }
            }
        }
        return -1;
    }

    private static Playback Play(string text, Action<MainForm, string> setUp)
    {
        // The output stand-in appends to this file (the first one named in the run).
        string output = Environment.GetEnvironmentVariable("SCREENPLAY_AUDIO_OUT");
        if (string.IsNullOrEmpty(output))
        {
            output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            Environment.SetEnvironmentVariable("SCREENPLAY_AUDIO_OUT", output);
        }
        Playback playback = new Playback();
        SelectRangeHandler mark = delegate(object sender, int start, int length, bool visible)
        {
            playback.Marks.Add(new long[] { start, length, new FileInfo(output).Length });
        };
        PlaybackStoppedHandler stopped = delegate(object sender) { playback.End = new FileInfo(output).Length; };
        Sta.Run(delegate()
        {
            try
            {
                using (MainForm window = new MainForm())
                {
                    window.Show();
                    setUp(window, window.GetVoices()[0].Id);
                    // Loaded as a script is, so the project stays unchanged.
                    ScriptEditor editor = (ScriptEditor)window.Controls.Find("_editor", true)[0];
                    editor.Loading = true;
                    editor.Text = text;
                    editor.Loading = false;
                    editor.Select(0, 0);
                    ScriptController.Current.SelectRangeRequested += mark;
                    ScriptController.Current.PlaybackStopped += stopped;
                    ((Button)window.Controls.Find("_scriptReloadButton", true)[0]).PerformClick();
                    DateTime deadline = DateTime.Now.AddSeconds(60);
                    while (playback.End < 0 && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        CloseVoiceDialogs();
                        Thread.Sleep(20);
                    }
                    Application.DoEvents();
                    window.Close();
                }
            }
            finally
            {
                ScriptController.Current.SelectRangeRequested -= mark;
                ScriptController.Current.PlaybackStopped -= stopped;
            }
        });

        using (FileStream stream = new FileStream(output, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            playback.Played = new byte[stream.Length];
            stream.Read(playback.Played, 0, playback.Played.Length);
        }
        return playback;
    }

    // Shared with the other tests that play or render a script.
    internal static void AddLine(MainForm window, string name, string voice, int volume, int speed, int start, int cueEnd, int end)
    {
        CharacterItem character = new CharacterItem(name, Guid.NewGuid());
        character.Voice.TTSVoiceID = voice;
        character.Voice.Volume = volume;
        character.Voice.Speed = speed;
        window.Characters.Add(character);
        DialogueScriptItem line = new DialogueScriptItem(character.ID);
        line.AbsoluteStart = start;
        line.AbsoluteEnd = end;
        window.ScriptItems.Add(line);
        SilentScriptItem cue = new SilentScriptItem(character.ID);
        cue.AbsoluteStart = start;
        cue.AbsoluteEnd = cueEnd;
        window.SilentItems.Add(cue);
    }

    // Started without option 16 or 17, playback asks about the voice for each line: OK it.
    internal static void CloseVoiceDialogs()
    {
        try
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is ErrorDialog && form.IsHandleCreated)
                {
                    form.BeginInvoke(new MethodInvoker(form.Close));
                }
            }
        }
        catch (InvalidOperationException)
        {
        }
    }

    internal static int Peak(byte[] data, long from, long to)
    {
        int peak = 0;
        for (long i = from; i + 1 < to; i += 2)
        {
            peak = Math.Max(peak, Math.Abs((int)(short)(data[i] | data[i + 1] << 8)));
        }
        return peak;
    }
}
