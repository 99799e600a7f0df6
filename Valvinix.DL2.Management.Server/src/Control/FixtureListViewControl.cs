/*
 * A WinForms list control that shows one row per server fixture and offers per-server actions from
 * a right-click menu and a "Servers" main menu. A sorted fixture collection comes in through
 * RefreshFixtureList and is cached as an array in fixtureDataList. AddFixtureList then turns each
 * entry into a ListViewItem whose Tag holds its FixtureData. Menu handlers read the selection back
 * from those Tags and open wizards or dialogs, usually through MenuItemTemplate, which runs the
 * action only when exactly one row is selected. The log download copies a file from the fixture's
 * network share on a BackgroundWorker and marshals progress back to the dialog with Invoke.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
	internal class FixtureListViewControl : ListViewContentControl
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.MenuItem mainMenuItem;
		private System.Windows.Forms.MenuItem refreshMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem upgradeSoftwareMenuItem;
		private System.Windows.Forms.MenuItem cloneContentMenuItem;
		private System.Windows.Forms.MenuItem deleteContentMenuItem;
		private System.Windows.Forms.MenuItem createContentZipMenuItem;
		private System.Windows.Forms.MenuItem deployContentZipMenuItem;
		private System.Windows.Forms.MenuItem displayDmxSummaryMenuItem;
		private System.Windows.Forms.MenuItem downloadLogFileMenuItem;
		private System.Windows.Forms.MenuItem identifyFixtureMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private IconImageListControl iconImageListControl;
        /// <summary>
        /// Listed in the ListView after columnHeader1, so the column order is ID, name, IP,
        /// software version, model, and sub-item indexes 0 to 4 in AddFixture and RefreshFixture
        /// follow that order.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader5;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Starts as an empty array rather than null, so the parameterless refresh and the wizards
		/// that receive it work before any data has arrived.
		/// </summary>
		private FixtureData[] fixtureDataList = new FixtureData[0];

		#region Constructors

		public FixtureListViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The menus get cloned items from MenuItems rather than the designer items themselves,
			// so the same template items can feed both the context menu and the main menu.
			ListView.DoubleClick += listView_DoubleClick;
			ListViewContextMenu.MenuItems.AddRange(MenuItems);
			mainMenuItem.MenuItems.AddRange(MenuItems);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.refreshMenuItem = new System.Windows.Forms.MenuItem();
            this.mainMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.cloneContentMenuItem = new System.Windows.Forms.MenuItem();
            this.deleteContentMenuItem = new System.Windows.Forms.MenuItem();
            this.createContentZipMenuItem = new System.Windows.Forms.MenuItem();
            this.deployContentZipMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.upgradeSoftwareMenuItem = new System.Windows.Forms.MenuItem();
            this.iconImageListControl = new Valvinix.DL2.Management.Server.Control.IconImageListControl();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.displayDmxSummaryMenuItem = new System.Windows.Forms.MenuItem();
            this.downloadLogFileMenuItem = new System.Windows.Forms.MenuItem();
            this.identifyFixtureMenuItem = new System.Windows.Forms.MenuItem();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ListView
            // 
            this.ListView.AllowDrop=false;
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.ListView.Name = "listView";
            this.ListView.Size = new System.Drawing.Size(400, 400);
            this.ListView.TabIndex = 2;
            this.ListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Server ID";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "IP Address";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Software Version";
            this.columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Model";
            this.columnHeader4.Width = 120;
            // 
            // refreshMenuItem
            // 
            this.refreshMenuItem.Index = 0;
            this.refreshMenuItem.Text = "Refresh";
            this.refreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);
            // 
            // mainMenuItem
            // 
            this.mainMenuItem.Index = 1;
            this.mainMenuItem.Text = "Servers";
            this.mainMenuItem.Popup += new System.EventHandler(this.mainMenuItem_Popup);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // cloneContentMenuItem
            // 
            this.cloneContentMenuItem.Index = 2;
            this.cloneContentMenuItem.Text = "Clone Content";
            this.cloneContentMenuItem.Click += new System.EventHandler(this.cloneContentMenuItem_Click);
            // 
            // deleteContentMenuItem
            // 
            this.deleteContentMenuItem.Index = 3;
            this.deleteContentMenuItem.Text = "Delete Content";
            this.deleteContentMenuItem.Click += new System.EventHandler(this.deleteContentMenuItem_Click);
            // 
            // createContentZipMenuItem
            // 
            this.createContentZipMenuItem.Index = 4;
            this.createContentZipMenuItem.Text = "Create Content Archive";
            this.createContentZipMenuItem.Click += new System.EventHandler(this.createContentZipMenuItem_Click);
            // 
            // deployContentZipMenuItem
            // 
            this.deployContentZipMenuItem.Index = 5;
            this.deployContentZipMenuItem.Text = "Deploy Content Archive";
            this.deployContentZipMenuItem.Click += new System.EventHandler(this.deployContentZipMenuItem_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 6;
            this.menuItem6.Text = "-";
            // 
            // upgradeSoftwareMenuItem
            // 
            this.upgradeSoftwareMenuItem.Index = 7;
            this.upgradeSoftwareMenuItem.Text = "Upgrade Software";
            this.upgradeSoftwareMenuItem.Click += new System.EventHandler(this.upgradeSoftwareMenuItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 8;
            this.menuItem1.Text = "-";
            // 
            // downloadLogFileMenuItem
            // 
            this.downloadLogFileMenuItem.Index = 9;
            this.downloadLogFileMenuItem.Text = "Download Log";
            this.downloadLogFileMenuItem.Click += new System.EventHandler(this.downloadLogFileMenuItem_Click);
            // 
            // identifyFixtureMenuItem
            // 
            this.identifyFixtureMenuItem.Index = 10;
            this.identifyFixtureMenuItem.Text = "Identify";
            this.identifyFixtureMenuItem.Click += new System.EventHandler(this.identifyFixtureMenuItem_Click);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Server Name";
            this.columnHeader5.Width = 120;
            // 
            // FixtureListViewControl
            // 
            this.Name = "FixtureListViewControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);

		}
		#endregion

		#region UserControl Members


		protected override void OnLoad(System.EventArgs e)
		{
			// The image list is attached before the base load so the icon indexes given by
			// IconImageListControl.GetFixtureIcon resolve against it.
			ListView.SmallImageList = iconImageListControl.ImageList;
			base.OnLoad (e);
		}

		/// <summary>
		/// A null collection returns at once and leaves the current rows and cache untouched.
		/// Otherwise the values are copied in the SortedList's key order, replace the cache and are
		/// redrawn, and any exception is logged instead of propagating.
		/// </summary>
		internal void RefreshFixtureList(SortedList sortedFixtureDataList)
		{
			if (sortedFixtureDataList == null)
				return;
      
			ShowWaitCursor();

			ClearFixtureList();
			try
			{
				ArrayList list = new ArrayList();
				foreach (FixtureData fixtureData in sortedFixtureDataList.GetValueList())
				{
					list.Add(fixtureData);
				}
				fixtureDataList = (FixtureData[])(list.ToArray(typeof(FixtureData)));
				AddFixtureList(fixtureDataList);
			}
			catch(Exception e)
			{
				MemoryLogger.LogWriteException(e);
			}
            // This runs whether or not the try block threw, so the wait cursor and working message
            // are always reset.
            WorkingMessage = "";
            ShowDefaultCursor();
		}

		/// <summary>
		/// Redraws the rows from the cached array without fetching new data, then clears the main
		/// form's status text and raises its change notification through Invoke.
		/// </summary>
		public void RefreshFixtureList()
		{
			ShowWaitCursor();

			ClearFixtureList();
			try
			{
				AddFixtureList(fixtureDataList);
                this.MainForm.StatusBarText = "";
                this.MainForm.Invoke(new MethodInvoker(this.MainForm.StatusBarTextChanged));
			}
			catch(Exception e)
			{
				MemoryLogger.LogWriteException(e);
			}
			ShowDefaultCursor();
		}

		/// <summary>
		/// Matches rows by UniqueNumber and, for each column whose text differs, updates both the
		/// cached FixtureData in the Tag and the cell text. Unchanged cells are not rewritten. A
		/// fixture with no matching row is not added.
		/// </summary>
		public void RefreshFixture(FixtureData fixtureData)
		{
			foreach(ListViewItem listViewItem in ListView.Items)
			{
				FixtureData listFixtureData = listViewItem.Tag as FixtureData;
				if (listFixtureData.UniqueNumber.Equals(fixtureData.UniqueNumber))
				{
					if (!listViewItem.SubItems[0].Text.Equals(fixtureData.FixtureId.ToString()))
					{
						listFixtureData.FixtureId = fixtureData.FixtureId;
						listViewItem.SubItems[0].Text = fixtureData.FixtureId.ToString();
					}
					if (!listViewItem.SubItems[1].Text.Equals(fixtureData.FixtureName))
					{
						listFixtureData.FixtureName = fixtureData.FixtureName;
						listViewItem.SubItems[1].Text = fixtureData.FixtureName;
					}
					// The comparison uses the display form, so a local server showing "(Local)"
					// only counts as changed when that display text differs.
					if (!listViewItem.SubItems[2].Text.Equals(GetIpStringForFixtureData(fixtureData)))
					{
						listFixtureData.IpAddress = fixtureData.IpAddress;
						listViewItem.SubItems[2].Text = GetIpStringForFixtureData(fixtureData);
					}
					if (!listViewItem.SubItems[3].Text.Equals(fixtureData.SoftwareVersion))
					{
						listFixtureData.SoftwareVersion = fixtureData.SoftwareVersion;
						listViewItem.SubItems[3].Text = fixtureData.SoftwareVersion;
					}
					if (!listViewItem.SubItems[4].Text.Equals(fixtureData.Model))
					{
						listFixtureData.Model = fixtureData.Model;
						listViewItem.SubItems[4].Text = fixtureData.Model;
					}
				}
			}
		}

		/// <summary>
		/// Shows "(Local)" instead of the IP address when the fixture's UniqueNumber equals
		/// MainClass.MacAddressString.
		/// </summary>
		private static string GetIpStringForFixtureData(FixtureData fixtureData)
		{
			string sreturn = fixtureData.IpAddress;
			if (fixtureData.UniqueNumber == MainClass.MacAddressString)
				sreturn = "(Local)";
			return sreturn;
		}

		public void AddFixture(FixtureData fixtureData)
		{
			// Only fixtures whose Model is exactly "eMotion" get a row. Any other model is
			// silently skipped, though AddFixtureList still measures its name.
			if (fixtureData.Model == "eMotion" )
			{
				ListViewItem listViewItem = new ListViewItem(new string[] {fixtureData.FixtureId.ToString(), fixtureData.FixtureName, GetIpStringForFixtureData(fixtureData), fixtureData.SoftwareVersion, fixtureData.Model}, IconImageListControl.GetFixtureIcon(fixtureData.Model));
				listViewItem.Tag = fixtureData;
				ListView.Items.Add(listViewItem);
			}
		}

		/// <summary>
		/// Adds each fixture and tracks the widest FixtureName in pixels in the control's font.
		/// That width plus 30 becomes the Server Name column width. For example, names measuring 80
		/// and 95 give a width of 125.
		/// </summary>
		public void AddFixtureList(FixtureData[] fixtureDataListToAdd)
		{
			SuspendLayout();
			// The Graphics object exists only for measuring and is disposed before layout resumes.
			Graphics graphics = CreateGraphics();
			int maxWidth = 0;
			Font font = Font;

			int size;

			foreach(FixtureData fixtureData in fixtureDataListToAdd)
			{
				AddFixture(fixtureData);

				size = (int)graphics.MeasureString(fixtureData.FixtureName, font).Width;
				if (size > maxWidth)
					maxWidth = size;
			}
			ListView.Columns[1].Width = maxWidth + 30;
			graphics.Dispose();
			ResumeLayout();
		}

		public void ClearFixtureList()
		{
			ListView.Items.Clear();
		}

		public int SelectedFixtureCount
		{
			get {return ListView.SelectedItems.Count;}
		}
   
		/// <summary>
		/// Returns the first entry of SelectedItems, or null when nothing is selected. Several
		/// handlers rely on that null to bail out early.
		/// </summary>
		public FixtureData FirstSelectedFixture
		{
			get 
			{
				if (SelectedFixtureCount > 0)
				{
					FixtureData fixtureData = ListView.SelectedItems[0].Tag as FixtureData;
					return fixtureData;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Returns the Tags of all selected rows in SelectedItems order, or an empty array when
		/// nothing is selected.
		/// </summary>
		public FixtureData[] GetSelectedFixtureList()
		{
			ArrayList list = new ArrayList();
			foreach(ListViewItem listViewItem in ListView.SelectedItems)
			{
				FixtureData fixtureData = listViewItem.Tag as FixtureData;
				list.Add(fixtureData);
			}
			FixtureData[] fixtureDataList = (FixtureData[])(list.ToArray(typeof(FixtureData)));
			return fixtureDataList;
		}

		#endregion

		#region  Context Menu

		/// <summary>
		/// Each read first updates the template items' Enabled state from the current selection and
		/// then clones them. The clones carry the state at that moment, so callers must fetch a
		/// fresh set each time a menu opens.
		/// </summary>
		private MenuItem[] MenuItems
		{
			get{
				PrepareMenuItemsForShow();
				return new MenuItem[] {
										  refreshMenuItem.CloneMenu(),  
                      menuItem3.CloneMenu(), 
                      cloneContentMenuItem.CloneMenu(),
										  deleteContentMenuItem.CloneMenu(),
										  createContentZipMenuItem.CloneMenu(),
										  deployContentZipMenuItem.CloneMenu(),
										  menuItem6.CloneMenu(),
										  upgradeSoftwareMenuItem.CloneMenu(),
										  menuItem1.CloneMenu(),
										  downloadLogFileMenuItem.CloneMenu(),
										  identifyFixtureMenuItem.CloneMenu()};
											}
		}

		private void refreshMenuItem_Click(object sender, EventArgs e)
		{
			RefreshFixtureList();
		}

		/// <summary>
		/// Rebuilt on every popup so the enabled state reflects the selection at the time the menu
		/// opens.
		/// </summary>
		private void mainMenuItem_Popup(object sender, EventArgs e)
		{
			mainMenuItem.MenuItems.Clear();
			mainMenuItem.MenuItems.AddRange(MenuItems);
		}

		/// <summary>
		/// Calls the selected delegate. Pops up a message box on error
		/// </summary>
		/// <param name="action"></param>
		private void MenuItemTemplate(MenuAction action)
		{
			try
			{
				if (SelectedFixtureCount == 1)
				{
					action();
				}
				else
				{
					MessageBox.Show("Must select 1 Server");
				}
			}
			catch (Exception exception)
			{
				MemoryLogger.LogWriteException(exception);
				MessageBox.Show("Operation failed.");
			}
		}

		/// <summary>
		/// The wizard gets the full cached fixture list as candidate targets and the selected
		/// fixture as the source. After a successful run, the content tree is refreshed for every
		/// target it reports.
		/// </summary>
		private void cloneContentMenuItem_Click(object sender, EventArgs e)
		{
			MenuAction action = delegate{
				CloneContentWizard wizzard = new CloneContentWizard();
				wizzard.FixtureDataList = fixtureDataList;
				wizzard.SourceFixtureData = FirstSelectedFixture;
				wizzard.ShowDialog(ParentForm);

				if (wizzard.SelectedFixtureDataList != null && wizzard.OperationResult == CloneContentWizard.OPERATION_RESULT.OP_SUCCESS)
				{
					foreach (FixtureData fixtureData in wizzard.SelectedFixtureDataList)
					{
						MainForm.RefreshFixtureContentTreeNodes(fixtureData);
					}
				}
			};
			MenuItemTemplate(action);
		}

		private void deleteContentMenuItem_Click(object sender, EventArgs e)
		{
			MenuAction action = () =>{
				DeleteAllContentDialog dialog = new DeleteAllContentDialog();
				dialog.FixtureData = FirstSelectedFixture;
				dialog.ShowDialog();
				// The content tree is refreshed only when the dialog reports success.
				if (dialog.OperationResult == DeleteAllContentDialog.OPERATION_RESULT.OP_SUCCESS)
				{
					MainForm.RefreshFixtureContentTreeNodes(dialog.FixtureData);
				}
			};
			MenuItemTemplate(action);
		}

		private void createContentZipMenuItem_Click(object sender, EventArgs e)
		{
			MenuAction action = () =>{
				CreateZipContentWizard wizzard = new CreateZipContentWizard();
				wizzard.FixtureData = FirstSelectedFixture;
				wizzard.ShowDialog();
			};
			MenuItemTemplate(action);
		}

		private void deployContentZipMenuItem_Click(object sender, EventArgs e)
		{
			MenuAction action = () =>{
				DeployZipContentWizard wizzard = new DeployZipContentWizard();
				wizzard.FixtureData = FirstSelectedFixture;
				wizzard.ShowDialog();
				// Unlike delete, the tree is refreshed after the wizard closes whatever its
				// outcome.
				MainForm.RefreshFixtureContentTreeNodes(wizzard.FixtureData);
			};
			MenuItemTemplate(action);
		}


		/// <summary>
		/// Bypasses MenuItemTemplate, so any number of selected servers, including none, is passed
		/// to the wizard along with the full cached list.
		/// </summary>
		private void upgradeSoftwareMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				UpgradeWizard wizard = new UpgradeWizard();
				wizard.SelectedFixtureDataList = GetSelectedFixtureList();
				wizard.FixtureDataList = fixtureDataList;

				wizard.ShowDialog(ParentForm);
			}
			catch (Exception exception)
			{
				MemoryLogger.LogWriteException(exception);
				MessageBox.Show("Operation failed");
			}
		}

		private void downloadLogFileMenuItem_Click(object sender, EventArgs e)
		{
			// Captured before the action runs, so the background copy keeps using this fixture
			// even if the selection changes while the dialog is open.
			FixtureData fixtureToDownloadFrom = FirstSelectedFixture;
			if (fixtureToDownloadFrom == null)
				return;

			MenuAction action = () =>{
				using(SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.AddExtension = true;
					saveFileDialog.DefaultExt="dlf";
					saveFileDialog.Filter = "dlf files (*.dlf)|*.dlf";

					// AddExtension and DefaultExt append ".dlf" to the suggested name, for example
					// "eMotion_Log42" becomes "eMotion_Log42.dlf".
					saveFileDialog.FileName = GetDefaultLogFileName(fixtureToDownloadFrom);
					saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					saveFileDialog.Title = "Select location to save log file";
					DialogResult result = saveFileDialog.ShowDialog(ParentForm);
					if (result == DialogResult.OK)
					{
						//Download log file.
						using(ProgressDialog downloadLogFileProgressDialog = new ProgressDialog())
						{
							downloadLogFileProgressDialog.Text = "Downloading Log file";
							downloadLogFileProgressDialog.SetLevel0Progress(0, "Starting File Download");
							downloadLogFileProgressDialog.Level1ProgessVisible = false;
							downloadLogFileProgressDialog.Footer1ButtonVisible = false;
							downloadLogFileProgressDialog.Footer2ButtonVisible = false;
							downloadLogFileProgressDialog.Footer3ButtonVisible = false;
							downloadLogFileProgressDialog.Footer4ButtonVisible = false;
							downloadLogFileProgressDialog.Footer5ButtonVisible = false;
							// Written by the completion handler and read after ShowDialog returns.
							// It is the only route by which a worker error reaches the user.
							bool downloadFailed = false;

							// Runs on the worker thread, so every change to the progress dialog
							// goes through Invoke.
							downloadLogFileProgressDialog.BackgroundWorker.DoWork += delegate(object dialogSender, DoWorkEventArgs workEvent)
								{
									DummyHandler cancelHandler = new DummyHandler();
									FileCopy fileCopy = new FileCopy(cancelHandler);
									SetLevel0ProgressDelegate progressDelegate = new SetLevel0ProgressDelegate(downloadLogFileProgressDialog.SetLevel0Progress);


									fileCopy.CopyFileProgress += delegate(object fileCopySender, CopyFileProgressEventArgs copyFileProgressEvent)
										{
											//Update progress of the copy process.
											string status = string.Format("{0} - {1}% ({2}/{3} KB)",
												copyFileProgressEvent.FileName,
												copyFileProgressEvent.Percent100,
												string.Format("{0:N0}",copyFileProgressEvent.ProcessedKilobytes),
												string.Format("{0:N0}",copyFileProgressEvent.TotalKilobytes));
											downloadLogFileProgressDialog.Invoke(progressDelegate, new Object[] { copyFileProgressEvent.Percent100, status });
										};
									// The source is a fixed file on the fixture's D$
									// administrative share, addressed by its IP address.
									string fileNameToDownload = String.Format(@"\\{0}\D$\DigitalLight\critical.txt", fixtureToDownloadFrom.IpAddress);

									// The lock is taken on the share directory
									// ("\\ip\D$\DigitalLight") and held only for the duration of
									// the copy.
									String server = Path.GetDirectoryName(fileNameToDownload);
									using (new SecureUNCConnectionLock(server))
									{
										// A return value of 0 is treated as failure. The thrown
										// IOException is captured by the BackgroundWorker and
										// shows up as workEvent.Error in the completion handler.
										if (fileCopy.CopyFile(fileNameToDownload, saveFileDialog.FileName) == 0)
										{
											throw new IOException("Failed to copy " + fileNameToDownload);
										}
									}
									downloadLogFileProgressDialog.Invoke(progressDelegate, new Object[] { 100, "Finished" });
								};
							downloadLogFileProgressDialog.BackgroundWorker.RunWorkerCompleted += delegate(object dialogSender, RunWorkerCompletedEventArgs workEvent)
								{
									// Success or failure is recorded before the dialog is closed,
									// so the flag is set by the time ShowDialog returns.
									downloadFailed = workEvent.Error != null;
									//This func is here just to close the download dialog
									Closer closer = delegate() { downloadLogFileProgressDialog.Close(); };
									downloadLogFileProgressDialog.Invoke(closer);
								};

							downloadLogFileProgressDialog.ShowDialog(this);
							if (downloadFailed)
							{
								MessageBox.Show("Log file download failed.");
							}
						}
					}
				}
			};
			MenuItemTemplate(action);
		}

		/// <summary>
		/// Concatenates Model, "_Log" and UniqueNumber with no separator after "_Log". For example,
		/// Model "eMotion" and UniqueNumber "42" give "eMotion_Log42".
		/// </summary>
		private static string GetDefaultLogFileName(FixtureData fixture)
		{ 
			return fixture.Model + "_Log" + fixture.UniqueNumber;
		}

		private void identifyFixtureMenuItem_Click(object sender, EventArgs e)
		{
			FixtureData fixtureToIdentify = FirstSelectedFixture;
			if (fixtureToIdentify == null)
				return;

			// Turns on the fixture's identify mode by writing "On" to the "Menu\Identify"
			// configuration key through that fixture's configuration service.
			MenuAction action = () =>
			{
				ConfigurationService configurationService =
					Services.GetConfigurationService(fixtureToIdentify.IpAddress);
				configurationService.SetConfiguration("Menu\\Identify", "On");
			};
			MenuItemTemplate(action);
		}
		#endregion

		#region EventHandler

		private delegate void MenuAction();

		/// <summary>
		/// Passed to FileCopy as its cancel prompt. It asks a Yes/No question and returns the
		/// user's answer.
		/// </summary>
		private class DummyHandler : FileCopy.CancelMessageBoxHandler
		{

			#region CancelMessageBoxHandler Members

			public DialogResult ShowDialogBox()
			{
				return MessageBox.Show("Cancel current operation ?", "Cancel ?", MessageBoxButtons.YesNo);
			}

			#endregion
		}

		private void PrepareMenuItemsForShow()
		{
			cloneContentMenuItem.Enabled = (SelectedFixtureCount == 1);
			deleteContentMenuItem.Enabled = (SelectedFixtureCount == 1);
			createContentZipMenuItem.Enabled = (SelectedFixtureCount == 1);
			deployContentZipMenuItem.Enabled = (SelectedFixtureCount == 1);
			displayDmxSummaryMenuItem.Enabled = (SelectedFixtureCount == 1);
			downloadLogFileMenuItem.Enabled = (SelectedFixtureCount == 1);
			identifyFixtureMenuItem.Enabled = (SelectedFixtureCount == 1);
		}

		/// <summary>
		/// Only a right button release opens the menu, at the mouse position relative to the
		/// ListView.
		/// </summary>
		private void listView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				ShowContextMenu(ListView, new Point(e.X, e.Y));
		}

		/// <summary>
		/// Walks the items in list order and hands the first selected fixture to the main form. Its
		/// Tag is cast directly, so every item is expected to carry a FixtureData.
		/// </summary>
		private void listView_DoubleClick(object sender, EventArgs e)
		{
			foreach(ListViewItem listViewItem in ListView.Items)
			{
				if (listViewItem.Selected)
				{
					MainForm.SelectFixture((FixtureData)listViewItem.Tag);
					return;
				}
			}
		}

		/// <summary>
		/// While a background refresh is running, the loop pumps messages and sleeps 100 ms per
		/// pass. This keeps the UI responsive and ensures the menu is built from the finished list
		/// and selection.
		/// </summary>
		public void ShowContextMenu(System.Windows.Forms.Control parentWindow, Point location)
		{
			//We need to wait until any pending list refreshes are done (if any)

			while (RefreshWorker.IsRunning)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);		//1/10th of a second
			}

			ListViewContextMenu.MenuItems.Clear(); 
			ListViewContextMenu.MenuItems.AddRange(MenuItems);
			ListViewContextMenu.Show( parentWindow, location ); 
		}

		public MenuItem MainMenuItem
		{
			get
			{
				return mainMenuItem;
			}
		}
		#endregion



		/// <summary>
		/// Matches ProgressDialog.SetLevel0Progress, so the worker can invoke it on the UI thread
		/// with a percent value and a status text.
		/// </summary>
		public delegate void SetLevel0ProgressDelegate(int newValue, String newText);
		/// <summary>
		/// Lets the completion handler close the progress dialog through Invoke.
		/// </summary>
		private delegate void Closer();
	}
}
