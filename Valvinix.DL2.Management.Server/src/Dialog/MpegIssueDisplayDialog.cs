/*
 * Read-only dialog: the caller sets the file name and the issue array before showing it. The list
 * gets one row per issue, with its severity and message. Only the OK button stays visible, and it
 * is bound to Enter.
 */
using System.Windows.Forms;
using Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Lists the encoding errors and warnings that the server found in a media file.
	/// </summary>
	internal class MpegIssueDisplayDialog : BaseDialog
	{
		private Label fileNameLabel;
		private ListView issueListView;

		public MpegIssueDisplayDialog()
		{
			this.fileNameLabel = new Label();
			this.issueListView = new ListView();
			this.fileNameLabel.Dock = DockStyle.Top;
			this.fileNameLabel.Height = 24;
			this.issueListView.Dock = DockStyle.Fill;
			this.issueListView.View = View.Details;
			this.issueListView.FullRowSelect = true;
			this.issueListView.Columns.Add("Severity", 80, HorizontalAlignment.Left);
			this.issueListView.Columns.Add("Message", 480, HorizontalAlignment.Left);
			this.ContentPanel.Controls.Add(this.issueListView);
			// The label is added after the list, so it takes the top strip and the list fills the
			// space that remains.
			this.ContentPanel.Controls.Add(this.fileNameLabel);
			this.Name = "MpegIssueDisplayDialog";
			this.Text = "Media File Issues";
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// Footer 1 is hidden, leaving OK to close the dialog.
			Footer1ButtonVisible = false;
			Footer3ButtonVisible = false;
			Footer4ButtonVisible = false;
			Footer5ButtonVisible = false;
			this.AcceptButton = this.Footer2Button;
			base.OnLoad(e);
		}

		public void SetFileName(string fileName)
		{
			this.fileNameLabel.Text = fileName;
		}

		public void SetIssuesToDisplay(MpegIssue[] issues)
		{
			// Clearing first makes each call replace the rows instead of appending to them. A null
			// array throws in the foreach.
			this.issueListView.Items.Clear();
			foreach (MpegIssue issue in issues)
			{
				this.issueListView.Items.Add(new ListViewItem(new string[] { issue.Severity.ToString(), issue.Message }));
			}
		}

		protected override void HandleOkButton()
		{
			DialogResult = DialogResult.OK;
		}
	}
}
