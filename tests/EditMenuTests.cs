using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.ScreenplayViewer.ProjectHandling;

public class EditMenuTests
{
    // The main window on a single-threaded apartment thread, as Main shows it; left unchanged, so
    // closing it asks nothing.
    private static void InWindow(Action<MainForm, ScriptEditor, MenuStrip> job)
    {
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                ScriptEditor editor = (ScriptEditor)window.Controls.Find("_editor", true)[0];
                job(window, editor, window.MainMenuStrip);
                window.SetModified(false);
                window.Close();
            }
        });
    }

    // The menu item of that name (Mono's Items.Find does not look into the drop-downs).
    internal static ToolStripMenuItem Item(MenuStrip menu, string name)
    {
        return Item(menu.Items, name);
    }

    private static ToolStripMenuItem Item(ToolStripItemCollection items, string name)
    {
        foreach (ToolStripItem item in items)
        {
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            ToolStripMenuItem found = menuItem == null || menuItem.Name == name ? menuItem : Item(menuItem.DropDownItems, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    [Fact]
    public void DeletedWordComesBackWithUndoAndGoesAgainWithRedoAndTheMenuNamesIt()
    {
        InWindow(delegate(MainForm window, ScriptEditor editor, MenuStrip menu)
        {
            // The line after the cue: 5 to 23.
            DialogueScriptItem line = new DialogueScriptItem(Guid.NewGuid());
            line.AbsoluteStart = 5;
            line.AbsoluteEnd = 23;
            window.ScriptItems.Add(line);
            editor.Loading = true;
            editor.Text = "MARY\nWhere is the milk?";
            editor.Loading = false;
            editor.FinishLoad();

            Item(menu, "_editScriptItemMenu").PerformClick();
            editor.Select(18, 5);
            editor.SelectedText = string.Empty;
            Assert.Equal("MARY\nWhere is the ", editor.Text);
            Assert.Equal(18, line.AbsoluteEnd);
            Item(menu, "_editMenu").ShowDropDown();
            Assert.Equal(string.Format(Messages.UNDO, Messages.DELETE), Item(menu, "_undoMenuItem").Text);
            Item(menu, "_editMenu").HideDropDown();

            Item(menu, "_undoMenuItem").PerformClick();
            Assert.Equal("MARY\nWhere is the milk?", editor.Text);
            Assert.Equal(23, line.AbsoluteEnd);
            Item(menu, "_redoMenuItem").PerformClick();
            Assert.Equal("MARY\nWhere is the ", editor.Text);
            Assert.Equal(18, line.AbsoluteEnd);
        });
    }

    [Fact]
    public void UndoBackToANewImportLeavesItChangedAndUndoBackToASaveLeavesItSaved()
    {
        InWindow(delegate(MainForm window, ScriptEditor editor, MenuStrip menu)
        {
            ScriptImportTests.ImportThroughNew(window, "It was a dark and stormy night.", null);
            Assert.True(window.IsModified);
            string imported = editor.Text;
            Item(menu, "_editScriptItemMenu").PerformClick();
            for (int step = 0; step < 2; step++)
            {
                editor.Select(0, 0);
                editor.SelectedText = "Well. ";
                Item(menu, "_undoMenuItem").PerformClick();
                Assert.Equal(imported, editor.Text);
                // Never saved, the import stays changed; once saved, the undo is back at the save.
                Assert.Equal(step == 0, window.IsModified);
                // What Save and Save As do once the file is written.
                window.SetModified(false);
            }
        });
    }

    [Fact]
    public void NarrationSwitchedOffInTheViewMenuIsWhatSaveKeeps()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".project");
        ProjectWriter writer = new ProjectWriter();
        writer.Setup(file, string.Empty, @"{\rtf1 Night falls.\par}", new ScriptVoxData(), new VoiceManagement(), new MediaTrackView(), new ProjectOptions());
        writer.Start();
        InWindow(delegate(MainForm window, ScriptEditor editor, MenuStrip menu)
        {
            // The project is dropped on the window, the narration switched off, and the project saved.
            DataObject drop = new DataObject(DataFormats.FileDrop, new string[] { file });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(window, new object[] { new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            Item(menu, "_showMediaTrackMenu").PerformClick();
            ((ToolStrip)window.Controls.Find("_toolbar", true)[0]).Items["_saveButton"].PerformClick();
        });

        ProjectOptions saved = new ProjectOptions();
        ScriptVoxData script = new ScriptVoxData();
        List<MediaTrack> tracks = new List<MediaTrack>();
        ProjectReader reader = new ProjectReader();
        reader.Init(file, ref script, ref tracks, new List<CharacterItem>(), saved);
        reader.Start();
        File.Delete(file);
        Assert.False(saved.SpeakNarration);
        Assert.True(saved.ShowSubtitles);
    }
}
