/*
 * Shows a progress window for a long operation driven from other threads. UpdateProgress sets the
 * title, message and bar, then refreshes the elapsed and remaining time; Finish closes the window
 * with OK or Cancel. When called from another thread, both methods re-post themselves to the UI
 * thread. The Load handler records the start time that every estimate is measured from. Cancelled
 * tells the caller whether the user pressed Cancel or the operation finished as aborted.
 */
namespace A
{
    using ZalriDor.ScreenplayViewer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class ProgressDialog : Form
    {
        /// <summary>
        /// Set by the Cancel button or by Finish, and read through Cancelled once the window has
        /// closed.
        /// </summary>
        private bool _cancelled;
        private IContainer components;
        private ProgressBar progressBar;
        private Button cancelButton;
        private Label titleLabel;
        private Label timeLabel;
        private Label messageLabel;
        private DateTime _startTime;
        /// <summary>
        /// Only UpdateElapsedTime writes this, so ElapsedTime returns the value from the last
        /// progress update, not a live reading.
        /// </summary>
        private TimeSpan _elapsed;
        private float _percent;

        public string Title
        {
            set
            {
                this.titleLabel.Text = value;
            }
        }

        public string MessageText
        {
            set
            {
                this.messageLabel.Text = value;
            }
        }

        public bool Cancelled
        {
            get
            {
                return this._cancelled;
            }
        }

        public float Percent
        {
            set
            {
                this._percent = value;
                // The cast truncates and the bar is capped at 100, so 142.9 shows 100 and 42.9
                // shows 42. The unclamped value is kept for Percent and the time estimate.
                // Negative values go to the bar unchanged.
                int num = Math.Min((int) this._percent, 100);
                this.progressBar.Value = num;
            }
            get
            {
                return this._percent;
            }
        }

        public ProgressBarStyle ProgressStyle
        {
            set
            {
                this.progressBar.Style = value;
            }
        }

        public TimeSpan ElapsedTime
        {
            get
            {
                return this._elapsed;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Set before Close so that Cancelled already reads true while the window is closing.
            this._cancelled = true;
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void UpdateProgress(object sender, string title, string message, float percent)
        {
            if (base.InvokeRequired)
            {
                ProgressInfoHandler updateHandler = new ProgressInfoHandler(this.UpdateProgress);
                // Waiting on the handle blocks the reporting thread until the UI thread has
                // applied this update, so the thread cannot run ahead of the display.
                this.BeginInvoke(updateHandler, new object[] { sender, title, message, percent }).AsyncWaitHandle.WaitOne();
                return;
            }
            try
            {
                // An empty title or message keeps the current label text. Any exception in this
                // block is discarded, and the rest of that update is skipped.
                if (title.Length > 0)
                {
                    this.Title = title;
                }
                if (message.Length > 0)
                {
                    this.MessageText = message;
                }
                this.Percent = percent;
                this.UpdateElapsedTime();
            }
            catch
            {
            }
        }

        private void UpdateElapsedTime()
        {
            this._elapsed = DateTime.Now - this._startTime;
            // With no progress yet there is nothing to extrapolate from, and the division below
            // would be by zero, so the time label keeps its text.
            if (this.Percent > 0f)
            {
                // Adding the span to DateTime.MinValue turns it into a DateTime, so it can be
                // formatted with a time pattern.
                DateTime time = DateTime.MinValue.Add(this._elapsed);
                // Remaining time is elapsed × 100 / percent − elapsed. For example, 30 s elapsed
                // at 25% gives 120 s in total, so 90 s remain; past 100% none remains.
                long num = ((long) ((this._elapsed.Ticks * 100L) / Math.Min(this.Percent, 100f))) - this._elapsed.Ticks;
                DateTime time2 = DateTime.MinValue.Add(new TimeSpan(num));
                string str = time.ToString(StringTable.G(5303));
                string str2 = time2.ToString(StringTable.G(5303));
                this.timeLabel.Text = string.Format(Messages.PROGRESS_ELAPSED_TIME, str, str2);
            }
        }

        private void Finish(object sender, bool aborted)
        {
            if (base.InvokeRequired)
            {
                OperationCompletedHandler finishHandler = new OperationCompletedHandler(this.Finish);
                // Unlike UpdateProgress, the caller does not wait here; the window closes when the
                // UI thread reaches the posted call.
                this.BeginInvoke(finishHandler, new object[] { sender, aborted });
            }
            else
            {
                this._cancelled = aborted;
                base.DialogResult = aborted ? DialogResult.Cancel : DialogResult.OK;
                base.Close();
            }
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            // Estimates count from the moment the window loads, not from when it was constructed.
            this._startTime = DateTime.Now;
            this.timeLabel.Text = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.cancelButton = new Button();
            this.titleLabel = new Label();
            this.messageLabel = new Label();
            this.timeLabel = new Label();
            base.SuspendLayout();
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(13, 80);
            this.progressBar.Name = StringTable.G(5318);
            this.progressBar.Size = new Size(0x158, 0x17);
            this.progressBar.TabIndex = 0;
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new Point(0x11c, 0x6d);
            this.cancelButton.Name = StringTable.G(2435);
            this.cancelButton.Size = new Size(0x4b, 0x17);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = StringTable.G(5343);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            this.titleLabel.AutoSize = true;
            this.titleLabel.FlatStyle = FlatStyle.System;
            this.titleLabel.Font = new Font(StringTable.G(1071), 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.titleLabel.Location = new Point(12, 9);
            this.titleLabel.Name = StringTable.G(5358);
            this.titleLabel.Size = new Size(0x47, 0x11);
            this.titleLabel.TabIndex = 2;
            this.titleLabel.Text = StringTable.G(5377);
            this.messageLabel.AutoEllipsis = true;
            this.messageLabel.FlatStyle = FlatStyle.System;
            this.messageLabel.Location = new Point(12, 0x26);
            this.messageLabel.Name = StringTable.G(5394);
            this.messageLabel.Size = new Size(0x15b, 0x27);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.Text = StringTable.G(5409);
            this.messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.timeLabel.AutoSize = true;
            this.timeLabel.Location = new Point(15, 0x77);
            this.timeLabel.Name = StringTable.G(5444);
            this.timeLabel.Size = new Size(0x38, 13);
            this.timeLabel.TabIndex = 4;
            this.timeLabel.Text = StringTable.G(5473);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x171, 0x90);
            this.ControlBox = false;
            base.Controls.Add(this.timeLabel);
            base.Controls.Add(this.messageLabel);
            base.Controls.Add(this.titleLabel);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.progressBar);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.G(5492);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.G(5515);
            base.Load += new EventHandler(this.ProgressDialog_Load);
            base.FormClosed += new FormClosedEventHandler(this.ProgressDialog_FormClosed);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
