using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using A;
using SBUtility;
using SBZipUtil;
using Xunit;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.ScreenplayViewer.ProjectHandling;

public class ProjectFileTests
{
    [Fact]
    public void ProjectSavedByTheWriterReadsBackTheSame()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string picture = Path.Combine(folder, "hero.png");
        using (Bitmap bitmap = new Bitmap(4, 3))
        {
            bitmap.Save(picture, ImageFormat.Png);
        }
        string clip = Path.Combine(folder, "line.wav");
        File.WriteAllBytes(clip, new byte[] { 82, 73, 70, 70, 1, 2, 3, 4 });
        string file = Path.Combine(folder, "play.project");
        string rtf = @"{\rtf1 HERO\par Hello there.\par}";

        CharacterItem hero = new CharacterItem("HERO", Guid.NewGuid());
        hero.Voice.TTSVoiceID = "en-us";
        hero.Voice.PitchShift = 1.5f;
        hero.Voice.Speed = 3;
        hero.CharacterImage = picture;
        VoiceManagement cast = new VoiceManagement();
        cast.Characters.Add(hero);
        ScriptVoxData script = new ScriptVoxData();
        DialogueScriptItem line = new DialogueScriptItem(hero.ID);
        line.AbsoluteStart = 5;
        line.AbsoluteEnd = 17;
        line.AssociatedImage = picture;
        script.Actions.Add(line);
        HeaderScriptItem header = new HeaderScriptItem();
        header.AbsoluteEnd = 4;
        script.SceneHeaders.Add(header);
        script.Action.Add(new SilentScriptItem(hero.ID));
        MediaTrackView view = new MediaTrackView();
        MediaTrack track = new MediaTrack();
        track.MediaItems.Add(new VoiceOverMediaItem(clip, false, 5, 17));
        view.Tracks.Add(track);
        ProjectOptions options = new ProjectOptions();
        options.SpeakNarration = false;
        options.ShowSubtitles = true;
        options.Metadata.Title = "The Play";

        // Saved as a new file, then saved over itself: the clip, now an entry of the package, is
        // copied across from the old package.
        ProjectWriter writer = new ProjectWriter();
        writer.Setup(file, string.Empty, rtf, script, cast, view, options);
        writer.Start();
        writer = new ProjectWriter();
        writer.Setup(file, file, rtf, script, cast, view, options);
        writer.Start();

        ScriptVoxData loaded = new ScriptVoxData();
        List<MediaTrack> tracks = new List<MediaTrack>();
        List<CharacterItem> characters = new List<CharacterItem>();
        ProjectOptions loadedOptions = new ProjectOptions();
        ProjectReader reader = new ProjectReader();
        reader.Init(file, ref loaded, ref tracks, characters, loadedOptions);
        reader.Start();

        Assert.Equal(string.Empty, writer.ErrorMessage);
        Assert.Equal(string.Empty, reader.ErrorMessage);
        Assert.Equal(rtf, reader.RTF);
        CharacterItem character = Assert.Single(characters);
        Assert.Equal("HERO", character.Name);
        Assert.Equal(hero.ID, character.ID);
        Assert.Equal("en-us", character.Voice.TTSVoiceID);
        Assert.Equal(1.5f, character.Voice.PitchShift);
        Assert.Equal(3, character.Voice.Speed);
        ZipPathList package = new ZipPathList(file);
        Assert.True(character.ImageFromProjectFile);
        Assert.Equal(File.ReadAllBytes(picture), package[character.CharacterImage].ToArray());
        DialogueScriptItem loadedLine = Assert.IsType<DialogueScriptItem>(Assert.Single(loaded.Actions));
        Assert.Equal(hero.ID, loadedLine.CharacterID);
        Assert.Equal(5, loadedLine.AbsoluteStart);
        Assert.Equal(17, loadedLine.AbsoluteEnd);
        Assert.Equal(character.CharacterImage, loadedLine.AssociatedImage);
        Assert.Equal(4, Assert.IsType<HeaderScriptItem>(Assert.Single(loaded.SceneHeaders)).AbsoluteEnd);
        Assert.Equal(hero.ID, Assert.IsType<SilentScriptItem>(Assert.Single(loaded.Action)).CharacterID);
        VoiceOverMediaItem voiceOver = Assert.IsType<VoiceOverMediaItem>(Assert.Single(Assert.Single(tracks).MediaItems));
        Assert.Equal(5, voiceOver.CharStart);
        Assert.Equal(17, voiceOver.CharEnd);
        Assert.True(voiceOver.ProjectFile);
        Assert.Equal(File.ReadAllBytes(clip), package[voiceOver.MediaFile].ToArray());
        Assert.False(loadedOptions.SpeakNarration);
        Assert.True(loadedOptions.ShowSubtitles);
        Assert.Equal("The Play", loadedOptions.Metadata.Title);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ScriptSavedFromTheWindowAndReopenedKeepsItsItemsOnTheirText()
    {
        // A Windows line end and a curly apostrophe, as imported scripts hold them.
        string text = "INT. DINER\r\nHERO\r\nIt\u2019s me.";
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".project");
        ScriptVoxData script = new ScriptVoxData();
        DialogueScriptItem line = new DialogueScriptItem(Guid.NewGuid());
        line.AbsoluteStart = text.IndexOf("It");
        line.AbsoluteEnd = text.Length;
        script.Actions.Add(line);
        ProjectWriter writer = new ProjectWriter();
        writer.Setup(file, string.Empty, @"{\rtf1\ansi INT. DINER\'0d\par HERO\'0d\par It\u8217?s me.}", script, new VoiceManagement(), new MediaTrackView(), new ProjectOptions());
        writer.Start();
        string spoken = null;
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                // Opened by a drop, saved with the toolbar's Save, and opened again.
                DataObject drop = new DataObject(DataFormats.FileDrop, new string[] { file });
                MethodInfo onDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
                onDrop.Invoke(window, new object[] { new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                window.SetModified(true);
                ((ToolStrip)window.Controls.Find("_toolbar", true)[0]).Items["_saveButton"].PerformClick();
                onDrop.Invoke(window, new object[] { new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                BaseScriptItem reopened = window.ScriptItems[0];
                spoken = window.Controls.Find("_editor", true)[0].Text.Substring(reopened.AbsoluteStart, reopened.AbsoluteEnd - reopened.AbsoluteStart);
                window.Close();
            }
        });
        File.Delete(file);

        Assert.Equal("It\u2019s me.", spoken);
    }

