using System;
using System.Windows.Forms;

namespace A
{
    static class Program
    {
        /// <summary>
        /// The window turns on drag and drop, which needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
