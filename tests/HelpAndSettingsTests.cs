using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using A;
using NAudio.Wave;
using Xunit;

public class HelpAndSettingsTests
{
    private static IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in AllControls(child))
            {
                yield return grandChild;
            }
        }
    }

    [Fact]
    public void AboutShowsThatTheProgramNeedsActivation()
    {
        List<string> texts = null;
        Sta.Run(delegate
        {
            using (AboutDialog about = new AboutDialog())
            {
                texts = AllControls(about).Select(c => c.Text).ToList();
            }
        });

        Assert.Contains(Messages.ABOUT_NEEDSACTIVATE, texts);
        Assert.Contains(string.Format(Messages.ABOUT_DAYSLEFT, 0, 0, 0), texts);
    }

    [Fact]
    public void UpdateCheckFindsNoUpdateAndShowsNoUpdateDialog()
    {
        bool prompted = true;
        bool dialogShown = false;
        Sta.Run(delegate
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                // An update dialog, were one shown, is noted and closed so the check returns.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (UpdateDialog dialog in Application.OpenForms.OfType<UpdateDialog>().ToList())
                    {
                        dialogShown = true;
                        dialog.Close();
                    }
                };
                timer.Start();
                prompted = window.CheckForUpdates(false, false);
                timer.Stop();
                window.Close();
            }
        });

        Assert.False(prompted);
        Assert.False(dialogShown);
    }

    [Fact]
    public void TheEngineOpensWithTheFormatChosenInAudioSettings()
    {
        WaveFormat opened = null;
        string device = UserSettings.Default.OutputDevice;
        int bits = UserSettings.Default.BitsPerSample;
        int channels = UserSettings.Default.Channels;
        double rate = UserSettings.Default.SampleRate;
        try
        {
            Sta.Run(delegate
            {
                using (MainForm window = new MainForm())
                {
                    window.Show();
                    using (AudioSettingsDialog settings = new AudioSettingsDialog())
                    {
                        settings.Engine = window.Sout;
                        settings.Show();
                        List<ComboBox> choices = settings.Controls.OfType<ComboBox>().ToList();
                        choices[1].SelectedItem = 8;
                        choices[2].SelectedItem = 1;
                        choices[3].SelectedItem = 22050;
                        ((Button)settings.AcceptButton).PerformClick();
                    }
                    window.Close();
                }
                // The next start opens the output with the stored choices.
                using (MainForm window = new MainForm())
                {
                    window.Show();
                    opened = window.Sout.Format;
                    window.Close();
                }
            });
        }
        finally
        {
            UserSettings.Default.OutputDevice = device;
            UserSettings.Default.BitsPerSample = bits;
            UserSettings.Default.Channels = channels;
            UserSettings.Default.SampleRate = rate;
        }

        Assert.Equal(8, opened.BitsPerSample);
        Assert.Equal(1, opened.Channels);
        Assert.Equal(22050, opened.SampleRate);
    }

    [Fact]
    public void TheAddOnDialogListsTheAddOnUnactivatedAndItsActivationFails()
    {
        List<VoiceStoreForm.ProductHolder> listed = null;
        Sta.Run(delegate
        {
            using (VoiceStoreForm store = new VoiceStoreForm())
            {
                store.Show();
                DataGridView grid = (DataGridView)store.Controls.Find("dg_products", true)[0];
                grid.Rows[0].Selected = true;
                ((Button)store.Controls.Find("button_pd_install", true)[0]).PerformClick();
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => (VoiceStoreForm.ProductHolder)r.DataBoundItem).ToList();
            }
        });

        VoiceStoreForm.ProductHolder addOn = Assert.Single(listed);
        Assert.Equal("Character voices", addOn.ProductName);
        Assert.False(addOn.Activated);
    }
}
