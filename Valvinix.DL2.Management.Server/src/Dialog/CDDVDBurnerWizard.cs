/*
 * Runs a three-page Windows Forms wizard that picks a CD/DVD drive, collects files and folders
 * into an image, then burns that image on a worker thread. Every step goes through the one
 * CDDVDBurnerEngine built in the constructor: the drive combo sets its device index, the file
 * pages add to its image and read back its counts and sizes, and the burn page calls
 * BurnJolietImage with the form itself as the progress sink. The engine's progress and status
 * callbacks reach the form through ICDDVDBurnerShowProgress and are marshalled back to the UI
 * thread with Invoke. The bIsBurning flag, set only on the burn thread, lets the cancel handler
 * and the Closing handler tell whether a burn is running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Summary description for CDDVDBurnerWizard.
	/// </summary>
	internal class CDDVDBurnerWizard : BaseWizard, ICDDVDBurnerShowProgress
	{
		#region CDDVDBurnerWizard Components...

		//////////////////////////////////////////////////////////////////////////
		// This section simply contains declarations for all of the components
		// that are used on the CDDVDBurnerWizard dialog...
		//
		private BaseWizardPage WelcomeTab;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private BaseWizardPage fileSelectionsTab;
		private BaseWizardPage burnProgressTab;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label cdDVDDriveLabel;
		private System.Windows.Forms.ComboBox drivesComboBox;
		private System.Windows.Forms.Button eraseButton;
		private System.Windows.Forms.Button ejectButton;
		private System.Windows.Forms.TreeView filesTreeView;
		private System.Windows.Forms.Button addFilesButton;
		private System.Windows.Forms.Button addDirButton;
		private System.Windows.Forms.Button removeAllButton;
		private System.Windows.Forms.ProgressBar discSizeProgressBar;
		private System.Windows.Forms.Label totalFilesStaticLabel;
		private System.Windows.Forms.Label totalFilesLabel;
		private System.Windows.Forms.Label totalFoldersStaticLabel;
		private System.Windows.Forms.Label totalFoldersLabel;
		private System.Windows.Forms.Label totalSizeStaticLabel;
		private System.Windows.Forms.Label totalSizeLabel;
		private System.Windows.Forms.GroupBox burnProgressGroupBox;
		private System.Windows.Forms.ProgressBar burnProgressBar;
		private System.Windows.Forms.Label bytesWrittenStaticLabel;
		private System.Windows.Forms.Label bytesWrittenLabel;
		private System.Windows.Forms.Label elapsedTimeStaticLabel;
		private System.Windows.Forms.Label remainTimeLabel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.ListBox statusListBox;
		private System.Windows.Forms.Label totalDeviceSizeLabel;
		private System.Windows.Forms.ListBox deviceStatusListBox;
		/// <summary>
		/// Shared engine used by every handler on every page; the Closed handler disposes it, so
		/// nothing may call it after the form closes.
		/// </summary>
		private CDDVDBurnerEngine BurnerEngine;
		private System.Windows.Forms.Button loadButton;
		private System.Windows.Forms.CheckBox checkBoxEject;
		private System.Windows.Forms.CheckBox checkBoxTestWrite;
		//
		//////////////////////////////////////////////////////////////////////////

		#endregion

		#region CDDVDBurnerWizard Properties (Add Properties Here...)

		// Private Member Variables Go In This Section...
		private bool bIsBurning = false;
		/// <summary>
		/// Worker thread created by HandleNextButton when the Burn button is pressed; it runs
		/// BurnDisc.
		/// </summary>
		private Thread burnThread = null;
		/// <summary>
		/// Starts unsignaled and is set by BurnDisc once BurnJolietImage returns.
		/// </summary>
		private ManualResetEvent WaitEvent;
		/// <summary>
		/// Locked for the whole of BurnDisc, so two burn threads cannot run their burns at the same
		/// time.
		/// </summary>
		private object synchonizationObject = new object();
		/// <summary>
		/// Delegate shapes that ShowProgress and UpdateStatus use to re-invoke themselves on the UI
		/// thread.
		/// </summary>
		private delegate void ShowProgressCallback(int Percent, int remainTime);
		private delegate void UpdateStatusCallback(string status);

		#endregion

		#region CDDVDBurnerWizard Construction & Disposal

		//////////////////////////////////////////////////////////////////////////
		// These methods are for constructing and disposing the
		// CDDVDBurnerWizard dialog...
		//
		public CDDVDBurnerWizard()
		{
			// Initialize All Common Stuff...
			this.InitializeComponent();

			// Initialize Burner Engine...
			BurnerEngine = new CDDVDBurnerEngine();
			if (BurnerEngine == null)
			{
				MessageBox.Show("Cannot Initialize CD/DVD Burner Engine.  Please Contact Customer's Support!");
				return;
			}

			// Created unsignaled so that it only becomes signaled after a burn has finished.
			WaitEvent = new ManualResetEvent(false);

			// Initialize Welcome Tab...
			this.InitializeWelcomeTab();
		}

		/// <summary>
		/// Only acts while a burn is running on the burn page, where it asks the engine to cancel
		/// the disc operation; on any other page it does nothing and does not close or move the
		/// wizard.
		/// </summary>
		protected override void HandleCancelButton()
		{
			// May Be Okay To Quit!

			// If We Are In The Burning Page then Cancel That Operation...
			if ((this.SelectedPageIndex == 2) && (this.bIsBurning == true))
			{
				if (this.BurnerEngine != null)
				{
					this.BurnerEngine.CancelDiscOperation();
				}
			}

			// else, do nothing...
		}

		/// <summary>
		/// Disposes the designer container along with the form; the engine is disposed separately,
		/// in the Closed handler.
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
		//
		//////////////////////////////////////////////////////////////////////////
		#endregion

		#region CDDVDBurnerWizard Layout & Events

		//////////////////////////////////////////////////////////////////////////
		// These methods are for layout and events on the
		// CDDVDBurnerWizard dialog...
		//
		private void CDDVDBurnerWizard_Closed(object sender, System.EventArgs e)
		{
			// Runs the cancel logic before disposing the engine, so a burn that is still running
			// is asked to stop before the engine goes away.
			this.HandleCancelButton();

			// Dispose The Burner Engine...
			this.BurnerEngine.Dispose();
		}

		/// <summary>
		/// The pages are added in the order Welcome, File Selections, Burn Progress, which makes
		/// them SelectedPageIndex 0, 1 and 2; every page handler checks those numbers, so
		/// reordering these calls breaks navigation.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CDDVDBurnerWizard));
			this.WelcomeTab = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
			this.loadButton = new System.Windows.Forms.Button();
			this.deviceStatusListBox = new System.Windows.Forms.ListBox();
			this.ejectButton = new System.Windows.Forms.Button();
			this.eraseButton = new System.Windows.Forms.Button();
			this.drivesComboBox = new System.Windows.Forms.ComboBox();
			this.cdDVDDriveLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.fileSelectionsTab = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
			this.totalDeviceSizeLabel = new System.Windows.Forms.Label();
			this.totalSizeLabel = new System.Windows.Forms.Label();
			this.totalSizeStaticLabel = new System.Windows.Forms.Label();
			this.totalFoldersLabel = new System.Windows.Forms.Label();
			this.totalFoldersStaticLabel = new System.Windows.Forms.Label();
			this.totalFilesLabel = new System.Windows.Forms.Label();
			this.totalFilesStaticLabel = new System.Windows.Forms.Label();
			this.discSizeProgressBar = new System.Windows.Forms.ProgressBar();
			this.removeAllButton = new System.Windows.Forms.Button();
			this.addDirButton = new System.Windows.Forms.Button();
			this.addFilesButton = new System.Windows.Forms.Button();
			this.filesTreeView = new System.Windows.Forms.TreeView();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.burnProgressTab = new Valvinix.DL2.Management.Server.Dialog.BaseWizardPage();
			this.statusListBox = new System.Windows.Forms.ListBox();
			this.burnProgressGroupBox = new System.Windows.Forms.GroupBox();
			this.checkBoxTestWrite = new System.Windows.Forms.CheckBox();
			this.checkBoxEject = new System.Windows.Forms.CheckBox();
			this.remainTimeLabel = new System.Windows.Forms.Label();
			this.elapsedTimeStaticLabel = new System.Windows.Forms.Label();
			this.bytesWrittenLabel = new System.Windows.Forms.Label();
			this.bytesWrittenStaticLabel = new System.Windows.Forms.Label();
			this.burnProgressBar = new System.Windows.Forms.ProgressBar();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.WelcomeTab.SuspendLayout();
			this.fileSelectionsTab.SuspendLayout();
			this.burnProgressTab.SuspendLayout();
			this.burnProgressGroupBox.SuspendLayout();
			this.AddPageToWizard(this.WelcomeTab);
			this.AddPageToWizard(this.fileSelectionsTab);
			this.AddPageToWizard(this.burnProgressTab);
			// 
			// WelcomeTab
			// 
			this.WelcomeTab.Controls.Add(this.loadButton);
			this.WelcomeTab.Controls.Add(this.deviceStatusListBox);
			this.WelcomeTab.Controls.Add(this.ejectButton);
			this.WelcomeTab.Controls.Add(this.eraseButton);
			this.WelcomeTab.Controls.Add(this.drivesComboBox);
			this.WelcomeTab.Controls.Add(this.cdDVDDriveLabel);
			this.WelcomeTab.Controls.Add(this.label1);
			this.WelcomeTab.Controls.Add(this.pictureBox1);
			this.WelcomeTab.Location = new System.Drawing.Point(4, 22);
			this.WelcomeTab.Name = "WelcomeTab";
			this.WelcomeTab.Size = new System.Drawing.Size(632, 280);
			this.WelcomeTab.TabIndex = 0;
			this.WelcomeTab.Text = "Welcome";
			// 
			// loadButton
			// 
			this.loadButton.Image = ((System.Drawing.Image)(resources.GetObject("loadButton.Image")));
			this.loadButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.loadButton.Location = new System.Drawing.Point(520, 160);
			this.loadButton.Name = "loadButton";
			this.loadButton.Size = new System.Drawing.Size(88, 40);
			this.loadButton.TabIndex = 9;
			this.loadButton.Text = "Load";
			this.loadButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
			// 
			// deviceStatusListBox
			// 
			this.deviceStatusListBox.Location = new System.Drawing.Point(408, 208);
			this.deviceStatusListBox.Name = "deviceStatusListBox";
			this.deviceStatusListBox.Size = new System.Drawing.Size(208, 56);
			this.deviceStatusListBox.TabIndex = 8;
			// 
			// ejectButton
			// 
			this.ejectButton.Image = ((System.Drawing.Image)(resources.GetObject("ejectButton.Image")));
			this.ejectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ejectButton.Location = new System.Drawing.Point(408, 160);
			this.ejectButton.Name = "ejectButton";
			this.ejectButton.Size = new System.Drawing.Size(88, 40);
			this.ejectButton.TabIndex = 7;
			this.ejectButton.Text = "Eject";
			this.ejectButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ejectButton.Click += new System.EventHandler(this.ejectButton_Click);
			// 
			// eraseButton
			// 
			this.eraseButton.Image = ((System.Drawing.Image)(resources.GetObject("eraseButton.Image")));
			this.eraseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.eraseButton.Location = new System.Drawing.Point(288, 160);
			this.eraseButton.Name = "eraseButton";
			this.eraseButton.Size = new System.Drawing.Size(88, 40);
			this.eraseButton.TabIndex = 6;
			this.eraseButton.Text = "Erase";
			this.eraseButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.eraseButton.Click += new System.EventHandler(this.eraseButton_Click);
			// 
			// drivesComboBox
			// 
			this.drivesComboBox.Location = new System.Drawing.Point(288, 130);
			this.drivesComboBox.Name = "drivesComboBox";
			this.drivesComboBox.Size = new System.Drawing.Size(320, 21);
			this.drivesComboBox.TabIndex = 4;
			this.drivesComboBox.SelectedIndexChanged += new System.EventHandler(this.drivesComboBox_SelectedIndexChanged);
			// 
			// cdDVDDriveLabel
			// 
			this.cdDVDDriveLabel.Location = new System.Drawing.Point(168, 130);
			this.cdDVDDriveLabel.Name = "cdDVDDriveLabel";
			this.cdDVDDriveLabel.Size = new System.Drawing.Size(120, 21);
			this.cdDVDDriveLabel.TabIndex = 3;
			this.cdDVDDriveLabel.Text = "Select CD/DVD Drive:";
			this.cdDVDDriveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(232, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 72);
			this.label1.TabIndex = 1;
			this.label1.Text = "CD/DVD Burning Wizard";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(136, 272);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// fileSelectionsTab
			// 
			this.fileSelectionsTab.Controls.Add(this.totalDeviceSizeLabel);
			this.fileSelectionsTab.Controls.Add(this.totalSizeLabel);
			this.fileSelectionsTab.Controls.Add(this.totalSizeStaticLabel);
			this.fileSelectionsTab.Controls.Add(this.totalFoldersLabel);
			this.fileSelectionsTab.Controls.Add(this.totalFoldersStaticLabel);
			this.fileSelectionsTab.Controls.Add(this.totalFilesLabel);
			this.fileSelectionsTab.Controls.Add(this.totalFilesStaticLabel);
			this.fileSelectionsTab.Controls.Add(this.discSizeProgressBar);
			this.fileSelectionsTab.Controls.Add(this.removeAllButton);
			this.fileSelectionsTab.Controls.Add(this.addDirButton);
			this.fileSelectionsTab.Controls.Add(this.addFilesButton);
			this.fileSelectionsTab.Controls.Add(this.filesTreeView);
			this.fileSelectionsTab.Controls.Add(this.pictureBox2);
			this.fileSelectionsTab.Location = new System.Drawing.Point(4, 22);
			this.fileSelectionsTab.Name = "fileSelectionsTab";
			this.fileSelectionsTab.Size = new System.Drawing.Size(640, 306);
			this.fileSelectionsTab.TabIndex = 1;
			this.fileSelectionsTab.Text = "File Selections";
			// 
			// totalDeviceSizeLabel
			// 
			this.totalDeviceSizeLabel.Location = new System.Drawing.Point(552, 224);
			this.totalDeviceSizeLabel.Name = "totalDeviceSizeLabel";
			this.totalDeviceSizeLabel.Size = new System.Drawing.Size(72, 24);
			this.totalDeviceSizeLabel.TabIndex = 15;
			this.totalDeviceSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// totalSizeLabel
			// 
			this.totalSizeLabel.Location = new System.Drawing.Point(552, 256);
			this.totalSizeLabel.Name = "totalSizeLabel";
			this.totalSizeLabel.Size = new System.Drawing.Size(72, 16);
			this.totalSizeLabel.TabIndex = 14;
			// 
			// totalSizeStaticLabel
			// 
			this.totalSizeStaticLabel.Location = new System.Drawing.Point(504, 256);
			this.totalSizeStaticLabel.Name = "totalSizeStaticLabel";
			this.totalSizeStaticLabel.Size = new System.Drawing.Size(48, 16);
			this.totalSizeStaticLabel.TabIndex = 13;
			this.totalSizeStaticLabel.Text = "Size:";
			// 
			// totalFoldersLabel
			// 
			this.totalFoldersLabel.Location = new System.Drawing.Point(432, 256);
			this.totalFoldersLabel.Name = "totalFoldersLabel";
			this.totalFoldersLabel.Size = new System.Drawing.Size(48, 16);
			this.totalFoldersLabel.TabIndex = 12;
			// 
			// totalFoldersStaticLabel
			// 
			this.totalFoldersStaticLabel.Location = new System.Drawing.Point(368, 256);
			this.totalFoldersStaticLabel.Name = "totalFoldersStaticLabel";
			this.totalFoldersStaticLabel.Size = new System.Drawing.Size(48, 16);
			this.totalFoldersStaticLabel.TabIndex = 11;
			this.totalFoldersStaticLabel.Text = "Folders:";
			// 
			// totalFilesLabel
			// 
			this.totalFilesLabel.Location = new System.Drawing.Point(288, 256);
			this.totalFilesLabel.Name = "totalFilesLabel";
			this.totalFilesLabel.Size = new System.Drawing.Size(56, 16);
			this.totalFilesLabel.TabIndex = 10;
			// 
			// totalFilesStaticLabel
			// 
			this.totalFilesStaticLabel.Location = new System.Drawing.Point(152, 256);
			this.totalFilesStaticLabel.Name = "totalFilesStaticLabel";
			this.totalFilesStaticLabel.Size = new System.Drawing.Size(120, 16);
			this.totalFilesStaticLabel.TabIndex = 9;
			this.totalFilesStaticLabel.Text = "Total Number Of Files:";
			// 
			// discSizeProgressBar
			// 
			this.discSizeProgressBar.Location = new System.Drawing.Point(152, 224);
			this.discSizeProgressBar.Name = "discSizeProgressBar";
			this.discSizeProgressBar.Size = new System.Drawing.Size(392, 24);
			this.discSizeProgressBar.TabIndex = 8;
			// 
			// removeAllButton
			// 
			this.removeAllButton.Location = new System.Drawing.Point(552, 192);
			this.removeAllButton.Name = "removeAllButton";
			this.removeAllButton.TabIndex = 7;
			this.removeAllButton.Text = "Remove All";
			this.removeAllButton.Click += new System.EventHandler(this.removeAllButton_Click);
			// 
			// addDirButton
			// 
			this.addDirButton.Location = new System.Drawing.Point(552, 40);
			this.addDirButton.Name = "addDirButton";
			this.addDirButton.TabIndex = 3;
			this.addDirButton.Text = "Add Folder";
			this.addDirButton.Click += new System.EventHandler(this.addDirButton_Click);
			// 
			// addFilesButton
			// 
			this.addFilesButton.Location = new System.Drawing.Point(552, 8);
			this.addFilesButton.Name = "addFilesButton";
			this.addFilesButton.TabIndex = 2;
			this.addFilesButton.Text = "Add File(s)...";
			this.addFilesButton.Click += new System.EventHandler(this.addFilesButton_Click);
			// 
			// filesTreeView
			// 
			this.filesTreeView.ImageIndex = -1;
			this.filesTreeView.Location = new System.Drawing.Point(152, 8);
			this.filesTreeView.Name = "filesTreeView";
			this.filesTreeView.SelectedImageIndex = -1;
			this.filesTreeView.Size = new System.Drawing.Size(392, 208);
			this.filesTreeView.TabIndex = 1;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(136, 272);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// burnProgressTab
			// 
			this.burnProgressTab.Controls.Add(this.statusListBox);
			this.burnProgressTab.Controls.Add(this.burnProgressGroupBox);
			this.burnProgressTab.Location = new System.Drawing.Point(4, 22);
			this.burnProgressTab.Name = "burnProgressTab";
			this.burnProgressTab.Size = new System.Drawing.Size(584, 229);
			this.burnProgressTab.TabIndex = 3;
			this.burnProgressTab.Text = "Burn Progress";
			// 
			// statusListBox
			// 
			this.statusListBox.Location = new System.Drawing.Point(16, 120);
			this.statusListBox.Name = "statusListBox";
			this.statusListBox.Size = new System.Drawing.Size(600, 134);
			this.statusListBox.TabIndex = 1;
			// 
			// burnProgressGroupBox
			// 
			this.burnProgressGroupBox.Controls.Add(this.checkBoxTestWrite);
			this.burnProgressGroupBox.Controls.Add(this.checkBoxEject);
			this.burnProgressGroupBox.Controls.Add(this.remainTimeLabel);
			this.burnProgressGroupBox.Controls.Add(this.elapsedTimeStaticLabel);
			this.burnProgressGroupBox.Controls.Add(this.bytesWrittenLabel);
			this.burnProgressGroupBox.Controls.Add(this.bytesWrittenStaticLabel);
			this.burnProgressGroupBox.Controls.Add(this.burnProgressBar);
			this.burnProgressGroupBox.Location = new System.Drawing.Point(16, 8);
			this.burnProgressGroupBox.Name = "burnProgressGroupBox";
			this.burnProgressGroupBox.Size = new System.Drawing.Size(600, 104);
			this.burnProgressGroupBox.TabIndex = 0;
			this.burnProgressGroupBox.TabStop = false;
			this.burnProgressGroupBox.Text = "Burn Progress";
			// 
			// checkBoxTestWrite
			// 
			this.checkBoxTestWrite.Location = new System.Drawing.Point(264, 72);
			this.checkBoxTestWrite.Name = "checkBoxTestWrite";
			this.checkBoxTestWrite.Size = new System.Drawing.Size(208, 24);
			this.checkBoxTestWrite.TabIndex = 7;
			this.checkBoxTestWrite.Text = "Test-write Mode (CD burning only)";
			this.checkBoxTestWrite.CheckedChanged += new System.EventHandler(this.checkBoxTestWrite_CheckedChanged);
			// 
			// checkBoxEject
			// 
			this.checkBoxEject.Checked = true;
			this.checkBoxEject.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxEject.Location = new System.Drawing.Point(16, 72);
			this.checkBoxEject.Name = "checkBoxEject";
			this.checkBoxEject.Size = new System.Drawing.Size(208, 24);
			this.checkBoxEject.TabIndex = 6;
			this.checkBoxEject.Text = "Eject disc after burning is completed";
			this.checkBoxEject.CheckedChanged += new System.EventHandler(this.checkBoxEject_CheckedChanged);
			// 
			// remainTimeLabel
			// 
			this.remainTimeLabel.Location = new System.Drawing.Point(408, 48);
			this.remainTimeLabel.Name = "remainTimeLabel";
			this.remainTimeLabel.Size = new System.Drawing.Size(94, 16);
			this.remainTimeLabel.TabIndex = 4;
			this.remainTimeLabel.Text = "--";
			this.remainTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// elapsedTimeStaticLabel
			// 
			this.elapsedTimeStaticLabel.Location = new System.Drawing.Point(264, 48);
			this.elapsedTimeStaticLabel.Name = "elapsedTimeStaticLabel";
			this.elapsedTimeStaticLabel.Size = new System.Drawing.Size(130, 16);
			this.elapsedTimeStaticLabel.TabIndex = 3;
			this.elapsedTimeStaticLabel.Text = "Estimated Remain Time:";
			// 
			// bytesWrittenLabel
			// 
			this.bytesWrittenLabel.Location = new System.Drawing.Point(128, 48);
			this.bytesWrittenLabel.Name = "bytesWrittenLabel";
			this.bytesWrittenLabel.Size = new System.Drawing.Size(94, 16);
			this.bytesWrittenLabel.TabIndex = 2;
			this.bytesWrittenLabel.Text = "0.0 MB";
			this.bytesWrittenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bytesWrittenStaticLabel
			// 
			this.bytesWrittenStaticLabel.Location = new System.Drawing.Point(16, 48);
			this.bytesWrittenStaticLabel.Name = "bytesWrittenStaticLabel";
			this.bytesWrittenStaticLabel.Size = new System.Drawing.Size(94, 16);
			this.bytesWrittenStaticLabel.TabIndex = 1;
			this.bytesWrittenStaticLabel.Text = "Bytes Written:";
			// 
			// burnProgressBar
			// 
			this.burnProgressBar.Location = new System.Drawing.Point(16, 16);
			this.burnProgressBar.Name = "burnProgressBar";
			this.burnProgressBar.Size = new System.Drawing.Size(568, 24);
			this.burnProgressBar.TabIndex = 0;
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = "Select the directory that you would like to be added to the data disc...";
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// CDDVDBurnerWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackButtonVisible = true;
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(640, 422);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDDVDBurnerWizard";
			this.NextButtonVisible = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CD/DVD Burner Wizard";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CDDVDBurnerWizard_Closing);
			this.Closed += new System.EventHandler(this.CDDVDBurnerWizard_Closed);
			this.WelcomeTab.ResumeLayout(false);
			this.fileSelectionsTab.ResumeLayout(false);
			this.burnProgressTab.ResumeLayout(false);
			this.burnProgressGroupBox.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the wizard buttons for the page just shown. On the file page Next is enabled only
		/// when the tree holds at least one node. On the burn page the Next text becomes "Burn",
		/// and HandleNextButton compares against that text.
		/// </summary>
		protected override void HandleNewPageSelection()
		{
			// Perform New Page Selection Handling...

			if (this.SelectedPageIndex == 0)
			{
				this.SetNextTextToNext();
				this.NextButtonEnabled = true;
				this.BackButtonEnabled = false;
				this.CancelButtonEnabled = true;
			}
			else if (this.SelectedPageIndex == 1)
			{
				// Group Files For Burning...
				this.SetNextTextToNext();
				this.BackButtonEnabled = true;
				this.CancelButtonEnabled = true;
				if (this.filesTreeView.Nodes.Count == 0)
				{
					this.NextButtonEnabled = false;
				}
				else
				{
					this.NextButtonEnabled = true;
				}
			}
			else if (this.SelectedPageIndex == 2)
			{
				// Burn Page, nothing to do here just GO!
				this.SetNextText("Burn");
				this.NextButtonEnabled = true;
				this.BackButtonEnabled = true;
			}
		}

		/// <summary>
		/// The Next button has a different job on each page, and on the last page its text decides
		/// whether it starts the burn or closes the wizard.
		/// </summary>
		protected override void HandleNextButton()
		{
			// Perform Next Button Handling...

			if (this.SelectedPageIndex == 0)
			{
				// To Get To Next Page You Must Have A CD Disc Ready...
				if (this.BurnerEngine != null)
				{
					// The wizard only moves past the welcome page when the engine reports that a
					// disc is present; otherwise it stays on the welcome page and shows an error.
					if (this.BurnerEngine.ContainsDisc == true)
					{
						// Goto Next Page...
						this.NextPage();

						// Also Update The Status Of The Data Size & CD Disc...
						this.UpdateImageStatus();
					}
					else
					{
						MessageBox.Show("Unable to retrieve disc information!  Please make sure CD/DVD Disc is ready!", "Error");
	
						// Do Nothing...
					}
				}
				else
				{
					MessageBox.Show("Unable to retrieve disc information!  Please make sure CD/DVD Disc is ready!", "Error");
	
					// Do Nothing...
				}
			}
			else if (this.SelectedPageIndex == 1)
			{
				this.NextPage();
			}
			else if (this.SelectedPageIndex == 2)
			{
				if ((this.GetNextText() == "Burn") && (this.BurnerEngine != null))
				{
					// Test-write is locked before the thread starts, so the mode cannot change in
					// the middle of a burn.
					this.checkBoxTestWrite.Enabled = false;

					// Start Burning Thread...
					this.burnThread = new Thread(new ThreadStart(this.BurnDisc));
					// The burn runs off the UI thread so the form can keep drawing progress; this
					// handler returns at once.
					this.burnThread.Start();
				}
				else if (this.GetNextText() == "Finish") // Closes The Wizard.
				{
					// The text is "Finish" only after ShowBurnFinishedButtons has run, so this
					// closes the wizard only once a burn has ended.
					this.Close();
				}
				// else, do nothing...
			}

			// else, do nothing...
		}

		/// <summary>
		/// After going back, Next on the file page is worked out again from the tree, because the
		/// burn page left it enabled.
		/// </summary>
		protected override void HandleBackButton()
		{
			// Perform Back Button Handling...
			this.BackPage();

			if (this.SelectedPageIndex == 1)
			{
				if (this.filesTreeView.Nodes.Count == 0)
				{
					this.NextButtonEnabled = false;
				}
				else
				{
					this.NextButtonEnabled = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// Override the page load.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Call The Base Page Loader...
			if (DesignMode == false)
			{
				// The first page has nowhere to go back to; in the designer this step is skipped.
				this.BackButtonEnabled = false;
			}
			base.OnLoad(e);
		}

		#region CDDVDBurnerWizard Utility Methods (Add Methods Here...)
		//////////////////////////////////////////////////////////////////////////
		// These methods are utility methods for the CDDVDBurnerWizard dialog...
		//

		private void InitializeWelcomeTab()
		{
			// Add Drives...
			if (this.BurnerEngine != null)
			{
				// With no drives found, the drive controls and the wizard buttons are all
				// disabled, so the user cannot move on.
				if (this.BurnerEngine.DeviceCount == 0)
				{
					this.EnableAllWelcomeTabButtons(false);
				}

				for (int i = 0; i < this.BurnerEngine.DeviceCount; i++)
				{
					string DeviceInfo = this.BurnerEngine.GetDeviceInfo(i);
					this.drivesComboBox.Items.Add(DeviceInfo);
					if (i == 0)
					{
						// Selecting the first drive raises SelectedIndexChanged, which sets the
						// engine's device index and fills the device status list.
						this.drivesComboBox.SelectedItem = this.drivesComboBox.Items[i];
					}
				}
			}
		}

		private void ejectButton_Click(object sender, System.EventArgs e)
		{
			// If There Is A Selection, EJECT THE DISC!!!
			int DeviceIndex = this.drivesComboBox.SelectedIndex;
			// SelectedIndex is -1 when no drive is selected, and then the click is ignored.
			if ((DeviceIndex >= 0) && (this.BurnerEngine != null))
			{
				// Disable All Buttons...
				this.EnableAllWelcomeTabButtons(false);

				// Eject The Disc!
				this.BurnerEngine.SelectedDeviceIndexValue = DeviceIndex;
				this.Cursor = Cursors.WaitCursor;
				// The eject call runs on the UI thread, so the buttons stay disabled and the wait
				// cursor shows until it returns. A failure only shows a message, and the buttons
				// and status are restored either way.
				if (this.BurnerEngine.EjectDisc() == false)
				{
					MessageBox.Show("Device Error - Cannot Eject Disc!", "Error");

					// Do NOthing...
				}
				this.Cursor = Cursors.Default;

				// Re-enable All Buttons...
				this.EnableAllWelcomeTabButtons(true);

				// Update The Device Indicators...
				this.UpdateDeviceStatus();
			}
		}

		private void loadButton_Click(object sender, System.EventArgs e)
		{
			// If There Is A Selection, LOAD THE DISC!!!
			int DeviceIndex = this.drivesComboBox.SelectedIndex;
			if ((DeviceIndex >= 0) && (this.BurnerEngine != null))
			{
				// Disable All Buttons...
				this.EnableAllWelcomeTabButtons(false);

				// Load The Disc!
				this.BurnerEngine.SelectedDeviceIndexValue = DeviceIndex;
				this.Cursor = Cursors.WaitCursor;
				// Works the same way as eject: a synchronous call on the UI thread, with buttons
				// and status restored whether it succeeds or fails.
				if (this.BurnerEngine.LoadDisc() == false)
				{
					MessageBox.Show("Device Error - Cannot Load Disc!", "Error");

					// Do NOthing...
				}
				this.Cursor = Cursors.Default;

				// Re-enable All Buttons...
				this.EnableAllWelcomeTabButtons(true);

				// Update The Device Indicators...
				this.UpdateDeviceStatus();
			}
		}


		private void eraseButton_Click(object sender, System.EventArgs e)
		{
			// Disable All Buttons...
			this.EnableAllWelcomeTabButtons(false);

			// Show Dialog...
			CDDVDEraseDialog EraseDialog = new CDDVDEraseDialog(this.BurnerEngine);
			// The modal erase dialog gets the shared engine and works on whatever device index the
			// combo last set.
			EraseDialog.ShowDialog();

			// ReEnable All Buttons...
			this.EnableAllWelcomeTabButtons(true);
		}

		private void drivesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Change Selected Device...
			if (this.BurnerEngine != null)
			{
				// SelectedIndex is passed on as it is, so it can be -1 when the selection is
				// cleared.
				this.Cursor = Cursors.WaitCursor;
				// Set New Device Index...
				this.BurnerEngine.SelectedDeviceIndexValue = this.drivesComboBox.SelectedIndex;
				
				// Update Device...
				this.UpdateDeviceStatus();
				this.Cursor = Cursors.Default;
			}
		}

		private void addFilesButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog customFileDialog = new OpenFileDialog();

			// Set Dialog Properties...
			customFileDialog.Filter = "All Files (*.*) | *.*";
			// The FileNames loop below handles each file picked in this multi-select dialog.
			customFileDialog.Multiselect = true;
			customFileDialog.Title = "Select files to add to the data disc...";

			// Disables the page's buttons and the wizard buttons while the dialog is open, and
			// turns them back on whether the dialog is confirmed or cancelled.
			this.EnableAllFileSelectionsTabButtons(false);
			if (customFileDialog.ShowDialog() == DialogResult.OK)
			{
				// BeginUpdate and EndUpdate batch the redraw while the engine adds one tree node
				// for each file.
				this.filesTreeView.BeginUpdate();
				for (int i = 0; i < customFileDialog.FileNames.GetLength(0); i++)
				{
					// Open Each File And Add It To The Image...
					this.BurnerEngine.AddFileToImage(this.filesTreeView, customFileDialog.FileNames[i]);
				}
				this.filesTreeView.EndUpdate();
				if (this.filesTreeView.Nodes.Count == 0)
				{
					this.NextButtonEnabled = false;
				}
				else
				{
					this.NextButtonEnabled = true;
				}
				// Image totals are refreshed only when files were actually chosen.
				this.UpdateImageStatus();
			}
			this.EnableAllFileSelectionsTabButtons(true);
		}

		private void addDirButton_Click(object sender, System.EventArgs e)
		{
			this.EnableAllFileSelectionsTabButtons(false);
			if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				string SelectedPath = this.folderBrowserDialog.SelectedPath;

				// Open Specified Path And Add It To The Image...
				this.Cursor = Cursors.WaitCursor;
				// The engine adds the folder's contents to the tree and the image; the wait cursor
				// covers a walk of the folder that may be long.
				this.BurnerEngine.AddFolderToImage(this.filesTreeView, SelectedPath);
				this.Cursor = Cursors.Default;
				if (this.filesTreeView.Nodes.Count == 0)
				{
					this.NextButtonEnabled = false;
				}
				else
				{
					this.NextButtonEnabled = true;
				}
			}
			this.EnableAllFileSelectionsTabButtons(true);
			// Runs even when the folder dialog was cancelled, and then shows the totals unchanged.
			this.UpdateImageStatus();
		}

		private void removeAllButton_Click(object sender, System.EventArgs e)
		{
			// Empty The Image...
			if (this.BurnerEngine != null)
			{
				// The tree is passed by ref so the engine can clear it along with the image; after
				// this there is nothing to burn, so Next is disabled.
				this.BurnerEngine.EmptyImage(ref this.filesTreeView);
			}
			this.NextButtonEnabled = false;
			this.UpdateImageStatus();
		}

		/// <summary>
		/// Runs on burnThread. Invoke blocks until each button change is done on the UI thread.
		/// bIsBurning is true only while BurnJolietImage runs, and the finish buttons are shown
		/// whether or not the burn succeeded.
		/// </summary>
		private void BurnDisc()
		{
			lock(synchonizationObject)
			{
				this.Invoke(new MethodInvoker(this.DisableWizardButtonsForBurn));

				// Burn The Disc...
				if (this.BurnerEngine != null)
				{
					this.bIsBurning = true;
					this.BurnerEngine.BurnJolietImage(this);
					this.bIsBurning = false;
					// Signaled only after bIsBurning is cleared, so the flag already reads false
					// when the event is set.
					this.WaitEvent.Set();
				}

				this.Invoke(new MethodInvoker(this.ShowBurnFinishedButtons));
			}
		}

		private void DisableWizardButtonsForBurn()
		{
			this.EnableAllWizardButtons(false);
		}

		/// <summary>
		/// Changing the Next text to "Finish" makes the next click close the wizard, and Back is
		/// disabled so the finished burn page cannot be left.
		/// </summary>
		private void ShowBurnFinishedButtons()
		{
			this.EnableAllWizardButtons(true);
			this.SetNextTextToFinish();
			this.BackButtonEnabled = false;
		}

		/// <summary>
		/// Also switches the wizard's Back, Next and Cancel buttons through EnableAllWizardButtons.
		/// </summary>
		private void EnableAllWelcomeTabButtons(bool enabled)
		{
			this.eraseButton.Enabled = enabled;
			this.ejectButton.Enabled = enabled;
			this.loadButton.Enabled = enabled;
			this.drivesComboBox.Enabled = enabled;
			this.EnableAllWizardButtons(enabled);
		}

		private void EnableAllFileSelectionsTabButtons(bool enabled)
		{
			this.addFilesButton.Enabled = enabled;
			this.addDirButton.Enabled = enabled;
			this.removeAllButton.Enabled = enabled;
			this.EnableAllWizardButtons(enabled);
		}

		/// <summary>
		/// Rebuilds the status list from the currently selected device. For the type "Unknown" the
		/// blank and erasable checks are skipped and dashes are shown instead.
		/// </summary>
		private void UpdateDeviceStatus()
		{
			if (this.BurnerEngine != null)
			{
				string DeviceType = this.BurnerEngine.DeviceType;

				// Clear Current Status...
				this.deviceStatusListBox.Items.Clear();
				this.deviceStatusListBox.Items.Add("Device Type:  " + DeviceType);
				if (DeviceType == "Unknown")
				{
					this.deviceStatusListBox.Items.Add("Device Blank:  ---");
					this.deviceStatusListBox.Items.Add("Device Erasable:  ---");
				}
				else
				{
					// Test Blank...
					if (this.BurnerEngine.CheckDeviceBlank() == true)
					{
						this.deviceStatusListBox.Items.Add("Device Blank:  Yes");
					}
					else
					{
						this.deviceStatusListBox.Items.Add("Device Blank:  No");					
					}

					// Test ReWritability...
					if (this.BurnerEngine.CheckDeviceErasable() == true)
					{
						this.deviceStatusListBox.Items.Add("Device Erasable:  Yes");
					}
					else
					{
						this.deviceStatusListBox.Items.Add("Device Erasable:  No");					
					}
				}
				this.deviceStatusListBox.Refresh();
			}
		}

		/// <summary>
		/// Shows the file and folder counts, the image size in MB and the device size in MB, then
		/// fills the capacity bar with how much of the disc the image uses.
		/// </summary>
		private void UpdateImageStatus()
		{
			// Show Known Files...
			if (this.BurnerEngine != null)
			{
				this.totalFilesLabel.Text = this.BurnerEngine.TotalFiles.ToString();
				this.totalFilesLabel.Refresh();
			}

			// Show Known Folders...
			if (this.BurnerEngine != null)
			{
				this.totalFoldersLabel.Text = this.BurnerEngine.TotalFolders.ToString();
				this.totalFoldersLabel.Refresh();
			}

			// Show Known Size (MB)...
			float CurrentSize = 0;
			if (this.BurnerEngine != null)
			{
				CurrentSize = (float) this.BurnerEngine.ImageSize / (float) 1024 / (float) 1024;
				// Rounds to two decimals, for example 1,000,000 bytes is 0.9537 MB, times 100
				// gives 95.37, which rounds to 95, so 0.95 MB is shown.
				CurrentSize = ((float) Math.Round(CurrentSize * (float) 100) / (float) 100);
			}
			string CurrentSizeString = CurrentSize.ToString() + " MB";
			this.totalSizeLabel.Text = CurrentSizeString;

			// Show Device Size...
			ulong DeviceSize = this.BurnerEngine.DeviceSize / (ulong) 1024 / (ulong) 1024;
			// Integer division truncates, for example 4,700,000,000 bytes gives 4482 MB. A device
			// under 1 MB gives 0, and then the bar is left as it is.
			this.totalDeviceSizeLabel.Text = DeviceSize.ToString() + " MB";

			// Update Progress Bar...
			if (DeviceSize > 0)
			{
				// For example, a 350 MB image on a 700 MB device gives 50. The result is clamped
				// to the bar's range so an oversized image shows a full bar.
				float Progress = (CurrentSize / (float) DeviceSize) * (float) 100;
				if (Progress < this.discSizeProgressBar.Minimum)
				{
					Progress = 0;
				}
				else if (Progress > this.discSizeProgressBar.Maximum)
				{
					Progress = this.discSizeProgressBar.Maximum;
				}
				this.discSizeProgressBar.Value = (int) Progress;
			}
		}

		#endregion

		#region ICDDVDBurnerShowProgress Members

		/// <summary>
		/// Called from the burn thread by way of the engine; when InvokeRequired is true it calls
		/// itself again on the UI thread with the same arguments. Percent is assigned to the bar
		/// directly, so it must lie within the bar's Minimum to Maximum range, 0 to 100 by default.
		/// </summary>
		public void ShowProgress(int Percent, int remainTime)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ShowProgressCallback(this.ShowProgress), new object[] { Percent, remainTime });
				return;
			}

			// Show The Progress...
			this.burnProgressBar.Value = Percent;

			// Calculate Remain Time...
			int Minute = remainTime / 60;
			// remainTime is in seconds, for example 125 is shown as "02:05".
			int Second = remainTime %  60;
			this.remainTimeLabel.Text = Minute.ToString("00") + ":" + Second.ToString("00");

			// Calculate How Many Bytes & Display Them...
			float numBytesWritten = 0;
			if (this.BurnerEngine != null)
			{
				// Bytes written are estimated from the percent, not counted, for example a 700 MB
				// image at 50% is shown as 350 MB.
				numBytesWritten = (float) this.BurnerEngine.ImageSize * (float)Percent / (float) 100;
				numBytesWritten = numBytesWritten / (float) 1024 / (float) 1024;
				numBytesWritten = ((float) Math.Round(numBytesWritten * (float) 100) / (float) 100);
			}
			this.bytesWrittenLabel.Text = numBytesWritten.ToString() + " MB";
		}

		#endregion

		#region ICDDVDBurnerShowProgress Members


		/// <summary>
		/// Adds one status line to the burn page's list, moving the call to the UI thread first
		/// when needed.
		/// </summary>
		public void UpdateStatus(string status)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new UpdateStatusCallback(this.UpdateStatus), new object[] { status });
				return;
			}
			this.statusListBox.Items.Add(status);
			this.statusListBox.Refresh();
		}

		#endregion

		private void checkBoxEject_CheckedChanged(object sender, System.EventArgs e)
		{
			// Passes the checkbox state straight to the engine.
			this.BurnerEngine.EjectAfterBurn = this.checkBoxEject.Checked;
		}

		private void checkBoxTestWrite_CheckedChanged(object sender, System.EventArgs e)
		{
			// If the engine refuses test-write mode, the box is unchecked; that raises this
			// handler again with false, which calls SetTestWrite(false).
			if (this.BurnerEngine.SetTestWrite(this.checkBoxTestWrite.Checked) == false)
			{
				this.checkBoxTestWrite.Checked = false;
			}
		}

		private void CDDVDBurnerWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is vetoed while a burn is running, so the user must cancel it and wait for
			// it to finish.
			if (this.bIsBurning)
			{
				e.Cancel = true;
			}
		}


	}
}
