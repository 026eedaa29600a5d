using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using A;
using NAudio.Wave;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;

/// <summary>
/// File > Export's rendering, through the window's ExportBook (the step after the file dialog): ScriptRenderer
/// speaks the script into the encoder behind the progress dialog.
/// </summary>
public class ExportTests
{
    // Positions: narration 0-11; TOM 14-16, his line 18-40 (a parenthetical, then what he says);
    // ANNA 43-46, her line 48-60.
    private const string Script = "The kitchen.\n\nTOM\n(quietly)\nGood morning.\n\nANNA\nFine, thanks.";

    private sealed class Export
    {
        public List<string> Lines = new List<string>();
        // The output's length in bytes as each line began.
        public List<long> Starts = new List<long>();
        public bool Cancelled;
        public byte[] Wave;
        // Where the audio starts in Wave.
        public int Data;
    }

    [Fact]
    public void ExportSpeaksEachLineInItsCharactersVoiceIntoTheFileInOrder()
    {
        Export export = Run();

        Assert.Equal(new[] { "The kitchen.", "TOM\n", "(quietly)", "Good morning.", "ANNA\nFine, thanks." }, export.Lines);
        Assert.False(export.Cancelled);
        // The narrator speaks (speak narration is on), then Tom after his parenthetical at full
        // volume, then Anna at volume 30.
        Assert.True(PlaybackTests.Peak(export.Wave, export.Data, export.Starts[1]) > 1000, "The narration is silent");
        int tomPeak = PlaybackTests.Peak(export.Wave, export.Starts[3], export.Starts[4]);
        int annaPeak = PlaybackTests.Peak(export.Wave, export.Starts[4], export.Wave.Length);
        Assert.True(annaPeak > 1000, "Anna's line is silent");
        Assert.True(tomPeak > 2 * annaPeak, "Tom " + tomPeak + ", Anna " + annaPeak);
    }

    [Fact]
    public void CancelOnTheProgressDialogStopsTheExportAndClosesTheFile()
    {
        Export export = Run(true);

        Assert.True(export.Cancelled);
        Assert.Equal("The kitchen.", export.Lines[0]);
        Assert.True(export.Lines.Count < 5, string.Join("|", export.Lines));
        Assert.True(PlaybackTests.Peak(export.Wave, export.Data, export.Wave.Length) > 1000, "The narration is missing");
    }

    [Fact]
    public void VoiceOverClipOnALineGoesIntoTheFileWhole()
    {
        // 2.1 s at a steady level: a whole decode block of 2 s, then less than a quarter second.
        string clip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
        short[] level = new short[2 * 92610];
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = 1000;
        }
        using (WaveFileWriter writer = new WaveFileWriter(clip, new WaveFormat(44100, 16, 2)))
        {
            writer.WriteSamples(level, 0, level.Length);
        }
        Export export = Run(false, clip);
        File.Delete(clip);

        int run = 0;
        int longest = 0;
        for (int i = export.Data; i + 1 < export.Wave.Length; i += 2)
        {
            run = BitConverter.ToInt16(export.Wave, i) == 1000 ? run + 1 : 0;
            longest = Math.Max(longest, run);
        }
        Assert.Equal(level.Length, longest);
    }

    private static Export Run(bool cancel = false, string clip = null)
    {
        Export export = new Export();
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
        ProgressInfoHandler progress = delegate(object sender, string title, string message, float percent)
        {
            export.Lines.Add(message);
            export.Starts.Add(new FileInfo(file).Length);
            // The user's Cancel on the progress dialog, at the first line after it shows.
            foreach (Form form in Application.OpenForms)
            {
                if (cancel && form is ProgressDialog)
                {
                    cancel = false;
                    form.Invoke((MethodInvoker)delegate { FindButton(form).PerformClick(); });
                    break;
                }
            }
        };
        OperationCompletedHandler completed = delegate(object sender, bool cancelled) { export.Cancelled = cancelled; };
        Sta.Run(delegate()
        {
            try
            {
                using (MainForm window = new MainForm())
                {
                    window.Show();
                    string voice = window.GetVoices()[0].Id;
                    PlaybackTests.AddLine(window, "TOM", voice, 100, 0, 14, 17, 41);
                    PlaybackTests.AddLine(window, "ANNA", voice, 30, 0, 43, 47, 61);
                    ((RichTextBox)window.Controls.Find("_editor", true)[0]).Text = Script;
                    if (clip != null)
                    {
                        // Imported on Anna's line, as the media menu does.
                        ((MediaTrackView)window.Controls.Find("_mediaTrack", true)[0]).ImportFile(clip, 50, 50);
                    }
                    ScriptController.Current.ProgressChanged += progress;
                    ScriptController.Current.OperationCompleted += completed;
                    window.ExportBook(file, ScriptRenderer.OutputMode.G, WO.bip(3)[0].G);
                    // The render runs on a worker thread: wait until it has closed the file.
                    DateTime deadline = DateTime.Now.AddSeconds(30);
                    while (!IsClosed(file) && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // The clip's import changed the project; closing asks nothing.
                    window.SetModified(false);
                    window.Close();
                }
            }
            finally
            {
                ScriptController.Current.ProgressChanged -= progress;
                ScriptController.Current.OperationCompleted -= completed;
            }
        });

        export.Wave = File.ReadAllBytes(file);
        File.Delete(file);
        // A closed WAV's header holds the length of its data.
        export.Data = System.Text.Encoding.ASCII.GetString(export.Wave).IndexOf("data") + 8;
        Assert.Equal(export.Wave.Length - export.Data, BitConverter.ToInt32(export.Wave, export.Data - 4));
        return export;
    }

    internal static Button FindButton(Form form)
    {
        foreach (Control control in form.Controls)
        {
            if (control is Button)
            {
                return (Button)control;
            }
        }
        return null;
    }

    private static bool IsClosed(string file)
    {
        try
        {
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                return true;
            }
        }
        catch (IOException)
        {
            return false;
        }
    }
}