    [Fact]
    public void FileThatIsNotAProjectIsRefusedWithItsMessage()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "HERO\nHello there.\n");
        bool refused = false;
        OperationCompletedHandler finished = delegate(object sender, bool aborted) { refused = aborted; };
        ScriptController.Current.OperationCompleted += finished;

        ScriptVoxData loaded = new ScriptVoxData();
        List<MediaTrack> tracks = new List<MediaTrack>();
        ProjectReader reader = new ProjectReader();
        reader.Init(file, ref loaded, ref tracks, new List<CharacterItem>(), new ProjectOptions());
        reader.Start();
        ScriptController.Current.OperationCompleted -= finished;
        File.Delete(file);

        Assert.True(refused);
        Assert.Equal(Messages.IV_DROP_PROJECT_INVALID, reader.ErrorMessage);
    }

    [Fact]
    public void PackageItemMissingFromItsSourcePackageIsTakenFromItsFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string clip = Path.Combine(folder, "line.wav");
        File.WriteAllBytes(clip, new byte[] { 1, 2, 3 });
        SBZIPInterface old = new SBZIPInterface();
        old.Add("hero.png", new byte[] { 9, 8 });
        SBZIPInterface package = new SBZIPInterface(Path.Combine(folder, "play.project"));
        package.Storage = new ZipPathList(new MemoryStream(old.CreateMemoryStream().ToArray()));
        foreach (string file in new string[] { "hero.png", clip })
        {
            SBZIPFileTransferWithNaming item = new SBZIPFileTransferWithNaming(file);
            item.PassFromForeignFile = true;
            package.Add(item);
        }

        package.Create();
        ZipPathList written = new ZipPathList(package.ArchivePath);
        ZipPathList built = new ZipPathList(new MemoryStream(package.CreateMemoryStream().ToArray()));

        Assert.Equal(new byte[] { 9, 8 }, written["hero.png"].ToArray());
        Assert.Equal(new byte[] { 1, 2, 3 }, written["line.wav"].ToArray());
        Assert.Equal(new byte[] { 9, 8 }, built["hero.png"].ToArray());
        Assert.Equal(new byte[] { 1, 2, 3 }, built["line.wav"].ToArray());
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ProjectSavedOverItsOwnFileThatWasRemovedIsWritten()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".project");
        ProjectWriter writer = new ProjectWriter();
        writer.Setup(file, file, @"{\rtf1 HERO}", new ScriptVoxData(), new VoiceManagement(), new MediaTrackView(), new ProjectOptions());
        writer.Start();
        ScriptVoxData loaded = new ScriptVoxData();
        List<MediaTrack> tracks = new List<MediaTrack>();
        ProjectReader reader = new ProjectReader();
        reader.Init(file, ref loaded, ref tracks, new List<CharacterItem>(), new ProjectOptions());
        reader.Start();
        File.Delete(file);

        Assert.Equal(string.Empty, writer.ErrorMessage);
        Assert.Equal(@"{\rtf1 HERO}", reader.RTF);
    }

    [Fact]
    public void SaveInterruptedWhileStoringItsFilesEndsAbortedAndLeavesNoPackage()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".project");
        string clip = Path.GetTempFileName();
        MediaTrackView view = new MediaTrackView();
        MediaTrack track = new MediaTrack();
        track.MediaItems.Add(new VoiceOverMediaItem(clip, false, 0, 1));
        view.Tracks.Add(track);
        ProjectWriter writer = new ProjectWriter();
        writer.Setup(file, string.Empty, string.Empty, new ScriptVoxData(), new VoiceManagement(), view, new ProjectOptions());
        Thread worker = new Thread(writer.Start);
        ManualResetEvent storing = new ManualResetEvent(false);
        // The progress dialog holds the writer until it has shown each step; the writer's thread
        // is interrupted there while it stores the clip.
        ProgressInfoHandler shown = delegate(object sender, string title, string message, float percent)
        {
            if (message.StartsWith(Messages.PPW_SAVE_FILE))
            {
                storing.Set();
                new ManualResetEvent(false).WaitOne();
            }
        };
        bool aborted = false;
        OperationCompletedHandler finished = delegate(object sender, bool cancelled) { aborted = cancelled; };
        ScriptController.Current.ProgressChanged += shown;
        ScriptController.Current.OperationCompleted += finished;
        worker.Start();
        storing.WaitOne(10000);
        worker.Interrupt();
        worker.Join(10000);
        ScriptController.Current.ProgressChanged -= shown;
        ScriptController.Current.OperationCompleted -= finished;
        bool left = File.Exists(file);
        File.Delete(clip);
        File.Delete(file);

        Assert.True(aborted);
        Assert.False(left);
    }
}
