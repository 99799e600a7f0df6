/*
 * Runs a four-page wizard that pushes one upgrade file to the chosen servers: pick a file, pick
 * servers from a checked list, watch the progress, then read the result. Next on page 0 filters
 * the list by whether the file name ends in ".bdl". Next on page 1 stores the checked fixtures and
 * the file path in fields and starts the background worker. On the worker, StartUpgradeProcess
 * copies the file to each server's UNC share and calls that server's upgrade service, reporting
 * two progress levels. A completion message from the worker replaces the text on the last page.
 * FixtureDataList and SelectedFixtureDataList must both be set before the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Services.Client.UpgradeService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Dialog
{
    internal class UpgradeWizard : BaseWizard
    {
        /// <summary>
        /// Every fixture offered on the server page; CreatePage2 enumerates it, so it must be
        /// non-null by OnLoad.
        /// </summary>
        private FixtureData[] fixtureDataList;
        /// <summary>
        /// Starts as the fixtures to pre-check by UniqueNumber. Next on page 1 replaces it with the
        /// checked fixtures, and StartUpgradeProcess upgrades them in this order.
        /// </summary>
        private FixtureData[] selectedFixtureDataList;

        /// <summary>
        /// Share name from config (default "UpgradeRoot"), used to build \\ip\share paths on each
        /// server.
        /// </summary>
        private string upgradeRootShare;
        /// <summary>
        /// Copy of the text box value taken just before the worker starts, so the worker reads this
        /// field rather than the control.
        /// </summary>
        private string sourceUpgradeFilePath;

        /// <summary>
        /// True when the chosen file name ends in ".bdl" (a case-sensitive match); it decides which
        /// list items survive Next on page 0.
        /// </summary>
        private bool m_bBDL320FileSelected = false;

        private Button upgradeFileButton;
        private TextBox upgradeFileTextBox;
        private Label level1ProgressLabel;
        private ProgressBar level1ProgressBar;
        private ProgressBar level0ProgressBar;
        private Label level0ProgressLabel;
        private Label page1Title;
        private Label page2Title;
        public System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private BaseWizardPage tabPageChooseUpgradeFile;
        private BaseWizardPage tabPageChooseFixtures;
        private BaseWizardPage tabPageUpgradeStatus;
        private BaseWizardPage tabPageUpgradeComplete;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private Label page3Title;
        private Label page4Title;
        private Button selectAllButton;
        private Button clearAllButton;
        private System.ComponentModel.Container components;

        #region Configurable Parameters
        // The step to validate the upgrade file
        readonly int UPGRADE_FILE_VALIDATION_STEP = 1;
        /// <summary>
        /// Assigned to each upgrade service client's Timeout; can be overridden through the
        /// "UpgradeWizard.ServiceTimeout" config key.
        /// </summary>
        private int UPGRADE_SERVICE_TIMEOUT = 60000;
        private int MAX_WAIT_FOR_SERVER_RESTART = 300; /* 5 mins*/
        private int MAX_WAIT_FOR_UPGRADE_COMPLETE_AFTER_RESTART = 300; /* 5 mins */
        // The step numbers for the upgrade process for one server
        readonly int DUMMY_STEP_TO_KEEP_PROGRESS_BEHIND_BY_ONE = 1;
        /// <summary>
        /// Each server advances the overall step counter five times: copy, invoke service, backing
        /// up, restarting and finishing.
        /// </summary>
        readonly int NUM_SERVER_UPGRADE_STEPS = 5;// server is counting a backup step as well a restart step
        #endregion

		#region UpgradeWizard
		/// <summary>
		/// Designer layout is built first so that MyInitializeComponent can attach handlers to
		/// controls that already exist.
		/// </summary>
		public UpgradeWizard()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (!DesignMode)
            {
            // Reads config overrides for the title and timeouts and wires the check, text and
            // closing handlers.
            MyInitializeComponent();
            }
        }
		#endregion UpgradeWizard

		#region InitializeComponent
		/// <summary>
		/// Releases designer components only on an explicit dispose, then lets the base form clean
		/// up.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion InitializeComponent

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.tabPageChooseUpgradeFile = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
            this.upgradeFileTextBox = new System.Windows.Forms.TextBox();
            this.upgradeFileButton = new System.Windows.Forms.Button();
            this.page1Title = new System.Windows.Forms.Label();
            this.tabPageChooseFixtures = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.page2Title = new System.Windows.Forms.Label();
            this.tabPageUpgradeStatus = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
            this.page3Title = new System.Windows.Forms.Label();
            this.level1ProgressLabel = new System.Windows.Forms.Label();
            this.level1ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressBar = new System.Windows.Forms.ProgressBar();
            this.level0ProgressLabel = new System.Windows.Forms.Label();
            this.tabPageUpgradeComplete = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
            this.page4Title = new System.Windows.Forms.Label();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.tabPageChooseUpgradeFile.SuspendLayout();
            this.tabPageChooseFixtures.SuspendLayout();
            this.tabPageUpgradeStatus.SuspendLayout();
            this.tabPageUpgradeComplete.SuspendLayout();
            this.AddPageToWizard(this.tabPageChooseUpgradeFile);
            this.AddPageToWizard(this.tabPageChooseFixtures);
            this.AddPageToWizard(this.tabPageUpgradeStatus);
            this.AddPageToWizard(this.tabPageUpgradeComplete);
            // 
            // tabPageChooseUpgradeFile
            // 
            this.tabPageChooseUpgradeFile.Controls.Add(this.upgradeFileTextBox);
            this.tabPageChooseUpgradeFile.Controls.Add(this.upgradeFileButton);
            this.tabPageChooseUpgradeFile.Controls.Add(this.page1Title);
            this.tabPageChooseUpgradeFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageChooseUpgradeFile.Name = "tabPageChooseUpgradeFile";
            this.tabPageChooseUpgradeFile.Size = new System.Drawing.Size(584, 229);
            this.tabPageChooseUpgradeFile.TabIndex = 0;
            this.tabPageChooseUpgradeFile.Text = "Choose Upgrade";
            // 
            // upgradeFileTextBox
            // 
            this.upgradeFileTextBox.Location = new System.Drawing.Point(16, 48);
            this.upgradeFileTextBox.Name = "upgradeFileTextBox";
            this.upgradeFileTextBox.Size = new System.Drawing.Size(352, 20);
            this.upgradeFileTextBox.TabIndex = 6;
            this.upgradeFileTextBox.Text = "";
            // 
            // upgradeFileButton
            // 
            this.upgradeFileButton.Location = new System.Drawing.Point(384, 48);
            this.upgradeFileButton.Name = "upgradeFileButton";
            this.upgradeFileButton.TabIndex = 5;
            this.upgradeFileButton.Text = "Browse";
            this.upgradeFileButton.Click += new System.EventHandler(this.upgradeFileButton_Click);
            // 
            // page1Title
            // 
            this.page1Title.Location = new System.Drawing.Point(16, 16);
            this.page1Title.Name = "page1Title";
            this.page1Title.Size = new System.Drawing.Size(560, 24);
            this.page1Title.TabIndex = 4;
            this.page1Title.Text = "Choose the upgrade file ...";
            // 
            // tabPageChooseFixtures
            // 
            this.tabPageChooseFixtures.Controls.Add(this.clearAllButton);
            this.tabPageChooseFixtures.Controls.Add(this.selectAllButton);
            this.tabPageChooseFixtures.Controls.Add(this.listView);
            this.tabPageChooseFixtures.Controls.Add(this.page2Title);
            this.tabPageChooseFixtures.Location = new System.Drawing.Point(4, 22);
            this.tabPageChooseFixtures.Name = "tabPageChooseFixtures";
            this.tabPageChooseFixtures.Size = new System.Drawing.Size(584, 273);
            this.tabPageChooseFixtures.TabIndex = 1;
            this.tabPageChooseFixtures.Text = "Choose Servers";
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnHeader3,
                                                                                        this.columnHeader4,
                                                                                        this.columnHeader5,
                                                                                        this.columnHeader6});
            this.listView.Location = new System.Drawing.Point(16, 24);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(552, 216);
            this.listView.TabIndex = 6;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "IP Address";
            this.columnHeader4.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Software Version";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Model";
            this.columnHeader6.Width = 120;
            // 
            // page2Title
            // 
            this.page2Title.Location = new System.Drawing.Point(16, 8);
            this.page2Title.Name = "page2Title";
            this.page2Title.Size = new System.Drawing.Size(560, 24);
            this.page2Title.TabIndex = 5;
            this.page2Title.Text = "Choose the servers to upgrade ...";
            // 
            // tabPageUpgradeStatus
            // 
            this.tabPageUpgradeStatus.Controls.Add(this.page3Title);
            this.tabPageUpgradeStatus.Controls.Add(this.level1ProgressLabel);
            this.tabPageUpgradeStatus.Controls.Add(this.level1ProgressBar);
            this.tabPageUpgradeStatus.Controls.Add(this.level0ProgressBar);
            this.tabPageUpgradeStatus.Controls.Add(this.level0ProgressLabel);
            this.tabPageUpgradeStatus.Location = new System.Drawing.Point(4, 22);
            this.tabPageUpgradeStatus.Name = "tabPageUpgradeStatus";
            this.tabPageUpgradeStatus.Size = new System.Drawing.Size(584, 229);
            this.tabPageUpgradeStatus.TabIndex = 3;
            this.tabPageUpgradeStatus.Text = "Upgrade";
            // 
            // page3Title
            // 
            this.page3Title.Location = new System.Drawing.Point(16, 16);
            this.page3Title.Name = "page3Title";
            this.page3Title.Size = new System.Drawing.Size(552, 32);
            this.page3Title.TabIndex = 12;
            this.page3Title.Text = "Upgrading servers...";
            // 
            // level1ProgressLabel
            // 
            this.level1ProgressLabel.Location = new System.Drawing.Point(88, 136);
            this.level1ProgressLabel.Name = "level1ProgressLabel";
            this.level1ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level1ProgressLabel.TabIndex = 11;
            this.level1ProgressLabel.Text = "level1ProgressLabel";
            // 
            // level1ProgressBar
            // 
            this.level1ProgressBar.Location = new System.Drawing.Point(88, 168);
            this.level1ProgressBar.Name = "level1ProgressBar";
            this.level1ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level1ProgressBar.TabIndex = 10;
            // 
            // level0ProgressBar
            // 
            this.level0ProgressBar.Location = new System.Drawing.Point(88, 96);
            this.level0ProgressBar.Name = "level0ProgressBar";
            this.level0ProgressBar.Size = new System.Drawing.Size(408, 16);
            this.level0ProgressBar.TabIndex = 9;
            // 
            // level0ProgressLabel
            // 
            this.level0ProgressLabel.Location = new System.Drawing.Point(88, 64);
            this.level0ProgressLabel.Name = "level0ProgressLabel";
            this.level0ProgressLabel.Size = new System.Drawing.Size(408, 32);
            this.level0ProgressLabel.TabIndex = 8;
            this.level0ProgressLabel.Text = "level0ProgressLabel";
            // 
            // tabPageUpgradeComplete
            // 
            this.tabPageUpgradeComplete.Controls.Add(this.page4Title);
            this.tabPageUpgradeComplete.Location = new System.Drawing.Point(4, 22);
            this.tabPageUpgradeComplete.Name = "tabPageUpgradeComplete";
            this.tabPageUpgradeComplete.Size = new System.Drawing.Size(584, 229);
            this.tabPageUpgradeComplete.TabIndex = 4;
            this.tabPageUpgradeComplete.Text = "Done";
            // 
            // page4Title
            // 
            this.page4Title.Location = new System.Drawing.Point(16, 16);
            this.page4Title.Name = "page4Title";
            this.page4Title.Size = new System.Drawing.Size(560, 200);
            this.page4Title.TabIndex = 13;
            this.page4Title.Text = "Done";
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.selectAllButton.Location = new System.Drawing.Point(416, 248);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(72, 24);
            this.selectAllButton.TabIndex = 7;
            this.selectAllButton.Text = "Select All";
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // clearAllButton
            // 
            this.clearAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearAllButton.Location = new System.Drawing.Point(496, 248);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(72, 24);
            this.clearAllButton.TabIndex = 8;
            this.clearAllButton.Text = "Clear All";
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // UpgradeWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackButtonVisible = true;
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(592, 415);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeWizard";
            this.NextButtonVisible = true;
            this.Text = "";
            Point screenLocation = new Point(RightmostScreen().Location.X + 10, 20);
            this.Location = screenLocation;
            this.tabPageChooseUpgradeFile.ResumeLayout(false);
            this.tabPageChooseFixtures.ResumeLayout(false);
            this.tabPageUpgradeStatus.ResumeLayout(false);
            this.tabPageUpgradeComplete.ResumeLayout(false);

        }
		#endregion

        #region MyInitializeComponent
        /// <summary>
        /// Each config value falls back to the field's current default, so a missing key leaves the
        /// built-in value.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.Text = Config.Instance().GetConfigString("UpgradeWizard.Text", "Upgrade Wizard");
            UPGRADE_SERVICE_TIMEOUT = Config.Instance().GetConfigInt("UpgradeWizard.ServiceTimeout", UPGRADE_SERVICE_TIMEOUT);
            MAX_WAIT_FOR_SERVER_RESTART = Config.Instance().GetConfigInt("UpgradeWizard.MaxWaitServerRestart", MAX_WAIT_FOR_SERVER_RESTART);
            MAX_WAIT_FOR_UPGRADE_COMPLETE_AFTER_RESTART = Config.Instance().GetConfigInt("UpgradeWizard.MaxWaitUpgradeComplete", MAX_WAIT_FOR_UPGRADE_COMPLETE_AFTER_RESTART);
            listView.ItemCheck += new ItemCheckEventHandler(listView_ItemCheck);
            upgradeFileTextBox.TextChanged += new EventHandler(upgradeFileTextBox_TextChanged);
            Closing += new System.ComponentModel.CancelEventHandler(UpgradeWizard_Closing);
        }

        /// <summary>
        /// Page content is built at load rather than in the constructor because the fixture lists
        /// are assigned through properties after construction.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if (!DesignMode)
            {
                upgradeRootShare = Valvinix.DL2.Tools.Config.Instance().GetConfigString("UpgradeRootShare", "UpgradeRoot");
                CreatePage2();
                CreatePage3();
				// Next stays disabled until a file that exists is typed or browsed into the text
				// box.
				NextButtonEnabled = false;
				BackButtonEnabled = false;
            }
            base.OnLoad(e);
        }
        #endregion MyInitializeComponent

		#region RightmostScreen
        /// <summary>
        /// Returns the right most screen
        /// </summary>
        internal static Rectangle RightmostScreen()
        {
            // Starts from an empty rectangle at X = 0, so only a screen with a strictly positive X
            // replaces it. With one screen at X = 0 the result is the empty rectangle, and screens
            // at negative X are never chosen. For screens at X = 0 and X = 1920, the one at 1920
            // is returned.
            Rectangle rightmostBoundingRectangle = new Rectangle();
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle screenBounds = screen.Bounds;
                if (screenBounds.Location.X > rightmostBoundingRectangle.Location.X)
                {
                    rightmostBoundingRectangle = screen.Bounds;
                }
            }
            return rightmostBoundingRectangle;
        }
		#endregion  RightmostScreen

		#region OnLocationChanged
		/// <summary>
        /// Fixes the location so that it is not off the screen
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            // Setting Location below raises LocationChanged again. The second pass finds X and Y
            // in range and falls through to the base call, so the base handler runs once the
            // position is settled.
            Rectangle rightmostBoundingRectangle = RightmostScreen();

            // A window dragged left of the rightmost screen's left edge snaps back to 10 px inside
            // that screen, keeping its Y clamped to 0 or more.
            if (Location.X < rightmostBoundingRectangle.Location.X)
            {
                int y = Location.Y;
                if (y < 0)
                {
                    y = 0;
                }
                Location = new Point(rightmostBoundingRectangle.Location.X + 10, y);
            }
            else if (Location.Y < 0)
            {
                Location = new Point(Location.X, 0);
            }
            else
            {
                base.OnLocationChanged(e);
            }
        }
		#endregion OnLocationChanged

		#region FixtureDataList
		/// <summary>
		/// Write-only; it must be assigned before the form loads, or CreatePage2 fails on a null
		/// list.
		/// </summary>
		public FixtureData[] FixtureDataList
        {
            set { fixtureDataList = value; }
        }
		#endregion FixtureDataList

		#region SelectedFixtureDataList
		public FixtureData[] SelectedFixtureDataList
        {
            set { selectedFixtureDataList = value; }
        }
		#endregion SelectedFixtureDataList

		#region CreatePage2
		/// <summary>
		/// Rebuilds the list from scratch each time it is called, so items removed by the page-0
		/// filter come back. Check marks are reset from selectedFixtureDataList, which loses any
		/// checks the user changed on page 1 but did not confirm with Next.
		/// </summary>
		private void CreatePage2()
        {
            listView.Items.Clear();

            ListViewItem item;

            foreach (FixtureData fixtureData in fixtureDataList)
            {
                item = new ListViewItem(
                    new string[] { fixtureData.FixtureName, fixtureData.IpAddress, fixtureData.SoftwareVersion, fixtureData.Model },
                    IconImageListControl.GetFixtureIcon(fixtureData.Model)
                    );
                // The Tag carries the FixtureData back out when the checked items are collected on
                // page 1 and when items are filtered on page 0.
                item.Tag = fixtureData;

                // Matches by UniqueNumber, not by reference, so a separate copy of a fixture is
                // still pre-checked.
                foreach (FixtureData selectedIndex in selectedFixtureDataList)
                {
                    if (selectedIndex.UniqueNumber == fixtureData.UniqueNumber)
                    {
                        item.Checked = true;
                    }
                }

                listView.Items.Add(item);
            }
        }

		#endregion CreatePage2

		#region CreatePage3
		private void CreatePage3()
        {
            // Clears both status bars and labels before any worker run, so the status page never
            // shows stale progress.
            level0ProgressBar.Value = 0;
            level0ProgressLabel.Text = "";
            level1ProgressBar.Value = 0;
            level1ProgressLabel.Text = "";
            CancelButtonEnabled = true;
        }
		#endregion

		#region HandleCancelButton
		protected override void HandleCancelButton()
        {
            // The worker checks CancellationPending only before starting each server, so the
            // server in progress runs to completion. With no worker running, no action is taken
            // here.
            if (backgroundWorker.IsRunning)
            {
                // the while upgrade operation cannt be cancelled...
                CancelButtonEnabled = false;
                MessageBox.Show(
                    "An upgrade in progress cannot be cancelled."
                    + "\nAfter this upgrade completes, any additional upgrades will be aborted.",
                    "Warning"
                    );
                // Only requests cancellation; StartUpgradeProcess then reports how many servers
                // finished and returns.
                backgroundWorker.CancelAsync();
            }
        }
		#endregion HandleCancelButton

		#region HandleNextButton
		protected override void HandleNextButton()
        {
            if (SelectedPageIndex == 0)
            {
                // File.Exists returns false rather than throwing for an empty or malformed path,
                // so any bad text ends here with a message and the wizard stays on page 0.
                if (!System.IO.File.Exists(upgradeFileTextBox.Text))
                {
                    System.Windows.Forms.MessageBox.Show("File does not exist");
                    return;
                }
                try
                {
                    // first we determine if we have a BDL 320 file or an eMotion file
                    m_bBDL320FileSelected = false;
                    // EndsWith is case-sensitive here, so a file ending in ".BDL" is treated as
                    // not a .bdl file.
                    if (upgradeFileTextBox.Text.EndsWith(".bdl"))
                        m_bBDL320FileSelected = true;

                    // now, if we have BDL320 file, we remove the eMotion Fixtures from the listView,
                    // and if we have an eMotion Dataserver, we remove the BDL 320 Fixtures from the listView
                    // - we do not remove any of the BDL 3xx or D4 or Pharos, since they all have the same software version
                    // Mono: removing an item while enumerating listView.Items skips the next item, so
                    // the loop walks a copy of the list.
                    foreach (ListViewItem item in new System.Collections.ArrayList(listView.Items))
                    {
                        // A null Tag or Model throws here. The catch below reports it as a
                        // filename parse error, and the wizard stays on page 0.
                        FixtureData fixtureData = item.Tag as FixtureData;
                        bool bEmotion = (fixtureData.Model.CompareTo("eMotion") == 0);
                        // Removal happens when the exact "eMotion" model test differs from the
                        // .bdl flag. An item is kept only when (Model == "eMotion") equals
                        // m_bBDL320FileSelected.
                        if ((!bEmotion && m_bBDL320FileSelected) || (bEmotion && !m_bBDL320FileSelected))
                        {
                            listView.Items.Remove(item);
                        }
                    }

                    NextPage();
                }
                catch (Exception ex)
                {
                    String errMsg = "Error while parsing filename: " + ex.ToString();
                    MessageBox.Show(errMsg);
                }
            }
            else if (SelectedPageIndex == 1)
            {
                //get all the devices that are checked into a single list
                List<FixtureData> checkedDevices = new List<FixtureData>();
                // Only the items that survived the page-0 filter are present here, so filtered-out
                // fixtures can never be upgraded.
                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Checked)
                        checkedDevices.Add(item.Tag as FixtureData);
                }
                selectedFixtureDataList = checkedDevices.ToArray();
                Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("SelectedCount = " + selectedFixtureDataList.Length.ToString());
                if (selectedFixtureDataList.Length == 0)
                {
                    MessageBox.Show("Must select at least 1 Server to upgrade");
                    return;
                }
                // Navigation is locked before the worker starts so the selection and file path
                // cannot change under it; UpgradeWizard_Closing also blocks closing while it runs.
                NextButtonEnabled = false;
                BackButtonEnabled = false;
                // Copied before RunWorkerAsync so the field is set by the time the worker reads
                // it.
                sourceUpgradeFilePath = upgradeFileTextBox.Text;
                backgroundWorker.RunWorkerAsync();
                NextPage();
            }
            else if (SelectedPageIndex == 2)
            {
                NextButtonEnabled = false;
                BackButtonEnabled = false;
            }
            else if (SelectedPageIndex == 3)
            {
                // Page 3 is the Done page, where the Next button reads Finish.
                Close();
            }
        }
		#endregion HandleNextButton

		#region HandleBackButton
		protected override void HandleBackButton()
        {
            BackPage();
        }
		#endregion HandleBackButton

		#region UpdateNextButtonIfFixtureListChecked
		/// <summary>
		/// Enables Next as soon as any item is checked. It disables Next only after visiting an
		/// unchecked item, so an empty list leaves the button in its previous state.
		/// </summary>
		private void UpdateNextButtonIfFixtureListChecked()
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Checked)
                {
                    NextButtonEnabled = true;
                    return;
                }
                else
                {
                    NextButtonEnabled = false;
                }
            }
        }
		#endregion UpdateNextButtonIfFixtureListChecked

		#region HandleNewPageSelection
		/// <summary>
		/// Sets the button states for each page. Returning to page 0 rebuilds the server list
		/// through CreatePage2, undoing the previous filter.
		/// </summary>
		protected override void HandleNewPageSelection()
        {
            SetNextTextToNext();
            if (SelectedPageIndex == 0)
            {
                EnableNextIfValidFileSpecified();
                BackButtonEnabled = false;
                CancelButtonEnabled = true;
                CreatePage2();
            }
            if (SelectedPageIndex == 1)
            {
                // ItemCheck does not fire when the page is entered, so the Next state is
                // recomputed here from the current checks.
                UpdateNextButtonIfFixtureListChecked();
                BackButtonEnabled = true;
                CancelButtonEnabled = true;
            }
            if (SelectedPageIndex == 2)
            {
                // On the status page only the worker moves the wizard forward, through
                // BackgroundWorkerRunWorkerCompleted.
                NextButtonEnabled = false;
                BackButtonEnabled = false;
                CancelButtonEnabled = true;
            }
            if (SelectedPageIndex == 3)
            {
                // On the last page Next is relabelled Finish, and HandleNextButton then closes the
                // form.
                SetNextTextToFinish();
                NextButtonEnabled = true;
                BackButtonEnabled = false;
                CancelButtonEnabled = false;
            }
        }
		#endregion HandleNewPageSelection

		#region upgradeFileButton_Click
		private void upgradeFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The filter, start folder and title can all be overridden in config; by default only
            // *.bdl files are listed.
            openFileDialog.Filter = Config.Instance().GetConfigString("UpgradeWizard.openFileDialog.Filter", "Upgrade Files (*.bdl)|*.bdl");
            openFileDialog.InitialDirectory = Config.Instance().GetConfigString("UpgradeWizard.openFileDialog.InitialDirectory", "C:\\");
            openFileDialog.Title = Config.Instance().GetConfigString("UpgradeWizard.openFileDialog.Title", "Open File");

            // Show the Dialog.
            // If the user clicked OK in the dialog, take the selected file.
            DialogResult dialogResult = openFileDialog.ShowDialog(ParentForm);

            if (dialogResult == DialogResult.OK)
            {
                // Setting the text raises TextChanged, which rechecks that the file exists and
                // updates Next.
                upgradeFileTextBox.Text = openFileDialog.FileName;
            }
        }
		#endregion upgradeFileButton_Click

		#region BackgroundWorkerDoWork
		protected override void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Update progress bars
            backgroundWorker.ReportProgress(0, 0, "Starting");
            backgroundWorker.ReportProgress(1, 0, "");

            // Show starting state for 2 seconds
            Thread.Sleep(2000);

            // Any failure inside is turned into a completion message, so the completed handler
            // always advances to the Done page.
            StartUpgradeProcess();
        }
		#endregion

		#region BackgroundWorkerProgressChanged
		protected override void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports for any other level are ignored. The percentages computed in
            // StartUpgradeProcess stay within 0–100, inside the bars' range, where setting Value
            // is allowed.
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
            // Pumps pending UI messages so label and bar changes paint straight away.
            System.Windows.Forms.Application.DoEvents();
        }
		#endregion

		#region BackgroundWorkerRunWorkerCompleted
		protected override void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null message means a full success, and the last page keeps its designer text
            // "Done".
            if (e.CompletionMessage != null)
            {
                page4Title.Text = e.CompletionMessage;
            }
            NextPage();
        }
		#endregion

		#region StartUpgradeProcess
		private void StartUpgradeProcess()
        {
            FixtureData currentFixtureData = null;
            try
            {
                // Only the bare file name is used from here on: it names the copied file on each
                // share and is passed to StartUpgrade.
                string fileName = Path.GetFileName(sourceUpgradeFilePath);

                // Define total steps in upgrade progress
                int maxSteps
                    = UPGRADE_FILE_VALIDATION_STEP
                    + DUMMY_STEP_TO_KEEP_PROGRESS_BEHIND_BY_ONE
                    + NUM_SERVER_UPGRADE_STEPS*selectedFixtureDataList.Length;

                // With the default constants this is 1 + 5 = 6. Copying shows 2/6 = 33% and
                // invoking the service shows 3/6 = 50%. The per-server bar is set straight to 100
                // only after every step has been reported.
                int maxServerSteps = DUMMY_STEP_TO_KEEP_PROGRESS_BEHIND_BY_ONE + NUM_SERVER_UPGRADE_STEPS;

                // Initiaze progress indicators
                int currentStep = 1;
                int currentServerStep = 1;
                // Integer truncation applies throughout. For 2 servers maxSteps = 1 + 1 + 10 = 12,
                // so validation shows 1/12 = 8%. Server 1 then reaches 50% at step 6, server 2
                // reaches 91% at step 11, and the final report sets 100.
                int currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));

                // Validate Upgrade File
                string statusMessage = "Validating upgrade file " + sourceUpgradeFilePath;
                BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);
                int currentServerStepPercentage = (int)(100f * ((float)currentServerStep / (float)maxServerSteps));
                string serverStepStatusMessage = string.Format("Validating...");
                BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);
                Thread.Sleep(1000);

                // Start the upgrade process for all selected fixtures
                int currentIndex = 0;

                foreach (FixtureData fixtureData in selectedFixtureDataList)
                {
                    currentFixtureData = fixtureData;
                    currentIndex++;

                    // Checked only here, between servers. If a cancel arrives during server 2 of
                    // 3, it is seen at the start of server 3 (currentIndex = 3) and the message
                    // reads "2/3 server(s) upgraded".
                    if (backgroundWorker.CancellationPending)
                    {
                        int numFixturesUpgraded = currentIndex - 1;
                        backgroundWorker.ReportCompletionMessage(
                              "Upgrade operation cancelled.\n"
                            + string.Format("{0}/{1} server(s) upgraded", numFixturesUpgraded, selectedFixtureDataList.Length)
                            );
                        return;
                    }

                    // Beginning server upgrade process
                    currentStep++;
                    currentServerStep = 2; /* another step is a dummy step to make sure we don't display server progress bar reaching max when the server is really not done*/
                    currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));
                    statusMessage = string.Format(
                        "Upgrading server \"{0}\" ({1}/{2}) with {3}", fixtureData.FixtureName, currentIndex, selectedFixtureDataList.Length, fileName
                        );
                    BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);

                    // Copying the upgrade image
                    serverStepStatusMessage = string.Format("Copying upgrade image...");
                    currentServerStepPercentage = (int)(100f * ((float)currentServerStep / (float)maxServerSteps));
                    BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);

                    string copyDestinationPath = string.Format(@"\\{0}\{1}", fixtureData.IpAddress, upgradeRootShare);
                    string copyDestinationFile = string.Format(@"\\{0}\{1}\{2}", fixtureData.IpAddress, upgradeRootShare, fileName);

                    try
                    {
                        SecureUNCConnection.EstablishConnection(copyDestinationPath);

                        // copy the upgrade file to the server needing the upgrade
                        if (!Directory.Exists(copyDestinationPath))
                        {
                            throw new Exception("Destination upgrade path " + copyDestinationPath + " does not exist!");
                        }

                        // The share is emptied first, so the copy target never already exists and
                        // File.Copy, which does not overwrite, can proceed.
                        FileSystemTools.DeleteAllFilesAndFolders(copyDestinationPath);
                        File.Copy(sourceUpgradeFilePath, copyDestinationFile);
                    }
                    catch (Exception exception)
                    {
                        // A failed copy ends the whole run. The remaining servers are skipped, and
                        // the message names the server that failed.
                        backgroundWorker.ReportCompletionMessage(string.Format(
                            "Upgrade operation encountered an error while upgrading \"{0}\"\n"
                            + "Failed to copy upgrade image to destination server.\nError: {1}", fixtureData.FixtureName, exception.Message)
                            );
                        MemoryLogger.LogWriteException(exception);
                        return;
                    }
                    finally
                    {
                        // Runs on success, on failure and on the early return above, so the UNC
                        // connection is always torn down.
                        SecureUNCConnection.TearDownConnection(copyDestinationPath);
                    }

                    // Upgrading server
                    currentStep++;
                    currentServerStep++;
                    currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));
                    statusMessage = string.Format("Upgrading server \"{0}\" ({1}/{2}) with {3}",
                        fixtureData.FixtureName, currentIndex, selectedFixtureDataList.Length, fileName);
                    BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);

                    serverStepStatusMessage = string.Format("Invoking upgrade service...");
                    currentServerStepPercentage = (int)(100f * ((float)currentServerStep / (float)maxServerSteps));
                    BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);

                    UpgradeService upgradeService = Services.GetUpgradeService(fixtureData.IpAddress);
                    upgradeService.Timeout = UPGRADE_SERVICE_TIMEOUT;

                    int nRetries = 0;
                    bool bSucceed = false;
                    do
                    {
                        try
                        {

                            // A false return aborts at once with no retry. Only exceptions are
                            // retried.
                            if (!upgradeService.StartUpgrade(fileName))
                            {
                                backgroundWorker.ReportCompletionMessage(string.Format(
                                    "Upgrade operation encountered an error while upgrading \"{0}\"\n"
                                    + "Upgrade service returned an error.\n", fixtureData.FixtureName));
                                return;
                            }
                            else
                                bSucceed = true;
                        }
                        catch (Exception exception)
                        {
                            // nRetries goes 0→4 over the first four exceptions, so the fifth
                            // consecutive exception (nRetries = 4 > 3) ends the run. That is five
                            // attempts in all, with no delay between them.
                            if (nRetries > 3)
                            {
                                backgroundWorker.ReportCompletionMessage(string.Format(
                                    "Upgrade operation encountered an error while invoking upgrade service \"{0}\".\n"
                                    + "\nMessage: {1}", fixtureData.FixtureName, exception.Message));
                                return;
                            }
                            else
                                nRetries++;
                        }
                    } while (!bSucceed);

                    //Upgrade in progress - wait 2 seconds
                    Thread.Sleep(2000);

                    // Server is backing up ...
                    currentStep++;
                    // This stage and the two that follow only advance the counters and report
                    // messages; no server call is made between them apart from the 2-second pause
                    // above.
                    currentServerStep++;
                    currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));
                    statusMessage = string.Format("Upgrading server \"{0}\" ({1}/{2}) with {3}",
                        fixtureData.FixtureName, currentIndex, selectedFixtureDataList.Length, fileName);
                    BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);

                    // Server is restarting ...
                    currentStep++;
                    currentServerStep++;
                    currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));
                    statusMessage = string.Format("Upgrading server \"{0}\" ({1}/{2}) with {3}",
                        fixtureData.FixtureName, currentIndex, selectedFixtureDataList.Length, fileName);
                    BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);

                    serverStepStatusMessage = "Successfully reestablished communication...";
                    // With maxServerSteps = 6, the restarting stage shows 5/6 = 83%, and the
                    // finishing stage below reaches 6/6 = 100%.
                    currentServerStepPercentage = (int)(100f * ((float)currentServerStep / (float)maxServerSteps));
                    BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);

                    // Upgrade Successful - finishing
                    currentStep++;
                    currentServerStep++;
                    currentPercentage = (int)(100f * ((float)currentStep / (float)maxSteps));
                    statusMessage = string.Format("Upgrading server \"{0}\" ({1}/{2}) with {3}",
                        fixtureData.FixtureName, currentIndex, selectedFixtureDataList.Length, fileName);
                    BackgroundWorker.ReportProgress(0, currentPercentage, statusMessage);

                    serverStepStatusMessage = "Upgrade successful! cleaning up...";
                    currentServerStepPercentage = (int)(100f * ((float)currentServerStep / (float)maxServerSteps));
                    BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);

                    // Server complete sleeping for 1 second to read status
                    currentServerStepPercentage = 100;
                    serverStepStatusMessage = string.Format("Upgrade of server {0} complete", fixtureData.FixtureName);
                    BackgroundWorker.ReportProgress(1, currentServerStepPercentage, serverStepStatusMessage);
                    Thread.Sleep(1000);
                }

                // Updating Server Upgrade Progress Status
                BackgroundWorker.ReportProgress(0, 100, "Server(s) successfully upgraded");
                // Leaves the final status visible for 2 seconds before the worker completes and
                // the wizard moves to the Done page.
                Thread.Sleep(2000);
            }
            catch (Exception error)
            {
                // currentFixtureData is still null if the failure came before the loop, for
                // example a null selection list. In that case a generic message without a server
                // name is used.
                if (currentFixtureData != null)
                {
                    backgroundWorker.ReportCompletionMessage(string.Format(
                        "Upgrade operation encountered an error while upgrading \"{0}\".\n"
                        + "Unexpected error occurred.\nMessage: {1}", currentFixtureData.FixtureName, error.Message));
                }
                else
                {
                    backgroundWorker.ReportCompletionMessage(string.Format(
                        "Upgrade operation encountered an unexpected error while upgrading!"
                        + "\nError: {0}", error.Message));
                }
            }
        }
		#endregion

		#region listView_ItemCheck
		/// <summary>
		/// ItemCheck fires before the item's Checked value changes. The item being toggled is
		/// therefore judged by e.NewValue, and every other item by its current Checked value. Next
		/// ends enabled exactly when some item will be checked after the change.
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
                        return;
                    }
                }
                else
                {
                    if (e.NewValue == CheckState.Checked)
                    {
                        NextButtonEnabled = true;
                        return;
                    }
                }
                // Cleared only after a visited item was found unchecked; the loop keeps going
                // until a checked item re-enables Next.
                NextButtonEnabled = false;
            }
        }
		#endregion listView_ItemCheck

		#region EnableNextIfValidFileSpecified
		private void EnableNextIfValidFileSpecified()
        {
            // An empty path gives false, so Next stays disabled until the text names a file that
            // exists.
            if (System.IO.File.Exists(upgradeFileTextBox.Text))
            {
                NextButtonEnabled = true;
            }
            else
            {
                NextButtonEnabled = false;
            }
        }
		#endregion EnableNextIfValidFileSpecified

		#region upgradeFileTextBox_TextChanged
		private void upgradeFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableNextIfValidFileSpecified();
        }
		#endregion upgradeFileTextBox_TextChanged

		#region UpgradeWizard_Closing
		private void UpgradeWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Blocks every close, including the Finish button and the window's close box, while
            // the upgrade thread is still running.
            if (backgroundWorker.IsRunning)
            {
                e.Cancel = true;
            }
        }
		#endregion UpgradeWizard_Closing

		#region selectAllButton_Click
		private void selectAllButton_Click(object sender, EventArgs e)
        {
            // Setting Checked raises ItemCheck for each item, so listView_ItemCheck keeps the Next
            // button in step. The same holds for Clear All below.
            foreach (ListViewItem item in listView.Items)
            {
                item.Checked = true;
            }
        }
		#endregion

		#region clearAllButton_Click
		private void clearAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView.Items)
            {
                item.Checked = false;
            }
        }
		#endregion clearAllButton_Click
	}
}
