using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.Import;

/// <summary>
/// The import wizard, page by page through its own handlers: the file page and the load, parse
/// options, parse, characters, finish; and File > New, which runs it and puts the script into the
/// main window. A file's lines are joined by the load's separator (StringTable.G(2268), one character here).
/// </summary>
public class ScriptImportTests
{
    private sealed class Import
    {
        public ScriptVoxData Script = new ScriptVoxData();
        public List<CharacterItem> Cast = new List<CharacterItem>();
        public string Text;
        public ScriptImportForm Form;
        public DialogResult Result;

        public string Say(BaseScriptItem item)
        {
            Guid id = ((DialogueScriptItem)item).CharacterID;
            return Cast.Find(c => c.ID == id).Name + ": " + Part(item);
        }

        public string Part(BaseScriptItem item)
        {
            return Text.Substring(item.AbsoluteStart, Math.Min(item.AbsoluteEnd, Text.Length) - item.AbsoluteStart).Trim().Replace("\n", " / ");
        }
    }

    private static string Lines(params string[] lines)
    {
        return string.Join(StringTable.G(2268), lines);
    }

    private static string TempFile(string text)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(file, text);
        return file;
    }

    /// <summary>
    /// Steps the wizard from its file page, where the path is typed (a missing file keeps Next off),
    /// to Finish. onActors gets the character page's rows.
    /// </summary>
    private static void Drive(ScriptImportForm form, string file, Action<List<ActorSetupHolder>> onActors)
    {
        Wizard wizard = (Wizard)form.Controls[0];
        Assert.False(wizard.NextEnabled);
        form.SetFileName(file + ".missing");
        Assert.False(wizard.NextEnabled);
        form.SetFileName(file);
        Assert.True(wizard.NextEnabled);
        wizard.Next();
        wizard.Next();
        wizard.Next();
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!wizard.Pages[4].Visible && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        DataGridView grid = (DataGridView)wizard.Pages[4].Controls[3];
        List<ActorSetupHolder> rows = new List<ActorSetupHolder>();
        foreach (DataGridViewRow row in grid.Rows)
        {
            rows.Add((ActorSetupHolder)row.DataBoundItem);
        }
        if (onActors != null)
        {
            onActors(rows);
        }
        wizard.Next();
        wizard.Next();
    }

    /// <summary>
    /// Runs the wizard over a file that holds text.
    /// </summary>
    private static Import Run(string text, Action<List<ActorSetupHolder>> onActors)
    {
        Import import = new Import();
        string file = TempFile(text);
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                import.Form = new ScriptImportForm(import.Script, import.Cast, new List<VoiceItem>(), window.GetVoices());
                import.Form.Show();
                Drive(import.Form, file, onActors);
                import.Result = import.Form.DialogResult;
                List<string> lines = new List<string>();
                foreach (XmlNode line in import.Form.ScriptXml.ChildNodes)
                {
                    lines.Add(line.SelectSingleNode(Messages.VALUE).InnerText);
                }
                import.Text = string.Join("\n", lines.ToArray());
                window.Close();
            }
        });
        File.Delete(file);
        Assert.Equal(DialogResult.OK, import.Result);
        foreach (CharacterItem character in import.Cast)
        {
            Assert.NotEmpty(character.Voice.TTSVoiceID);
            Assert.NotEmpty(character.Voice.PresetID);
        }
        return import;
    }

    /// <summary>
    /// File > New in the window over a file that holds text, the wizard driven as a user would;
    /// returns once the script is in the editor, or after Cancel on a load that has not finished in
    /// 30 seconds.
    /// </summary>
    internal static void ImportThroughNew(MainForm window, string text, Action<List<ActorSetupHolder>> onActors)
    {
        string file = TempFile(text);
        bool driven = false;
        DateTime deadline = DateTime.MaxValue;
        System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer();
        driver.Interval = 50;
        driver.Tick += delegate
        {
            driver.Stop();
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!driven && form is ScriptImportForm && form.Visible)
                {
                    driven = true;
                    Drive((ScriptImportForm)form, file, onActors);
                    deadline = DateTime.Now.AddSeconds(30);
                }
                else if (form is ProgressDialog && DateTime.Now > deadline)
                {
                    ExportTests.FindButton(form).PerformClick();
                }
            }
            driver.Start();
        };
        driver.Start();
        EditMenuTests.Item(window.MainMenuStrip, "_newMenuItem").PerformClick();
        driver.Stop();
        driver.Dispose();
        File.Delete(file);
    }

    [Fact]
    public void CuesInCapitalsAloneOnTheirLineGiveTheCastTheirSpeech()
    {
        Import import = Run(Lines(
            "THE LAST CUP", "", "Written by Ann Lee", "January 26, 2009", "", "FADE IN:", "",
            "INT. KITCHEN - DAY", "", "Mary pours two cups.", "",
            "JOHN", "Good morning. Is there coffee?", "", "MARY", "There is always coffee.", "",
            "EXT. GARDEN - NIGHT", "", "JOHN", "I will miss this place.", "", "He walks away."), null);

        Assert.Equal(new string[] { Messages.NARRATOR, "john", "mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] { "THE LAST CUP", "INT. KITCHEN - DAY", "EXT. GARDEN - NIGHT" }, import.Script.SceneHeaders.ConvertAll(import.Part));
        Assert.Equal(new string[] {
            "Narrator: THE LAST CUP", "Narrator: Written by Ann Lee", "Narrator: January 26, 2009", "Narrator: FADE IN:",
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups.",
            "john: JOHN / Good morning. Is there coffee?", "mary: MARY / There is always coffee.",
            "Narrator: EXT. GARDEN - NIGHT", "john: JOHN / I will miss this place.", "Narrator: He walks away." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN", "MARY", "JOHN" }, import.Script.Action.ConvertAll(import.Part));
        Assert.Equal("THE LAST CUP", import.Form.ScriptTitle);
        Assert.Equal(new DateTime(2009, 1, 26), import.Form.ScriptDate);
    }

    [Fact]
    public void CuesFoundByTheirIndentAndOneMarkedNotAnActorGoesToTheNarrator()
    {
        Import import = Run(Lines(
            "INT. KITCHEN - DAY", "", "Mary pours two cups.", "",
            "                    JOHN", "          Good morning.", "",
            "                    WAITER", "          More milk?", "",
            "                    MARY", "          There is always coffee.", "", "Nobody answers."),
            rows => rows.Find(r => r.ActorName == "WAITER").Reassign = Messages.NOT_ACTOR.ToUpper());

        Assert.Equal(new string[] { Messages.NARRATOR, "john", "mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups.", "john: JOHN / Good morning.",
            "Narrator: WAITER / More milk?", "mary: MARY / There is always coffee.", "Narrator: Nobody answers." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN", "MARY" }, import.Script.Action.ConvertAll(import.Part));
    }

    [Fact]
    public void NameAndColonCuesOnLongLinesOfOneParagraphEachBeginASpeechAndOneCharacterIsReassigned()
    {
        // Lines of 30 characters or more run on into one paragraph: the narration and the three cues.
        Import import = Run(Lines(
            "INT. KITCHEN - DAY", "", "Mary pours two cups of coffee, one for John.",
            "John: Good morning. Is there coffee?", "Mary: There is always coffee, dear John.", "Jon: Thanks.", "", "They drink."),
            rows => rows.Find(r => r.ActorName == "JON").Reassign = "JOHN");

        Assert.Equal(new string[] { Messages.NARRATOR, "John", "Mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups of coffee, one for John.", "John: John: Good morning. Is there coffee?",
            "Mary: Mary: There is always coffee, dear John.", "John: Jon: Thanks.", "Narrator: They drink." },
            import.Script.Actions.ConvertAll(import.Say));
    }

    [Fact]
    public void NameAndPeriodCuesTakeTheVoiceOfTheGenderChosen()
    {
        Import import = Run(Lines(
            "INT. KITCHEN - DAY", "", "JOHN. Good morning. Is there coffee?", "MARY. There is always coffee.", "",
            "EXT. GARDEN - NIGHT", "", "JOHN. I will miss this place."),
            rows => rows.Find(r => r.ActorName == "MARY").ActorGender = VoiceGender.Female);

        Assert.Equal(new string[] { Messages.NARRATOR, "JOHN", "MARY" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] { "INT. KITCHEN - DAY", "EXT. GARDEN - NIGHT" }, import.Script.SceneHeaders.ConvertAll(import.Part));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "JOHN: JOHN. Good morning. Is there coffee?", "MARY: MARY. There is always coffee.",
            "Narrator: EXT. GARDEN - NIGHT", "JOHN: JOHN. I will miss this place." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN.", "MARY.", "JOHN." }, import.Script.Action.ConvertAll(import.Part));
        PresetItem preset = InstalledPresets.Library.FindPreset(import.Cast[2].Voice.PresetID);
        Assert.Equal(VoiceGender.Female, preset.PresetGender);
    }

    [Fact]
    public void FileNewPutsTheScriptInTheEditorEachSpeechInItsCharactersColourAndOneCastRowEach()
    {
        Import import = new Import();
        Color[] colours = { Color.Black, Color.Red, Color.Blue };
        List<Color> shown = new List<Color>();
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                ScriptEditor editor = (ScriptEditor)window.Controls.Find("_editor", true)[0];
                // Cues by indent; every item but the last ends where a line begins.
                ImportThroughNew(window, Lines(
                    "EXT. HIGHWAY - DAY", "", "A car speeds past.", "",
                    "                    PETE", "          Are we there yet?", "",
                    "                    RITA", "          Not even close."),
                    rows => window.Characters.ForEach(c => c.TextColor = new SerializedColor(colours[window.Characters.IndexOf(c)])));
                import.Cast = new List<CharacterItem>(window.Characters);
                import.Script.Actions.AddRange(window.ScriptItems);
                import.Text = editor.Text;
                foreach (BaseScriptItem item in window.ScriptItems)
                {
                    editor.Select(item.AbsoluteEnd - 2, 1);
                    shown.Add(editor.SelectionColor);
                }
                window.SetModified(false);
                window.Close();
            }
        });

        Assert.Equal(new string[] { Messages.NARRATOR, "pete", "rita" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] {
            "Narrator: EXT. HIGHWAY - DAY", "Narrator: A car speeds past.", "pete: PETE / Are we there yet?", "rita: RITA / Not even close." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new Color[] { Color.Black, Color.Black, Color.Red, Color.Blue }.Select(c => c.ToArgb()), shown.Select(c => c.ToArgb()));
    }

    [Fact]
    public void AFileLockedByAnotherProgramIsReportedAndTheFilePageShowsAgain()
    {
        string file = TempFile(Lines("INT. KITCHEN - DAY", "", "JOHN", "Good morning."));
        bool reported = false;
        bool onFilePage = false;
        using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        {
            Sta.Run(delegate()
            {
                using (MainForm window = new MainForm())
                using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer())
                {
                    window.Show();
                    ScriptImportForm form = new ScriptImportForm(new ScriptVoxData(), new List<CharacterItem>(), new List<VoiceItem>(), window.GetVoices());
                    form.Show();
                    // The user's OK on the load's message (a form under Mono), or Cancel on a load that has
                    // not ended in 10 seconds.
                    DateTime deadline = DateTime.Now.AddSeconds(10);
                    user.Interval = 50;
                    user.Tick += delegate
                    {
                        foreach (Form shown in new List<Form>(Application.OpenForms.Cast<Form>()))
                        {
                            if (shown.GetType().Name == "MessageBoxForm" && !reported)
                            {
                                reported = true;
                                shown.Invoke((MethodInvoker)delegate { ExportTests.FindButton(shown).PerformClick(); });
                            }
                            else if (shown is ProgressDialog && DateTime.Now > deadline)
                            {
                                ExportTests.FindButton(shown).PerformClick();
                            }
                        }
                    };
                    user.Start();
                    Wizard wizard = (Wizard)form.Controls[0];
                    form.SetFileName(file);
                    wizard.Next();
                    onFilePage = wizard.Pages[0].Visible;
                    form.Close();
                    window.Close();
                }
            });
        }
        File.Delete(file);
        Assert.True(reported);
        Assert.True(onFilePage);
    }

    [Fact]
    public void AFileWithOrdinaryLineBreaksIsReadAsNarrationOnly()
    {
        Import import = Run("It was a dark and stormy night.\n\nThe rain fell in torrents.\nNobody spoke.\n", null);

        Assert.Equal(new string[] { Messages.NARRATOR }, import.Cast.ConvertAll(c => c.Name));
        Assert.NotEmpty(import.Script.Actions);
        Assert.All(import.Script.Actions, item => Assert.Equal(VoiceTools.NarratorId, ((DialogueScriptItem)item).CharacterID));
        Assert.Contains("It was a dark and stormy night.\n\nThe rain fell in torrents.\nNobody spoke.", import.Text);
    }
}
