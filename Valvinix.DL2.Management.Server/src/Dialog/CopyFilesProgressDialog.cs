using System;
using System.IO;
using System.Windows.Forms;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Copies a list of files into a folder (a server share or a local folder) with FileCopy,
	/// showing the file count and the current file's progress. A file that is already there is
	/// overwritten only when the caller says so or the user agrees (CopyFilesDuplicateDialog).
	/// Cancel asks before it stops the copy.
	/// </summary>
	internal class CopyFilesProgressDialog : ProgressDialog, FileCopy.CancelMessageBoxHandler
	{
		private string destinationFolder;
		private string[] fileList = new string[0];
		private bool overwriteExisting;
		private readonly FileCopy fileCopy;

		public CopyFilesProgressDialog()
		{
			this.fileCopy = new FileCopy(this);
			this.fileCopy.CopyFileProgress += new EventHandler<CopyFileProgressEventArgs>(this.fileCopy_CopyFileProgress);
			this.Text = "Copying files";
			this.Footer2ButtonVisible = false;
			this.Footer3ButtonVisible = false;
			this.Footer4ButtonVisible = false;
			this.Footer5ButtonVisible = false;
			this.BackgroundWorker.DoWork += new EventHandler<DoWorkEventArgs>(this.backgroundWorker_DoWork);
			this.BackgroundWorker.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.backgroundWorker_ProgressChanged);
			this.BackgroundWorker.RunWorkerCompleted += new EventHandler<RunWorkerCompletedEventArgs>(this.backgroundWorker_RunWorkerCompleted);
		}

		public void SetDestinationFolderAndFileListToCopy(string destinationFolder, string[] fileList, bool overwriteExisting)
		{
			this.destinationFolder = destinationFolder;
			this.fileList = fileList;
			this.overwriteExisting = overwriteExisting;
		}

		/// <summary>
		/// Runs on the worker: Yes or No answers one file, Yes to all or No to all the rest,
		/// Cancel ends the copy.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			bool? overwrite = this.overwriteExisting ? (bool?)true : null;
			using (new SecureUNCConnectionLock(this.destinationFolder))
			{
				for (int i = 0; i < this.fileList.Length && !this.BackgroundWorker.CancellationPending; i++)
				{
					string file = this.fileList[i];
					string target = this.destinationFolder + "\\" + Path.GetFileName(file);
					this.BackgroundWorker.ReportProgress(0, (i * 100) / this.fileList.Length, String.Format("Copying file {0} of {1}", i + 1, this.fileList.Length));
					if (File.Exists(target) && overwrite != true)
					{
						if (overwrite == false)
						{
							continue;
						}
						CopyFilesDuplicateDialog.CopyFilesDuplicateEnum answer = AskOverwrite(Path.GetFileName(file));
						if (answer == CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.Cancel)
						{
							break;
						}
						if (answer == CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.YesToAll)
						{
							overwrite = true;
						}
						else if (answer == CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.NoToAll)
						{
							overwrite = false;
						}
						if (answer == CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.No || answer == CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.NoToAll)
						{
							continue;
						}
					}
					if (this.fileCopy.CopyFile(file, target) == 0)
					{
						MemoryLogger.LogWriteError("Failed to copy " + file + " to " + target);
						if (this.fileCopy.CancelCopyFile)
						{
							break;
						}
					}
				}
			}
		}

		private CopyFilesDuplicateDialog.CopyFilesDuplicateEnum AskOverwrite(string fileName)
		{
			CopyFilesDuplicateDialog.CopyFilesDuplicateEnum answer = CopyFilesDuplicateDialog.CopyFilesDuplicateEnum.Cancel;
			this.Invoke(new MethodInvoker(delegate
			{
				using (CopyFilesDuplicateDialog dialog = new CopyFilesDuplicateDialog(String.Format("The file \"{0}\" is already there. Overwrite it?", fileName)))
				{
					dialog.ShowDialog(this);
					answer = dialog.Result;
				}
			}));
			return answer;
		}

		private void fileCopy_CopyFileProgress(object sender, CopyFileProgressEventArgs e)
		{
			this.BackgroundWorker.ReportProgress(1, e.Percent100, String.Format("{0} {1}% - ({2:N0}/{3:N0} KB)", e.FileName, e.Percent100, e.ProcessedKilobytes, e.TotalKilobytes));
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.Level == 0)
			{
				SetLevel0Progress(e.Percentage, e.Message);
			}
			else
			{
				SetLevel1Progress(e.Percentage, e.Message);
			}
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Cancel asks FileCopy to stop; it asks the user (ShowDialogBox) before it does.
		/// </summary>
		protected override void HandleFooter1Button()
		{
			this.fileCopy.CancelCopyFile = true;
		}

		/// <summary>
		/// Called by FileCopy on the worker.
		/// </summary>
		public DialogResult ShowDialogBox()
		{
			DialogResult result = DialogResult.No;
			this.Invoke(new MethodInvoker(delegate
			{
				result = MessageBox.Show(this, "Stop copying the files?", "Cancel copy", MessageBoxButtons.YesNo);
			}));
			if (result == DialogResult.Yes)
			{
				this.BackgroundWorker.CancelAsync();
			}
			return result;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The window stays while files are still being copied.
			e.Cancel = this.BackgroundWorker.IsRunning;
			base.OnClosing(e);
		}
	}
}
