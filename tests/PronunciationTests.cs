using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;

public class PronunciationTests
{
    // The user's dictionary lives under the application data folder, here a temporary one; the
    // dictionary is emptied again afterwards.
    private static void WithDictionaryFolder(Action job)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        try
        {
            Pronunciations.Dictionary.Clear();
            job();
        }
        finally
        {
            Pronunciations.Dictionary.Clear();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }

    private static void InWindow(Action<MainForm, ScriptEditor> job)
    {
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                job(window, (ScriptEditor)window.Controls.Find("_editor", true)[0]);
                window.SetModified(false);
                window.Close();
            }
        });
    }

    [Fact]
    public void PlaybackSpeaksTheSavedDictionarysSubstituteInPlaceOfTheWordAndASayAsEntryWithItsWord()
    {
        string output = Environment.GetEnvironmentVariable("SCREENPLAY_AUDIO_OUT");
        if (string.IsNullOrEmpty(output))
        {
            output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            Environment.SetEnvironmentVariable("SCREENPLAY_AUDIO_OUT", output);
        }
        WithDictionaryFolder(delegate
        {
            PronunciationItem nasa = new PronunciationItem(PronunciationMode.Substitution, "NASA");
            nasa.TargetSubstitute = "National Aeronautics and Space Administration";
            PronunciationItem fbi = new PronunciationItem(PronunciationMode.SayAs, "FBI");
            fbi.TargetSayAs = SayAsMode.Acronym.ToString();
            Pronunciations.Dictionary.Add(nasa);
            Pronunciations.Dictionary.Add(fbi);
            Pronunciations.Dictionary.Save();
            Pronunciations.Dictionary.Clear();

            // Four lines, two voices alike: the say-as word and the line without it; the word and
            // its substitute written out.
            string[] lines = {
                "Call FBI now.",
                "Call now.",
                "I work at NASA today.",
                "I work at National Aeronautics and Space Administration today." };
            List<long> marks = new List<long>();
            long end = -1;
            SelectRangeHandler mark = delegate(object sender, int start, int length, bool visible)
            {
                marks.Add(new FileInfo(output).Length);
            };
            PlaybackStoppedHandler stopped = delegate(object sender) { end = new FileInfo(output).Length; };
            ScriptController.Current.SelectRangeRequested += mark;
            ScriptController.Current.PlaybackStopped += stopped;
            try
            {
                // The window loads the dictionary as it starts.
                InWindow(delegate(MainForm window, ScriptEditor editor)
                {
                    string voice = window.GetVoices()[0].Id;
                    string text = string.Empty;
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string name = i % 2 == 0 ? "TOM" : "ANNA";
                        PlaybackTests.AddLine(window, name, voice, 100, 0, text.Length, text.Length + name.Length, text.Length + name.Length + 1 + lines[i].Length);
                        text += name + "\n" + lines[i] + "\n\n";
                    }
                    editor.Text = text;
                    editor.Select(0, 0);
                    ((Button)window.Controls.Find("_scriptReloadButton", true)[0]).PerformClick();
                    DateTime deadline = DateTime.Now.AddSeconds(90);
                    while (end < 0 && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        PlaybackTests.CloseVoiceDialogs();
                        Thread.Sleep(20);
                    }
                });
            }
            finally
            {
                ScriptController.Current.SelectRangeRequested -= mark;
                ScriptController.Current.PlaybackStopped -= stopped;
            }

            Assert.Equal(4, marks.Count);
            marks.Add(end);
            byte[] played = ReadShared(output);
            Assert.True(marks[1] - marks[0] > marks[2] - marks[1] + 20000, "the say-as word is not spoken");
            Assert.Equal(Segment(played, marks[3], marks[4]), Segment(played, marks[2], marks[3]));
        });
    }

    [Fact]
    public void AWordSelectedInTheEditorGetsItsEntryThroughItemPropertiesOnTheScriptAndInTheSavedDictionary()
    {
        WithDictionaryFolder(delegate
        {
            bool okAtFirst = true;
            InWindow(delegate(MainForm window, ScriptEditor editor)
            {
                editor.Text = "TOM\nI work at NASA today.";
                editor.Select(14, 4);
                int step = 0;
                System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer();
                driver.Interval = 50;
                driver.Tick += delegate
                {
                    PronunciationDialog dialog = null;
                    foreach (Form form in Application.OpenForms)
                    {
                        dialog = form as PronunciationDialog ?? dialog;
                    }
                    if (dialog == null || !dialog.Visible)
                    {
                        return;
                    }
                    Button ok = FindButton(dialog, "OK");
                    if (step == 0)
                    {
                        okAtFirst = ok.Enabled;
                        ((ComboBox)dialog.Controls.Find(StringTable.G(34414), true)[0]).SelectedIndex = 1;
                        Control substitution = dialog.Controls.Find(StringTable.G(34648), true)[0];
                        foreach (Control control in substitution.Controls)
                        {
                            if (control is TextBox)
                            {
                                control.Text = "National Aeronautics and Space Administration";
                            }
                        }
                        step = 1;
                    }
                    else if (ok.Enabled)
                    {
                        driver.Stop();
                        ok.PerformClick();
                    }
                };
                driver.Start();
                EditMenuItem(window.MainMenuStrip.Items, "_itemPropertiesMenu").PerformClick();
                driver.Dispose();

                PronunciationItem item = (PronunciationItem)window.ScriptItems.Find(delegate(BaseScriptItem i) { return i is PronunciationItem; });
                Assert.Equal(new int[] { 14, 18 }, new int[] { item.AbsoluteStart, item.AbsoluteEnd });
                Assert.Equal(PronunciationMode.Substitution, item.Mode);
                Assert.False(item.IsTempItem);
            });
            Assert.False(okAtFirst);

            Pronunciations.Dictionary.Clear();
            Pronunciations.Dictionary.Load();
            PronunciationItem entry = (PronunciationItem)Assert.Single(Pronunciations.Dictionary.FindItems("about NASA"));
            Assert.Equal("National Aeronautics and Space Administration", entry.TargetSubstitute);
        });
    }

    private static ToolStripMenuItem EditMenuItem(ToolStripItemCollection items, string name)
    {
        foreach (ToolStripItem item in items)
        {
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            ToolStripMenuItem found = menuItem == null || menuItem.Name == name ? menuItem : EditMenuItem(menuItem.DropDownItems, name);
            if (found != null && found.Name == name)
            {
                return found;
            }
        }
        return null;
    }

    private static Button FindButton(Control parent, string text)
    {
        foreach (Control control in parent.Controls)
        {
            Button found = control is Button && control.Text == text ? (Button)control : FindButton(control, text);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static byte[] ReadShared(string path)
    {
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            return data;
        }
    }

    private static byte[] Segment(byte[] data, long from, long to)
    {
        byte[] part = new byte[to - from];
        Array.Copy(data, from, part, 0, part.Length);
        return part;
    }
}
