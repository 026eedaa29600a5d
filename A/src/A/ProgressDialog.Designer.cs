namespace A
{
    using System.Windows.Forms;

    public sealed partial class ProgressDialog
    {
        /// <summary>
        /// The dialog follows the hub's progress and finish events while it is open; the finish closes it.
        /// </summary>
        public ProgressDialog()
        {
            this.InitializeComponent();
            // With its handle made here, a finish raised by a worker before the dialog is shown is
            // queued to this thread and closes the dialog once it runs.
            this.CreateHandle();
            ScriptController.Current.ProgressChanged += this.UpdateProgress;
            ScriptController.Current.OperationCompleted += this.Finish;
        }

        private void ProgressDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            ScriptController.Current.ProgressChanged -= this.UpdateProgress;
            ScriptController.Current.OperationCompleted -= this.Finish;
        }
    }
}
