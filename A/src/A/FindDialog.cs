using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// The Find box: the text to look for in the script. Find Next (Enter) closes it with OK.
    /// </summary>
    public sealed class FindDialog : Form
    {
        private readonly TextBox findTextBox = new TextBox();

        public FindDialog(string text)
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 75);
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, 15);
            label.Text = "Find what:";
            findTextBox.Location = new Point(80, 12);
            findTextBox.Width = 238;
            findTextBox.Text = text;
            findTextBox.SelectAll();
            Button findButton = new Button();
            findButton.Text = "Find Next";
            findButton.DialogResult = DialogResult.OK;
            findButton.Location = new Point(162, 42);
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(243, 42);
            Controls.Add(findTextBox);
            Controls.Add(label);
            Controls.Add(findButton);
            Controls.Add(cancelButton);
            AcceptButton = findButton;
            CancelButton = cancelButton;
        }

        public string SearchText
        {
            get { return findTextBox.Text; }
        }
    }
}
