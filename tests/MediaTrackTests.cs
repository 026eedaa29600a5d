using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using A;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.ScreenplayViewer.ProjectHandling;

public class MediaTrackTests
{
    private const string Script = "HERO\nHello there.\nVILLAIN\nOnly me.";

    // The editor and the track, as the window holds them, on a single-threaded apartment thread.
    private static void WithEditorAndTrack(Action<ScriptEditor, MediaTrackView> body)
    {
        Sta.Run(delegate()
        {
            try
            {
                using (ScriptEditor editor = new ScriptEditor())
                using (MediaTrackView view = new MediaTrackView())
                {
                    editor.Text = Script;
                    body(editor, view);
                }
            }
            finally
            {
                UndoManager.Instance.Clear();
            }
        });
    }

    [Fact]
    public void PictureOnARangeIsFoundByRangeAndPositionRemovedByIdAndKeptBySaveAndReopen()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string picture = Path.Combine(folder, "hero.png");
        using (Bitmap bitmap = new Bitmap(4, 3))
        {
            bitmap.Save(picture, ImageFormat.Png);
        }
        string file = Path.Combine(folder, "play.project");
        // The window answers picture loads; here the picture is read from the disk.
        LoadImageHandler load = delegate(object sender, string path, bool fromProject) { return Image.FromFile(path); };
        ScriptController.Current.ImageLoadRequested += load;
        WithEditorAndTrack(delegate(ScriptEditor editor, MediaTrackView view)
        {
            MediaItem item = view.AddImageItem(Guid.NewGuid(), picture, false, 5, 17);
            view.SetCue(20);
            Assert.Equal(item.ID, Assert.Single(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 10, 30, MediaTrackType.Video, false)).ID);
            Assert.Empty(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 10, 30, MediaTrackType.VoiceOver, false));
            Assert.Equal(new Size(32, 24), ScriptController.Current.RaiseThumbnailRequested(null, 12f, 32, 24).Size);
            Assert.Null(ScriptController.Current.RaiseThumbnailRequested(null, 25f, 32, 24));

            ProjectWriter writer = new ProjectWriter();
            writer.Setup(file, string.Empty, editor.Rtf, new ScriptVoxData(), new VoiceManagement(), view, new ProjectOptions());
            writer.Start();
            List<MediaTrack> tracks = new List<MediaTrack>();
            ScriptVoxData loaded = new ScriptVoxData();
            ProjectReader reader = new ProjectReader();
            reader.Init(file, ref loaded, ref tracks, new List<CharacterItem>(), new ProjectOptions());
            reader.Start();
            view.Clear();
            view.LoadTracks(tracks);
            MediaItem reopened = Assert.Single(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 10, 30, MediaTrackType.Video, false));
            Assert.Equal(item.ID, reopened.ID);
            Assert.Equal(5, reopened.CharStart);
            Assert.Equal(17, reopened.CharEnd);
            Assert.Equal(18, view.NextCue(0));

            ScriptController.Current.RaiseMediaItemRemoveRequested(null, item.ID);
            Assert.Empty(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 0, 40, MediaTrackType.Video, false));
        });
        ScriptController.Current.ImageLoadRequested -= load;
        Directory.Delete(folder, true);
    }

    [Fact]
    public void FileImportedOnTheCurrentLineIsDeletedAndUndoBringsItBack()
    {
        WithEditorAndTrack(delegate(ScriptEditor editor, MediaTrackView view)
        {
            MediaItem item = view.ImportFile("hero.png", 7, 7);
            Assert.IsType<ImageMediaItem>(item);
            Assert.Equal(5, item.CharStart);
            Assert.Equal(17, item.CharEnd);

            view.DeleteSelected();
            Assert.Empty(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 0, 40, MediaTrackType.Video, false));
            UndoManager.Instance.Undo();
            Assert.Equal(item.ID, Assert.Single(ScriptController.Current.RaiseMediaItemsInRangeRequested(null, 0, 40, MediaTrackType.Video, false)).ID);
        });
    }

    [Fact]
    public void SelectedItemMovesALineDownAndUp()
    {
        WithEditorAndTrack(delegate(ScriptEditor editor, MediaTrackView view)
        {
            MediaItem item = view.ImportFile("line.wav", 7, 7);
            Assert.IsType<VoiceOverMediaItem>(item);

            view.MoveSelected(true);
            Assert.Equal(18, item.CharStart);
            Assert.Equal(25, item.CharEnd);
            view.MoveSelected(false);
            view.MoveSelected(false);
            view.MoveSelected(false);
            Assert.Equal(0, item.CharStart);
            Assert.Equal(4, item.CharEnd);
        });
    }

    [Fact]
    public void SetCueButtonPutsACueOnTheCaretsLine()
    {
        bool cue = false;
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                ScriptEditor editor = (ScriptEditor)window.Controls.Find("_editor", true)[0];
                editor.Text = Script;
                DialogueScriptItem line = new DialogueScriptItem(Guid.NewGuid());
                line.AbsoluteStart = 5;
                line.AbsoluteEnd = 17;
                window.ScriptItems.Add(line);
                editor.Select(7, 0);
                // Out of playback the button is on over a line of the script.
                EditMenuTests.Item(window.MainMenuStrip, "_resetMouseButtonsMenu").PerformClick();
                ToolStrip tools = (ToolStrip)window.Controls.Find("_toolbar", true)[0];
                tools.Items["_setCueButton"].PerformClick();
                cue = ((MediaTrackView)window.Controls.Find("_mediaTrack", true)[0]).HasCue(7);
                window.SetModified(false);
                window.Close();
            }
        });
        Assert.True(cue);
    }

    [Fact]
    public void CueSetOnALineIsGoneToAndRemoved()
    {
        WithEditorAndTrack(delegate(ScriptEditor editor, MediaTrackView view)
        {
            view.SetCue(20);
            view.SetCue(2);

            Assert.Equal(18, view.NextCue(7));
            Assert.Equal(0, view.NextCue(21));
            view.RemoveCue(19);
            Assert.False(view.HasCue(18));
            Assert.Equal(0, view.NextCue(7));
        });
    }
}
