/*
 * Builds a .dlc local content archive, a zip written with SharpZipLib, from media files grouped
 * under named folders and a flat list of object files, through a four-page wizard. Pages are
 * registered so that index 0 is file selection, 1 is the archive path, 2 is progress and 3 is the
 * result, and HandleNextButton and HandleNewPageSelection branch on that index. Moving onto page 1
 * copies the tree view and list box into mediaFileHash and objectFileList, and entering page 2
 * copies the path and starts the background worker, whose StartWork reads those fields. StartWork
 * writes a generated ContentDmx.xml first, checks free disk space, then streams the media and
 * object files into the zip, deleting the partial archive on cancel or error.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Wizard form whose pages, buttons and background worker come from BaseWizard; this class
	/// fills the pages and overrides the button, page-change and worker hooks.
	/// </summary>
	internal class CreateLocalZipContentWizard : BaseWizard
	{
        /// <summary>
        /// Prefix for new folder nodes; nDefaultMediaFolderNameCounter is appended, giving
        /// MyMedia0, MyMedia1 and so on.
        /// </summary>
        readonly string DEFAULT_MEDIA_FOLDER_NAME = "MyMedia";
        /// <summary>
        /// Bytes per megabyte, used to turn the summed file sizes into the whole-MB figure compared
        /// with free disk space.
        /// </summary>
        readonly long CONVERT_TO_MB = 1048576; // 1024 * 1024
        /// <summary>
        /// Only ever incremented, so a removed folder's default name is not handed out again while
        /// this form lives.
        /// </summary>
        int nDefaultMediaFolderNameCounter = 0;
        /// <summary>
        /// Starting directory for every file dialog, set in the constructor to the user's Personal
        /// folder.
        /// </summary>
        string strInitalFolderPath = null;
        /// <summary>
        /// Default Open dialog filter for media; the constructor replaces it with the configured
        /// value when one exists.
        /// </summary>
        string mediaFileFilter = "Media files (*.mov;*.avi;*.mpeg;*.m2v;*.mpv;*.mpg;*.jpeg;*.jpg;*.gif;*.png;*.bmp)|*.mov;*.avi;*.mpeg;*.m2v;*.mpv;*.mpg;*.jpeg;*.jpg;*.gif;*.png;*.bmp";
        /// <summary>
        /// Pattern each chosen media path must match before it is added to the tree; it comes from
        /// configuration.
        /// </summary>
        string mediaFileExtensionRegEx = string.Empty;
        string objectFileFilter = "Object files (*.obj)|*.obj";
        /// <summary>
        /// Pattern each chosen object path must match before it is added to the list box; it comes
        /// from configuration.
        /// </summary>
        string objectFileExtensionRegEx = string.Empty;
        /// <summary>
        /// Copy of the text box path taken when the progress page opens; the worker uses only this
        /// copy.
        /// </summary>
        string zipFilePath = string.Empty;
        /// <summary>
        /// Folder name to ArrayList of FileInfo, built from the tree view when page 1 is entered
        /// and read by the DMX writer, the size calculation and the media archiving loop.
        /// </summary>
        Hashtable mediaFileHash = null;
        /// <summary>
        /// ArrayList of FileInfo for the object files, built at the same point as mediaFileHash.
        /// </summary>
        ArrayList objectFileList = null;
        /// <summary>
        /// Sum in bytes of all media and object file lengths, set by CalculateSizeOfArchive.
        /// </summary>
        long lTotalSizeOfArchiveInBytes = 0;
        /// <summary>
        /// Counts set during validation; they are the denominators of the level 0 archiving
        /// percentages.
        /// </summary>
        long lNumMediaFilesInArchive = 0;
        long lNumObjectFilesInArchive = 0;
        /// <summary>
        /// Number of 1024-byte chunks copied between level 1 progress reports; the configured value
        /// replaces the default of 10.
        /// </summary>
        int dialogProgressThrottle = 10;

        /// <summary>
        /// Dmx number given to the first media folder in ContentDmx.xml; each further folder gets
        /// the next number.
        /// </summary>
        private int minUserContentFolder;
        
        private BaseWizardPage tabPage1;
		private BaseWizardPage tabPage2;
		private BaseWizardPage tabPage3;
        private BaseWizardPage tabPage4;
        private System.Windows.Forms.Button upgradeFileButton;
        private System.Windows.Forms.Label level1ProgressLabel;
        private System.Windows.Forms.ProgressBar level1ProgressBar;
        private System.Windows.Forms.ProgressBar level0ProgressBar;
        private System.Windows.Forms.Label level0ProgressLabel;
        private System.Windows.Forms.Label page2Title;
        private System.Windows.Forms.Label page3Title;
        private System.Windows.Forms.Button zipFileButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox zipFileTextBox;
        private System.Windows.Forms.OpenFileDialog openFileDialogSource;
        private System.Windows.Forms.Label archiveFolderInfoLabel;
        private System.Windows.Forms.Button addMediaBtn;
        private System.Windows.Forms.Button addObjectsBtn;
        private System.Windows.Forms.Button removeMediaBtn;
        private System.Windows.Forms.Button removeObjectsBtn;
        private System.Windows.Forms.Label fileSelectionInfoLabel;
        private System.Windows.Forms.ListBox objectFilesListBox;
        private System.Windows.Forms.TreeView mediaFilesTreeView;
        private System.Windows.Forms.Button addMediaFolderBtn;
        private System.Windows.Forms.Label mediaFilesLabel;
        private System.Windows.Forms.Label objectFilesLabel;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Reads configuration and prepares the shared Open dialog; the form is built by
        /// InitializeComponent before the DesignMode check.
        /// </summary>
        public CreateLocalZipContentWizard()
		{
            Config config = Valvinix.DL2.Tools.Config.Instance();

            string model = ConfigurationSystem.Model;
            minUserContentFolder = 2;

			InitializeComponent();

            // The Closing handler is what turns a close during archiving into a cancel request
            // instead of closing the form.
            this.Closing += new CancelEventHandler(CreateZipContentWizard_Closing);

            // Configuration and dialogs are only touched at run time, not when the form is opened
            // in the designer.
            if( ! this.DesignMode )
            {
                // Each setting falls back to the value already in the field, so a missing key
                // keeps the built-in default.
                this.Text = config.GetConfigString("CreateLocalZipContentWizard.Text", "CreateLocalZipContentWizard");
                dialogProgressThrottle = config.GetConfigInt("DialogProgressThrottle", dialogProgressThrottle);
                mediaFileFilter = config.GetConfigString("SupportedMedia.OpenFileDialog.Filter", mediaFileFilter);
                mediaFileExtensionRegEx = config.GetConfigString("MediaFileFilterRegex", mediaFileExtensionRegEx);
                objectFileFilter = config.GetConfigString("SupportedObjects.OpenFileDialog.Filter", objectFileFilter);
                objectFileExtensionRegEx = config.GetConfigString("ObjectFileFilterRegex", objectFileExtensionRegEx);

                strInitalFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                openFileDialogSource = new OpenFileDialog();
                // Multiselect lets the same dialog return several files at once for both the media
                // and object buttons.
                openFileDialogSource.Multiselect = true;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed here; the base class then releases its own
			// resources.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabPage1 = new BaseWizardPage();
            this.archiveFolderInfoLabel = new System.Windows.Forms.Label();
            this.zipFileButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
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
            this.tabPage4 = new BaseWizardPage();
            this.addMediaFolderBtn = new System.Windows.Forms.Button();
            this.mediaFilesTreeView = new System.Windows.Forms.TreeView();
            this.fileSelectionInfoLabel = new System.Windows.Forms.Label();
            this.removeObjectsBtn = new System.Windows.Forms.Button();
            this.removeMediaBtn = new System.Windows.Forms.Button();
            this.objectFilesListBox = new System.Windows.Forms.ListBox();
            this.addObjectsBtn = new System.Windows.Forms.Button();
            this.addMediaBtn = new System.Windows.Forms.Button();
            this.mediaFilesLabel = new System.Windows.Forms.Label();
            this.objectFilesLabel = new System.Windows.Forms.Label();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.AddPageToWizard(tabPage4);
            this.AddPageToWizard(this.tabPage1);
            this.AddPageToWizard(tabPage2);
            this.AddPageToWizard(tabPage3);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.archiveFolderInfoLabel);
            this.tabPage1.Controls.Add(this.zipFileButton);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.zipFileTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(584, 229);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Select Archive";
            // 
            // archiveFolderInfoLabel
            // 
            this.archiveFolderInfoLabel.Location = new System.Drawing.Point(16, 160);
            this.archiveFolderInfoLabel.Name = "archiveFolderInfoLabel";
            this.archiveFolderInfoLabel.Size = new System.Drawing.Size(560, 56);
            this.archiveFolderInfoLabel.TabIndex = 15;
            // 
            // zipFileButton
            // 
            this.zipFileButton.Location = new System.Drawing.Point(384, 56);
            this.zipFileButton.Name = "zipFileButton";
            this.zipFileButton.TabIndex = 14;
            this.zipFileButton.Text = "Browse";
            this.zipFileButton.Click += new System.EventHandler(this.zipFileButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(360, 24);
            this.label1.TabIndex = 13;
            this.label1.Text = "Specify the eMotion local content archive name.";
            // 
            // zipFileTextBox
            // 
            this.zipFileTextBox.Location = new System.Drawing.Point(16, 56);
            this.zipFileTextBox.Name = "zipFileTextBox";
            this.zipFileTextBox.ReadOnly = true;
            this.zipFileTextBox.Size = new System.Drawing.Size(352, 20);
            this.zipFileTextBox.TabIndex = 12;
            this.zipFileTextBox.Text = "";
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
            this.tabPage2.Text = "Archive Progress";
            // 
            // page2Title
            // 
            this.page2Title.Location = new System.Drawing.Point(16, 16);
            this.page2Title.Name = "page2Title";
            this.page2Title.Size = new System.Drawing.Size(552, 24);
            this.page2Title.TabIndex = 18;
            this.page2Title.Text = "Creating eMotion local content archive ...";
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
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.objectFilesLabel);
            this.tabPage4.Controls.Add(this.mediaFilesLabel);
            this.tabPage4.Controls.Add(this.addMediaFolderBtn);
            this.tabPage4.Controls.Add(this.mediaFilesTreeView);
            this.tabPage4.Controls.Add(this.fileSelectionInfoLabel);
            this.tabPage4.Controls.Add(this.removeObjectsBtn);
            this.tabPage4.Controls.Add(this.removeMediaBtn);
            this.tabPage4.Controls.Add(this.objectFilesListBox);
            this.tabPage4.Controls.Add(this.addObjectsBtn);
            this.tabPage4.Controls.Add(this.addMediaBtn);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(584, 229);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Select Files";
            // 
            // addMediaFolderBtn
            // 
            this.addMediaFolderBtn.Location = new System.Drawing.Point(232, 40);
            this.addMediaFolderBtn.Name = "addMediaFolderBtn";
            this.addMediaFolderBtn.Size = new System.Drawing.Size(120, 23);
            this.addMediaFolderBtn.TabIndex = 8;
            this.addMediaFolderBtn.Text = "<- Add Media Folder";
            this.addMediaFolderBtn.Click += new System.EventHandler(this.addMediaFolderBtn_Click);
            // 
            // mediaFilesTreeView
            // 
            this.mediaFilesTreeView.ImageIndex = -1;
            this.mediaFilesTreeView.LabelEdit = true;
            this.mediaFilesTreeView.Location = new System.Drawing.Point(32, 40);
            this.mediaFilesTreeView.Name = "mediaFilesTreeView";
            this.mediaFilesTreeView.SelectedImageIndex = -1;
            this.mediaFilesTreeView.Size = new System.Drawing.Size(160, 136);
            this.mediaFilesTreeView.TabIndex = 7;
            // 
            // fileSelectionInfoLabel
            // 
            this.fileSelectionInfoLabel.Location = new System.Drawing.Point(40, 184);
            this.fileSelectionInfoLabel.Name = "fileSelectionInfoLabel";
            this.fileSelectionInfoLabel.Size = new System.Drawing.Size(504, 32);
            this.fileSelectionInfoLabel.TabIndex = 6;
            // 
            // removeObjectsBtn
            // 
            this.removeObjectsBtn.Location = new System.Drawing.Point(232, 152);
            this.removeObjectsBtn.Name = "removeObjectsBtn";
            this.removeObjectsBtn.Size = new System.Drawing.Size(120, 23);
            this.removeObjectsBtn.TabIndex = 5;
            this.removeObjectsBtn.Text = "Remove Objects ->";
            this.removeObjectsBtn.Click += new System.EventHandler(this.removeObjectsBtn_Click);
            // 
            // removeMediaBtn
            // 
            this.removeMediaBtn.Location = new System.Drawing.Point(232, 88);
            this.removeMediaBtn.Name = "removeMediaBtn";
            this.removeMediaBtn.Size = new System.Drawing.Size(120, 23);
            this.removeMediaBtn.TabIndex = 4;
            this.removeMediaBtn.Text = "<- Remove Media";
            this.removeMediaBtn.Click += new System.EventHandler(this.removeMediaBtn_Click);
            // 
            // objectFilesListBox
            // 
            this.objectFilesListBox.HorizontalScrollbar = true;
            this.objectFilesListBox.Location = new System.Drawing.Point(384, 40);
            this.objectFilesListBox.Name = "objectFilesListBox";
            this.objectFilesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.objectFilesListBox.Size = new System.Drawing.Size(160, 134);
            this.objectFilesListBox.TabIndex = 3;
            // 
            // addObjectsBtn
            // 
            this.addObjectsBtn.Location = new System.Drawing.Point(232, 128);
            this.addObjectsBtn.Name = "addObjectsBtn";
            this.addObjectsBtn.Size = new System.Drawing.Size(120, 23);
            this.addObjectsBtn.TabIndex = 2;
            this.addObjectsBtn.Text = "Add Objects ->";
            this.addObjectsBtn.Click += new System.EventHandler(this.addObjectsBtn_Click);
            // 
            // addMediaBtn
            // 
            this.addMediaBtn.Location = new System.Drawing.Point(232, 64);
            this.addMediaBtn.Name = "addMediaBtn";
            this.addMediaBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.addMediaBtn.Size = new System.Drawing.Size(120, 23);
            this.addMediaBtn.TabIndex = 1;
            this.addMediaBtn.Text = "<- Add Media";
            this.addMediaBtn.Click += new System.EventHandler(this.addMediaBtn_Click);
            // 
            // mediaFilesLabel
            // 
            this.mediaFilesLabel.Location = new System.Drawing.Point(32, 8);
            this.mediaFilesLabel.Name = "mediaFilesLabel";
            this.mediaFilesLabel.Size = new System.Drawing.Size(224, 23);
            this.mediaFilesLabel.TabIndex = 9;
            this.mediaFilesLabel.Text = "Selected Media Folders and Media Files";
            // 
            // objectFilesLabel
            // 
            this.objectFilesLabel.Location = new System.Drawing.Point(384, 8);
            this.objectFilesLabel.Name = "objectFilesLabel";
            this.objectFilesLabel.Size = new System.Drawing.Size(160, 23);
            this.objectFilesLabel.TabIndex = 10;
            this.objectFilesLabel.Text = "Selected Object Files";
            // 
            // CreateLocalZipContentWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 371);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateLocalZipContentWizard";
            this.Text = "";
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);

        }
		#endregion

        #region Initialize

        /// <summary>
        /// Fills the archive path and resets the progress page at run time, then hides Back because
        /// the first page has nowhere to go back to.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if ( ! this.DesignMode )
            {
                CreatePage1();
                CreatePage2();

                BackButtonVisible = false;
                BackButtonEnabled = false;
            }

            base.OnLoad(e);
        }

        private void CreatePage1()
        {
            // Restores the path used last time; the same setting key is saved on Next and on
            // Cancel.
            zipFileTextBox.Text = MainClass.GetSetting("CreateZipContentWizardFile", zipFileTextBox.Text);
        }

        /// <summary>
        /// Clears both progress bars and labels so a rerun of the wizard starts from zero.
        /// </summary>
        private void CreatePage2()
        {
            level0ProgressBar.Value = 0;
            level0ProgressLabel.Text = string.Empty;
            level1ProgressBar.Value = 0;
            level1ProgressLabel.Text = string.Empty;

            page2Title.Text = "Creating eMotion local content archive";
        }

        /// <summary>
        /// Saves the current archive path even when the wizard is cancelled, so the next open shows
        /// it again.
        /// </summary>
        protected override void HandleCancelButton()
        {
            MainClass.SetSetting("CreateZipContentWizardFile", zipFileTextBox.Text);
        }

        /// <summary>
        /// Moves forward only when the current page's input is accepted. Page 0 must pass the
        /// selection rules, page 1 must be able to create the archive file, and on page 3 the form
        /// is hidden. Page 2 has no branch because the worker's completion moves it on.
        /// </summary>
        protected override void HandleNextButton()
        {
            MainClass.SetSetting("CreateZipContentWizardFile", zipFileTextBox.Text);

            // Index 0 is tabPage4, the file selection page, because it was the first page added to
            // the wizard.
            if (SelectedPageIndex == 0)
            {
                try
                {
                    // Throws InvalidArchiveStructureException when the selection breaks a rule, so
                    // NextPage is skipped and the message is shown both in the label and in a box.
                    ValidateLocalContentArchiveStructure();

                    NextPage();
                }
                catch (InvalidArchiveStructureException e)
                {
                    this.fileSelectionInfoLabel.Text = e.Message;

                    if (DialogResult.Cancel == MessageBox.Show(e.Message, "eMotion Local Content Archive", MessageBoxButtons.OK, MessageBoxIcon.Warning))
                    {
                        return;
                    }
                }
            }
            else if (SelectedPageIndex == 1)
            {
                try
                {
                    // If the archive already exists, the user must agree to overwrite it; Cancel
                    // leaves the wizard on this page.
                    if (File.Exists(zipFileTextBox.Text))
                    {
                        if(DialogResult.Cancel == MessageBox.Show(string.Format("The eMotion local content archive {0} already exists.\nWould you like to overwrite the existing archive?",
                                new FileInfo(zipFileTextBox.Text).Name), "eMotion Local Content Archive", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) )
                        {
                            return;
                        }

                    }

                    // Creating and closing an empty file truncates any old archive and proves the
                    // path can be written before the progress page starts the worker.
                    File.CreateText(zipFileTextBox.Text).Close();

                    NextPage();
                }
                catch (Exception f)
                {
                    // Any failure, such as a bad path or missing access rights, is logged and
                    // reported, and the wizard stays on this page.
                    MemoryLogger.LogWriteException(f);
                    MessageBox.Show("Failed to create the eMotion local content archive.");
                }
            }
            else if (SelectedPageIndex == 3)
            {
                // Page 3 is the result page; Next there reads Finish and only hides the form.
                this.Hide();
            }
        }

		protected override void HandleBackButton()
		{
			BackPage();
		}


        /// <summary>
        /// While the worker runs, closing the form is refused and turned into a cancel request. The
        /// worker notices CancellationPending at its start and after each archived file, then
        /// deletes the partial archive and finishes, which moves the wizard to the result page.
        /// </summary>
        void CreateZipContentWizard_Closing(object sender, CancelEventArgs e)
        {
            if (this.backgroundWorker.IsRunning)
            {
                // Cancel is disabled so repeated clicks do not issue further requests while the
                // worker winds down.
                CancelButtonEnabled = false;
                backgroundWorker.CancelAsync();
                backgroundWorker.ReportProgress(0, 100, "Canceling eMotion local content archive creation, please wait...");

                e.Cancel = true;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Counts only the direct children of each top-level node, which are the file nodes under
        /// each folder. Example: folders with 3 and 2 files give 5.
        /// </summary>
        private int CalculateNumMediaFilesFromTreeView()
        {
            int nCount = 0;

            foreach (TreeNode node in this.mediaFilesTreeView.Nodes)
            {
                nCount += node.Nodes.Count;
            }

            return nCount;
        }

        /// <summary>
        /// Enforces the selection rules: at least one folder or object file, and no empty folder.
        /// On success it stores the media and object counts used for progress and shows a summary
        /// in the info label.
        /// </summary>
        private void ValidateLocalContentArchiveStructure()
        {
            // An empty folder alone passes this test, but the loop below then rejects it.
            if (mediaFilesTreeView.Nodes.Count == 0 && objectFilesListBox.Items.Count == 0)
            {
                throw new InvalidArchiveStructureException("Please select at least one valid media file or object file.");
            }

            foreach(TreeNode node in mediaFilesTreeView.Nodes)
            {
                // GetNodeCount(true) counts every descendant, so a folder with no file nodes gives
                // 0 and is rejected.
                if (node.GetNodeCount(true) <= 0)
                {
                    throw new InvalidArchiveStructureException("Each media folder must contain at least one media file.");
                }
            }

            this.lNumMediaFilesInArchive = CalculateNumMediaFilesFromTreeView();
            this.lNumObjectFilesInArchive = this.objectFilesListBox.Items.Count;
            this.fileSelectionInfoLabel.Text = string.Format("The eMotion local content archive contains {0} object(s), {1} media folder(s) and {2} media file(s).",
                lNumObjectFilesInArchive.ToString(), mediaFilesTreeView.Nodes.Count.ToString(), lNumMediaFilesInArchive.ToString());
            
        }

        #endregion
        
        #region File list

        /// <summary>
        /// Resets the buttons to their default state on every page change, then adjusts them per
        /// page. Page 1 snapshots the selection and page 2 starts the work, so the snapshot always
        /// comes from the state the user last left on page 0.
        /// </summary>
        protected override void HandleNewPageSelection( )
        {
            SetNextTextToNext();

            BackButtonVisible = true;

            NextButtonVisible = true;
            NextButtonEnabled = true;

            CancelButtonEnabled = true;

            if (SelectedPageIndex == 0)
            {
                BackButtonVisible = false;

                // Revalidates on returning to the selection page only to refresh the info label;
                // errors are not shown in a box here.
                try
                {
                    ValidateLocalContentArchiveStructure();
                }
                catch (InvalidArchiveStructureException e)
                {
                    this.fileSelectionInfoLabel.Text = e.Message;
                }
            }
            else if (SelectedPageIndex == 1)
            {
                // These snapshots are what StartWork archives; changes made in the tree or list
                // after this point reach the archive only if page 1 is entered again.
                mediaFileHash = GetMediaFileInfoHashtableFromMediaTreeView();
                objectFileList = GetObjectFileInfoListFromObjectListBox();

                BackButtonVisible = true;
                BackButtonEnabled = true;
            }
            else if (SelectedPageIndex == 2)
            {
                // While archiving, Back and Next are hidden and disabled, leaving Cancel or
                // closing the form as the only ways to stop the worker.
                BackButtonVisible = false;
                BackButtonEnabled = false;

                NextButtonVisible = false;
                NextButtonEnabled = false;

                CancelButtonEnabled = true;

                // The worker reads this field, not the text box, so the path used for the whole
                // run is fixed here.
                zipFilePath = zipFileTextBox.Text;

                backgroundWorker.RunWorkerAsync();
            }
            else if (SelectedPageIndex == 3)
            {
                // The last page offers only Finish; Cancel is hidden because there is no work left
                // to stop.
                SetNextTextToFinish();
                NextButtonEnabled = true;

                BackButtonVisible = false;
                BackButtonEnabled = true;

                CancelButtonVisible = false;
                CancelButtonEnabled = false;
            }
        }

        /// <summary>
        /// Turns the tree into a map from folder label to an ArrayList of FileInfo for the file
        /// nodes beneath it. Any exception is logged and gives an empty map, so the archive then
        /// contains no media.
        /// </summary>
        private Hashtable GetMediaFileInfoHashtableFromMediaTreeView()
        {
            try
            {
                Hashtable map = new Hashtable();

                // i moves in step with the foreach, so Nodes[i] is the same node as node.
                int i=0;

                foreach(TreeNode node in mediaFilesTreeView.Nodes)
                {
                    ArrayList fileArrayList = new ArrayList();

                    foreach(TreeNode file in mediaFilesTreeView.Nodes[i].Nodes)
                    {
                        // File node text holds the full path set when the file was added, so
                        // FileInfo can reopen the file.
                        FileInfo fileInfoMusic = new FileInfo(file.Text);

                        fileArrayList.Add(fileInfoMusic);
                    }

                    i++;

                    // If two folders end up with the same text after a rename, their files are
                    // merged under that one folder name.
                    if (map.ContainsKey(node.Text))
                    {
                        ((ArrayList)map[node.Text]).AddRange(fileArrayList);
                    }
                    else
                    {
                        map.Add(node.Text, fileArrayList);
                    }
                }
                
                // map.Count is the number of distinct folder labels, which is lower than the node
                // count when labels were merged.
                MemoryLogger.LogWriteInfo("File list count = " + map.Count.ToString());

                return map;
            }
            catch(Exception e)
            {
                MemoryLogger.LogWriteException(e);
                return new Hashtable();
            }
        }

        /// <summary>
        /// Converts each full path in the list box into a FileInfo; any exception is logged and
        /// gives an empty list.
        /// </summary>
        private ArrayList GetObjectFileInfoListFromObjectListBox()
        {
            try
            {
                ArrayList fileList = new ArrayList();

                foreach(string file in objectFilesListBox.Items)
                {
                    FileInfo fileInfo = new FileInfo(file);

                    fileList.Add(fileInfo);
                }
                
                MemoryLogger.LogWriteInfo("File list count = " + fileList.Count.ToString());

                return fileList;
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
                return new ArrayList();
            }
        }

        #endregion

        #region Zip Content Directory Browser / Selection

        /// <summary>
        /// Adds files only when some node is selected, since a target folder is needed; with
        /// nothing selected the click does nothing. Files that fail the media pattern are skipped
        /// with a warning, and the rest are still added.
        /// </summary>
        private void addMediaBtn_Click(object sender, System.EventArgs e)
        {
            if (this.mediaFilesTreeView.SelectedNode != null)
            {
                openFileDialogSource.Filter = mediaFileFilter;
                openFileDialogSource.InitialDirectory = strInitalFolderPath;
                openFileDialogSource.RestoreDirectory = true;
                openFileDialogSource.Title = "Select eMotion Media Files";
                // Clearing FileName stops the previous selection from being offered again in the
                // shared dialog.
                openFileDialogSource.FileName = string.Empty;

                DialogResult result = openFileDialogSource.ShowDialog(this.ParentForm);

                if (result == DialogResult.OK)
                {
                    // BeginUpdate and EndUpdate wrap the loop so the tree redraws once rather than
                    // once per added file.
                    this.mediaFilesTreeView.BeginUpdate();

                    string[] selectedFiles = openFileDialogSource.FileNames;

                    foreach (string file in selectedFiles)
                    {
                        if (Regex.Match(file, mediaFileExtensionRegEx).Success)
                        {
                            ContentWizardNodeData fileNode = new ContentWizardNodeData();
                            fileNode.Text = file;
                            // Files go under the selected node's top-level folder. If a file node
                            // is selected, the folder that contains it receives the files.
                            TreeNode folderNode = mediaFilesTreeView.SelectedNode;
                            while (folderNode.Parent != null)
                            {
                                folderNode = folderNode.Parent;
                            }
                            // The node text is the full path;
                            // GetMediaFileInfoHashtableFromMediaTreeView relies on that to build
                            // the FileInfo.
                            folderNode.Nodes.Add(fileNode);
                        }
                        else
                        {
                            MessageBox.Show(string.Format("{0} is not a supported media type.\nPlease select a valid media file.", file),
                                "Select eMotion Media Files", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    this.mediaFilesTreeView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Appends a top-level folder node named from the default prefix and counter; folders start
        /// empty and must get files before validation passes.
        /// </summary>
        private void addMediaFolderBtn_Click(object sender, System.EventArgs e)
        {
            this.mediaFilesTreeView.BeginUpdate();
            ContentWizardNodeData node = new ContentWizardNodeData();
            node.Text = DEFAULT_MEDIA_FOLDER_NAME + nDefaultMediaFolderNameCounter;
            this.mediaFilesTreeView.Nodes.Add(node);
            this.mediaFilesTreeView.EndUpdate();

            nDefaultMediaFolderNameCounter ++;
        }

        /// <summary>
        /// Removes the selected node with all its children, so removing a folder also drops its
        /// files, while removing a file node drops only that file.
        /// </summary>
        private void removeMediaBtn_Click(object sender, System.EventArgs e)
        {
            this.mediaFilesTreeView.BeginUpdate();
            if(this.mediaFilesTreeView.SelectedNode != null)
            {
                this.mediaFilesTreeView.SelectedNode.Remove();
            }
            this.mediaFilesTreeView.EndUpdate();
        }

        /// <summary>
        /// Same dialog flow as the media button but with the object filter and pattern; files are
        /// added as full paths and the same path may be added more than once.
        /// </summary>
        private void addObjectsBtn_Click(object sender, System.EventArgs e)
        {
            openFileDialogSource.Filter = objectFileFilter;
            openFileDialogSource.InitialDirectory = strInitalFolderPath;
            openFileDialogSource.RestoreDirectory = true;
            openFileDialogSource.Title = "Select eMotion Object Files";
            openFileDialogSource.FileName = string.Empty;

            DialogResult result = openFileDialogSource.ShowDialog(this.ParentForm);

            if(result == DialogResult.OK)
            {
                objectFilesListBox.BeginUpdate();

                string[] selectedFiles = openFileDialogSource.FileNames;

                foreach (string file in selectedFiles)
                {
                    if (Regex.Match(file, objectFileExtensionRegEx).Success)
                    {
                        objectFilesListBox.Items.Add(file);
                    }
                    else
                    {
                        MessageBox.Show(string.Format("{0} is not a supported object.\nPlease select a valid object file.", file),
                            "Select eMotion Object Files", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                objectFilesListBox.EndUpdate();
            }
        }

        /// <summary>
        /// Walks the selected indices from last to first so each removal cannot shift an index
        /// still waiting to be removed. Example: with 1 and 3 selected, 3 is removed, then 1.
        /// </summary>
        private void removeObjectsBtn_Click(object sender, System.EventArgs e)
        {
            for (int i = objectFilesListBox.SelectedIndices.Count - 1; i >= 0; i--)
	        {
                this.objectFilesListBox.Items.RemoveAt(objectFilesListBox.SelectedIndices[i]);
            }
        }

        /// <summary>
        /// Asks where to save the archive; a name that passes the .dlc pattern replaces the text
        /// box path, otherwise a warning is shown and the old path stays.
        /// </summary>
        private void zipFileButton_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "dlc";
            saveFileDialog.Filter = "dlc files (*.dlc)|*.dlc";
            saveFileDialog.InitialDirectory = strInitalFolderPath;
            saveFileDialog.Title = "Select eMotion Local Content Archive";

            DialogResult result = saveFileDialog.ShowDialog(this.ParentForm);

            if(result == DialogResult.OK)
            {
                if (Regex.Match(saveFileDialog.FileName, ".*\\.dlc").Success)
                {
                    this.zipFileTextBox.Text = saveFileDialog.FileName;
                }
                else
                {
                    MessageBox.Show("The eMotion local content archive extension must be .dlc.",
                        "Select eMotion Local Content Archive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #endregion

        #region Background Worker

        /// <summary>
        /// Worker entry point: sends initial messages for both levels, then runs StartWork. Errors
        /// escaping StartWork are logged and announced in a message box, and the outer catch only
        /// logs.
        /// </summary>
        protected override void BackgroundWorkerDoWork(object sender, Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs e)
        {
            try
            {
                backgroundWorker.ReportProgress(0, 0, "Starting");
                backgroundWorker.ReportProgress(1, 0, "");

                try
                {
                    StartWork();
                }
                catch(Exception f)
                {
                    MemoryLogger.LogWriteException(f);
                    MessageBox.Show("Error creating the eMotion local content archive.");
                }
            }
            catch (Exception f)
            {
                MemoryLogger.LogWriteException(f);
            }
        }

		/// <summary>
		/// Level 0 drives the overall bar and level 1 the per-file bar; other levels are ignored.
		/// DoEvents lets the form repaint and handle input between updates.
		/// </summary>
		protected override void BackgroundWorkerProgressChanged(object sender, Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs e)
		{
			if (e.Level == 0)
			{
				this.level0ProgressBar.Value = e.Percentage;
				this.level0ProgressLabel.Text = e.Message;
			}
			else if (e.Level == 1)
			{
				this.level1ProgressBar.Value = e.Percentage;
				this.level1ProgressLabel.Text = e.Message;
			}

            Application.DoEvents();
		}

		/// <summary>
		/// Shows the last completion message, whether success, cancel or error, on the result page
		/// and moves there.
		/// </summary>
		protected override void BackgroundWorkerRunWorkerCompleted(object sender, Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs e)
		{
			this.page3Title.Text = e.CompletionMessage;
			NextPage();
		}

        /// <summary>
        /// Runs the whole archive build on the worker. Order matters: ContentDmx.xml is written
        /// first, so a failed disk space check has to discard an archive that already contains it.
        /// Each early exit either closes and deletes the file here or leaves that to the helper
        /// that failed.
        /// </summary>
        private void StartWork()
        {
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = null;

            try
            {
                int level0Percent = 0;
                string level0Message = string.Format("Creating eMotion local content archive {0}", zipFilePath);
                base.BackgroundWorker.ReportProgress(0, level0Percent, level0Message);

                int level1Percent = 50;
                string level1Message = "Generating DMX values...";
                base.BackgroundWorker.ReportProgress(1, level1Percent, level1Message);

                // A cancel requested before any writing ends the work here, before the zip stream
                // is opened.
                if (backgroundWorker.CancellationPending)
                {
                    backgroundWorker.ReportCompletionMessage("Cancelled eMotion local content archive creation");
                    return;
                }

                // Open filestream for writting the zip archive to.
                zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(this.zipFilePath));

                // Add Content DMX-File to the zip-archive.
                if (!AddContentDmxFileToArchive(zipStream))
                {
                    zipStream.Finish();
                    zipStream.Close();
                    System.IO.File.Delete(this.zipFilePath);
                    return;
                }

                // Whole megabytes, truncated. Example: 1,572,864 bytes is 1.5 MB and gives 1.
                int nSizeOfArchive = CalculateSizeOfArchive();

                // Check if we have enough space on disk.
                if (!IsAvailableSpaceOnDiskEnough(nSizeOfArchive))
                {
                    zipStream.Finish();
                    zipStream.Close();
                    System.IO.File.Delete(this.zipFilePath);
                    return;
                }
                
                // Store files in media hash
                if (!AddMediaFilesToArchive(zipStream, level0Percent, level1Percent, level0Message, level1Message))
                {
                    // AddMediaFilesToArchive has already closed the stream, deleted the file and
                    // set the message when it returns false.
                    return;
                }

                // Store files in object list
                if (!AddObjectFilesToArchive(zipStream, level0Percent, level1Percent, level0Message, level1Message))
                {
                    // Same as for media: on false the helper has already cleaned up and reported.
                    return;
                }

                // Cleanup and close stream
                zipStream.Finish();
                zipStream.Close();

                // Reported only after Finish and Close, so the message is sent once the archive is
                // fully written.
                base.BackgroundWorker.ReportCompletionMessage(string.Format("Successfully created the eMotion local content archive {0}", zipFilePath));
            }
            catch(Exception e)
            {
                // Any exception, including a source file that is missing or unreadable, lands
                // here; the partial archive is closed if possible and deleted.
                MemoryLogger.LogWriteException(e);

                // Closing is attempted on its own, so a failure here is logged and deletion still
                // runs.
                try
                {
                    if (zipStream != null)
                    {
                        zipStream.Finish();
                        zipStream.Close();
                    }
                }
                catch (Exception f)
                {
                    MemoryLogger.LogWriteException(f);
                }

                // Cleanup archive that failed on create
                if (System.IO.File.Exists(this.zipFilePath))
                {
                    System.IO.File.Delete(this.zipFilePath);
                }
                
                base.BackgroundWorker.ReportCompletionMessage(string.Format("Error occurred while creating the eMotion local content archive.\n Message: {0}", e.Message));
            }
        }

        /// <summary>
        /// Writes the DMX description as the ContentDmx.xml entry at the archive root. On failure
        /// it logs, sets the completion message and returns false so StartWork removes the archive.
        /// </summary>
        private bool AddContentDmxFileToArchive(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream)
        {
            try
            {
                // AutoDMXForLocalContent returns an empty string on its own errors, which here
                // gives an empty entry rather than a failure.
                string strXmlBuffer = this.AutoDMXForLocalContent();
                byte[] fileData = (new UTF8Encoding()).GetBytes(strXmlBuffer);
                ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("ContentDmx.xml");
                zipStream.PutNextEntry(zipEntry);
                zipStream.Write(fileData, 0, fileData.Length);

                return true;
            }
            catch (Exception e)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(e);
                backgroundWorker.ReportCompletionMessage(string.Format("Error while creating the eMotion local content archive.\nMessage: {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Sums the lengths of every media and object file, stores the byte total, and returns it
        /// in whole MB for the disk check. FileInfo.Length throws if a file has vanished since
        /// selection, which StartWork catches.
        /// </summary>
        private int CalculateSizeOfArchive()
        {
            long lMediaFilesSizeInBytes = 0;
            IDictionaryEnumerator enumerator = mediaFileHash.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ArrayList fileList = (ArrayList)enumerator.Value;

                foreach (FileInfo file in fileList)
                {
                    lMediaFilesSizeInBytes += file.Length;
                }
            }

            long lObjectFilesSizeInBytes = 0;
            foreach (FileInfo file in objectFileList)
            {
                lObjectFilesSizeInBytes += file.Length;
            }

            this.lTotalSizeOfArchiveInBytes = lMediaFilesSizeInBytes + lObjectFilesSizeInBytes;

            // Integer division truncates. Example: 2,621,440 bytes / 1,048,576 = 2.
            int nSizeOfArchive = (int)(lTotalSizeOfArchiveInBytes / CONVERT_TO_MB);

            if (nSizeOfArchive < 0)
            {
                nSizeOfArchive = 1;
            }

            return nSizeOfArchive;
        }

        /// <summary>
        /// Compares free space on the archive's drive, in MB, with the required MB. Example: 500
        /// free and 600 required fails and sets a completion message naming both figures.
        /// </summary>
        private bool IsAvailableSpaceOnDiskEnough(int nSizeOfArchive)
        {
            // GetDirectoryRoot gives for example D:\, and the first character D is the drive
            // letter passed on.
            string sDriveLetter = Directory.GetDirectoryRoot(zipFilePath);
            sDriveLetter = sDriveLetter.Substring(0, 1);

            int nFreeDiskSpaceInMeg = FileSystemTools.GetFreeDiskSpaceInMegs(sDriveLetter);

            if (nFreeDiskSpaceInMeg < nSizeOfArchive)
            {
                backgroundWorker.ReportCompletionMessage(string.Format("Could not create the eMotion local content archive.\nNot enough free space on disk. {0} MB available, {1} MB required on drive {2}:\\.",
                    nFreeDiskSpaceInMeg, nSizeOfArchive, sDriveLetter));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a Content document listing each folder with a Dmx number starting at
        /// minUserContentFolder, each file inside it numbered from 1, then each object numbered
        /// from 150. Example with minUserContentFolder 2: folder A with two files gets Dmx 2 with
        /// files 1 and 2; folder B with one file gets Dmx 3 with file 1; two objects get 150 and
        /// 151.
        /// </summary>
        private string AutoDMXForLocalContent()
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                // A null encoding makes XmlTextWriter write UTF-8, matching the decoding below.
                XmlTextWriter writer = new XmlTextWriter(stream, null);
                writer.WriteStartDocument();
                writer.WriteStartElement("Content");

                int folderDMX = minUserContentFolder;

                // Hashtable enumeration follows no set order, so folder Dmx numbers need not
                // follow the tree order; the media loop enumerates the same unchanged table.
                IDictionaryEnumerator enumerator = mediaFileHash.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    writer.WriteStartElement("Folder");
                    writer.WriteAttributeString("Name", (string)enumerator.Key);
                    writer.WriteAttributeString("Dmx", folderDMX.ToString());

                    int fileDMX = 1;
                    ArrayList fileList = (ArrayList)enumerator.Value;
                    foreach (FileInfo file in fileList)
                    {
                        writer.WriteStartElement("File");
                        // Only the file name is written, matching the last part of the entry path
                        // used in the archive.
                        writer.WriteAttributeString("Name", file.Name);
                        writer.WriteAttributeString("Dmx", fileDMX.ToString());
                        writer.WriteEndElement();

                        fileDMX++;
                    }

                    writer.WriteEndElement();

                    folderDMX++;
                }

                int nObjectDmx = 150;

                // Store in address object directory
                foreach (FileInfo file in objectFileList)
                {
                    writer.WriteStartElement("Object");
                    writer.WriteAttributeString("Name", file.Name);
                    writer.WriteAttributeString("Dmx", nObjectDmx.ToString());
                    writer.WriteEndElement();

                    nObjectDmx++;
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();

                // Closing flushes the writer into the MemoryStream before ToArray reads it.
                writer.Close();

                byte[] memBuffer = stream.ToArray();
                string strXmlBuffer = Encoding.UTF8.GetString(memBuffer, 0, memBuffer.Length);

                return strXmlBuffer;
            }
            catch(Exception e)
            {
                MemoryLogger.LogWriteException(e);
                return "";
            }
        }

        private bool AddMediaFilesToArchive(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, int level0Percent, int level1Percent, string level0Message, string level1Message)
        {
            int nMediaFilesArchived = 0;
            long lArchiveProgressPos = 0;

            IDictionaryEnumerator enumerator = mediaFileHash.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ArrayList fileList = (ArrayList)enumerator.Value;

                foreach (FileInfo file in fileList)
                {
                    nMediaFilesArchived++;

                    string mediaFile = string.Format("PublicFolder/{0}/{1}", enumerator.Key, file.Name);

                    // Overall percent is files started over media files counted at validation.
                    // Example: third of four gives (int)(100 * 0.75) = 75.
                    level0Percent = (int)((100.0f) * ((float)nMediaFilesArchived / (float)lNumMediaFilesInArchive));
                    level0Message = string.Format("Archiving - {0}% - ({1}/{2})", level0Percent, nMediaFilesArchived, lNumMediaFilesInArchive);
                    base.BackgroundWorker.ReportProgress(0, level0Percent, level0Message);

                    // Level1
                    level1Percent = 0;
                    // Resets the per-file bar to zero before the file's data is copied.
                    level1Message = string.Format("{0} - {1}% - ({2}/{3})", file.Name, 0, 0, 0);
                    base.BackgroundWorker.ReportProgress(1, level1Percent, level1Message);

                    ICSharpCode.SharpZipLib.Zip.ZipEntry mediaFileEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(mediaFile);
                    zipStream.PutNextEntry(mediaFileEntry);

                    long lProgressPosStart = lArchiveProgressPos;

                    FileStream mediaFileStream = file.OpenRead();

                    Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("FilePath = " + file.DirectoryName + @"\" + file.Name);
                    Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("Size = " + mediaFileStream.Length.ToString());

                    // Using a fixed size buffer here makes no noticeable difference for output
                    // but keeps a lid on memory usage.
                    byte[] tempBuffer = new byte[1024];
                    int nRead = mediaFileStream.Read(tempBuffer, 0, tempBuffer.Length);
                    // nProgressPos already includes the next read when it is reported, so it runs
                    // one chunk ahead of the bytes written.
                    long nProgressPos = nRead;
                    int count = 0;
                    // A zero-length file never enters the loop and gets an empty entry.
                    while (nRead != 0)
                    {
                        count++;
                        lArchiveProgressPos += nRead;
                        zipStream.Write(tempBuffer, 0, nRead);

                        nRead = mediaFileStream.Read(tempBuffer, 0, tempBuffer.Length);

                        nProgressPos += nRead;

                        // Reports every dialogProgressThrottle chunks. Example with 10 and a
                        // 25,600-byte file: at count 10, nProgressPos is 11,264, which is 44%.
                        if ((count % dialogProgressThrottle) == 0)
                        {
                            level1Percent = (int)(((float)nProgressPos / (float)file.Length) * 100.0f);
                            level1Message = string.Format("{0} {1}% - ({2}/{3} KB)",
                                file.Name, level1Percent, string.Format("{0:N0}", nProgressPos / 1024), string.Format("{0:N0}", file.Length / 1024));
                            base.BackgroundWorker.ReportProgress(1, level1Percent, level1Message);
                        }
                    }

                    mediaFileStream.Close();

                    lArchiveProgressPos = lProgressPosStart + file.Length;

                    // Cancel is checked only between files, so a large file is always copied in
                    // full first.
                    if (backgroundWorker.CancellationPending)
                    {
                        zipStream.Finish();
                        zipStream.Close();
                        System.IO.File.Delete(this.zipFilePath);
                        backgroundWorker.ReportCompletionMessage("Cancelled eMotion local content archive creation");
                        return false;
                    }
                }
            }

            return true;
        }

        private bool AddObjectFilesToArchive(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, int level0Percent, int level1Percent, string level0Message, string level1Message)
        {
            int nObjectFilesArchived = 0;
            long lArchiveProgressPos = 0;

            foreach(FileInfo file in objectFileList)
            {
                nObjectFilesArchived++;

                // Public object directory
                string mediaFile = string.Format("PublicObject/{0}", file.Name);

                // Example: second of four objects gives (int)(100 * 0.5) = 50.
                level0Percent = (int)((100.0f) * ((float)nObjectFilesArchived / (float)lNumObjectFilesInArchive));
                level0Message = string.Format("Archiving - {0}% - ({1}/{2})", level0Percent, nObjectFilesArchived, lNumObjectFilesInArchive);
                base.BackgroundWorker.ReportProgress(0, level0Percent, level0Message);

                // Level1
                level1Percent = 0;
                level1Message = string.Format("{0} - {1}% - ({2}/{3})", file.Name, 0, 0, 0);
                base.BackgroundWorker.ReportProgress(1, level1Percent, level1Message);

                ICSharpCode.SharpZipLib.Zip.ZipEntry mediaFileEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(mediaFile);
                zipStream.PutNextEntry(mediaFileEntry);

                long lProgressPosStart = lArchiveProgressPos;

                FileStream mediaFileStream = file.OpenRead();

                Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("ObjPath = " + file.DirectoryName + @"\" + file.Name);
                Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("Size = " + mediaFileStream.Length.ToString());

                // Using a fixed size buffer here makes no noticeable difference for output
                // but keeps a lid on memory usage.
                byte[] tempBuffer = new byte[1024];
                // The first read happens before the loop so that an empty file writes nothing.
                int nRead = mediaFileStream.Read(tempBuffer, 0, tempBuffer.Length);
                long nProgressPos = nRead;
                int count = 0;
                while (nRead != 0)
                {
                    count++;
                    lArchiveProgressPos += nRead;
                    zipStream.Write(tempBuffer, 0, nRead);

                    nRead = mediaFileStream.Read(tempBuffer, 0, tempBuffer.Length);

                    nProgressPos += nRead;

                    // Example with throttle 10 and 1024-byte chunks: a report about every 10 KB
                    // read.
                    if ((count % dialogProgressThrottle) == 0)
                    {
                        level1Percent = (int)(((float)nProgressPos / (float)file.Length) * 100.0f);
                        level1Message = string.Format("{0} {1}% - ({2}/{3} KB)",
                            file.Name, level1Percent, string.Format("{0:N0}", nProgressPos / 1024), string.Format("{0:N0}", file.Length / 1024));
                        base.BackgroundWorker.ReportProgress(1, level1Percent, level1Message);
                    }
                }

                mediaFileStream.Close();

                lArchiveProgressPos = lProgressPosStart + file.Length;

                // Checked after each object file, like the media loop, so a pending cancel stops
                // before the next file opens.
                if (backgroundWorker.CancellationPending)
                {
                    zipStream.Finish();
                    zipStream.Close();
                    System.IO.File.Delete(this.zipFilePath);
                    backgroundWorker.ReportCompletionMessage("Cancelled eMotion local content archive creation");
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
