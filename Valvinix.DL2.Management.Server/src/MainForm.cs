/*
 * Main window of the server management client. It lays out an explorer view with a tree on the
 * left, a splitter, and a right panel that stacks several list and content views. It also keeps
 * that tree in step with the events raised by a hidden FixtureManagerForm. Add, update, remove and
 * clear events each locate fixture nodes by UniqueNumber, rebuild them under rootTreeNode and
 * refresh the fixture list view from the manager's sorted list. OnLoad must run before any of this
 * works: it creates the fixture manager, both configuration controls, the root nodes and the
 * PerformanceLocator that Dispose later stops. Menu commands and the F5, Ctrl+C and Ctrl+V keys
 * are routed from here to the tree view and to dialogs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;
using System.Threading;

using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Nodes;
using Valvinix.DL2.Management.Server.Utility;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal class MainForm : Form
	{
		//fields
		private FixtureManagerForm fixtureManagerForm             = null;
		private readonly ResourceManager rm                       = null;
		/// <summary>
		/// Created in OnLoad. Its data events fan out to both configuration controls, and it is
		/// stopped and disposed in Dispose.
		/// </summary>
		private PerformanceLocator perfomance                     = null;
		/// <summary>
		/// Built in OnLoad instead of InitializeComponent and added to rightPanel; every
		/// FixtureTreeNode created later is handed this same instance.
		/// </summary>
		private Control.ConfigurationContentControl configurationContentControl = null;
		private Control.AllConfigurationContentControl allConfigurationContentControl = null;
		/// <summary>
		/// The right-panel views are all docked Fill in OnLoad, so only the one brought to the
		/// front is visible at a time.
		/// </summary>
		private FixtureListViewControl fixtureListViewControl     = null;
		private RemoteFolderListViewControl remoteFolderListViewControl = null;
		private FileListViewControl fileListViewControl           = null;
		private LocalFileSystemListViewControl localFileSystemListViewControl = null;
		/// <summary>
		/// Parent of every FixtureTreeNode; the lookup and refresh methods scan only its direct
		/// children.
		/// </summary>
		private TreeNode rootTreeNode                             = null;
		/// <summary>
		/// Set only when the local machine's fixture node is created; it stays null otherwise,
		/// which is why RefreshLocalDrives checks it.
		/// </summary>
		private LocalFolderTreeNode rootLocalTreeNode             = null;
		/// <summary>
		/// Shown in the disk-space panel only when StatusBarTextChanged is called; assigning
		/// StatusBarText alone does not update the display.
		/// </summary>
		private string statusBarText                              = "";

		private ValvinixTreeView mainTreeView;
		private Label label1;
		private MenuItem helpMenuSeparator;
		private Panel explorerPanel;
		private Splitter mainSplitter;
		private IconImageListControl iconImageListControl;
		private BlankControl blankControl;
		private Panel headerPanel;
		private PictureBox header2PictureBox;
		private PictureBox headerPictureBox;
		/// <summary>
		/// Container in which the list views and both configuration controls are stacked on top of
		/// each other.
		/// </summary>
		public System.Windows.Forms.Panel rightPanel;
		private Panel footerPanel;
		private PictureBox footerPictureBox;
		private Panel mainPanel;
		private Panel main2Panel;
		private MenuItem fileMenuItem;
		private MenuItem helpMenuItem;
		private MenuItem testMenuItem;
		private StatusBar mainStatusBar;
		private StatusBarPanel diskSpaceStatus;
		private StatusBarPanel spacingStatusPanel;
		private StatusBarPanel ipAddressStatus;
		private MenuItem dl2ManualMenuItem;
		private MenuItem axonManualMenuItem;
		private MenuItem webSiteMenuItem;
		private MenuItem aboutMenuItem;
		private MenuItem exitMenuItem;
		private MenuItem resetFixtureListMenuItem;
		private MenuItem showFixtureManagerMenuItem;
		private MenuItem hideFixtureManagerMenuItem;
		private MenuItem createArchiveMenuItem;
		private MenuItem burnCDDVDMenuItem;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The menu is assigned before InitializeComponent because InitializeComponent adds the
		/// File and Help items to this.Menu; without it that call would fail on a null menu.
		/// </summary>
		public MainForm()
		{
			// WARNING: this line is required by the Windows Forms Designer.
			this.Menu = new System.Windows.Forms.MainMenu();

			// Double buffering with user painting reduces flicker while the docked views are
			// swapped and resized.
			this.SetStyle(
				ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.EnableNotifyMessage
				| ControlStyles.DoubleBuffer,
				true);

			InitializeComponent();

			// When the form is disposed, the fixture manager form is told to prepare for shutdown.
			this.Disposed += new EventHandler(MainForm_Disposed);

			// Get our resource manager
			this.rm = new System.Resources.ResourceManager("Valvinix.DL2.Management.Server", this.GetType().Assembly);

			//dont like this but have to at least once since singleton vs none.
			NetworkAdapterChangeNotifier.Instance.OnNetworkAddressChanged += new EventHandler<NetworkAddressChangedEventArgs>(Instance_OnNetworkAddressChanged);
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{ components.Dispose();}
				this.perfomance.Stop();
				this.perfomance.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Controls are added in reverse docking order: in explorerPanel the Fill panel is added
		/// first, then the splitter, then the Left-docked tree. Docking therefore gives the tree
		/// its 200 pixels first, the splitter the next 7 and the right panel the rest. The test,
		/// show and hide manager items keep Index -1 and empty text and are not added to any menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainPanel = new System.Windows.Forms.Panel();
			this.main2Panel = new System.Windows.Forms.Panel();
			this.explorerPanel = new System.Windows.Forms.Panel();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.blankControl = new Valvinix.DL2.Management.Server.Control.BlankControl();
			this.fixtureListViewControl = new Valvinix.DL2.Management.Server.Control.FixtureListViewControl();
			this.remoteFolderListViewControl = new Valvinix.DL2.Management.Server.Control.RemoteFolderListViewControl();
			this.fileListViewControl = new Valvinix.DL2.Management.Server.Control.FileListViewControl();
			this.localFileSystemListViewControl = new Valvinix.DL2.Management.Server.Control.LocalFileSystemListViewControl();
			this.mainSplitter = new System.Windows.Forms.Splitter();
			this.mainTreeView = new Valvinix.DL2.Management.Server.Control.ValvinixTreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.resetFixtureListMenuItem = new System.Windows.Forms.MenuItem();
			this.createArchiveMenuItem = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.webSiteMenuItem = new System.Windows.Forms.MenuItem();
			this.dl2ManualMenuItem = new System.Windows.Forms.MenuItem();
			this.axonManualMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuSeparator = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.testMenuItem = new System.Windows.Forms.MenuItem();
			this.showFixtureManagerMenuItem = new System.Windows.Forms.MenuItem();
			this.hideFixtureManagerMenuItem = new System.Windows.Forms.MenuItem();
			this.mainStatusBar = new System.Windows.Forms.StatusBar();
			this.diskSpaceStatus = new System.Windows.Forms.StatusBarPanel();
			this.spacingStatusPanel = new System.Windows.Forms.StatusBarPanel();
			this.ipAddressStatus = new System.Windows.Forms.StatusBarPanel();
			this.iconImageListControl = new Valvinix.DL2.Management.Server.Control.IconImageListControl();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.header2PictureBox = new System.Windows.Forms.PictureBox();
			this.headerPictureBox = new System.Windows.Forms.PictureBox();
			this.footerPanel = new System.Windows.Forms.Panel();
			this.footerPictureBox = new System.Windows.Forms.PictureBox();
			this.burnCDDVDMenuItem = new System.Windows.Forms.MenuItem();
			this.mainPanel.SuspendLayout();
			this.main2Panel.SuspendLayout();
			this.explorerPanel.SuspendLayout();
			this.rightPanel.SuspendLayout();
			this.headerPanel.SuspendLayout();
			this.footerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.main2Panel);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 60);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(792, 460);
			this.mainPanel.TabIndex = 4;
			// 
			// main2Panel
			// 
			this.main2Panel.Controls.Add(this.explorerPanel);
			this.main2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.main2Panel.Location = new System.Drawing.Point(0, 0);
			this.main2Panel.Name = "main2Panel";
			this.main2Panel.Size = new System.Drawing.Size(792, 460);
			this.main2Panel.TabIndex = 4;
			// 
			// explorerPanel
			// 
			this.explorerPanel.Controls.Add(this.rightPanel);
			this.explorerPanel.Controls.Add(this.mainSplitter);
			this.explorerPanel.Controls.Add(this.mainTreeView);
			this.explorerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorerPanel.Location = new System.Drawing.Point(0, 0);
			this.explorerPanel.Name = "explorerPanel";
			this.explorerPanel.Size = new System.Drawing.Size(792, 460);
			this.explorerPanel.TabIndex = 0;
			// 
			// rightPanel
			// 
			this.rightPanel.Controls.Add(this.blankControl);
			this.rightPanel.Controls.Add(this.fixtureListViewControl);
			this.rightPanel.Controls.Add(this.remoteFolderListViewControl);
			this.rightPanel.Controls.Add(this.fileListViewControl);
			this.rightPanel.Controls.Add(this.localFileSystemListViewControl);
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rightPanel.Location = new System.Drawing.Point(207, 0);
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size(585, 460);
			this.rightPanel.TabIndex = 9;
			// 
			// blankControl
			// 
			this.blankControl.Location = new System.Drawing.Point(8, 296);
			this.blankControl.Name = "blankControl";
			this.blankControl.Size = new System.Drawing.Size(400, 24);
			this.blankControl.TabIndex = 4;
			// 
			// fixtureListViewControl
			// 
			this.fixtureListViewControl.Location = new System.Drawing.Point(8, 224);
			this.fixtureListViewControl.MainForm = this;
			this.fixtureListViewControl.Name = "fixtureListViewControl";
			this.fixtureListViewControl.Size = new System.Drawing.Size(400, 32);
			this.fixtureListViewControl.TabIndex = 2;
			this.fixtureListViewControl.TreeNode = null;
			this.fixtureListViewControl.WorkingMessage = "";
			// 
			// remoteFolderListViewControl
			// 
			this.remoteFolderListViewControl.FixtureData = null;
			this.remoteFolderListViewControl.AccessType = Valvinix.DL2.Management.Services.Client.ContentService.AccessType.Public;
			this.remoteFolderListViewControl.Location = new System.Drawing.Point(8, 64);
			this.remoteFolderListViewControl.MainForm = this;
			this.remoteFolderListViewControl.Name = "remoteFolderListViewControl";
			this.remoteFolderListViewControl.Size = new System.Drawing.Size(400, 40);
			this.remoteFolderListViewControl.TabIndex = 1;
			this.remoteFolderListViewControl.TreeNode = null;
			this.remoteFolderListViewControl.WorkingMessage = "";
			// 
			// fileListViewControl
			// 
			this.fileListViewControl.FixtureData = null;
			this.fileListViewControl.FolderData = null;
			this.fileListViewControl.AccessType = Valvinix.DL2.Management.Services.Client.ContentService.AccessType.Public;
			this.fileListViewControl.Location = new System.Drawing.Point(8, 128);
			this.fileListViewControl.MainForm = this;
			this.fileListViewControl.Name = "fileListViewControl";
			this.fileListViewControl.Size = new System.Drawing.Size(400, 40);
			this.fileListViewControl.TabIndex = 0;
			this.fileListViewControl.TreeNode = null;
			this.fileListViewControl.WorkingMessage = "";
			// 
			// localFileSystemListViewControl
			// 
			this.localFileSystemListViewControl.Location = new System.Drawing.Point(8, 128);
			this.localFileSystemListViewControl.MainForm = this;
			this.localFileSystemListViewControl.Name = "fileListViewControl";
			this.localFileSystemListViewControl.Size = new System.Drawing.Size(400, 40);
			this.localFileSystemListViewControl.TabIndex = 11;
			this.localFileSystemListViewControl.TreeNode = null;
			this.localFileSystemListViewControl.WorkingMessage = "";
			// 
			// mainSplitter
			// 
			this.mainSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mainSplitter.Location = new System.Drawing.Point(200, 0);
			this.mainSplitter.Name = "mainSplitter";
			this.mainSplitter.Size = new System.Drawing.Size(7, 460);
			this.mainSplitter.TabIndex = 0;
			this.mainSplitter.TabStop = false;
			// 
			// mainTreeView
			// 
			this.mainTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.mainTreeView.ImageIndex = -1;
			this.mainTreeView.Location = new System.Drawing.Point(0, 0);
			this.mainTreeView.Name = "mainTreeView";
			this.mainTreeView.SelectedImageIndex = -1;
			this.mainTreeView.Size = new System.Drawing.Size(200, 460);
			this.mainTreeView.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			// 
			// mainMenu
			// 
			this.Menu.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.fileMenuItem, this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.resetFixtureListMenuItem, this.createArchiveMenuItem, this.burnCDDVDMenuItem, this.exitMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// resetFixtureListMenuItem
			// 
			this.resetFixtureListMenuItem.Index = 0;
			this.resetFixtureListMenuItem.Text = "Reset Server List";
			this.resetFixtureListMenuItem.Click += new System.EventHandler(this.resetFixtureListMenuItem_Click);
			// 
			// createArchiveMenuItem
			// 
			this.createArchiveMenuItem.Index = 1;
			this.createArchiveMenuItem.Text = "Create Local Archive";
			this.createArchiveMenuItem.Click += new System.EventHandler(this.createArchiveMenuItem_Click);
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 3;
			this.exitMenuItem.Text = "E&xit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 1;
			this.helpMenuItem.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.webSiteMenuItem, this.helpMenuSeparator, this.aboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// webSiteMenuItem
			// 
			this.webSiteMenuItem.Index = 0;
			this.webSiteMenuItem.Text = "Vendor WebSite";
			this.webSiteMenuItem.Click += new System.EventHandler(this.webSiteMenuItem_Click);
			// 
			// helpMenuSeparator
			// 
			this.helpMenuSeparator.Index = 1;
			this.helpMenuSeparator.Text = "-";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 2;
			this.aboutMenuItem.Text = "About";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// testMenuItem
			// 
			this.testMenuItem.Index = -1;
			this.testMenuItem.Text = "";
			// 
			// showFixtureManagerMenuItem
			// 
			this.showFixtureManagerMenuItem.Index = -1;
			this.showFixtureManagerMenuItem.Text = "";
			// 
			// hideFixtureManagerMenuItem
			// 
			this.hideFixtureManagerMenuItem.Index = -1;
			this.hideFixtureManagerMenuItem.Text = "";
			// 
			// mainStatusBar
			// 
			this.diskSpaceStatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.diskSpaceStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.spacingStatusPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.spacingStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.ipAddressStatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.ipAddressStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.ipAddressStatus.Text = "Client IP: " + MainClass.ClientIpAddress;
			this.mainStatusBar.ShowPanels = true;
			this.mainStatusBar.Panels.Add(this.diskSpaceStatus);
			this.mainStatusBar.Panels.Add(this.spacingStatusPanel);
			this.mainStatusBar.Panels.Add(this.ipAddressStatus);
			this.mainStatusBar.Location = new System.Drawing.Point(0, 520);
			this.mainStatusBar.Name = "mainStatusBar";
			this.mainStatusBar.Size = new System.Drawing.Size(792, 22);
			this.mainStatusBar.SizingGrip = false;
			this.mainStatusBar.TabIndex = 0;
			// 
			// headerPanel
			// 
			this.headerPanel.Controls.Add(this.header2PictureBox);
			this.headerPanel.Controls.Add(this.headerPictureBox);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.DockPadding.Right = -100;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(792, 60);
			this.headerPanel.TabIndex = 5;
			// 
			// header2PictureBox
			// 
			this.header2PictureBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.header2PictureBox.Image = ((System.Drawing.Image) (resources.GetObject("header2PictureBox.Image")));
			this.header2PictureBox.Location = new System.Drawing.Point(0, 0);
			this.header2PictureBox.Name = "header2PictureBox";
			this.header2PictureBox.Size = new System.Drawing.Size(120, 60);
			this.header2PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.header2PictureBox.TabIndex = 4;
			this.header2PictureBox.TabStop = false;
			// 
			// headerPictureBox
			// 
			this.headerPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headerPictureBox.Image = ((System.Drawing.Image) (resources.GetObject("headerPictureBox.Image")));
			this.headerPictureBox.Location = new System.Drawing.Point(0, 0);
			this.headerPictureBox.Name = "headerPictureBox";
			this.headerPictureBox.Size = new System.Drawing.Size(892, 60);
			this.headerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.headerPictureBox.TabIndex = 3;
			this.headerPictureBox.TabStop = false;
			// 
			// footerPanel
			// 
			this.footerPanel.Controls.Add(this.footerPictureBox);
			this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footerPanel.DockPadding.Right = -100;
			this.footerPanel.Location = new System.Drawing.Point(0, 542);
			this.footerPanel.Name = "footerPanel";
			this.footerPanel.Size = new System.Drawing.Size(792, 8);
			this.footerPanel.TabIndex = 6;
			// 
			// footerPictureBox
			// 
			this.footerPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.footerPictureBox.Image = ((System.Drawing.Image) (resources.GetObject("footerPictureBox.Image")));
			this.footerPictureBox.Location = new System.Drawing.Point(0, 0);
			this.footerPictureBox.Name = "footerPictureBox";
			this.footerPictureBox.Size = new System.Drawing.Size(892, 8);
			this.footerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.footerPictureBox.TabIndex = 0;
			this.footerPictureBox.TabStop = false;
			// 
			// burnCDDVDMenuItem
			// 
			this.burnCDDVDMenuItem.Index = 2;
			this.burnCDDVDMenuItem.Text = "Burn CD/DVD";
			this.burnCDDVDMenuItem.Click += new System.EventHandler(this.burnCDDVDMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 550);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.headerPanel);
			this.Controls.Add(this.mainStatusBar);
			this.Controls.Add(this.footerPanel);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.mainPanel.ResumeLayout(false);
			this.main2Panel.ResumeLayout(false);
			this.explorerPanel.ResumeLayout(false);
			this.rightPanel.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			this.footerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// returns the start up location for the main form.
		/// </summary>
		/// <returns>The start up location for the main form</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		internal static Point GetStartUpLocation()
		{
			// Always the screen origin.
			return new Point(0, 0);
		}

		/// <summary>
		/// DoEvents pumps pending messages so the new cursor is painted before a long synchronous
		/// task starts; other queued events can also run at this point.
		/// </summary>
		public void ShowWaitCursor()
		{
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
		}

		public void ShowDefaultCursor()
		{
			this.Cursor = Cursors.Default;
			Application.DoEvents();
		}

		/// <summary>
		/// Steps are ordered by dependency: the configuration controls and the fixture manager must
		/// exist before the tree is built and before the performance handlers are wired. Any
		/// exception is logged and base.OnLoad still runs, so the Load event is raised.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			try
			{
				if (!this.DesignMode)
				{
					this.mainTreeView.ImageList                         = this.iconImageListControl.ImageList;
					this.fixtureListViewControl.Dock                    = DockStyle.Fill;
					this.remoteFolderListViewControl.Dock               = DockStyle.Fill;
					this.localFileSystemListViewControl.Dock            = DockStyle.Fill;
					this.fileListViewControl.Dock                       = DockStyle.Fill;
					this.blankControl.Dock                              = DockStyle.Fill;
					// The fixture list starts in front and is the first view the user sees.
					this.fixtureListViewControl.BringToFront();

					this.configurationContentControl                    = new Control.ConfigurationContentControl();
					this.configurationContentControl.Dock               = DockStyle.Fill;
					this.configurationContentControl.MainForm           = this;
					this.rightPanel.Controls.Add(this.configurationContentControl);

					this.allConfigurationContentControl                 = new Control.AllConfigurationContentControl();
					this.allConfigurationContentControl.Dock            = DockStyle.Fill;
					this.allConfigurationContentControl.MainForm        = this;
					this.rightPanel.Controls.Add (this.allConfigurationContentControl);

					// The test menu is removed unless configuration turns it on; it is off by
					// default. Under Mono, Remove throws for an item that the menu doesn't hold.
					if (!Config.Instance ().GetConfigBool ("MainForm.MainMenu.TestMenuItem.Visible", false) && this.Menu.MenuItems.Contains (this.testMenuItem))
					{ this.Menu.MenuItems.Remove (this.testMenuItem);}

					this.Text = "eMotion Content Management Application";

					// Showing the form minimized and then hiding it creates its window without
					// leaving it on screen.
					this.fixtureManagerForm                             = new FixtureManagerForm ();
					this.fixtureManagerForm.WindowState                 = FormWindowState.Minimized;
					this.fixtureManagerForm.Show();
					this.fixtureManagerForm.Hide();

					// Subscribed before InitializeMainTreeView, so later fixture changes reach the
					// tree through these handlers.
					this.fixtureManagerForm.AddFixtureEvent            += new AddFixtureEventHandler(fixtureManagerForm_AddFixtureEvent);
					this.fixtureManagerForm.UpdateFixtureEvent         += new UpdateFixtureEventHandler(fixtureManagerForm_UpdateFixtureEvent);
					this.fixtureManagerForm.RemoveFixtureEvent         += new RemoveFixtureEventHandler(fixtureManagerForm_RemoveFixtureEvent);
					this.fixtureManagerForm.ClearAllFixturesEvent      += new ClearAllFixturesEventHandler(fixtureManagerForm_ClearAllFixturesEvent);

					// Needs fixtureManagerForm, because UpdateRootTreeNodeText reads
					// FixtureDataSortedList through it.
					InitializeMainTreeView();

					this.perfomance                                     = new PerformanceLocator();
					// The handlers point at methods of the two configuration controls, so those
					// controls must already exist here.
					this.perfomance.OnPerformanceDataReceived          += new EventHandler<PerformanceDataReceivedEventArgs>(this.configurationContentControl.performance_MessageRecieved);
					this.perfomance.OnPerformanceDataReceived          += new EventHandler<PerformanceDataReceivedEventArgs>(this.allConfigurationContentControl.performance_MessageRecieved);
					this.perfomance.Locate();
				}
			}
			catch (Exception ex) { MemoryLogger.LogWriteException (ex);}
			base.OnLoad(e);
		}

		private void MainForm_Disposed (object sender, EventArgs e)
		{
			this.fixtureManagerForm.PrepareForShutdown();
		}

		/// <summary>
		/// Empty override: notifications enabled by ControlStyles.EnableNotifyMessage are received
		/// but not acted on.
		/// </summary>
		[SuppressMessage ("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		protected override void OnNotifyMessage(Message m)
		{
		}

		/// <summary>
		/// The list view is reset first and the local folder tree is rebuilt under the wait cursor
		/// before the list refresh restarts. With no local fixture, only the list view is reset and
		/// restarted.
		/// </summary>
		internal void RefreshLocalDrives ()
		{
			this.localFileSystemListViewControl.ResetUi();
			this.ShowWaitCursor();
			if (this.rootLocalTreeNode != null)
			{ this.rootLocalTreeNode.Refresh ();}
			this.ShowDefaultCursor();
			this.localFileSystemListViewControl.StartRefresh ();
		}

		/// <summary>
		/// Empty override that skips the base call, so the LocationChanged event is not raised for
		/// this form.
		/// </summary>
		protected override void OnLocationChanged (EventArgs e)
		{
		}

		/// <summary>
		/// The root label and the list are recalculated from the manager's full sorted list, not
		/// from the single added fixture.
		/// </summary>
		private void fixtureManagerForm_AddFixtureEvent (object source, FixtureDataEventArgs e)
		{
			this.CreateFixtureTreeNode(e.FixtureData);
			this.UpdateRootTreeNodeText();
			this.fixtureListViewControl.RefreshFixtureList (this.fixtureManagerForm.FixtureDataSortedList);
		}

		private void fixtureManagerForm_UpdateFixtureEvent (object source, FixtureDataEventArgs e)
		{
			this.UpdateFixtureTreeNode (e.FixtureData);
			this.fixtureListViewControl.RefreshFixture (e.FixtureData);
		}

		/// <summary>
		/// Also refreshes the all-configuration view, since the removed fixture's data must drop
		/// out of it.
		/// </summary>
		private void fixtureManagerForm_RemoveFixtureEvent (object source, FixtureDataEventArgs e)
		{
			this.RemoveFixtureTreeNode (e.FixtureData);
			this.UpdateRootTreeNodeText ();
			this.fixtureListViewControl.RefreshFixtureList (this.fixtureManagerForm.FixtureDataSortedList);
			this.allConfigurationContentControl.StartRefresh();
		}

		/// <summary>
		/// Clears every child of the root, including the local fixture's node.
		/// </summary>
		private void fixtureManagerForm_ClearAllFixturesEvent (object source, EventArgs e)
		{
			this.rootTreeNode.Nodes.Clear ();
			this.UpdateRootTreeNodeText ();
			this.fixtureListViewControl.RefreshFixtureList (this.fixtureManagerForm.FixtureDataSortedList);
		}

		/// <summary>
		/// Nothing in the tree is touched here; the tree changes only through the fixture manager's
		/// events.
		/// </summary>
		private void resetFixtureListMenuItem_Click(object sender, EventArgs e)
		{
			this.fixtureManagerForm.ClearAllFixtures();
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			// Closing the main window ends the program. Application.Exit would ask every form to
			// close, and the fixture manager refuses (it only hides itself), which cancels the exit.
			this.Close();
		}

		/// <summary>
		/// Failures to launch the browser are logged only; the user sees no message.
		/// </summary>
		private void webSiteMenuItem_Click(object sender, EventArgs e)
		{
			try
			{ ApplicationTools.LaunchWebBrowser("http://www.vendor.example/Default.aspx");}
			catch (Exception ex){ MemoryLogger.LogWriteException (ex);}
		}

		/// <summary>
		/// Shown modally with this form as owner.
		/// </summary>
		private void aboutMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				AboutBoxDialog aboutBox = new AboutBoxDialog();
				aboutBox.ShowDialog (this);
			}
			catch (Exception ex) { MemoryLogger.LogWriteException (ex);}
		}

		private void createArchiveMenuItem_Click(object sender, EventArgs e)
		{
			CreateLocalZipContentWizard zipContentWizard = new CreateLocalZipContentWizard();
			zipContentWizard.ShowDialog();
		}

		private void burnCDDVDMenuItem_Click(object sender, EventArgs e)
		{
			// Determine if there is another burner instance running
			bool isNew;
			// initiallyOwned is true, so the first creator of this system-wide name owns it while
			// the wizard runs modally. isNew is false when another process already holds it, and
			// then this call does not get ownership.
			Mutex singleInstanceMutex = new Mutex(true, "Valvinix.DL2.Management.Server.CDDVDBurnerInstance", out isNew);

			if (isNew)
			{
				CDDVDBurnerWizard updateWizard = new CDDVDBurnerWizard();
				updateWizard.ShowDialog();
			}
			else
			{
				MessageBox.Show("An instance of " + "CD/DVD Burner" + " is currently running - Cannot launch multiple instances!", "Error");
			}
			// Mono: a named mutex closed while still owned stays owned, and the next launch would
			// be refused, so the owner releases it first.
			if (isNew)
				singleInstanceMutex.ReleaseMutex();
			// Closing releases this handle to the named mutex.
			singleInstanceMutex.Close();
		}

		/// <summary>
		/// Swaps the single context menu that sits between File and Help. For example, [File,
		/// Fixture, Help] loses Fixture and becomes [File, Help], then becomes [File, New, Help]
		/// after the insert at position 1.
		/// </summary>
		internal void ChangeContextSpecificMainMenu(MenuItem menuToAdd)
		{
			//remove the current context specific menu
			foreach (MenuItem menuItem in this.Menu.MenuItems)
			{
				if ((menuItem.Text != this.fileMenuItem.Text) &&
					(menuItem.Text != this.helpMenuItem.Text) &&
					(menuItem.Text != this.testMenuItem.Text))
				{
					this.Menu.MenuItems.Remove(menuItem);
					// Stopping right after Remove keeps the foreach from continuing over a
					// collection it has just changed; only the first non-fixed item is removed.
					break;
				}
			}

			//add the new one! It is inserted after File (Mono's Index setter doesn't move an item).
			this.Menu.MenuItems.Add(1, menuToAdd);
			// Indices are reassigned explicitly to match the insertion order.
			this.fileMenuItem.Index = 0;
			menuToAdd.Index         = 1;
			this.helpMenuItem.Index = 2;
			this.testMenuItem.Index = 3;
		}

		/// <summary>
		/// KeyPreview is set in InitializeComponent, so these keys reach the form whichever control
		/// has focus. The Control test masks the modifiers, so Ctrl+Shift+C also matches. Handled
		/// is not set, so the key still goes on to the focused control.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{ this.mainTreeView.RefreshRightPanel();}
			else if (e.KeyCode == Keys.C && (e.Modifiers & Keys.Control) == Keys.Control)
			{ this.mainTreeView.CopyRightPanel();}
			else if (e.KeyCode == Keys.V && (e.Modifiers & Keys.Control) == Keys.Control)
			{ this.mainTreeView.PasteRightPanel();}

			base.OnKeyDown(e);
		}
		#region main tree view stuff
		/// <summary>
		/// The fixture root is added first and the all-configuration node second, so they appear in
		/// that order at the top of the tree.
		/// </summary>
		private void InitializeMainTreeView()
		{
			// Add Root Node ...
			this.rootTreeNode = new RootTreeNode(this.fixtureListViewControl);
			this.mainTreeView.Nodes.Add (this.rootTreeNode);
			this.UpdateRootTreeNodeText ();

			// Add All Configuration Node ...
			TreeNode allContentTreeNode = new AllConfigurationTreeNode (this.allConfigurationContentControl);
			this.mainTreeView.Nodes.Add(allContentTreeNode);
		}

		/// <summary>
		/// Remove Fixture TreeNode
		/// </summary>
		/// <param name="fixtureData">FixtureData</param>
		private void RemoveFixtureTreeNode(FixtureData fixtureData)
		{
			// Search the Fixture Nodes
			foreach (TreeNode treeNode in this.rootTreeNode.Nodes)
			{
				// Is it a FixtureTreeNode
				FixtureTreeNode fixtureTreeNode = treeNode as FixtureTreeNode;
				// Non-fixture children of the root are skipped.
				if (fixtureTreeNode != null)
				{
					// Get the FixtureData object ...
					FixtureData data = fixtureTreeNode.FixtureData;

					// Is the Unique Mac Address the same?
					if (data.UniqueNumber.Equals (fixtureData.UniqueNumber))
					{
						// Remove this Fixture Node
						this.rootTreeNode.Nodes.Remove(treeNode);
						// Only the first node with a matching UniqueNumber is removed, and the
						// loop stops straight after changing the collection.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Create Fixture TreeNode Lable
		/// </summary>
		/// <param name="fixtureData">FixtureData</param>
		/// <returns>string</returns>
		private static string CreateFixtureTreeNodeLabel(FixtureData fixtureData)
		{
			// The format takes IpAddress as {0}, FixtureId as {1}, FixtureName as {2} and Hostname
			// as {3}. The default format uses only the first two, giving "Server (<ip> <id>)".
			string fixtureIdFormat = Config.Instance().GetConfigString("MainForm.Tree.FixtureLabelFormat", "Server ({0} {1})");
			string fixtureTreeNodelabel = String.Format(fixtureIdFormat, fixtureData.IpAddress, fixtureData.FixtureId, fixtureData.FixtureName, fixtureData.Hostname);

			// Local?
			if (IsFixtureLocal(fixtureData))
			{ fixtureTreeNodelabel = fixtureData.FixtureName + " (Local)";}
			// A local fixture ignores the configured format and is labelled with its name plus "
			// (Local)".
			return fixtureTreeNodelabel;
		}

		/// <summary>
		/// A fixture counts as local when its UniqueNumber compares equal to this machine's MAC
		/// address string.
		/// </summary>
		private static bool IsFixtureLocal (FixtureData fixtureData)
		{ return 0 == fixtureData.UniqueNumber.CompareTo (MainClass.MacAddressString);}

		/// <summary>
		/// Update Fixture TreeNode
		/// </summary>
		/// <param name="fixtureData">Fixture Data</param>
		private void UpdateFixtureTreeNode(FixtureData fixtureData)
		{
			// An update for a fixture with no node yet creates one, so an update can arrive before
			// an add. Exceptions are logged and swallowed.
			try
			{
				FixtureTreeNode fixtureTreeNode = this.GetFixtureTreeNode(fixtureData);
				if (fixtureTreeNode == null)
				{ this.CreateFixtureTreeNode (fixtureData);}
				else
				{ fixtureTreeNode.SelectNewFixture (CreateFixtureTreeNodeLabel(fixtureData), fixtureData);}
			}
			catch (Exception ex) { MemoryLogger.LogWriteException (ex);}
		}

		/// <summary>
		/// Create Fixture TreeNode
		/// </summary>
		/// <param name="fixtureData">Fixture Data</param>
		private void CreateFixtureTreeNode(FixtureData fixtureData)
		{
			// Create a Fixture TreeNode
			TreeNode fixtureTreeNode = new FixtureTreeNode(CreateFixtureTreeNodeLabel(fixtureData), fixtureData, this.configurationContentControl);
			// Add it to the Root TreeNode
			this.rootTreeNode.Nodes.Add (fixtureTreeNode);

			// Am I local?
			if (IsFixtureLocal (fixtureData))
			{
				// Only the local fixture gets a local file system branch, and it is added before
				// the Public and Private folder nodes.
				this.rootLocalTreeNode = new LocalFolderTreeNode (LocalFileSystemProxy.RootDirectory, this.localFileSystemListViewControl);
				fixtureTreeNode.Nodes.Add (this.rootLocalTreeNode);

				string[] localFolderList = LocalFileSystemProxy.GetFolderList (LocalFileSystemProxy.RootDirectory);
				foreach (string localFolder in localFolderList)
				{
					TreeNode localFolderTreeNode = new LocalFolderTreeNode (localFolder, this.localFileSystemListViewControl);
					this.rootLocalTreeNode.Nodes.Add (localFolderTreeNode);
					// The placeholder child gives the folder an expand glyph before its real
					// subfolders are loaded.
					localFolderTreeNode.Nodes.Add (new TreeNode ("PlaceHolder", 0, 0));
				}
			}
			{
				// Every fixture gets a public and a private folder node. Both share the same two
				// right-panel list views and start with a placeholder child.
				TreeNode forTreeNode = new PublicFolderTreeNode (this.remoteFolderListViewControl, this.fileListViewControl);
				fixtureTreeNode.Nodes.Add (forTreeNode);
				forTreeNode.Nodes.Add (new TreeNode ("PlaceHolder", 0, 0));
			}
			{
				TreeNode privateFolderTreeNode2 = new PrivateFolderTreeNode (this.remoteFolderListViewControl, this.fileListViewControl);
				fixtureTreeNode.Nodes.Add (privateFolderTreeNode2);
				privateFolderTreeNode2.Nodes.Add (new TreeNode ("PlaceHolder", 0, 0));
			}
		}

		/// <summary>
		/// Update RootTreeNode Text
		/// </summary>
		private void UpdateRootTreeNodeText()
		{
			// The count comes from the manager's sorted list, not from the tree nodes. For
			// example, 0 gives "All Servers (waiting for servers...)", 1 gives "All Servers (1
			// server)" and 3 gives "All Servers (3 servers)".
			int fixtureDataCount = this.FixtureDataSortedList.Count;
			if (fixtureDataCount == 0)
			{ this.rootTreeNode.Text = String.Format ("All Servers (waiting for servers...)");}
			else
			{ this.rootTreeNode.Text = String.Format("All Servers ({0} {1})", fixtureDataCount, (fixtureDataCount == 1 ? "server" : "servers"));}
		}

		/// <summary>
		/// Get Fixture TreeNode
		/// </summary>
		/// <param name="fixtureData">FixtureData</param>
		/// <returns>TreeNode</returns>
		private FixtureTreeNode GetFixtureTreeNode(FixtureData fixtureData)
		{
			// Search the Fixture Nodes
			foreach (TreeNode treeNode in this.rootTreeNode.Nodes)
			{
				// Is it a FixtureTreeNode
				FixtureTreeNode fixtureTreeNode = treeNode as FixtureTreeNode;
				// Returns the first node whose UniqueNumber matches, or null when there is none.
				if (fixtureTreeNode != null)
				{
					// Is the Unique Mac Address the same?
					if (fixtureTreeNode.FixtureData.UniqueNumber.Equals (fixtureData.UniqueNumber))
					{
						// Found it!
						return fixtureTreeNode;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The same fixtureData is passed to every fixture node, not just the matching one; each
		/// node's Refresh receives it.
		/// </summary>
		internal void RefreshFixtureContentTreeNodes (FixtureData fixtureData)
		{
			// Search the Fixture Nodes
			foreach (TreeNode treeNode in this.rootTreeNode.Nodes)
			{
				// Is it a FixtureTreeNode
				FixtureTreeNode fixtureTreeNode = treeNode as FixtureTreeNode;
				if (fixtureTreeNode != null)
				{ fixtureTreeNode.Refresh (fixtureData);}
			}
		}

		public void SelectFixture(FixtureData fixtureData)
		{
			this.mainTreeView.SelectFixture(fixtureData);
		}

		public void SelectPreviousFixture()
		{ this.mainTreeView.SelectPreviousFixture();}

		public void SelectNextFixture()
		{ this.mainTreeView.SelectNextFixture();}
		#endregion

		/// <summary>
		/// Whenever we change our status bar text ... set it here.
		/// </summary>
		public void StatusBarTextChanged ()
		{
			// StatusBarText must be assigned before this call; the property setter itself does not
			// repaint the panel.
			this.diskSpaceStatus.Text = this.StatusBarText;
		}

		/// <summary>
		/// Write-only; it forwards the selection to the tree view.
		/// </summary>
		internal TreeNode SelectedNode
		{
			set
			{
				this.mainTreeView.SelectedNode = value;
			}
		}

		/// <summary>
		/// Reads through fixtureManagerForm, so it is usable only after OnLoad has created that
		/// form.
		/// </summary>
		public SortedList FixtureDataSortedList
		{ get{ return (this.fixtureManagerForm.FixtureDataSortedList);}}

		public string StatusBarText
		{
			get { return this.statusBarText;}
			set { this.statusBarText = value;}
		}

		/// <summary>
		/// Rebuilds the IP panel text in the same format used in InitializeComponent from the
		/// current MainClass.ClientIpAddress.
		/// </summary>
		private void Instance_OnNetworkAddressChanged (object sender, NetworkAddressChangedEventArgs e)
		{
			this.ipAddressStatus.Text = "Client IP: " + MainClass.ClientIpAddress;
		}
	}
}
