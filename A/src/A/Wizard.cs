using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Arguments of a page commit and of the wizard's finish: a handler sets Cancel to stay on the page.
    /// </summary>
    public sealed class WizardCancelEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// One page of the Wizard. Shown is raised each time the page becomes the current one, Commit when
    /// Next leaves it.
    /// </summary>
    public class WizardPage : Panel
    {
        public event EventHandler Shown;
        public event EventHandler<WizardCancelEventArgs> Commit;

        internal void RaiseShown()
        {
            if (Shown != null)
            {
                Shown(this, EventArgs.Empty);
            }
        }

        internal bool RaiseCommit()
        {
            WizardCancelEventArgs args = new WizardCancelEventArgs();
            if (Commit != null)
            {
                Commit(this, args);
            }
            return !args.Cancel;
        }
    }

    /// <summary>
    /// A plain page wizard: the pages in order, one shown at a time, and a button bar with Back, Next
    /// (Finish on the last page) and Cancel. Finish and Cancel end the form's dialog.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly List<WizardPage> pages = new List<WizardPage>();
        private readonly Panel pageArea = new Panel();
        private readonly Panel buttonBar = new Panel();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button cancelButton = new Button();
        private WizardPage current;

        public event EventHandler<WizardCancelEventArgs> Finish;
        public event EventHandler PageChanged;

        public Wizard()
        {
            // The sizes the pages and the bar are laid out for; anchors keep them in place when docked.
            Size = new Size(560, 400);
            pageArea.Size = new Size(560, 360);
            pageArea.Dock = DockStyle.Fill;
            buttonBar.Size = new Size(560, 40);
            buttonBar.Dock = DockStyle.Bottom;
            cancelButton.Text = "Cancel";
            nextButton.Text = "Next >";
            backButton.Text = "< Back";
            cancelButton.Anchor = nextButton.Anchor = backButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.Size = nextButton.Size = backButton.Size = new Size(75, 23);
            cancelButton.Location = new Point(475, 8);
            nextButton.Location = new Point(390, 8);
            backButton.Location = new Point(312, 8);
            buttonBar.Controls.Add(backButton);
            buttonBar.Controls.Add(nextButton);
            buttonBar.Controls.Add(cancelButton);
            backButton.Click += delegate { Back(); };
            nextButton.Click += delegate { Next(); };
            cancelButton.Click += delegate { CloseForm(DialogResult.Cancel); };
            Controls.Add(pageArea);
            Controls.Add(buttonBar);
        }

        /// <summary>The pages in the order Next walks them.</summary>
        public List<WizardPage> Pages
        {
            get { return pages; }
        }

        /// <summary>Enables or disables Next (Finish on the last page).</summary>
        public bool NextEnabled
        {
            get { return nextButton.Enabled; }
            set { nextButton.Enabled = value; }
        }

        /// <summary>Enables or disables Back.</summary>
        public bool BackEnabled
        {
            get { return backButton.Enabled; }
            set { backButton.Enabled = value; }
        }

        /// <summary>Adds a page at the end.</summary>
        public void AddPage(WizardPage page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            pages.Add(page);
            pageArea.Controls.Add(page);
        }

        /// <summary>Makes the page the current one.</summary>
        public void ShowPage(WizardPage page)
        {
            if (current != null)
            {
                current.Visible = false;
            }
            current = page;
            int index = pages.IndexOf(page);
            page.Visible = true;
            page.BringToFront();
            backButton.Enabled = index > 0;
            nextButton.Enabled = true;
            nextButton.Text = index == pages.Count - 1 ? "Finish" : "Next >";
            page.RaiseShown();
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Commits the current page and moves to the next one, or finishes on the last page.</summary>
        public void Next()
        {
            if (current == null || !current.RaiseCommit())
            {
                return;
            }
            int index = pages.IndexOf(current);
            if (index < pages.Count - 1)
            {
                ShowPage(pages[index + 1]);
                return;
            }
            WizardCancelEventArgs args = new WizardCancelEventArgs();
            if (Finish != null)
            {
                Finish(this, args);
            }
            if (!args.Cancel)
            {
                CloseForm(DialogResult.OK);
            }
        }

        public void Back()
        {
            int index = pages.IndexOf(current);
            if (index > 0)
            {
                ShowPage(pages[index - 1]);
            }
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (current == null && pages.Count > 0)
            {
                ShowPage(pages[0]);
            }
        }
    }
}
