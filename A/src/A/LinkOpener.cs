using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Opens links, mail addresses and help topics with the system's programs. A failure to open
    /// is shown to the user.
    /// </summary>
    public static class LinkOpener
    {
        /// <summary>
        /// Opens a web address in the system's browser (a file or mail address in its program).
        /// Outside Windows the desktop's opener, xdg-open, does it; its exit code within two
        /// seconds tells a failure.
        /// </summary>
        public static void Open(Control owner, string url)
        {
            string failure = null;
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    Process.Start(url);
                }
                else
                {
                    ProcessStartInfo info = new ProcessStartInfo("xdg-open", "\"" + url + "\"");
                    info.UseShellExecute = false;
                    Process opener = Process.Start(info);
                    if (opener.WaitForExit(2000) && opener.ExitCode != 0)
                    {
                        failure = "No program could open it.";
                    }
                }
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
            if (failure != null)
            {
                MessageBox.Show(owner, url + Environment.NewLine + failure);
            }
        }

        /// <summary>
        /// Opens a help topic: a file of the Help folder beside the program. A web address or a
        /// mail address is opened as a link.
        /// </summary>
        public static void OpenHelp(Control owner, string topic)
        {
            if (topic.Contains("://"))
            {
                Open(owner, topic);
            }
            else if (topic.Contains("@"))
            {
                Open(owner, "mailto:" + topic);
            }
            else
            {
                Open(owner, Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), topic));
            }
        }
    }
}
