using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;

/// <summary>
/// File > Export's rendering, through the window's ExportBook (the step after the file dialog): BO
/// speaks the script into the encoder behind the progress dialog.
/// </summary>
public class ExportTests
{
    // Positions: TOM 0-2, his line 4-16; ANNA 19-22, her line 24-36.
    private const string Script = "TOM\nGood morning.\n\nANNA\nFine, thanks.";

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
        Export export = Run(false);

        Assert.Equal(2, export.Lines.Count);
        Assert.EndsWith("Good morning.", export.Lines[0]);
        Assert.EndsWith("Fine, thanks.", export.Lines[1]);
        Assert.False(export.Cancelled);
        // Tom speaks at full volume, then Anna at volume 30; the render ends in silence.
        int tomPeak = Peak(export.Wave, export.Starts[0], export.Starts[1]);
        int annaPeak = Peak(export.Wave, export.Starts[1], export.Wave.Length);
        Assert.True(annaPeak > 1000, "Anna's line is silent");
        Assert.True(tomPeak > 2 * annaPeak, "Tom " + tomPeak + ", Anna " + annaPeak);
    }

    [Fact]
    public void CancelStopsTheExportAfterTheLineInHandAndClosesTheFile()
    {
        Export export = Run(true);

        Assert.True(export.Cancelled);
        Assert.Equal(new[] { "TOM\nGood morning." }, export.Lines);
        Assert.True(Peak(export.Wave, export.Data, export.Wave.Length) > 1000, "Tom's line is missing");
    }

    private static Export Run(bool cancel)
    {
        Export export = new Export();
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
        Exception error = null;
        ProgressInfoHandler progress = delegate(object sender, string title, string message, float percent)
        {
            export.Lines.Add(message);
            export.Starts.Add(new FileInfo(file).Length);
        };
        OperationCompletedHandler completed = delegate(object sender, bool cancelled) { export.Cancelled = cancelled; };
        Thread thread = new Thread(delegate()
        {
            try
            {
                using (SP window = new SP())
                {
                    window.Show();
                    string voice = window.bkd()[0].Z;
                    AddLine(window, "TOM", voice, 100, 0, 3, 17);
                    AddLine(window, "ANNA", voice, 30, 19, 23, 37);
                    ((RichTextBox)window.Controls.Find("_editor", true)[0]).Text = Script;
                    OC.G.ProgressChanged += progress;
                    OC.G.OperationCompleted += completed;
                    // The user's Cancel on the progress dialog, once the first line is under way.
                    System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
                    user.Interval = 50;
                    user.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            if (cancel && form is LC && export.Lines.Count > 0)
                            {
                                user.Stop();
                                FindButton(form).PerformClick();
                                break;
                            }
                        }
                    };
                    user.Start();
                    window.ExportBook(file, BO.MO.G, WO.bip(3)[0].G);
                    // A cancelled render finishes the line in hand before it closes the file.
                    DateTime deadline = DateTime.Now.AddSeconds(30);
                    while (!IsClosed(file) && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    window.Close();
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            OC.G.ProgressChanged -= progress;
            OC.G.OperationCompleted -= completed;
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();

        Assert.Null(error);
        export.Wave = File.ReadAllBytes(file);
        File.Delete(file);
        // A closed WAV's header holds the length of its data.
        export.Data = System.Text.Encoding.ASCII.GetString(export.Wave).IndexOf("data") + 8;
        Assert.Equal(export.Wave.Length - export.Data, BitConverter.ToInt32(export.Wave, export.Data - 4));
        return export;
    }

    private static void AddLine(SP window, string name, string voice, int volume, int start, int cueEnd, int end)
    {
        CharacterItem character = new CharacterItem(name, Guid.NewGuid());
        character.Voice.TTSVoiceID = voice;
        character.Voice.Volume = volume;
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

    private static Button FindButton(Form form)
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

    private static int Peak(byte[] data, long from, long to)
    {
        int peak = 0;
        for (long i = from; i + 1 < to; i += 2)
        {
            peak = Math.Max(peak, Math.Abs((int)(short)(data[i] | data[i + 1] << 8)));
        }
        return peak;
    }
}
