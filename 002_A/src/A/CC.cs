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
    public static class CC
    {
        /// <summary>
        /// Opens a web address in the system's browser.
        /// </summary>
        public static void G(Control owner, string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, url + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Opens a help topic: a file of the Help folder beside the program. A web address or a
        /// mail address is opened as a link.
        /// </summary>
        public static void Z(Control owner, string topic)
        {
            if (topic.Contains("://"))
            {
                G(owner, topic);
            }
            else if (topic.Contains("@"))
            {
                G(owner, "mailto:" + topic);
            }
            else
            {
                G(owner, Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), topic));
            }
        }
    }
}
