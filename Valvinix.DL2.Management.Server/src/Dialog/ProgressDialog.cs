/*
 * Base dialog with two labelled progress bars. OnShown starts the inherited worker with
 * BackgroundWorkerArgument unless it is already running, so a subclass wires DoWork and sets the
 * argument before showing the dialog. The SetLevel methods set control properties directly, so
 * work on the worker reaches them through ProgressChanged, as CopyFilesProgressDialog does.
 */
using System;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Shows two levels of progress while its background worker runs: the dialog starts the
	/// worker with BackgroundWorkerArgument when it is shown, and the caller closes or hides it
	/// when the work is done.
	/// </summary>
	internal class ProgressDialog : BaseDialog
	{
		private Label level0ProgressLabel;
		private ProgressBar level0ProgressBar;
		private Label level1ProgressLabel;
		private ProgressBar level1ProgressBar;

		public ProgressDialog()
		{
			this.level0ProgressLabel = new Label();
			this.level0ProgressBar = new ProgressBar();
			this.level1ProgressLabel = new Label();
			this.level1ProgressBar = new ProgressBar();
			this.level0ProgressLabel.SetBounds(16, 16, 560, 20);
			this.level0ProgressBar.SetBounds(16, 40, 560, 20);
			this.level1ProgressLabel.SetBounds(16, 80, 560, 20);
			this.level1ProgressBar.SetBounds(16, 104, 560, 20);
			this.ContentPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.level0ProgressLabel, this.level0ProgressBar, this.level1ProgressLabel, this.level1ProgressBar });
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "ProgressDialog";
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Showing the dialog again while the worker still runs does not start a second run.
			if (!BackgroundWorker.IsRunning)
			{
				BackgroundWorker.RunWorkerAsync(BackgroundWorkerArgument);
			}
		}

		public bool Level1ProgessVisible
		{
			get { return level1ProgressBar.Visible; }
			set
			{
				// Hides or shows the bar and its label together, for work that has only one level.
				level1ProgressBar.Visible = value;
				level1ProgressLabel.Visible = value;
			}
		}

		public void SetLevel0Progress(int percentage, string text)
		{
			// ProgressBar throws if the value is outside its Minimum to Maximum range, which
			// defaults to 0 to 100.
			level0ProgressBar.Value = percentage;
			level0ProgressLabel.Text = text;
		}

		public void SetLevel1Progress(int percentage, string text)
		{
			level1ProgressBar.Value = percentage;
			level1ProgressLabel.Text = text;
		}
	}
}
