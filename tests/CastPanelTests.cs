using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using A;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.SVGlue;
using Xunit;

public class CastPanelTests
{
    private const string ManPreset = "6c3a762a-d075-4734-a450-d809087ca347";
    private const string AnnouncerPreset = "a7826dff-eca8-43a1-a587-4cb7a7512b8d";

    [Fact]
    public void SliderMoveWritesTheVoiceAndUndoRestoresIt()
    {
        int movedTo = 0;
        float moved = 0f;
        float undone = 0f;
        int redone = 0;
        InCastRow(delegate(MainForm window, CharacterItem anna, ActorView row)
        {
            ValueSlider pitch = (ValueSlider)row.Controls.Find(StringTable.G(35744), true)[0];
            MouseEventArgs atThreeQuarters = new MouseEventArgs(MouseButtons.Left, 1, pitch.Width * 3 / 4, pitch.Height / 2, 0);
            Raise(pitch, "OnMouseDown", atThreeQuarters);
            Raise(pitch, "OnMouseUp", atThreeQuarters);
            movedTo = pitch.Value;
            moved = anna.Voice.PitchShift;
            UndoManager.Instance.Undo();
            undone = anna.Voice.PitchShift;
            // Redone, the slider comes back where it was moved to, not a step short of it.
            UndoManager.Instance.Redo();
            redone = pitch.Value;
        });

        Assert.Equal((float)Math.Pow(2d, movedTo / 100f), moved);
        Assert.Equal(1f, undone);
        Assert.Equal(movedTo, redone);
    }

    [Fact]
    public void PresetChangeAppliesThePresetAndFlagsAnUnlicensedOne()
    {
        float basePitch = 0f;
        float pitch = 0f;
        float timbre = 0f;
        PostEffect reverb = null;
        bool flagged = false;
        string afterUndo = null;
        InCastRow(delegate(MainForm window, CharacterItem anna, ActorView row)
        {
            ComboBox presets = (ComboBox)row.Controls.Find(StringTable.G(54129), true)[0];
            presets.SelectedItem = InstalledPresets.Library.FindPreset(AnnouncerPreset);
            basePitch = VoiceProfiles.Instance.GetProfile(anna.Voice.TTSVoiceID).BasePitch;
            pitch = anna.Voice.PitchShift;
            timbre = anna.Voice.Timbre;
            reverb = anna.Voice.Effects.Find(effect => effect.EffectsList.Count > 0).EffectsList[0];
            flagged = anna.Voice.RegVoice;
            // Undone, then another preset (the second in the list) undone: back to the first.
            UndoManager.Instance.Undo();
            presets.SelectedIndex = 1;
            UndoManager.Instance.Undo();
            afterUndo = anna.Voice.PresetID;
        });

        Assert.Equal(Math.Max(Math.Min(105f / basePitch, 2f), 0.5f), pitch);
        Assert.Equal(VoiceTools.ComputeTimbre(basePitch, 105f) - 0.05f, timbre);
        Assert.Equal(EffectType.Reverb, reverb.EffectsType);
        Assert.True(flagged);
        Assert.Equal(ManPreset, afterUndo);
    }

    [Fact]
    public void PictureDroppedOnTheRowGoesOnEachLineOfTheCharacter()
    {
        // The row takes a picture by its extension, a hidden string: the file carries its token.
        string picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + StringTable.G(45873));
        using (Bitmap bitmap = new Bitmap(4, 3))
        {
            bitmap.Save(picture, ImageFormat.Png);
        }
        List<MediaItem> pictures = null;
        DragDropEffects accepted = DragDropEffects.None;
        string imageAfterUndo = null;
        List<MediaItem> afterUndo = null;
        InCastRow(delegate(MainForm window, CharacterItem anna, ActorView row)
        {
            Control button = row.Controls.Find(StringTable.G(21586), true)[0];
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { picture });
            DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Raise(button, "OnDragEnter", enter);
            accepted = enter.Effect;
            Raise(button, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            pictures = ScriptController.Current.RemoveImageItems(this, anna.ID);
            ScriptController.Current.AddMediaItems(this, pictures, false);
            UndoManager.Instance.Undo();
            imageAfterUndo = anna.CharacterImage;
            afterUndo = ScriptController.Current.RemoveImageItems(this, anna.ID);
        });
        File.Delete(picture);

        Assert.Equal(DragDropEffects.Copy, accepted);
        Assert.Equal(new int[] { 5, 30 }, pictures.ConvertAll(item => item.CharStart).ToArray());
        Assert.Equal(new int[] { 17, 45 }, pictures.ConvertAll(item => item.CharEnd).ToArray());
        Assert.All(pictures, item => Assert.Equal(picture, item.MediaFile));
        Assert.Equal(string.Empty, imageAfterUndo);
        Assert.Empty(afterUndo);
    }

    /// <summary>
    /// Runs job on the cast row of a character with two lines, in the main window on a
    /// single-threaded apartment thread as Main runs it; the window closes unmodified.
    /// </summary>
    private static void InCastRow(Action<MainForm, CharacterItem, ActorView> job)
    {
        Sta.Run(delegate()
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                CharacterItem anna = new CharacterItem("anna", Guid.NewGuid());
                anna.Voice.TTSVoiceID = window.GetVoices()[0].Id;
                anna.Voice.PresetID = ManPreset;
                CharacterItem tom = new CharacterItem("tom", Guid.NewGuid());
                window.ScriptItems.Add(Line(anna, 5, 16));
                window.ScriptItems.Add(Line(tom, 18, 28));
                window.ScriptItems.Add(Line(anna, 30, 44));
                VoiceManagement cast = Find<VoiceManagement>(window);
                int index = 0;
                cast.AddCharacter(anna, false, ref index);
                cast.AddCharacter(tom, false, ref index);
                Application.DoEvents();
                ActorView row = null;
                foreach (Control control in cast.Controls)
                {
                    if (((ActorView)control).Character == anna)
                    {
                        row = (ActorView)control;
                    }
                }
                job(window, anna, row);
                UndoManager.Instance.Clear();
                window.ScriptItems.Clear();
                window.SetModified(false);
                window.Close();
            }
        });
    }

    private static DialogueScriptItem Line(CharacterItem character, int start, int end)
    {
        DialogueScriptItem line = new DialogueScriptItem(character.ID);
        line.AbsoluteStart = start;
        line.AbsoluteEnd = end;
        return line;
    }

    private static T Find<T>(Control parent) where T : Control
    {
        foreach (Control control in parent.Controls)
        {
            T found = control as T ?? Find<T>(control);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // What the control does when the user presses, releases or drops on it.
    private static void Raise(Control control, string handler, EventArgs e)
    {
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }
}
