using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Speech.Synthesis;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.Import;

/// <summary>
/// The import wizard, page by page through its own handlers: parse options, parse, characters, finish.
/// The load page splits a file's lines on a hidden string (BL.G(2268)), so the layout tests hand the
/// parse page the lines as the load builds them (LP.G, one element per line); the last test loads an
/// ordinary file.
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

    /// <summary>
    /// Runs the wizard over the lines (each one a line of the load's output, its leading spaces the indent),
    /// or over the file on the file page when lines is null. onActors gets the character page's rows.
    /// </summary>
    private static Import Run(string[] lines, string file, Action<List<ActorSetupHolder>> onActors)
    {
        Import import = new Import();
        Sta.Run(delegate()
        {
            using (SP window = new SP())
            {
                window.Show();
                import.Form = new ScriptImportForm(import.Script, import.Cast, new List<VoiceItem>(), window.bkd());
                E wizard = (E)import.Form.Controls[0];
                import.Form.Show();
                if (lines == null)
                {
                    Assert.False(wizard.G);
                    import.Form.K(file + ".missing");
                    Assert.False(wizard.G);
                    import.Form.K(file);
                    Assert.True(wizard.G);
                    wizard.Next();
                    wizard.Next();
                }
                else
                {
                    XmlDocument xml = new XmlDocument();
                    XmlNode root = xml.AppendChild(xml.CreateElement("script"));
                    foreach (string line in lines)
                    {
                        LP.G(xml, root, line.Trim(), line.Length - line.TrimStart().Length, 75, 0, 0, false);
                    }
                    typeof(ScriptImportForm).GetField("scriptNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import.Form, root);
                    wizard.S(wizard.Pages[2]);
                }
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
                import.Result = import.Form.DialogResult;
                List<string> text = new List<string>();
                foreach (XmlNode line in import.Form.ScriptXml.ChildNodes)
                {
                    text.Add(line.SelectSingleNode(EB.VALUE).InnerText);
                }
                import.Text = string.Join("\n", text.ToArray());
                window.Close();
            }
        });
        Assert.Equal(DialogResult.OK, import.Result);
        foreach (CharacterItem character in import.Cast)
        {
            Assert.NotEmpty(character.Voice.TTSVoiceID);
            Assert.NotEmpty(character.Voice.PresetID);
        }
        return import;
    }

    [Fact]
    public void CuesInCapitalsAloneOnTheirLineGiveTheCastTheirSpeech()
    {
        Import import = Run(new string[] {
            "THE LAST CUP", "", "Written by Ann Lee", "January 26, 2009", "", "FADE IN:", "",
            "INT. KITCHEN - DAY", "", "Mary pours two cups.", "",
            "JOHN", "Good morning. Is there coffee?", "", "MARY", "There is always coffee.", "",
            "EXT. GARDEN - NIGHT", "", "JOHN", "I will miss this place.", "", "He walks away." }, null, null);

        Assert.Equal(new string[] { EB.NARRATOR, "john", "mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] { "THE LAST CUP", "INT. KITCHEN - DAY", "EXT. GARDEN - NIGHT" }, import.Script.SceneHeaders.ConvertAll(import.Part));
        Assert.Equal(new string[] {
            "Narrator: THE LAST CUP", "Narrator: Written by Ann Lee", "Narrator: January 26, 2009", "Narrator: FADE IN:",
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups.",
            "john: JOHN / Good morning. Is there coffee?", "mary: MARY / There is always coffee.",
            "Narrator: EXT. GARDEN - NIGHT", "john: JOHN / I will miss this place.", "Narrator: He walks away." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN", "MARY", "JOHN" }, import.Script.Action.ConvertAll(import.Part));
        Assert.Equal("THE LAST CUP", import.Form.ad_);
        Assert.Equal(new DateTime(2009, 1, 26), import.Form.ScriptDate);
    }

    [Fact]
    public void CuesFoundByTheirIndentAndOneMarkedNotAnActorGoesToTheNarrator()
    {
        Import import = Run(new string[] {
            "INT. KITCHEN - DAY", "", "Mary pours two cups.", "",
            "                    JOHN", "          Good morning.", "",
            "                    WAITER", "          More milk?", "",
            "                    MARY", "          There is always coffee.", "", "Nobody answers." }, null,
            rows => rows.Find(r => r.ActorName == "WAITER").Reassign = EB.NOT_ACTOR.ToUpper());

        Assert.Equal(new string[] { EB.NARRATOR, "john", "mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups.", "john: JOHN / Good morning.",
            "Narrator: WAITER / More milk?", "mary: MARY / There is always coffee.", "Narrator: Nobody answers." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN", "MARY" }, import.Script.Action.ConvertAll(import.Part));
    }

    [Fact]
    public void NameAndColonCuesWithOneCharacterReassignedToAnother()
    {
        Import import = Run(new string[] {
            "INT. KITCHEN - DAY", "", "Mary pours two cups.", "",
            "John: Good morning. Is there coffee?", "Mary: There is always coffee.", "Jon: Thanks.", "", "They drink." }, null,
            rows => rows.Find(r => r.ActorName == "JON").Reassign = "JOHN");

        Assert.Equal(new string[] { EB.NARRATOR, "John", "Mary" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "Narrator: Mary pours two cups.", "John: John: Good morning. Is there coffee?",
            "Mary: Mary: There is always coffee.", "John: Jon: Thanks.", "Narrator: They drink." },
            import.Script.Actions.ConvertAll(import.Say));
    }

    [Fact]
    public void NameAndPeriodCuesTakeTheVoiceOfTheGenderChosen()
    {
        Import import = Run(new string[] {
            "INT. KITCHEN - DAY", "", "JOHN. Good morning. Is there coffee?", "MARY. There is always coffee.", "",
            "EXT. GARDEN - NIGHT", "", "JOHN. I will miss this place." }, null,
            rows => rows.Find(r => r.ActorName == "MARY").ActorGender = VoiceGender.Female);

        Assert.Equal(new string[] { EB.NARRATOR, "JOHN", "MARY" }, import.Cast.ConvertAll(c => c.Name));
        Assert.Equal(new string[] { "INT. KITCHEN - DAY", "EXT. GARDEN - NIGHT" }, import.Script.SceneHeaders.ConvertAll(import.Part));
        Assert.Equal(new string[] {
            "Narrator: INT. KITCHEN - DAY", "JOHN: JOHN. Good morning. Is there coffee?", "MARY: MARY. There is always coffee.",
            "Narrator: EXT. GARDEN - NIGHT", "JOHN: JOHN. I will miss this place." },
            import.Script.Actions.ConvertAll(import.Say));
        Assert.Equal(new string[] { "JOHN.", "MARY.", "JOHN." }, import.Script.Action.ConvertAll(import.Part));
        PresetItem preset = TC.G.FindPreset(import.Cast[2].Voice.PresetID);
        Assert.Equal(VoiceGender.Female, preset.PresetGender);
    }

    [Fact]
    public void AFileWithNoLayoutIsReadAsNarrationOnly()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(file, "It was a dark and stormy night.\n\nThe rain fell in torrents.\nNobody spoke.\n");
        Import import = Run(null, file, null);
        File.Delete(file);

        Assert.Equal(new string[] { EB.NARRATOR }, import.Cast.ConvertAll(c => c.Name));
        Assert.NotEmpty(import.Script.Actions);
        Assert.All(import.Script.Actions, item => Assert.Equal(LP.yb, ((DialogueScriptItem)item).CharacterID));
        Assert.Contains("It was a dark and stormy night.\n\nThe rain fell in torrents.\nNobody spoke.", import.Text);
    }
}
