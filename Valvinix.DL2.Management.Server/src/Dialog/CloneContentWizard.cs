/*
 * Runs a four-page wizard that makes the public content of chosen destination servers match one
 * source server. Page one lists every fixture except the source for checking. Page two shows a
 * confirmation text built from the checked fixtures. Page three runs the clone on the base
 * wizard's background worker and shows two progress levels, and page four finishes. The caller
 * must set SourceFixtureData and FixtureDataList before the form loads, and can read
 * SelectedFixtureDataList and OperationResult afterwards. Per-file copy progress arrives from
 * FileCopy on the worker thread and is marshalled to the UI thread with Invoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Valvinix.DL2.Tools;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Services;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// The class also serves as the cancel-prompt handler passed to FileCopy in StartWork; see
	/// ShowDialogBox.
	/// </summary>
	internal class CloneContentWizard : BaseWizard, FileCopy.CancelMessageBoxHandler
	{
		/// <summary>
		/// OP_SUCCESS is the first member, so it is also the default value before either one is
		/// written.
		/// </summary>
		public enum OPERATION_RESULT { OP_SUCCESS, OP_CANCEL };

		/// <summary>
		/// Server whose content is copied. It must be set before load, because CreatePage1 compares
		/// each fixture's IpAddress with it.
		/// </summary>
		FixtureData sourceFixtureData = null;
		/// <summary>
		/// All known fixtures. CreatePage1 iterates this list when the form loads, so it must be
		/// assigned before then.
		/// </summary>
		private FixtureData[] fixtureDataList = null;
		/// <summary>
		/// Built from the checked rows when Next is pressed on page one; StartWork loops over it on
		/// the worker thread.
		/// </summary>
		private FixtureData[] selectedFixtureDataList = null;

        private BaseWizardPage tabPage1;
		private BaseWizardPage tabPage2;
		private BaseWizardPage tabPage3;
		private Label page1Title;
		/// <summary>
		/// Level 0 bar and label show overall progress across destinations; the level 1 pair below
		/// shows the current step or the file being copied.
		/// </summary>
		private ProgressBar level0ProgressBar;
		private Label level0ProgressLabel;
		private ProgressBar level1ProgressBar;
		private Label level1ProgressLabel;
		private BaseWizardPage tabPage4;

        public ListView listView;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
		private Label page2Title;
		private Label page3Title;
		private Label page4Title;
		private System.ComponentModel.Container components = null;
		private Button selectAllButton;
		private Button clearAllButton;
		private int dialogProgressThrottle = 10;
		/// <summary>
		/// Page three sets this to OP_SUCCESS when it opens, and any later Cancel press sets
		/// OP_CANCEL, so the last of those writes wins.
		/// </summary>
		OPERATION_RESULT operationResult;
    
		public CloneContentWizard()
		{
			InitializeComponent();

			// Config lookups and the ItemCheck hookup are skipped in the designer.
			if (!DesignMode)
			{
				this.Text = Config.Instance().GetConfigString("CloneContentWizard.Text", "CloneContentWizard");
				// ItemCheck fires before the item's Checked value changes, which is why the
				// handler reads e.NewValue for the row being changed.
				listView.ItemCheck += new ItemCheckEventHandler(listView_ItemCheck);

				dialogProgressThrottle = Config.Instance().GetConfigInt("DialogProgressThrottle", dialogProgressThrottle);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabPage1 = new BaseWizardPage();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.page1Title = new System.Windows.Forms.Label();
            this.tabPage2 = new BaseWizardPage();
            this.page2Title = new System.Windows.Forms.Label();
            this.tabPage3 = new BaseWizardPage();
            this.page3Title = new System.Windows.Forms.Label();
            this.level1ProgressLabel = new System.Windows.Forms.Label();
            this.level1ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressLabel = new System.Windows.Forms.Label();
            this.tabPage4 = new BaseWizardPage();
            this.page4Title = new System.Windows.Forms.Label();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.AddPageToWizard(this.tabPage1);
            this.AddPageToWizard(this.tabPage2);
            this.AddPageToWizard(this.tabPage3);
            this.AddPageToWizard(this.tabPage4);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.clearAllButton);
            this.tabPage1.Controls.Add(this.selectAllButton);
            this.tabPage1.Controls.Add(this.listView);
            this.tabPage1.Controls.Add(this.page1Title);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(584, 281);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Choose Fixtures";
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listView.Location = new System.Drawing.Point(16, 40);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(560, 208);
            this.listView.TabIndex = 7;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "IP Address";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Software Version";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Model";
            this.columnHeader7.Width = 120;
            // 
            // page1Title
            // 
            this.page1Title.Location = new System.Drawing.Point(16, 16);
            this.page1Title.Name = "page1Title";
            this.page1Title.Size = new System.Drawing.Size(480, 24);
            this.page1Title.TabIndex = 1;
            this.page1Title.Text = "Select the destination media servers";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.page2Title);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(584, 229);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Confirm";
            // 
            // page2Title
            // 
            this.page2Title.Location = new System.Drawing.Point(16, 16);
            this.page2Title.Name = "page2Title";
            this.page2Title.Size = new System.Drawing.Size(552, 200);
            this.page2Title.TabIndex = 6;
            this.page2Title.Text = "Confirm clone of fixtures ...";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.page3Title);
            this.tabPage3.Controls.Add(this.level1ProgressLabel);
            this.tabPage3.Controls.Add(this.level1ProgressBar);
            this.tabPage3.Controls.Add(this.level0ProgressBar);
            this.tabPage3.Controls.Add(this.level0ProgressLabel);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(584, 229);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Clone";
            // 
            // page3Title
            // 
            this.page3Title.Location = new System.Drawing.Point(16, 16);
            this.page3Title.Name = "page3Title";
            this.page3Title.Size = new System.Drawing.Size(360, 24);
            this.page3Title.TabIndex = 13;
            this.page3Title.Text = "Cloning fixtures...";
            // 
            // level1ProgressLabel
            // 
            this.level1ProgressLabel.Location = new System.Drawing.Point(88, 136);
            this.level1ProgressLabel.Name = "level1ProgressLabel";
            this.level1ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level1ProgressLabel.TabIndex = 3;
            this.level1ProgressLabel.Text = "level1ProgressLabel";
            // 
            // level1ProgressBar
            // 
            this.level1ProgressBar.Location = new System.Drawing.Point(88, 168);
            this.level1ProgressBar.Name = "level1ProgressBar";
            this.level1ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level1ProgressBar.TabIndex = 2;
            // 
            // level0ProgressBar
            // 
            this.level0ProgressBar.Location = new System.Drawing.Point(88, 96);
            this.level0ProgressBar.Name = "level0ProgressBar";
            this.level0ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level0ProgressBar.TabIndex = 1;
            // 
            // level0ProgressLabel
            // 
            this.level0ProgressLabel.Location = new System.Drawing.Point(88, 64);
            this.level0ProgressLabel.Name = "level0ProgressLabel";
            this.level0ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level0ProgressLabel.TabIndex = 0;
            this.level0ProgressLabel.Text = "level0ProgressLabel";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.page4Title);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(584, 229);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Done";
            // 
            // page4Title
            // 
            this.page4Title.Location = new System.Drawing.Point(16, 16);
            this.page4Title.Name = "page4Title";
            this.page4Title.Size = new System.Drawing.Size(360, 24);
            this.page4Title.TabIndex = 14;
            this.page4Title.Text = "Done";
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.selectAllButton.Location = new System.Drawing.Point(384, 256);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(88, 24);
            this.selectAllButton.TabIndex = 8;
            this.selectAllButton.Text = "Select All";
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // clearAllButton
            // 
            this.clearAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearAllButton.Location = new System.Drawing.Point(488, 256);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(88, 24);
            this.clearAllButton.TabIndex = 9;
            this.clearAllButton.Text = "Clear All";
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // CloneContentWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 423);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloneContentWizard";
            this.Text = "";
            this.Location = new System.Drawing.Point(RightmostScreen().Location.X + 10, 20);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CloneContentWizard_Closing);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
        }
		#endregion
        
        protected override void OnLoad(EventArgs e)
        {
            // CreatePage1 fills the list and disables Next; CreatePage3 clears the progress
            // widgets before the worker ever reports.
            if (!DesignMode)
            {
                CreatePage1();
                CreatePage3();
                BackButtonEnabled = false;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Picks the screen whose left edge lies furthest right. The search starts from an empty
        /// rectangle at X 0, so only screens with X above 0 can win. With only a primary screen at
        /// X 0, it returns the empty rectangle and the window is placed at X 10.
        /// </summary>
        internal static Rectangle RightmostScreen()
        {
            Rectangle rightmost = new Rectangle();

            foreach (Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                Rectangle iBounds = screen.Bounds;
                Point iLoc = iBounds.Location;

                if (iLoc.X > rightmost.Location.X)
                    rightmost = screen.Bounds;
            }

            return rightmost;
        }

        /// <summary>
        /// Keeps the wizard on the rightmost screen. A position left of that screen's edge is moved
        /// to its X plus 10, with a negative Y clamped to 0; a negative Y alone is also clamped to
        /// 0. Assigning Location re-enters this method, and since the new position passes both
        /// checks, that pass is the one that calls the base.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            Rectangle rightmostScreen = RightmostScreen();

            if (Location.X < rightmostScreen.Location.X)
            {
                int y = this.Location.Y;

                if (y < 0)
                    y = 0;

                Location = new Point(rightmostScreen.Location.X + 10, y);
            }
            else if (Location.Y < 0)
            {
                Location = new Point(this.Location.X, 0);
            }
            else
            {
                base.OnLocationChanged(e);
            }
        }

		/// <summary>
		/// Read after the wizard is hidden to tell a completed run from a cancelled one.
		/// </summary>
		public OPERATION_RESULT OperationResult
		{
			get { return operationResult; }
		}

		public FixtureData SourceFixtureData
		{
			set { sourceFixtureData = value; }
		}

		public FixtureData[] FixtureDataList
		{
			set { fixtureDataList = value; }
		}

		public FixtureData[] SelectedFixtureDataList
		{
			get { return selectedFixtureDataList; }
		}

		private void CreatePage1()
		{
            listView.Items.Clear();

			// A null fixtureDataList throws here, and a null sourceFixtureData throws on the first
			// item.
			foreach (FixtureData fixtureData in fixtureDataList)
			{
				// Fixtures are compared to the source by IP address, so the source never appears
				// as its own destination.
				if (!fixtureData.IpAddress.Equals(sourceFixtureData.IpAddress))
				{
					ListViewItem listViewItem =
                        new ListViewItem(
                            new string[] {
							    fixtureData.FixtureName,
							    fixtureData.IpAddress,
							    fixtureData.SoftwareVersion, 
							    fixtureData.Model},
                            IconImageListControl.GetFixtureIcon(fixtureData.Model));

					// Tag carries the FixtureData that HandleNextButton reads back for each
					// checked row.
					listViewItem.Tag = fixtureData;
					listView.Items.Add(listViewItem);
				}
			}

			// Nothing is checked yet; listView_ItemCheck enables Next once a row becomes checked.
			NextButtonEnabled = false;
		}

		private void CreatePage3()
		{
			level0ProgressBar.Value = 0;
			level0ProgressLabel.Text = "";
			level1ProgressBar.Value = 0;
			level1ProgressLabel.Text = "";
		}
		
		/// <summary>
		/// Marks the result as cancelled whether or not work is running. Cancellation of a running
		/// worker is cooperative. StartWork checks CancellationPending only between destinations
		/// and between items, so the current item or file copy finishes first.
		/// </summary>
		protected override void HandleCancelButton()
		{
			operationResult = OPERATION_RESULT.OP_CANCEL;

			if (backgroundWorker.IsRunning)
			{
				// Disable cancel button
				CancelButtonEnabled = false;

				// Cancel the asynchronous operation. 
				backgroundWorker.CancelAsync();

				// Send pending cancel message to UI.
				backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
			}
			else
			{
				// No clean-up required.
			}
		}

		/// <summary>
		/// Acts by page index. Index 0 collects the checked fixtures and builds the confirmation
		/// text, index 1 starts the clone, and index 3 acts as Finish and hides the form.
		/// </summary>
		protected override void HandleNextButton()
        {
            if (SelectedPageIndex == 0)
            {
                ArrayList list = new ArrayList();

                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Checked)
                    {
                        list.Add((FixtureData)item.Tag);
                    }
                }

                // ArrayList.ToArray(Type) yields a typed FixtureData array in list order.
                selectedFixtureDataList = (FixtureData[])list.ToArray(typeof(FixtureData));
                MemoryLogger.LogWriteInfo("SelectedCount = " + selectedFixtureDataList.Length.ToString());

                // With nothing checked, the wizard stays on page one and shows a message.
                if (selectedFixtureDataList.Length == 0)
                {
                    MessageBox.Show("Must select at least 1 Server");
                }
                else
                {
                    int length = selectedFixtureDataList.Length;
                    // For source "A" with selections "B" and "C", this builds: Confirm clone of
                    // content on "A" to "B", "C". followed by the warning line. A comma follows
                    // every name but the last.
                    StringBuilder sb = new StringBuilder(
                        String.Format("Confirm clone of content on \"{0}\" to ", sourceFixtureData.FixtureName));

                    for (int index = 0; index < length; ++index)
                    {
                        sb.Append("\"");
                        sb.Append(selectedFixtureDataList[index].FixtureName);
                        sb.Append("\"");

                        if (index + 1 != length)
                            sb.Append(", ");
                    }

                    sb.Append(".\nWarning, all user content on destination servers will be overwritten.");
                    page2Title.Text = sb.ToString();
                    NextPage();
                }
            }
            else if (SelectedPageIndex == 1)
            {
                // Both buttons are turned off before the worker starts, so RunWorkerAsync cannot
                // be triggered again from this page. The page-three settings in
                // HandleNewPageSelection keep them off.
                NextButtonEnabled = false;
                BackButtonEnabled = false;
                backgroundWorker.RunWorkerAsync();
                NextPage();
            }
            else if (SelectedPageIndex == 2)
            {
                // This should not occur because the Next button is disabled for Page2.
            }
            else if (SelectedPageIndex == 3)
            {
                Hide();
            }
        }

		protected override void HandleBackButton()
		{
			BackPage();
		}

		/// <summary>
		/// While the worker runs, closing is refused and cancellation is requested instead. The
		/// worker's completion then moves the wizard to the Done page, from which the form can be
		/// closed.
		/// </summary>
		private void CloneContentWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (backgroundWorker.IsRunning)
			{
				// Cancel the asynchronous operation. 
				backgroundWorker.CancelAsync();

				// Send pending cancel message to UI.
				backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
				
				// Cancel dialog box closing but allow background task to continue.
				e.Cancel = true;
			}
			else
			{
				// Close the dialog box.
			}
		}

		/// <summary>
		/// Sets the button states for the page just shown, and resets the Next text before page
		/// four switches it to Finish.
		/// </summary>
		protected override void HandleNewPageSelection()
		{
			SetNextTextToNext();

			// Page 1
			if (SelectedPageIndex == 0)
			{
				// Recomputes Next when the user returns to page one with Back, since checks may
				// already be set.
				UpdateNextButtonIfFixtureListChecked();
				BackButtonEnabled = false;
				CancelButtonEnabled = true;
			}
			// Page 2
			else if (SelectedPageIndex == 1)
			{
				NextButtonEnabled = true;
				BackButtonEnabled = true;
				CancelButtonEnabled = true;
			}
			// Page 3
			else if (SelectedPageIndex == 2)
			{
				NextButtonEnabled = false;
				BackButtonEnabled = false;
				CancelButtonEnabled = true;

				operationResult = OPERATION_RESULT.OP_SUCCESS;
			}
			// Page 4
			else if (SelectedPageIndex == 3)
			{
				SetNextTextToFinish();
				NextButtonEnabled = true;
				BackButtonEnabled = false;
				CancelButtonEnabled = false;
			}
		}

		/// <summary>
		/// Next ends up enabled if any row is checked. With an empty list the loop never runs, and
		/// Next keeps its previous state.
		/// </summary>
		private void UpdateNextButtonIfFixtureListChecked()
		{
			foreach (ListViewItem item in listView.Items)
			{
				if (item.Checked)
				{
					NextButtonEnabled = true;
					break;
				}
				else
				{
					NextButtonEnabled = false;
				}
			}
		}

		/// <summary>
		/// Decides Next from the state after this change: e.NewValue for the row being changed, and
		/// the current Checked value for the others. The first checked row found enables Next and
		/// stops the loop, while each unchecked row sets Next off. For example, with rows 0 and 1
		/// where only row 1 is checked, unchecking row 1 leaves Next disabled, while checking row 0
		/// enables it at once.
		/// </summary>
		private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			foreach (ListViewItem item in listView.Items)
			{
				if (item.Index != e.Index)
				{
					if (item.Checked)
					{
						NextButtonEnabled = true;
						break;
					}
				}
				else
				{
					if (e.NewValue == CheckState.Checked)
					{
						NextButtonEnabled = true;
						break;
					}
				}

				NextButtonEnabled = false;
			}
		}

		/// <summary>
		/// Runs on the worker thread. It resets both progress levels, then performs the whole clone
		/// in StartWork.
		/// </summary>
		protected override void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			backgroundWorker.ReportProgress(0, 0, "Starting");
			backgroundWorker.ReportProgress(1, 0, "");
			StartWork();
		}

		/// <summary>
		/// ProgressBar.Value throws if the percentage lies outside the bar's range, which defaults
		/// to 0 to 100.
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
			else
			{
				// Ignore following levels.
			}

			// MUST use Application.DoEvents otherwise the UI thread 
			// will be blocked and will NOT be able to process events.
			Application.DoEvents();
		}

		/// <summary>
		/// Advances from the progress page to the Done page once DoWork has returned.
		/// </summary>
		protected override void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			NextPage();
		}

		/// <summary>
		/// Lists the server's public folders keyed by name. SortedList.Add throws on a duplicate
		/// key, and inside StartWork that exception ends the work for the current destination.
		/// </summary>
		private static SortedList GetSortedFolderList(FixtureData fixtureData)
		{
			ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
			FolderData[] folderDataArray = contentService.GetPublicFolderDataList();

			SortedList sortedList = new SortedList();

			foreach (FolderData folderData in folderDataArray)
				sortedList.Add(folderData.Name, folderData);

			MemoryLogger.LogWriteInfo("sortedList.Count = " + sortedList.Count.ToString());

			return sortedList;
		}

		/// <summary>
		/// Keys every public file as folder/name, so folder Clips and file a.mov give Clips/a.mov.
		/// Files with the same name in different folders therefore stay apart. The method makes one
		/// service call for the folder list plus one call per folder.
		/// </summary>
		private static SortedList GetSortedFileList(FixtureData fixtureData)
		{
			ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
			FolderData[] folderDataArray = contentService.GetPublicFolderDataList();

			SortedList sortedList = new SortedList();

			foreach (FolderData folderData in folderDataArray)
			{
				FileData[] fileDataArray = 
					contentService.GetPublicFileDataList(folderData.Name);

				foreach (FileData fileData in fileDataArray)
					sortedList.Add(String.Format("{0}/{1}", fileData.Folder, fileData.Name), fileData);
			}

			MemoryLogger.LogWriteInfo("sortedList.Count = " + sortedList.Count.ToString());

			return sortedList;
		}

		private static SortedList GetSortedObjectList(FixtureData fixtureData)
		{
			ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
			ObjectData[] objectDataArray = contentService.GetPublicObjectDataList();

			SortedList sortedList = new SortedList();

			foreach (ObjectData objectData in objectDataArray)
				sortedList.Add(objectData.Name, objectData);

			MemoryLogger.LogWriteInfo("sortedList.Count = " + sortedList.Count.ToString());

			return sortedList;
		}
        
		/// <summary>
		/// Handles each destination in turn. It connects to both public shares, runs the
		/// destination's Dmx scrub, and scans both sides. It then deletes destination files and
		/// folders the source does not match, re-scans, creates missing folders and copies missing
		/// files, taking Dmx values from the source. An exception inside a destination's try is
		/// logged and shown on the level 1 label, and the loop goes on with the next destination.
		/// </summary>
		private void StartWork()
		{
			// Passing this makes the wizard FileCopy's cancel-prompt handler; copy progress comes
			// back through DoCopyFileProgress.
			FileCopy fileCopy = new FileCopy(this);
			fileCopy.CopyFileProgress += new EventHandler<CopyFileProgressEventArgs>(DoCopyFileProgress);

			int destCount = selectedFixtureDataList.Length;

			int completedDestCount = 0;

			foreach (FixtureData destFixtureData in selectedFixtureDataList)
			{
				// Cancellation is seen here between destinations and between items in the loops
				// below, never in the middle of one service call.
				if (backgroundWorker.CancellationPending)
				{
					backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
					break;
				}

				try
				{
					SecureUNCConnection.EstablishConnection(sourceFixtureData.PublicFolderShare);
					SecureUNCConnection.EstablishConnection(destFixtureData.PublicFolderShare);

					// completedDestCount counts destinations started, so for the n-th one, done is
					// the share taken by the previous n minus 1. With 4 destinations, the third
					// gives done = (int)(100 * 2 / 4) = 50.
					++completedDestCount;

					int done = 0;

					// Calculate progress percentage based on destCount.
					int count = 1;

					if (completedDestCount != 1)
						done = (int)((100.0f * (completedDestCount - 1)) / destCount);

					// Add portion of total for current destCount.
					int progressValueLevel0 = done + (int)((float)count / destCount);

					string progressMessageLevel0 = String.Format("Cloning content from \"{0}\" to \"{1}\"", 
						sourceFixtureData.FixtureName, destFixtureData.FixtureName);

					BackgroundWorker.ReportProgress(0, progressValueLevel0, 
						progressMessageLevel0);

					int progressValueLevel1 = 0;
					string progressMessageLevel1 = String.Format("Scrub source");

					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					int deletedFileCount = 0;
					int deletedFolderCount = 0;
					int copiedFolderCount = 0;
					int copiedFileCount = 0;

					ContentService destContentService = 
						Services.GetContentService(destFixtureData.IpAddress);

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Scrub destination");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);
				
					// Checking for Folders with a DMX but No DMX on the folder file.
					// Throws exception if there is an error. 
					try
					{
						// A failed scrub is only logged, and the clone continues.
						destContentService.ScrubAllPublicFolderDmx();
					}
					// Allow continuation even with a ScrubAllPublicFolderDmx exception.
					catch (Exception exception)
					{
						MemoryLogger.LogWriteException(exception);
						// Do nothing, just ignore for now.
					}

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Scan source");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Scan source folders
					SortedList sourceFolderSortedList = GetSortedFolderList(sourceFixtureData);
					// The source lists are read again for every destination.
					SortedList sourceFileSortedList = GetSortedFileList(sourceFixtureData);

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Scan destination");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Scan destination folders
					SortedList destFolderSortedList = GetSortedFolderList(destFixtureData);
					SortedList destFileSortedList = GetSortedFileList(destFixtureData);

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Delete files");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Clean up destination files not in source
					foreach (string destKey in destFileSortedList.Keys)
					{
						if (backgroundWorker.CancellationPending)
						{
							backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
							return;
						}

						FileData destFileData = (FileData)destFileSortedList[destKey];

						// A false flag means the file is deleted. A destination file is deleted
						// when the source has no entry under the same folder/name key, or when the
						// sizes differ. Matching files only get the source Dmx copied over. A file
						// deleted for a size mismatch is copied again later, because the re-scan
						// no longer lists it.
						bool deleteFile = true;

						// Source has file ?
						if (!sourceFileSortedList.ContainsKey(destKey))
						{
							// ...No
							deleteFile = false;
						}
						else
						{
							// ...Yes
							FileData sourceFileData = (FileData)sourceFileSortedList[destKey];

							// Both have same dmx ?
							if (sourceFileData.Dmx != destFileData.Dmx)
							{
								// ..No
								destContentService.SetPublicFileDmx(destFileData.Folder, 
									destFileData.Name, sourceFileData.Dmx);
							}

							// Both have same size ?
							if (sourceFileData.Size != destFileData.Size)
							{
								// ..No
								deleteFile = false;
							}
						}

						if (!deleteFile)
						{
							progressValueLevel1 = 0;
							progressMessageLevel1 = String.Format("Delete file {0}/{1}", 
								destFileData.Folder, destFileData.Name);
							BackgroundWorker.ReportProgress(1, progressValueLevel1, 
								progressMessageLevel1);

							// A non-empty result string is treated as an error message and thrown,
							// which abandons the rest of this destination.
							string objectDeleteResult = 
								destContentService.DeletePublicFile(destFileData.Folder, destFileData.Name);

							if (!objectDeleteResult.Equals(""))
							{
								throw new Exception(objectDeleteResult);
							}

							++deletedFileCount;
						}
					}

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Delete folders");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Clean up destination folders not in source
					foreach (string destKey in destFolderSortedList.Keys)
					{
						if (backgroundWorker.CancellationPending)
						{
							backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
							return;
						}

						FolderData destFolderData = (FolderData)destFolderSortedList[destKey];
						
						// As with files, a false flag means delete, but here only folders the
						// source lacks are deleted. A failed Dmx update on a kept folder is logged
						// without stopping the run.
						bool deleteFolder = true;

						// Source has folder ?
						if (!sourceFolderSortedList.ContainsKey(destKey))
						{
							// ...No
							deleteFolder = false;
						}
						else
						{
							// ...Yes
							FolderData sourceFolderData = (FolderData)sourceFolderSortedList[destKey];

							// Both have same dmx ?
							if (sourceFolderData.Dmx != destFolderData.Dmx)
							{
								// ..No
								try
								{
									destContentService.SetPublicFolderDmx(destFolderData.Name, 
										sourceFolderData.Dmx);
								}
								catch (Exception exception)
								{
									MemoryLogger.LogWriteException(exception);
									// Do nothing, just ignore for now.
								}
							}
						}

						if (!deleteFolder)
						{
							progressValueLevel1 = 0;
							progressMessageLevel1 = String.Format("Delete folder {0}", 
								destFolderData.Name);
							BackgroundWorker.ReportProgress(1, progressValueLevel1, 
								progressMessageLevel1);

							string objectDeleteResult = destContentService.DeletePublicFolder(destFolderData.Name);

							if (!objectDeleteResult.Equals(""))
							{
								throw new Exception(objectDeleteResult);
							}

							++deletedFolderCount;
						}
					}

					// Scan destination again.
					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Re-Scan destination");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Re-scanning after the deletes makes the copy phase see the destination as it
					// now is, so deleted files count as missing.
					destFolderSortedList = GetSortedFolderList(destFixtureData);
					destFileSortedList = GetSortedFileList(destFixtureData);

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Copy folders");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Create source folders not in destination
					foreach (string sourceKey in sourceFolderSortedList.Keys)
					{
						if (backgroundWorker.CancellationPending)
						{
							backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
							return;
						}

						FolderData sourceFolderData = (FolderData)sourceFolderSortedList[sourceKey];
						
						// Only folders missing on the destination are created; existing ones were
						// already given the source Dmx above.
						bool touchFolder = false;

						// Destination has folder ?
						if (!destFolderSortedList.ContainsKey(sourceKey))
						{
							// ...No
							touchFolder = true;
						}

						if (touchFolder)
						{
							progressValueLevel1 = 0;
							progressMessageLevel1 = String.Format("Copy folder {0}", 
								sourceFolderData.Name);
							BackgroundWorker.ReportProgress(1, progressValueLevel1, 
								progressMessageLevel1);

							// An exception from TouchPublicFolder is not caught here and ends this
							// destination, whereas a failed Dmx update is only logged.
							destContentService.TouchPublicFolder(sourceFolderData.Name);

							try
							{
								destContentService.SetPublicFolderDmx(sourceFolderData.Name, 
									sourceFolderData.Dmx);
							}
							catch (Exception exception)
							{
								MemoryLogger.LogWriteException(exception);
								// Do nothing, just ignore for now.
							}

							++copiedFolderCount;
						}
					}

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Copy files");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// Create source files not in destination
					int sourceFileSortedListCount = sourceFileSortedList.Count;
					int sourceFileSortedListDone = 0;

					foreach (string sourceKey in sourceFileSortedList.Keys)
					{
						if (backgroundWorker.CancellationPending)
						{
							backgroundWorker.ReportProgress(0, 100, "Canceling, please wait...");
							return;
						}

						// Calculate percent based on sourceFileSortedListCount
						++sourceFileSortedListDone;
						// Level 0 progress here counts source files visited, whether copied or
						// not. With 4 destinations, on the second one (done 25) after 50 of 200
						// files: count = 25, and level 0 = 25 + (int)(25 / 4) = 31.
						count = (int)(100.0f * (sourceFileSortedListDone / (float)sourceFileSortedListCount));

						// Add portion of total for current destCount.
						progressValueLevel0 = done + (int)((float)count / destCount);

						progressMessageLevel0 = String.Format("Cloning content from \"{0}\" to \"{1}\"", 
							sourceFixtureData.FixtureName, destFixtureData.FixtureName);

						BackgroundWorker.ReportProgress(0, progressValueLevel0, 
							progressMessageLevel0);

						FileData sourceFileData = (FileData)sourceFileSortedList[sourceKey];
						
						// Files already present under the same key are left alone, since size
						// mismatches were deleted earlier.
						bool copyFile = false;

						// Destination has file ?
						if (!destFileSortedList.ContainsKey(sourceKey))
						{
							// ...No
							copyFile = true;
						}

						if (copyFile)
						{
							progressValueLevel1 = 0;
							progressMessageLevel1 = String.Format("Copy file {0}/{1}", 
								sourceFileData.Folder, sourceFileData.Name);
							BackgroundWorker.ReportProgress(1, progressValueLevel1, 
								progressMessageLevel1);

							// The destination path is the source share path with the source IP
							// text replaced by the destination's; String.Replace swaps every
							// occurrence of that text. FileCopy raises its progress events while
							// it runs on this worker thread.
							fileCopy.CopyFile(sourceFileData.SharePath, 
								sourceFileData.SharePath.Replace(sourceFileData.IpAddress, 
								destFixtureData.IpAddress));

							try
							{
								destContentService.SetPublicFileDmx(sourceFileData.Folder, 
									sourceFileData.Name, sourceFileData.Dmx);
							}
							catch (Exception exception)
							{
								MemoryLogger.LogWriteException(exception);
								// Do nothing, just ignore for now.
							}

							++copiedFileCount;
						}
					}

					progressValueLevel1 = 0;
					progressMessageLevel1 = String.Format("Done");
					BackgroundWorker.ReportProgress(1, progressValueLevel1, 
						progressMessageLevel1);

					// These counts go only to the memory log, not to the UI.
					MemoryLogger.LogWriteInfo("deletedFileCount = " + deletedFileCount.ToString());
					MemoryLogger.LogWriteInfo("deletedFolderCount = " + deletedFolderCount.ToString());
					MemoryLogger.LogWriteInfo("copiedFolderCount = " + copiedFolderCount.ToString());
					MemoryLogger.LogWriteInfo("copiedFileCount = " + copiedFileCount.ToString());
				}
				catch (Exception exception)
				{
					// The error text replaces the level 1 label, and the loop continues with the
					// next destination.
					MemoryLogger.LogWriteException(exception);
					BackgroundWorker.ReportProgress(1, 100, exception.Message);
				}
				finally
				{
					// Runs on normal completion, on an error, and on the cancel returns inside the
					// try.
					SecureUNCConnection.TearDownConnection(sourceFixtureData.PublicFolderShare);
					SecureUNCConnection.TearDownConnection(destFixtureData.PublicFolderShare);
				}
			}
		}

		/// <summary>
		/// Formats text such as clip.mov - 40% (1,200/3,000 KB), where N0 adds the current
		/// culture's group separators. Invoke blocks the worker until the UI thread has applied the
		/// update.
		/// </summary>
		private void DoCopyFileProgress(object source, CopyFileProgressEventArgs e)
		{
			String formattedName = String.Format("{0} - {1}% ({2}/{3} KB)", e.FileName, 
				e.Percent100, 
				String.Format("{0:N0}", e.ProcessedKilobytes),
				String.Format("{0:N0}", e.TotalKilobytes));

			// UI code such as : level1ProgressLabel.Text = formattedName;
			// MUST be done in the UI thread otherwise might get following exception :
			// The calling thread cannot access this object because a different thread owns it. 
			if (this.InvokeRequired)
			{
				// New thread calling so ask UI thread to do work.
				SetCopyFileProgressDelegate setCopyProgress = 
					new SetCopyFileProgressDelegate(this.SetCopyFileProgress);

				this.Invoke(setCopyProgress, new object[] 
					{e.Percent100, formattedName});
			}
			else
			{
				// UI thread calling so do work in-place.
				SetCopyFileProgress(e.Percent100, formattedName);
			}
		}

		/// <summary>
		/// Signature used to marshal SetCopyFileProgress through Control.Invoke.
		/// </summary>
		private delegate void SetCopyFileProgressDelegate(int newValue, string newText);

		/// <summary>
		/// Must run on the UI thread, and a value outside the bar's 0 to 100 range throws.
		/// </summary>
		private void SetCopyFileProgress(int newValue, string newText)
		{
			level1ProgressBar.Value = newValue;
			level1ProgressLabel.Text = newText;
		}

		/// <summary>
		/// Setting Checked raises ItemCheck, so listView_ItemCheck updates the Next button for
		/// these bulk changes.
		/// </summary>
		private void selectAllButton_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listView.Items)
				item.Checked = true;
		}

		private void clearAllButton_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listView.Items)
				item.Checked = false;
		}

		/// <summary>
		/// Shows a modal Yes/No prompt owned by the wizard. This is the member offered to FileCopy
		/// through the handler interface.
		/// </summary>
		public DialogResult ShowDialogBox()
		{
			return MessageBox.Show(this, "Cancel current operation ?",
				"Cancel ?", MessageBoxButtons.YesNo);
		}
	}
}
