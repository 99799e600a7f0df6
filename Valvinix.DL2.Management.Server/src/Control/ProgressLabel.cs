/*
 * Shows a text above a busy bar. While the timer runs, it moves the bar forward every 100 ms and
 * wraps around. Start and Stop pass themselves to the UI thread with Invoke, which waits for them
 * to finish, before they touch the bar or the timer.
 */
using System;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// A text with a busy bar that moves while work goes on. Start and Stop may be called from any
	/// thread.
	/// </summary>
	internal class ProgressLabel : UserControl
	{
		private readonly Label label = new Label();
		private readonly ProgressBar progressBar = new ProgressBar();
		private readonly Timer timer = new Timer();

		public ProgressLabel()
		{
			label.Dock = DockStyle.Top;
			label.Height = 32;
			progressBar.Dock = DockStyle.Top;
			progressBar.Height = 16;
			progressBar.Visible = false;
			this.Controls.Add(progressBar);
			// Both controls dock to the top, and the label is added after the bar so that it sits
			// above it.
			this.Controls.Add(label);
			this.Height = 48;
			timer.Interval = 100;
			// With the bar's default Maximum of 100 the value goes 0, 5, …, 100, then (100 + 5) %
			// 101 = 4, so it wraps and never goes past Maximum.
			timer.Tick += delegate { progressBar.Value = (progressBar.Value + 5) % (progressBar.Maximum + 1); };
		}

		public string LabelText
		{
			set { label.Text = value; }
		}

		public void Start()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(Start));
				return;
			}
			// The bar restarts from zero on each Start.
			progressBar.Value = 0;
			progressBar.Visible = true;
			timer.Start();
		}

		public void Stop()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(Stop));
				return;
			}
			timer.Stop();
			progressBar.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
