/*
 * Three-page wizard that builds a .dlc zip archive from a fixture's public content: page 0 takes
 * the target path, page 1 runs the background worker, and page 2 shows the result. Next on page 0
 * validates the path and creates the file, and selecting page 1 starts the worker. StartWork
 * writes the content DMX XML as the first entry, then streams each public file in sorted
 * folder/name order, reporting overall progress on level 0 and per-file progress on level 1. The
 * completion message is copied to the last page and the wizard advances. Closing while the worker
 * runs requests cancellation instead, which StartWork checks after the DMX fetch and after each
 * file.
 */
using System;
using Valvinix.DL2.Management.Services.Client;

using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools.Common;
using ICSharpCode.SharpZipLib.Zip;

using Valvinix.DL2.Tools;
using Config = Valvinix.DL2.Tools.Config;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// TreeNode subclass that adds no members of its own.
	/// </summary>
	internal class ContentWizardNodeData : System.Windows.Forms.TreeNode
	{
		public ContentWizardNodeData()
		{
		}		
	}

	/// <summary>
	/// FixtureData must be assigned before the wizard is shown, because OnLoad and StartWork read
	/// its name, IP address and share paths.
	/// </summary>
	internal class CreateZipContentWizard : BaseWizard
	{
		private FixtureData fixtureData;

        private System.Windows.Forms.Button upgradeFileButton;
        private System.Windows.Forms.Label page1Title;
        private System.Windows.Forms.Label level1ProgressLabel;
        private System.Windows.Forms.ProgressBar level1ProgressBar;
        private System.Windows.Forms.ProgressBar level0ProgressBar;
        private System.Windows.Forms.Label level0ProgressLabel;
        private System.Windows.Forms.TextBox zipFileTextBox;
        private System.Windows.Forms.Button zipFileButton;
        private System.Windows.Forms.Label page2Title;
        private System.Windows.Forms.Label page3Title;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Copied from the text box when page 1 is selected, so the worker keeps using that path
        /// even if the text box changes afterwards.
        /// </summary>
        string zipFilePath = "";
        /// <summary>
        /// Number of 1 KB read chunks between per-file progress reports; the constructor may
        /// replace it from the DialogProgressThrottle config value.
        /// </summary>
        int dialogProgressThrottle = 10;

        // Convert bytes to megabytes
        readonly long CONVERT_TO_MB = 1048576L;
        private BaseWizardPage tabPage1;
        private BaseWizardPage tabPage2;
        private BaseWizardPage tabPage3;
       

		public CreateZipContentWizard()
		{
			InitializeComponent();
            Closing += new System.ComponentModel.CancelEventHandler(CreateZipContentWizard_Closing);

            if (!DesignMode)
            {
                Text = "Create Content Archive Wizard";

                dialogProgressThrottle = Config.Instance().GetConfigInt("DialogProgressThrottle", dialogProgressThrottle);
            }
		}

		/// <summary>
		/// Disposes the designer components container when there is one, then the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabPage1 = new BaseWizardPage();
            this.zipFileButton = new System.Windows.Forms.Button();
            this.page1Title = new System.Windows.Forms.Label();
            this.zipFileTextBox = new System.Windows.Forms.TextBox();
            this.upgradeFileButton = new System.Windows.Forms.Button();
            this.tabPage2 = new BaseWizardPage();
            this.page2Title = new System.Windows.Forms.Label();
            this.level1ProgressLabel = new System.Windows.Forms.Label();
            this.level1ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressLabel = new System.Windows.Forms.Label();
            this.tabPage3 = new BaseWizardPage();
            this.page3Title = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            // 
            // TabControl
            // 
            this.AddPageToWizard(this.tabPage1);
            this.AddPageToWizard(this.tabPage2);
            this.AddPageToWizard(this.tabPage3);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.zipFileButton);
            this.tabPage1.Controls.Add(this.page1Title);
            this.tabPage1.Controls.Add(this.zipFileTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(584, 229);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Choose Zip";
            // 
            // zipFileButton
            // 
            this.zipFileButton.Location = new System.Drawing.Point(384, 48);
            this.zipFileButton.Name = "zipFileButton";
            this.zipFileButton.TabIndex = 11;
            this.zipFileButton.Text = "Browse";
            this.zipFileButton.Click += new System.EventHandler(this.zipFileButton_Click);
            // 
            // page1Title
            // 
            this.page1Title.Location = new System.Drawing.Point(16, 16);
            this.page1Title.Name = "page1Title";
            this.page1Title.Size = new System.Drawing.Size(560, 24);
            this.page1Title.TabIndex = 10;
            this.page1Title.Text = "Specify the content archive file ...";
            // 
            // zipFileTextBox
            // 
            this.zipFileTextBox.Location = new System.Drawing.Point(16, 48);
            this.zipFileTextBox.Name = "zipFileTextBox";
            this.zipFileTextBox.Size = new System.Drawing.Size(352, 20);
            this.zipFileTextBox.TabIndex = 9;
            this.zipFileTextBox.Text = "C:\\Content.zip";
            // 
            // upgradeFileButton
            // 
            this.upgradeFileButton.Location = new System.Drawing.Point(0, 0);
            this.upgradeFileButton.Name = "upgradeFileButton";
            this.upgradeFileButton.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.page2Title);
            this.tabPage2.Controls.Add(this.level1ProgressLabel);
            this.tabPage2.Controls.Add(this.level1ProgressBar);
            this.tabPage2.Controls.Add(this.level0ProgressBar);
            this.tabPage2.Controls.Add(this.level0ProgressLabel);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(584, 229);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Zip";
            // 
            // page2Title
            // 
            this.page2Title.Location = new System.Drawing.Point(16, 16);
            this.page2Title.Name = "page2Title";
            this.page2Title.Size = new System.Drawing.Size(552, 24);
            this.page2Title.TabIndex = 18;
            this.page2Title.Text = "Creating content archive ...";
            // 
            // level1ProgressLabel
            // 
            this.level1ProgressLabel.Location = new System.Drawing.Point(88, 136);
            this.level1ProgressLabel.Name = "level1ProgressLabel";
            this.level1ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level1ProgressLabel.TabIndex = 17;
            this.level1ProgressLabel.Text = "level1ProgressLabel";
            // 
            // level1ProgressBar
            // 
            this.level1ProgressBar.Location = new System.Drawing.Point(88, 168);
            this.level1ProgressBar.Name = "level1ProgressBar";
            this.level1ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level1ProgressBar.TabIndex = 16;
            // 
            // level0ProgressBar
            // 
            this.level0ProgressBar.Location = new System.Drawing.Point(88, 96);
            this.level0ProgressBar.Name = "level0ProgressBar";
            this.level0ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level0ProgressBar.TabIndex = 15;
            // 
            // level0ProgressLabel
            // 
            this.level0ProgressLabel.Location = new System.Drawing.Point(88, 64);
            this.level0ProgressLabel.Name = "level0ProgressLabel";
            this.level0ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level0ProgressLabel.TabIndex = 14;
            this.level0ProgressLabel.Text = "level0ProgressLabel";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.page3Title);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(584, 229);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Done";
            // 
            // page3Title
            // 
            this.page3Title.Location = new System.Drawing.Point(16, 16);
            this.page3Title.Name = "page3Title";
            this.page3Title.Size = new System.Drawing.Size(552, 200);
            this.page3Title.TabIndex = 15;
            this.page3Title.Text = "Done";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "dlc";
            // 
            // CreateZipContentWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 371);         
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateZipContentWizard";
            this.Text = "";
            System.Drawing.Point locPoint = new System.Drawing.Point(RightmostScreen().Location.X + 10, 20);
            this.Location  = locPoint;
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Pages are filled here rather than in the constructor because they read fixtureData,
        /// which can only be set after construction.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if(!DesignMode)
            {
				CreatePage1();
				CreatePage2();
	            
                // Disable back button
                BackButtonEnabled = false;
            }

            base.OnLoad(e);
        }


        /// <summary>
        /// Returns the screen with the largest left X. Screens at X 0 or less are never chosen,
        /// which leaves an empty rectangle if no screen lies further right.
        /// </summary>
        internal static System.Drawing.Rectangle RightmostScreen()
        {
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Bounds.Location.X > bounds.Location.X)
                {
                    bounds = screen.Bounds;
                }
            }
            return bounds;
        }

        /// <summary>
        /// Keeps the wizard 10 pixels inside the rightmost screen's left edge and never above Y 0.
        /// A corrected Location re-enters this handler, which then falls through to base.
        /// </summary>
        protected override void OnLocationChanged(System.EventArgs e)
        {
            System.Drawing.Rectangle rightScreen = RightmostScreen();

            if (Location.X < rightScreen.Location.X)
            {
                int y = Location.Y;
                if (y < 0)
                {
                    y = 0;
                }
                Location = new System.Drawing.Point(rightScreen.Location.X + 10, y);
            }
            else if (Location.Y < 0)
            {
                Location = new System.Drawing.Point(Location.X, 0);
            }
            else
                base.OnLocationChanged(e);
        }
		/// <summary>
		/// Restores the path last saved under CreateZipContentWizardFile, with an empty fallback.
		/// </summary>
		private void CreatePage1()
		{
			zipFileTextBox.Text		= MainClass.GetSetting("CreateZipContentWizardFile", "");
            page1Title.Text         = String.Format("Specify the archive file to generate from content on \"{0}\"", fixtureData.FixtureName);
		}

        /// <summary>
        /// Clears both progress bars and labels so a run starts from zero.
        /// </summary>
        private void CreatePage2()
        {
            // Dialog Resets
            level0ProgressBar.Value = 0;
            level0ProgressLabel.Text  = "";

            level1ProgressBar.Value = 0;
            level1ProgressLabel.Text  = "";

            string headingLabel = string.Format("Creating content archive from \"{0}\"", fixtureData.FixtureName);
            page2Title.Text = headingLabel;
        }

		public FixtureData FixtureData 
		{
			set 
			{
				fixtureData = value;
			}
        }

        /// <summary>
        /// Cancel only stores the typed path, so CreatePage1 can restore it next time.
        /// </summary>
        protected override void HandleCancelButton()
        {
            MainClass.SetSetting("CreateZipContentWizardFile", zipFileTextBox.Text);
        }

        // Intercept Dialog close action during operation.
        private void CreateZipContentWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Cannot close the form while background thread is working !
            if (backgroundWorker.IsRunning)
            {
                // Cancel is disabled so the request is not repeated. e.Cancel keeps the form open
                // until StartWork sees CancellationPending and the completion handler moves to the
                // last page.
                CancelButtonEnabled = false;
                backgroundWorker.CancelAsync();
                backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Saves the path on every Next. On page 0, the path must end in .dlc (case-insensitive,
        /// with surrounding spaces ignored), and an existing file must be confirmed for overwrite.
        /// The file is then created empty, so a bad path fails here with a message rather than
        /// later in the worker. On page 2, the wizard is hidden.
        /// </summary>
        protected override void HandleNextButton()
        {
            MainClass.SetSetting("CreateZipContentWizardFile", zipFileTextBox.Text);        
			if(SelectedPageIndex == 0) 
			{
				try
				{
					// Check for extension
					if( ! zipFileTextBox.Text.ToUpper().Trim().EndsWith(".DLC") )
					{
                        System.Windows.Forms.MessageBox.Show("Invalid name, archive must have .dlc extension.");
						return;
					}
					
                    // Check for existing file
                    if(System.IO.File.Exists(zipFileTextBox.Text) &&
                       System.Windows.Forms.DialogResult.Cancel == System.Windows.Forms.MessageBox.Show(string.Format("There is already an archive named {0} at this location, overwrite?", new System.IO.FileInfo(zipFileTextBox.Text).Name),
                       "Warning",
                       System.Windows.Forms.MessageBoxButtons.OKCancel))
					{
						return;
					}
					
					// Create empty zip file
                    System.IO.File.CreateText(zipFileTextBox.Text).Close();
                    
					// Reached only when the file could be created; selecting page 1 then starts
					// the worker through HandleNewPageSelection.
					NextPage();
				}
				catch(Exception exception)
				{
                    MemoryLogger.LogWriteException(exception);
                    System.Windows.Forms.MessageBox.Show("Failed creating archive.");
				}
			} 
			else if(SelectedPageIndex == 1) 
			{
				// Do nothing Zip is Running

			}
			else if(SelectedPageIndex == 2) 
			{
				this.Hide();
			}
		}

        protected override void HandleBackButton()
        {
			BackPage();
        }

        /// <summary>
        /// Every page first gets Next and Cancel enabled, with Next labelled Next. Page 1 then
        /// disables Next, so it can only be left by the worker finishing or by a cancel. Page 2
        /// relabels Next as Finish and disables Cancel.
        /// </summary>
        protected override void HandleNewPageSelection()
        {
            // Set default values
			SetNextTextToNext();

            NextButtonEnabled = true;
            CancelButtonEnabled = true;

            // Zip Page
            if(SelectedPageIndex == 1) 
			{
				NextButtonEnabled	= false;
				CancelButtonEnabled = true;

				// Convenience vars
				zipFilePath = zipFileTextBox.Text;

				// Start the Background Thread
				backgroundWorker.RunWorkerAsync();
			}

			// Done Page
			else if(SelectedPageIndex == 2) 
			{
				SetNextTextToFinish();
				NextButtonEnabled	= true;
				CancelButtonEnabled = false;
			}
		}

		/// <summary>
		/// Appends .dlc when the chosen name lacks it, so "backup" becomes "backup.dlc" and the
		/// page-0 extension check passes.
		/// </summary>
		private void zipFileButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog(ParentForm);
            if (result == System.Windows.Forms.DialogResult.OK)
			{
                if(!saveFileDialog.FileName.ToUpper().Trim().EndsWith(".DLC"))
                {
                    saveFileDialog.FileName += ".dlc";
                }
                zipFileTextBox.Text = saveFileDialog.FileName;
			}
		}
        #region Background Worker Thread Methods
        /// <summary>
        /// Resets both progress levels to 0 before StartWork. Anything StartWork lets escape is
        /// logged and shown in a message box.
        /// </summary>
        protected override void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Set thread message
                backgroundWorker.ReportProgress(0, 0, "Starting");
                backgroundWorker.ReportProgress(1, 0, "");

                try
                {
                    StartWork();
                }
                catch (Exception x)
                {
                    MemoryLogger.LogWriteException(x);
                    System.Windows.Forms.MessageBox.Show("Error creating archive.");
                }
            }
            catch (Exception x)
            {
                MemoryLogger.LogWriteException(x);
            }
        }

        /// <summary>
        /// Level 0 drives the overall bar and label, and level 1 drives the current-file pair;
        /// other levels are ignored. DoEvents lets the form repaint between reports.
        /// </summary>
        protected override void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.Level == 0)
            {
                level0ProgressBar.Value = e.Percentage;
                level0ProgressLabel.Text = e.Message;
            }
            else if (e.Level == 1)
            {
                level1ProgressBar.Value = e.Percentage;
                level1ProgressLabel.Text = e.Message;
            }
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Shows the text StartWork passed to ReportCompletionMessage, which it does before each of
        /// its returns, by advancing from page 1 to page 2.
        /// </summary>
        protected override void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set completion message
            page3Title.Text = e.CompletionMessage;

            NextPage();
        }
        #endregion

        /// <summary>
        /// Connects to the public folder share, fetches the DMX XML and writes it as
        /// ContentDmx.xml, then lists, sizes and archives every public file. The outer catch closes
        /// any open streams, deletes the partial archive and reports an error, and finally tears
        /// down the share connections.
        /// </summary>
        void StartWork()
        {

            ZipOutputStream output = null;
            System.IO.FileStream input = null;
            try
            {
                Tools.SecureUNCConnection.EstablishConnection(fixtureData.PublicFolderShare);
                
                int percentage = 1;
                string message = string.Format("Creating content archive from \"{0}\"", fixtureData.FixtureName);

                // Now create archive
                BackgroundWorker.ReportProgress(0, percentage, message);

                // Write the content DMX values for pose and animation
                percentage = 0;
                message = string.Format("Copying DMX Values...");
                BackgroundWorker.ReportProgress(1, percentage, message);

                ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
                string contentDmxString = contentService.GetAllPublicContentDmx();
                // First cancellation check, made before the archive is opened.
                if (backgroundWorker.CancellationPending)
                {
                    backgroundWorker.ReportCompletionMessage(string.Format("Cancelled archive creation from \"{0}\"", fixtureData.FixtureName));
                    return;
                }

                try
                {
                    // File.Create replaces the empty file made on page 0.
                    output = new ZipOutputStream(System.IO.File.Create(zipFilePath));

                    byte[] contentDmxStringData = new System.Text.UTF8Encoding().GetBytes(contentDmxString);
                    ZipEntry contentDmxStringEntry = new ZipEntry("ContentDmx.xml");

                    output.PutNextEntry(contentDmxStringEntry);
                    output.Write(contentDmxStringData, 0, contentDmxStringData.Length);
                }
                catch (Exception x)
                {
                    MemoryLogger.LogWriteException(x);
                    backgroundWorker.ReportCompletionMessage(string.Format("Error while creating archive from \"{0}\".\nMessage: {1}", fixtureData.FixtureName, x.Message));
                    return;
                }

                //--------- Calculate Zip Size
                // Build sorted file list
                System.Collections.SortedList sourceFileDataList = GetSortedFileList(fixtureData);

                // Calculate total data size for user feedback
                long totalCompressedBytesWrote = 0;
                long totalSize = GetSizeOfFileSystemItemsInList(sourceFileDataList);

                // Determine how much space we may need (mb)
                long sizeInBytesRequired = totalSize;
                long itemCount = sourceFileDataList.Count;

                // Integer division truncates to whole megabytes, so 5,500,000 bytes gives 5 MB for
                // comparison with the free space in MB.
                int sizeInMegabytesRequired = (int)(sizeInBytesRequired / CONVERT_TO_MB);
                if (sizeInMegabytesRequired < 0)
                {
                    sizeInMegabytesRequired = 1;
                }


                // Do we have enough room on local disk to create archive ?
                string driveLetter = System.IO.Directory.GetDirectoryRoot(zipFilePath);
                // The first character of the directory root, such as "C" from "C:\", is the drive
                // letter passed to the free-space check and shown in its message.
                driveLetter = driveLetter.Substring(0, 1);
                int freeDiskSpaceMb = Valvinix.DL2.Tools.FileSystemTools.GetFreeDiskSpaceInMegs(driveLetter);
                if (freeDiskSpaceMb < sizeInMegabytesRequired)
                {
                    backgroundWorker.ReportCompletionMessage(string.Format("Cannot create archive from \"{0}\"\nNote enough free disk space! {1} MB available, {2} MB required on drive {3}:\\.",
                            fixtureData.FixtureName,
                            freeDiskSpaceMb,
                            sizeInMegabytesRequired,
                            driveLetter));

                    return;
                }



                // Walk list and build zip
                int currentItem = 0;
                // Keys come out in SortedList order, so entries are written in folder/name order,
                // each under PublicFolder/<folder>/<name>.
                foreach (string key in sourceFileDataList.Keys)
                {
                    // currentItem is 1-based, so the overall percentage counts the file being
                    // started: item 3 of 8 gives (int)37.5 = 37, and the last item gives 100.
                    currentItem++;
                    FileData fileDataItem = sourceFileDataList[key] as FileData;
                    string sourceFilePath = fileDataItem.SharePath;
                    string desiredName = string.Format("PublicFolder/{0}/{1}", fileDataItem.Folder, fileDataItem.Name);

                    // Notify observers
                    percentage = (int)(100f * ((float)currentItem / (float)itemCount));
                    message = string.Format("Archiving - {0}% - ({1}/{2})", percentage, currentItem, itemCount);
                    BackgroundWorker.ReportProgress(0, percentage, message);

                    percentage = 0;
                    // Resets the per-file line before any bytes of this file are read.
                    message = string.Format("{0} - {1}% - ({2}/{3})", key, 0, 0, 0);
                    BackgroundWorker.ReportProgress(1, percentage, message);

                    // Create zip entry
                    ZipEntry entry = new ZipEntry(desiredName);
                    output.PutNextEntry(entry);

                    long totalCompressedBytesWroteAtFileStart = totalCompressedBytesWrote;

                    // Adding file to zip
                    input = System.IO.File.OpenRead(sourceFilePath);
                    MemoryLogger.LogWriteInfo("FilePath = " + sourceFilePath.ToString());
                    MemoryLogger.LogWriteInfo("Size = " + input.Length.ToString());


                    // Write content to archive file
                    byte[] buffer = new byte[1024];

                    // One read happens before the loop, so an empty file skips the loop entirely.
                    int bytesRead = input.Read(buffer, 0, buffer.Length);
                    int totalBytesReadFromFile = bytesRead;

                    int loopCount = 0; // For % indication

                    // Each pass writes the chunk in hand, then reads the next, and reports only on
                    // every dialogProgressThrottle-th pass. With the default of 10 and a
                    // 25,600-byte file, reports come at passes 10 and 20. Since the next read has
                    // already been counted, they show 11,264 and 21,504 bytes, or 44% and 84%.
                    while (bytesRead != 0)
                    {
                        loopCount++;
                        totalCompressedBytesWrote += bytesRead;
                        output.Write(buffer, 0, bytesRead);
                        bytesRead = input.Read(buffer, 0, buffer.Length);
                        totalBytesReadFromFile += bytesRead;

                        // Report percentage

                        if (loopCount % dialogProgressThrottle == 0)
                        {
                            percentage = (int)(((float)totalBytesReadFromFile / (float)fileDataItem.Size) * 100f);
                            message = string.Format("{0} {1}% - ({2}/{3} KB)", key, percentage, String.Format("{0:N0}", totalBytesReadFromFile / 1024), String.Format("{0:N0}", fileDataItem.Size / 1024));
                            BackgroundWorker.ReportProgress(1, percentage, message);
                        }
                    }
                    // The file stream is closed and cleared after each file, so the outer catch
                    // closes only a stream still open.
                    input.Close();
                    input = null;

                    // ReCalculate the bytes wrote
                    totalCompressedBytesWrote = totalCompressedBytesWroteAtFileStart + fileDataItem.Size;

                    // Check if cancel was pressed
                    if (backgroundWorker.CancellationPending)
                    {
                        // On cancel, the archive is finished, closed and deleted, so no partial
                        // .dlc file remains.
                        output.Finish();
                        output.Close();
                        System.IO.File.Delete(zipFilePath);
                        backgroundWorker.ReportCompletionMessage(string.Format("Cancelled archive creation from \"{0}\"", fixtureData.FixtureName));
                        return;
                    }
                }
                // Finish writes the trailing zip directory, and Close then releases the file.
                output.Finish();
                output.Close();
                backgroundWorker.ReportCompletionMessage(string.Format("Successfully created archive {0} from \"{1}\"\n", zipFilePath, fixtureData.FixtureName));
            }
            catch (Exception x)
            {
                MemoryLogger.LogWriteException(x);
                // Cleanup errors are logged on their own, so they neither hide the original
                // failure nor stop the partial archive from being deleted.
                try
                {
                    if (output != null)
                    {
                        output.Finish();
                        output.Close();
                    }
                    if (input != null)
                    {
                        input.Close();
                    }
                }
                catch (Exception xx)
                {
                    MemoryLogger.LogWriteException(xx);
                }
                // Delete failed archive
                if (System.IO.File.Exists(zipFilePath))
                {
                    System.IO.File.Delete(zipFilePath);
                }
                backgroundWorker.ReportCompletionMessage(string.Format("Error occurred while creating archive from \"{0}\"", fixtureData.FixtureName));
            }
            finally
            {
                // Runs on every path, including each early return above.
                Tools.SecureUNCConnection.TearDownConnection(fixtureData.PublicFolderShare);
                Tools.SecureUNCConnection.TearDownConnection(fixtureData.PublicObjectShare);
            }

        }



        /// <summary>
        /// Sums the Size of every entry; the total sets the disk space required.
        /// </summary>
        private static long GetSizeOfFileSystemItemsInList(System.Collections.SortedList sourceFileDataList)
        {
            long totalSize = 0;
            foreach (string key in sourceFileDataList.Keys)
            {
                FileSystemContentDataEntry sourceItem = sourceFileDataList[key] as FileSystemContentDataEntry;
                totalSize += sourceItem.Size;
            }
            return totalSize;
        }
        /// <summary>
        /// Asks the content service for every public folder, then for each folder's files, and keys
        /// them "folder/name". SortedList.Add throws on a duplicate key, which would send StartWork
        /// down its error path.
        /// </summary>
        private static System.Collections.SortedList GetSortedFileList(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
        {
            // Capture all folders
            Valvinix.DL2.Management.Services.Client.ContentService.ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
            FolderData[] folders = contentService.GetPublicFolderDataList();

            // Build file path list
            System.Collections.SortedList unSortedFiles = new System.Collections.SortedList();
            foreach (FolderData folder in folders)
            {
                FileData[] files = contentService.GetPublicFileDataList(folder.Name);

                foreach (FileData file in files)
                {
                    unSortedFiles.Add(String.Format("{0}/{1}", file.Folder, file.Name), file);
                }
            }
            
            MemoryLogger.LogWriteInfo("Count = " + unSortedFiles.Count.ToString());
            return unSortedFiles;
        }
    }
}
