/*
 * An abstract list-view control that lists files on a remote device, adds a DMX column, and offers
 * menu commands to edit, auto-set or reset DMX values through a DmxSetter that each subclass
 * supplies. Thumbnails load in the background: a one-second timer starts thumbnailWorker when the
 * view is LargeIcon and the image list holds only the placeholder. The worker asks ThumbnailEngine
 * for each item's thumbnail path, reads the image over a UNC share, and reports the item name. The
 * UI-thread ProgressChanged handler then adds the bitmap left in thumbnailBitmap to the image
 * list. ResetIcons sets the image list back to the single placeholder and raises
 * cancelThumbnailWork, which the worker checks after each item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
    /// <summary>
    /// Subclasses provide the DMX setter, the thumbnail engine and the per-folder item limit.
    /// Everything else here works only through those three members and the base list-view control.
    /// </summary>
    internal abstract class RemoteFileSystemItemListViewControl : FileSystemItemListViewControl
    {
        #region Member Fields

        /// <summary>
        /// Holds the device whose address IPAddress returns. It must be set before IPAddress is
        /// read, because that getter dereferences it and would throw a NullReferenceException on
        /// null.
        /// </summary>
        private FixtureData fixtureData = null;
        private AccessType accessType = AccessType.Anonymous;
        /// <summary>
        /// Builds a UNC path from a host ({0}) and a share-relative path ({1}). For example, host H
        /// and "Thumbnails" give \\H\Thumbnails.
        /// </summary>
        private readonly string UNC_THUMB_PATH_TEMPLATE = @"\\{0}\{1}";
        /// <summary>
        /// Pixel size for thumbnails. The view menu handlers set it, ResetIcons applies it to the
        /// image list, and the worker passes it to ThumbnailEngine.
        /// </summary>
        private int thumbnailWidth = 100;
        private int thumbnailHeight = 100;

        /// <summary>
        /// Third column in GetListViewHeaders, matching the third string that AddData builds from
        /// itemData.Dmx.
        /// </summary>
        protected ColumnHeader dmxColumnHeader = new ColumnHeader();
        private Timer thumbnailTimer;
        /// <summary>
        /// Serves as the ListView's LargeImageList. Index 0 is always the empty-thumbnail
        /// placeholder added in ResetIcons, and each loaded thumbnail is appended after it.
        /// </summary>
        private ImageList thumbnailImageList;
        private BackgroundWorker thumbnailWorker;

        private MenuItem viewMenuItem = new MenuItem();
        private MenuItem editDmxMenuItem = new MenuItem();
        private MenuItem viewDetailsMenuItem = new MenuItem();
        private MenuItem viewIconsMenuItem = new MenuItem();
        private MenuItem viewThumbnailsMenuItem = new MenuItem();
        private MenuItem autoSetDmxMenuItem = new MenuItem();
        private MenuItem resetDmxMenuItem = new MenuItem();
        private MenuItem autoSetAllDmxMenuItem = new MenuItem();
        private MenuItem resetAllDmxMenuItem = new MenuItem();
        private MenuItem sep3MenuItem = new MenuItem();
        private MenuItem viewMediumThumbnailsMenuItem = new MenuItem();
        private MenuItem viewLargeThumbnailsMenuItem = new MenuItem();
        private MenuItem viewSmallThumbnailsMenuItem = new MenuItem();
        private MenuItem sep4MenuItem = new MenuItem();
        private MenuItem setTestVideoMenuItem = new MenuItem();
        /// <summary>
        /// Kept in a field so the bulk auto-set worker handlers can reach the dialog. It stays null
        /// until the first multi-item auto-set.
        /// </summary>
        private ProgressDialog autoSetFileDmxProgressDialog = null;

        /// <summary>
        /// Snapshot of item data, taken on the UI thread in the timer tick, so the worker never has
        /// to read the ListView itself.
        /// </summary>
        private FileSystemContentDataEntry[] thumbDataList = null;
        /// <summary>
        /// Carries the most recently loaded thumbnail from the worker to the ProgressChanged
        /// handler. Null means no thumbnail could be read, and the handler falls back to the
        /// placeholder.
        /// </summary>
        private Bitmap thumbnailBitmap = null;

        /// <summary>
        /// Set by ResetIcons and ResetUi, cleared when the worker starts, and checked by the worker
        /// after each item.
        /// </summary>
        private bool cancelThumbnailWork = false;
        #endregion Member Fields

        #region Abstract Member Fields

        abstract protected IDmxSetter DmxSetter
        {
            get;
        }

        abstract protected IThumbnailEngineProxy ThumbnailEngine
        {
            get;
        }

        /// <summary>
        /// Upper bound checked in CopyFileList against the existing file count plus the incoming
        /// files.
        /// </summary>
        abstract protected int MaximumItemsPerFolder
        {
            get;
        }

        #endregion Abstract Member Fields

        #region Constructors
        /// <summary>
        /// InitializeComponent builds the menu items, the thumbnail image list, the worker and the
        /// timer. The timer is enabled immediately, so ticks begin once the control is running.
        /// </summary>
        protected RemoteFileSystemItemListViewControl() : base()
        {
            this.InitializeComponent();
        }

        
        #endregion Constructors


        #region Component Designer Implementation

        // Required method for Designer support - do not modify 
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.thumbnailImageList = new ImageList(this.components);
            this.thumbnailWorker = new BackgroundWorker();
            this.thumbnailTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // DmxColumnHeader
            // 
            this.dmxColumnHeader.Text = "DMX";
            this.dmxColumnHeader.TextAlign = HorizontalAlignment.Right;
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Index = 0;
            this.viewMenuItem.MenuItems.AddRange(new MenuItem[] {
                this.viewDetailsMenuItem,
                this.viewIconsMenuItem,
                this.viewThumbnailsMenuItem,
                this.viewSmallThumbnailsMenuItem,
                this.viewMediumThumbnailsMenuItem,
                this.viewLargeThumbnailsMenuItem} );
            this.viewMenuItem.Text = "View";
            // 
            // viewDetailsMenuItem
            //
            this.viewDetailsMenuItem.Index = 0;
            this.viewDetailsMenuItem.Text = "Details";
            this.viewDetailsMenuItem.Click += new EventHandler(this.viewDetailsMenuItem_Click);
            // 
            // viewIconsMenuItem
            //
            this.viewIconsMenuItem.Index = 1;
            this.viewIconsMenuItem.Text = "Icons";
            this.viewIconsMenuItem.Click += new EventHandler(this.viewIconsMenuItem_Click);
            // 
            // viewThumbnailsMenuItem
            //
            this.viewThumbnailsMenuItem.Index = 2;
            this.viewThumbnailsMenuItem.Text = "Thumbnails";
            this.viewThumbnailsMenuItem.Click += new EventHandler(this.viewThumbnailsMenuItem_Click);
            // 
            // viewSmallThumbnailsMenuItem
            //
            this.viewSmallThumbnailsMenuItem.Index = 3;
            this.viewSmallThumbnailsMenuItem.Text = "Thumbnails (Small)";
            this.viewSmallThumbnailsMenuItem.Click += new EventHandler(this.viewSmallThumbnailsMenuItem_Click);
            // 
            // viewMediumThumbnailsMenuItem
            //
            this.viewMediumThumbnailsMenuItem.Index = 4;
            this.viewMediumThumbnailsMenuItem.Text = "Thumbnails (Medium)";
            this.viewMediumThumbnailsMenuItem.Click += new EventHandler(this.viewMediumThumbnailsMenuItem_Click);
            // 
            // viewLargeThumbnailsMenuItem
            //
            this.viewLargeThumbnailsMenuItem.Index = 5;
            this.viewLargeThumbnailsMenuItem.Text = "Thumbnails (Large)";
            this.viewLargeThumbnailsMenuItem.Click += new EventHandler(this.viewLargeThumbnailsMenuItem_Click);
            //
            // editDmxMenuItem
            // 
            this.editDmxMenuItem.Index = 5;
            this.editDmxMenuItem.Text = "Edit DMX";
            this.editDmxMenuItem.Click += new EventHandler(this.editDmxMenuItem_Click);
            // 
            // autoSetDmxMenuItem
            // 
            this.autoSetDmxMenuItem.Index = 6;
            this.autoSetDmxMenuItem.Text = "AutoSet DMX";
            this.autoSetDmxMenuItem.Click += new EventHandler(this.autoSetDmxMenuItem_Click);
            // 
            // resetDmxMenuItem
            // 
            this.resetDmxMenuItem.Index = 7;
            this.resetDmxMenuItem.Text = "Reset DMX";
            this.resetDmxMenuItem.Click += new EventHandler(this.resetDmxMenuItem_Click);
            // 
            // autoSetAllDmxMenuItem
            // 
            this.autoSetAllDmxMenuItem.Index = 9;
            this.autoSetAllDmxMenuItem.Text = "AutoSet All DMX";
            this.autoSetAllDmxMenuItem.Click += new EventHandler(this.autoSetAllDmxMenuItem_Click);
            // 
            // resetAllDmxMenuItem
            // 
            this.resetAllDmxMenuItem.Index = 10;
            this.resetAllDmxMenuItem.Text = "Reset All DMX"; 
            this.resetAllDmxMenuItem.Click += new EventHandler(this.resetAllDmxMenuItem_Click);
            // 
            // sep3MenuItem
            // 
            this.sep3MenuItem.Index = 11;
            this.sep3MenuItem.Text = "-";
            // 
            // sep4MenuItem
            // 
            this.sep4MenuItem.Index = 12;
            this.sep4MenuItem.Text = "-";
            // 
            // setTestVideoMenuItem
            //
            this.setTestVideoMenuItem.Index = 13;
            this.setTestVideoMenuItem.Text = "Set Test Video";
            this.setTestVideoMenuItem.Click += new EventHandler(this.setTestVideoMenuItem_Click);
            // 
            // thumbnailImageList
            // 
            this.thumbnailImageList.ColorDepth = ColorDepth.Depth24Bit;
            this.thumbnailImageList.ImageSize = new Size(16, 16);
            this.thumbnailImageList.TransparentColor = Color.Transparent;
            // 
            // thumbnailWorker
            // 
            this.thumbnailWorker.WorkerReportsProgress = true;
            this.thumbnailWorker.WorkerSupportsCancellation = true;
            this.thumbnailWorker.DoWork += new EventHandler<DoWorkEventArgs>(this.thumbnailWorker_DoWork);
            this.thumbnailWorker.RunWorkerCompleted += new EventHandler<RunWorkerCompletedEventArgs>(this.thumbnailWorker_RunWorkerCompleted);
            this.thumbnailWorker.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.thumbnailWorker_ProgressChanged);
            // 
            // thumbnailTimer
            // 
            this.thumbnailTimer.Enabled = true;
            this.thumbnailTimer.Interval = 1000;
            this.thumbnailTimer.Tick += new EventHandler(this.thumbnailTimer_Tick);
            // 
            // RemoteFileSystemItemListViewControl
            // 
            this.Name = "FileListViewControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);

        }
        #endregion// Component Designer Implementation

        #region Overriden ListViewCategoryControl Member Methods

        protected override void OnLoad(EventArgs e)
        {
            // Only Details and the three sized thumbnail views stay visible in the View submenu.
            this.viewThumbnailsMenuItem.Visible = false;
            this.viewIconsMenuItem.Visible = false;
            
            base.OnLoad(e);
        }

        protected override ColumnHeader[] GetListViewHeaders()
        {
            // The column order here must match the order of the strings built in AddData, or
            // values will land under the wrong headers.
            return new ColumnHeader[] {
                this.NameColumnHeader,
                this.TypeColumnHeader,
                this.dmxColumnHeader,
                this.SizeColumnHeader,
                this.DateColumnHeader };
        }
        #endregion

        #region Member Properties

        public FixtureData FixtureData
        {
            get { return this.fixtureData; }
            set { this.fixtureData = value; }
        }

        public override AccessType AccessType
        {
            get { return this.accessType;  }
            set { this.accessType = value; }
        }

        protected override string IPAddress
        {
            // Throws if FixtureData has not been assigned.
            get { return this.FixtureData.IpAddress; }
        }


        #endregion

        public override void ResetUi()
        {
            // Asks any running thumbnail worker to stop after its current item, before the menus
            // change.
            cancelThumbnailWork = true;
            // Public access shows the editing commands and private access hides them while keeping
            // sep4 visible. If neither flag is true, visibility is left as it was.
            if (this.IsPublic)
            {
                this.RenameMenuItem.Visible = true;
                this.DeleteMenuItem.Visible = true;
                this.editDmxMenuItem.Visible = true;
                this.autoSetDmxMenuItem.Visible = true;
                this.resetDmxMenuItem.Visible = true;
                this.autoSetAllDmxMenuItem.Visible = true;
                this.resetAllDmxMenuItem.Visible = true;
                this.CopyMenuItem.Visible = true;
                this.PasteMenuItem.Visible = true;
                this.Sep1MenuItem.Visible = true;
                this.Sep2MenuItem.Visible = true;
                this.sep3MenuItem.Visible = true;
                this.sep4MenuItem.Visible = true;
            }
            else if (this.IsPrivate)
            {
                this.RenameMenuItem.Visible = false;
                this.DeleteMenuItem.Visible = false;
                this.editDmxMenuItem.Visible = false;
                this.autoSetDmxMenuItem.Visible = false;
                this.resetDmxMenuItem.Visible = false;
                this.autoSetAllDmxMenuItem.Visible = false;
                this.resetAllDmxMenuItem.Visible = false;
                this.CopyMenuItem.Visible = false;
                this.PasteMenuItem.Visible = false;
                this.Sep1MenuItem.Visible = false;
                this.Sep2MenuItem.Visible = false;
                this.sep3MenuItem.Visible = false;
                this.sep4MenuItem.Visible = true;
            }
            
            // Drop is enabled in every access mode; dropped files are screened later by
            // FilterOutInvalidFiles.
            this.ListView.AllowDrop = true;
            
        }

        protected override MenuItem[] GetMenuItems()
        {
            // Runs first so the enabled and visible states are current before the clones copy
            // them.
            this.PrepareMenuItemsForShow();

            return new MenuItem[] {
                this.viewMenuItem.CloneMenu(),
                this.RefreshMenuItem.CloneMenu(),
                this.Sep1MenuItem.CloneMenu(),
                this.RenameMenuItem.CloneMenu(),
                this.DeleteMenuItem.CloneMenu(),
                this.editDmxMenuItem.CloneMenu(),
                this.autoSetDmxMenuItem.CloneMenu(),
                this.resetDmxMenuItem.CloneMenu(),
                this.Sep2MenuItem.CloneMenu(),
                this.autoSetAllDmxMenuItem.CloneMenu(),
                this.resetAllDmxMenuItem.CloneMenu(),
                this.sep3MenuItem.CloneMenu(),
                this.CopyMenuItem.CloneMenu(),
                this.PasteMenuItem.CloneMenu(),
                this.sep4MenuItem.CloneMenu(),
                this.setTestVideoMenuItem.CloneMenu()
            };
        }

        public override void RefreshListView()
        {
            base.RefreshListView();

            // New items need their icon index set to the placeholder or the file icon. Resetting
            // also empties the image list, so the timer will start loading thumbnails again.
            this.ResetIcons();
        }

        protected override void AddData(FileSystemContentDataEntry itemData)
        {
            // Size, type, DMX and date are turned into display strings in the column order given
            // by GetListViewHeaders.
            string fileSize = ListViewContentControl.GetFormattedFileSizeString(itemData.Size);
            string fileType = "";

            // The type is the text after the last dot, and only when that dot is not the first
            // character. "clip.mp4" gives "mp4", while ".hidden" and "readme" (LastIndexOf is -1)
            // give an empty type.
            if (itemData.Name.LastIndexOf(".") > 0)
            {
                fileType = itemData.Name.Substring(
                    itemData.Name.LastIndexOf(".") + 1);
            }

            // In thumbnail view, image index 0 is the placeholder in thumbnailImageList. Other
            // views use the file icon from the small-icon list. The subitem strings are the same
            // in both branches.
            if (this.ListView.View == View.LargeIcon)
            {
                string[] itemStrings =
                     {
						 itemData.Name,
						 fileType,
						 itemData.Dmx.ToString(),
						 fileSize,
						 itemData.Date.ToString()
					 };

                // Tag holds the data entry that the thumbnail code and the selection helpers read
                // back.
                ListViewItem item = new ListViewItem(itemStrings, 0);
                item.Tag = itemData;
                this.ListView.Items.Add(item);
            }
            else
            {
                string[] itemStrings =
                     {
						 itemData.Name,
						 fileType,
						 itemData.Dmx.ToString(),
						 fileSize,
						 itemData.Date.ToString()
					 };

                ListViewItem item = new ListViewItem(itemStrings, IconImageListControl.FileIcon);
                item.Tag = itemData;

                this.ListView.Items.Add(item);
            }

        }

        /// <summary>
        /// Each file's validity check runs while a connection lock on that file's root directory is
        /// open. A single exception while opening or checking rejects the whole drop with an empty
        /// array.
        /// </summary>
        protected override String[] FilterOutInvalidFiles(String[] fileList)
        {
            List<String> filteredList = new List<String>();
            List<String> invalidList = new List<String>();

            foreach (String file in fileList)
            {
                // The root is taken from each file's own UNC path, so files from different shares
                // each get their own lock.
                String rootDir = ListViewContentControl.GetRootDirFromUNCPath(file);
                try
                {
                    using (SecureUNCConnectionLock connectionLock = new SecureUNCConnectionLock(rootDir))
                    {
                        if (this.IsValidDropFile(file))
                        {
                            filteredList.Add(file);
                        }
                        else
                        {
                            invalidList.Add(file);
                        }
                    }
                }
                catch (Exception e)
                {
                    MemoryLogger.LogWriteException(e);

                    return new String[0];
                }

            }

            return filteredList.ToArray();
        }

        /// <summary>
        /// The suffix match is case-sensitive, so "photo.JPG" does not count as a still image.
        /// </summary>
        private bool IsStillImageFile(String file)
        {
            return (file.EndsWith(".jpeg") || file.EndsWith(".jpg") ||
                    file.EndsWith(".bmp") ||
                    file.EndsWith(".png") || file.EndsWith(".gif"));
        }

        protected override void CopyFileList(string[] fileList, string destinationFolder)
        {
            // Counts the files already in the destination. Incoming files that share a name with
            // an existing file are still counted as new.
            int currentFileCount = SecureUNCConnection.GetRemoteDirectoryFileCount(destinationFolder);
            int newFileCount = currentFileCount + fileList.Length;

            // The whole copy is refused, not trimmed. For example, with a limit of 100, 95
            // existing files plus 10 new gives 105 and nothing is copied.
            if (newFileCount > this.MaximumItemsPerFolder)
            {
                MessageBox.Show("A maximum of " 
                    + MaximumItemsPerFolder 
                    + " " 
                    + this.LowercaseItemCategoryName 
                    + "s is allowed in each folder", 
                    "Too Many " 
                    + this.UppercaseItemCategoryName);
                return;
            }

            base.CopyFileList(fileList, destinationFolder);
        }


        private void EditFileDmx(FileSystemContentDataEntry itemData)
        {
            EditDmxDialog dialog = new EditDmxDialog();
            // The dialog starts with the current value so the user edits it in place.
            dialog.Dmx = itemData.Dmx;
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // An unchanged value returns without calling the setter or refreshing.
                if (itemData.Dmx == dialog.Dmx)
                {
                    return;
                }

                // Negative values are rejected. Zero and positive values are passed on to the
                // setter.
                if (dialog.Dmx < 0)
                {
                    MessageBox.Show("Invalid DMX value.", "Error");
                    return;
                }

                try
                {
                    this.ShowWaitCursor();

                    this.DmxSetter.ChangeItemDmx(itemData, dialog.Dmx);

                    // The list is only refreshed after a successful change. On failure, the wait
                    // cursor is restored in the catch.
                    this.StartRefresh();
                }
                catch (Exception e)
                {

                    this.ShowDefaultCursor();
                    ShowErrorMessageBox("Edit failed", e);
                }
            }
        }

        private void AutoSetFileDmx(FileSystemContentDataEntry itemData)
        {
            try
            {
                this.ShowWaitCursor();

                // A single item is set directly on the UI thread, with no progress dialog.
                this.DmxSetter.AutoSetDmxForItem(itemData);

                this.StartRefresh();
            }
            catch (Exception e)
            {

                this.ShowDefaultCursor();
                ShowErrorMessageBox("AutoSet failed", e);
            }
        }

        /// <summary>
        /// Several items are processed by the dialog's own background worker, which receives the
        /// list as its argument. ShowDialog blocks until the dialog closes, so StartRefresh runs
        /// after the work is finished.
        /// </summary>
        private void AutoSetFileDmx(FileSystemContentDataEntry[] itemDataList)
        {
            try
            {
                this.autoSetFileDmxProgressDialog = new ProgressDialog();
                this.autoSetFileDmxProgressDialog.Text = "Auto setting " + this.LowercaseItemCategoryName + " dmx(s)";
                this.autoSetFileDmxProgressDialog.Level1ProgessVisible = false;
                this.autoSetFileDmxProgressDialog.Footer1ButtonVisible = false;
                this.autoSetFileDmxProgressDialog.Footer2ButtonVisible = false;
                this.autoSetFileDmxProgressDialog.Footer3ButtonVisible = false;
                this.autoSetFileDmxProgressDialog.Footer4ButtonVisible = false;
                this.autoSetFileDmxProgressDialog.Footer5ButtonVisible = false;

                this.autoSetFileDmxProgressDialog.BackgroundWorker.DoWork += new EventHandler<DoWorkEventArgs>(this.AutoSetFileDmx_DoWork);
                this.autoSetFileDmxProgressDialog.BackgroundWorker.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.AutoSetFileDmx_ProgressChanged);
                this.autoSetFileDmxProgressDialog.BackgroundWorker.RunWorkerCompleted += new EventHandler<RunWorkerCompletedEventArgs>(this.AutoSetFileDmx_RunWorkerCompleted);

                this.autoSetFileDmxProgressDialog.BackgroundWorkerArgument = itemDataList;
                this.autoSetFileDmxProgressDialog.ShowDialog(this); 


                this.StartRefresh();
            }
            catch (Exception e)
            {
                // This catch only sees failures in building or showing the dialog. Errors inside
                // the worker arrive in AutoSetFileDmx_RunWorkerCompleted instead.
                ShowErrorMessageBox("AutoSet failed", e);
            }
        }

        void AutoSetFileDmx_DoWork(object sender, DoWorkEventArgs e)
        {
            FileSystemContentDataEntry[] itemDataList = (FileSystemContentDataEntry[])e.Argument;
            try
            {
                int percentage;
                int i = 0;
                foreach (FileSystemContentDataEntry itemData in itemDataList)
                {
                    this.DmxSetter.AutoSetDmxForItem(itemData);
                    // The percentage uses the count before the increment, so n items report 0
                    // through (n-1)*100/n. For example, 4 items report 0, 25, 50 and 75, and 100
                    // is never reported.
                    percentage = (i * 100) / itemDataList.Length;

                    // Progress goes to level 0 with the item name as the message, which matches
                    // the visible level 0 bar. Level 1 was hidden when the dialog was built.
                    autoSetFileDmxProgressDialog.BackgroundWorker.ReportProgress(0, percentage, itemData.Name);
                    i++;
                }
            }
            catch (Exception ex)
            {
                // One failed item ends the whole loop. The exception is logged and thrown on to
                // RunWorkerCompleted, which shows it to the user.
                MemoryLogger.LogWriteException(ex);
                throw;
            }
        }

        void AutoSetFileDmx_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.autoSetFileDmxProgressDialog != null)
            {
                // Level 0 and level 1 go to the dialog's matching bars. Any other level is
                // ignored.
                if (e.Level == 0)
                {
                    this.autoSetFileDmxProgressDialog.SetLevel0Progress(e.Percentage, e.Message);
                }
                else if (e.Level == 1)
                {
                    this.autoSetFileDmxProgressDialog.SetLevel1Progress(e.Percentage, e.Message);
                }
            }
        }

        void AutoSetFileDmx_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.autoSetFileDmxProgressDialog != null)
            {
                // The dialog is hidden in both outcomes, and any error is shown afterwards over
                // the list.
                this.autoSetFileDmxProgressDialog.Hide();
            }
            if (e.Error != null)
            {
                ShowErrorMessageBox("AutoSet failed", e.Error);
            }
        }

    
        private void ResetFileDmx(FileSystemContentDataEntry itemData)
        {
            try
            {
                this.ShowWaitCursor();

                // Runs synchronously on the UI thread, like the other single-item operations.
                this.DmxSetter.ResetDmxForItem(itemData);

                this.StartRefresh();
            }
            catch (Exception e)
            {
                this.ShowDefaultCursor();
                ShowErrorMessageBox("Reset failed", e);
            }

            this.ShowDefaultCursor();
        }

        private void ResetFileDmx(FileSystemContentDataEntry[] itemDataList)
        {
            try
            {
                this.ShowWaitCursor();

                // The items are reset one by one on the UI thread. The first failure stops the
                // loop: earlier items stay reset and no refresh is started.
                foreach (FileSystemContentDataEntry itemData in itemDataList)
                {
                    this.DmxSetter.ResetDmxForItem(itemData);
                }

                this.StartRefresh();
            }
            catch (Exception e)
            {

                this.ShowDefaultCursor();
                ShowErrorMessageBox("Reset failed", e);
            }
        }

        private void AutoSetAllFileDmx()
        {
            try
            {
                this.ShowWaitCursor();

                // A single folder-wide call on the device, addressed by IPAddress and
                // TargetFolder, rather than one call per item.
                this.DmxSetter.AutoSetDmxForFolder(this.IPAddress, this.TargetFolder);

                this.StartRefresh();
            }
            catch (Exception e)
            {

                this.ShowDefaultCursor();
                ShowErrorMessageBox("AutoSet failed", e);
            }
        }

        private void ResetAllFileDmx()
        {

            try
            {
                this.ShowWaitCursor();

                // Resets every item in TargetFolder with one folder-wide call, the counterpart of
                // AutoSetAllFileDmx.
                this.DmxSetter.ResetDmxForFolder(this.IPAddress, this.TargetFolder);

                this.StartRefresh();
            }
            catch (Exception e)
            {

                this.ShowDefaultCursor();
                ShowErrorMessageBox("Reset failed", e);
            }
        }

        #region Overriden FileSystemItemListViewControl Methods

        #region Default Control Menu Events
        private void viewDetailsMenuItem_Click(object sender, EventArgs e)
        {
            // ResetIcons strips any " (n)" DMX suffix added in thumbnail view and switches the
            // items to the file icon.
            this.ListView.View = View.Details;
            this.ResetIcons();
        }

        private void viewIconsMenuItem_Click(object sender, EventArgs e)
        {
            this.ListView.View = View.SmallIcon;
            this.ResetIcons();
        }

        private void viewThumbnailsMenuItem_Click(object sender, EventArgs e)
        {
            // Width and height are both read from the Width key, so thumbnails come out square,
            // 100x100 when the setting is missing.
            this.thumbnailWidth = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.MediumThumbnail.Width", 100);
            this.thumbnailHeight = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.MediumThumbnail.Width", 100);

            // Switching to LargeIcon and resetting leaves only the placeholder in the image list,
            // which lets the next timer tick start loading thumbnails at the new size.
            this.ListView.View = View.LargeIcon;
            this.ResetIcons();
        }

        private void viewSmallThumbnailsMenuItem_Click(object sender, EventArgs e)
        {
            // Small thumbnails read the SmallThumbnail Width key for both dimensions, with a
            // default of 50.
            this.thumbnailWidth = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.SmallThumbnail.Width", 50);
            this.thumbnailHeight = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.SmallThumbnail.Width", 50);

            this.ListView.View = View.LargeIcon;
            this.ResetIcons();
        }

        private void viewMediumThumbnailsMenuItem_Click(object sender, EventArgs e)
        {
            this.thumbnailWidth = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.MediumThumbnail.Width", 100);
            this.thumbnailHeight = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.MediumThumbnail.Width", 100);

            this.ListView.View = View.LargeIcon;
            this.ResetIcons();
        }

        private void viewLargeThumbnailsMenuItem_Click(object sender, EventArgs e)
        {
            // Large thumbnails read the LargeThumbnail Width key for both dimensions, with a
            // default of 150.
            this.thumbnailWidth = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.LargeThumbnail.Width", 150);
            this.thumbnailHeight = Valvinix.DL2.Tools.Config.Instance().GetConfigInt("Application.LargeThumbnail.Width", 150);

            this.ListView.View = View.LargeIcon;
            this.ResetIcons();
        }

        private void editDmxMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item is enabled only when exactly one item is selected, so
            // FirstSelectedItem is the item being edited.
            this.EditFileDmx(this.FirstSelectedItem);
        }

        private void autoSetDmxMenuItem_Click(object sender, EventArgs e)
        {
            FileSystemContentDataEntry[] itemDataList = this.GetSelectedItemList();

            // One selected item takes the direct path without a progress dialog. Any other count
            // takes the dialog path, and the menu is disabled when nothing is selected.
            if (itemDataList.Length == 1)
            {
                this.AutoSetFileDmx(this.FirstSelectedItem);
            }
            else
            {
                this.AutoSetFileDmx(itemDataList);
            }
        }

        private void resetDmxMenuItem_Click(object sender, EventArgs e)
        {
            FileSystemContentDataEntry[] itemDataList = this.GetSelectedItemList();

            // The same one-or-many split as auto-set. The bulk reset still runs on the UI thread.
            if (itemDataList.Length == 1)
            {
                this.ResetFileDmx(this.FirstSelectedItem);
            }
            else
            {
                this.ResetFileDmx(itemDataList);
            }
        }

        private void autoSetAllDmxMenuItem_Click(object sender, EventArgs e)
        {
            this.AutoSetAllFileDmx();
        }

        private void resetAllDmxMenuItem_Click(object sender, EventArgs e)
        {
            this.ResetAllFileDmx();
        }
        
        private void setTestVideoMenuItem_Click(object sender, EventArgs e)
        {
            // DMX values default to 0 and strings to empty, so any value that is not found fails
            // the check before the prompt.
            int folderDmx = 0;
            int dmx = 0;
            String name = "";
            String ipAddress = "";


            ArrayList fileDataList = this.DataArrayList;
            // File details are used only when exactly one entry is in DragDataList. With zero or
            // several entries, name stays empty and nothing is set.
            FileSystemContentDataEntry[] itemDataList = this.DragDataList;

            if (itemDataList.Length == 1)
            {
                //Take first one
                foreach (FileSystemContentDataEntry itemData in itemDataList)
                {
                    dmx = itemData.Dmx;
                    name = itemData.Name;
                    ipAddress = itemData.IpAddress;
                }
            }

            if (fileDataList.Count > 0)
            {
                //Take first one
                foreach (FileData fileData in fileDataList)
                {
                    folderDmx = fileData.FolderDmx;
                    break;
                }
            }


            // All four values must be present. A file or folder whose DMX is 0 can never be chosen
            // as the test video.
            if ((ipAddress.Length > 0) && (name.Length > 0) && (dmx != 0) && (folderDmx != 0))
            {
                String MessageText = "Set " + name + " as Test Video?";
                DialogResult result = MessageBox.Show(MessageText, "Set Test Video", MessageBoxButtons.OKCancel);

                if (result == DialogResult.OK)
                {
                    Valvinix.DL2.Management.Services.Client.ConfigurationService.ConfigurationService config_service = null;
                    // The configuration is written on the device at the item's own IpAddress. If
                    // no service is returned, nothing is written and nothing is shown to the user.
                    config_service = Services.GetConfigurationService(ipAddress);
                    if (config_service != null)
                    {
                        // The four keys together select the folder, the file, the "User" pattern,
                        // and turn the self-test video on.
                        config_service.SetConfiguration("Menu\\SelfTestVideoFolder", folderDmx.ToString());  // folder DMX
                        config_service.SetConfiguration("Menu\\SelfTestVideoFile", dmx.ToString());         // file DMX
                        config_service.SetConfiguration("Menu\\SelfTestVideoPattern", "User");
                        config_service.SetConfiguration("Menu\\SelfTestVideo", "On");
                    }
                }//if (result == DialogResult.OK)
            }


        }




        #endregion Default Control Menu Events

        #region Menu Methods
        protected override void PrepareMenuItemsForShow()
        {
            base.PrepareMenuItemsForShow();
            // Editing needs exactly one selected item, while auto-set and reset accept one or
            // more.
            this.editDmxMenuItem.Enabled = (this.SelectedItemCount == 1);
            this.autoSetDmxMenuItem.Enabled = (this.SelectedItemCount > 0);
            this.resetDmxMenuItem.Enabled = (this.SelectedItemCount > 0);

            if (this.showSetTestVideoMenuItem)
            {
                this.sep4MenuItem.Visible = true;
                this.setTestVideoMenuItem.Visible = true;
                this.setTestVideoMenuItem.Enabled = true;
            }
            else
            {
                this.sep4MenuItem.Visible = false;
                this.setTestVideoMenuItem.Visible = false;
                this.setTestVideoMenuItem.Enabled = false;
            }
            // The flag is consumed here, so it must be set again before each menu build for Set
            // Test Video to appear.
            this.showSetTestVideoMenuItem = false;   //reset
        }
        #endregion Menu Methods

        #region background thumbnail methods

        private void thumbnailWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A single connection lock on the device's Thumbnails share is held for the whole
            // loop.
            String thumbContainer = String.Format(UNC_THUMB_PATH_TEMPLATE, this.IPAddress, "Thumbnails");

            try
            {
                // The timer tick assigns thumbDataList before starting the worker. A null list
                // ends the run with nothing reported.
                if (this.thumbDataList == null)
                {
                    return;
                }

                // Clears any earlier cancel request so this run can proceed. From here on, a later
                // ResetIcons stops it after the current item.
                this.cancelThumbnailWork = false;
                using (SecureUNCConnectionLock connectionLock = new SecureUNCConnectionLock(thumbContainer))
                {  
                    foreach (FileSystemContentDataEntry itemData in thumbDataList)
                    {
                        
                        // Cleared first so that a missing path or a read failure reports null, and
                        // the UI shows the placeholder for that item.
                        this.thumbnailBitmap = null ;
                        try
                        {
                            // A null path means the engine has no thumbnail for this item at the
                            // requested size and access type.
                            string thumbnailFile = this.ThumbnailEngine.GetThumbnailPathForItem(itemData, this.AccessType, this.thumbnailWidth, this.thumbnailHeight);
                            if (thumbnailFile != null)
                            {
                                // The file path is joined to the item's own IpAddress, not to the
                                // control's IPAddress used for the lock.
                                String uncPath = String.Format(UNC_THUMB_PATH_TEMPLATE, itemData.IpAddress, thumbnailFile);
                                // Read through a stream: under Mono, GDI+ opens a file path itself,
                                // so a UNC path never reaches the share.
                                using (System.IO.Stream thumbnailStream = System.IO.File.OpenRead(uncPath))
                                using (Bitmap tmp_Bitmpa = new Bitmap(thumbnailStream))
                                {

                                    Rectangle rect = new Rectangle(0, 0, tmp_Bitmpa.Width, tmp_Bitmpa.Height);
                                    // The pixels are taken as 32-bit ARGB: Mono's GDI+ draws nothing from a 24-bit
                                    // bitmap made from raw pixel data.
                                    System.Drawing.Imaging.BitmapData bmpData = tmp_Bitmpa.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                                    IntPtr ptr = bmpData.Scan0;

                                    // The stride already includes row padding, so stride times
                                    // height is the full locked buffer. For example, a 100x100
                                    // 32-bit image has a 400-byte stride and needs 40000 bytes.
                                    int bytes = bmpData.Stride * tmp_Bitmpa.Height;
                                    byte[] rgbValues = new byte[bytes];

                                    System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);


                                    // The pixels are copied into a separate unmanaged buffer so
                                    // the new Bitmap does not depend on the source image. The
                                    // source is disposed when the using block ends, while
                                    // thumbnailBitmap must stay valid until the UI thread reads it
                                    // in ProgressChanged. thumbnailBitmap is a copy that owns its
                                    // pixels, so the buffer is freed here.
                                    IntPtr scan0 = System.Runtime.InteropServices.Marshal.AllocHGlobal(bytes);
                                    System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, scan0, bytes);

                                    using (Bitmap bufferBitmap = new Bitmap(tmp_Bitmpa.Width, tmp_Bitmpa.Height, bmpData.Stride,
                                                    PixelFormat.Format32bppArgb, scan0))
                                    {
                                        thumbnailBitmap = new Bitmap(bufferBitmap);
                                    }
                                    System.Runtime.InteropServices.Marshal.FreeHGlobal(scan0);

                                    // The source pixels are released only after both copies are
                                    // made, and before the stream and the source bitmap are
                                    // disposed.
                                    tmp_Bitmpa.UnlockBits(bmpData);
                                }//Autodispose
                            }
                        }
                        catch (Exception ex1)
                        {
                            // A failure on one item is logged and that item is still reported with
                            // a null bitmap, so the loop continues.
                            MemoryLogger.LogWriteException(ex1);

                        }
                        // Checked before reporting, so the item read during the cancel is not
                        // reported and its bitmap is not used.
                        if (this.cancelThumbnailWork == true)
                        {
                            break;
                        }

                        // The item name is the only key the UI handler uses to find the matching
                        // list item.
                        thumbnailWorker.ReportProgress(0, itemData.Name);

                    }
                    
                }
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
        }

        private void thumbnailWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every item whose name matches the message gets the image, each as a separately added
            // copy. Every Tag must be a FileSystemContentDataEntry, as AddData sets; otherwise
            // itemData is null and the Name access throws.
            foreach (ListViewItem item in this.ListView.Items)
            {
                FileSystemContentDataEntry itemData = item.Tag as FileSystemContentDataEntry;
                if (itemData.Name.Equals(e.Message))
                {
                    if (this.thumbnailBitmap == null)
                    {
                        this.thumbnailImageList.Images.Add(ThumbnailCreator.EmptyThumbnail);
                    }
                    else
                    {
                        this.thumbnailImageList.Images.Add(this.thumbnailBitmap);
                    }
                    // The new image is always last in the list, so its index is Count - 1.
                    item.ImageIndex = this.thumbnailImageList.Images.Count - 1;

                    const String CHECK_REGEX_STR = "\\s\\(\\d+\\)$";
                    Match match = Regex.Match(item.Text, CHECK_REGEX_STR);
                    // In thumbnail view the DMX is appended once, for example "intro.mp4" with DMX
                    // 12 becomes "intro.mp4 (12)". The regex for a trailing space, digits and
                    // parentheses stops a second suffix.
                    if ((this.ListView.View == View.LargeIcon) && (!match.Success))
                    {
                        item.Text = item.Text + " (" + itemData.Dmx.ToString() + ")";
                    }
                }
            }
        }

        private void thumbnailWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Item text may have gained DMX suffixes, so the list is sorted and laid out again
            // once all thumbnails are in.
            this.ListView.Sort(); 
            this.ListView.ArrangeIcons();
        }

        private void thumbnailTimer_Tick(object sender, EventArgs e)
        {
            // Each guard makes a tick do nothing: no items, a worker already running, a view other
            // than LargeIcon, or thumbnails already loaded.
            if (this.ListView.Items.Count == 0)
            {
                return;
            }

            if (this.thumbnailWorker.IsRunning)
            {
                return;
            }

            if (this.ListView.View != View.LargeIcon)
            {
                return;
            }

            // After ResetIcons only the placeholder is present, so a count above one means this
            // set has already been loaded and must not be reloaded every second.
            if (this.thumbnailImageList.Images.Count > 1)
            {
                return;
            }

            // Clears any partial thumbnails and sets every item back to the placeholder before the
            // new run.
            this.ResetIcons();

            ArrayList dataList = new ArrayList();
            foreach (ListViewItem item in this.ListView.Items)
            {
                FileSystemContentDataEntry itemData = item.Tag as FileSystemContentDataEntry;
                dataList.Add(itemData);
            }

            // The snapshot gives the worker its own array of entries, so it never reads the
            // ListView.
            FileSystemContentDataEntry[] itemDataList = (FileSystemContentDataEntry[])dataList.ToArray(typeof(FileSystemContentDataEntry));
            this.thumbDataList = itemDataList; 
            thumbnailWorker.RunWorkerAsync();

        }
        #endregion

        private void ResetIcons()
        {
            try
            {
                // Stops a running worker after its current item, so it does not add thumbnails
                // from the old size or view into the cleared list.
                this.cancelThumbnailWork = true;
                // The image list is attached before it is cleared and resized, so the ListView
                // keeps drawing from this same list.
                this.ListView.LargeImageList = this.thumbnailImageList;
                this.thumbnailImageList.Images.Clear();
                // The size is set before any image is added, so the placeholder and every later
                // thumbnail are stored at the current thumbnail size.
                this.thumbnailImageList.ImageSize = new Size(this.thumbnailWidth, this.thumbnailHeight);
                this.ListView.ArrangeIcons();

                // Index 0 is reserved for the placeholder, which the items and the timer's Count
                // check both rely on.
                this.thumbnailImageList.Images.Add(ThumbnailCreator.EmptyThumbnail);
                foreach (ListViewItem item in this.ListView.Items)
                {
                    if (this.ListView.View == View.LargeIcon)
                    {
                        item.ImageIndex = 0;
                    }
                    else
                    {
                        // Outside thumbnail view any trailing " (n)" is removed, for example
                        // "intro.mp4 (12)" back to "intro.mp4". The tick only starts thumbnail
                        // loading in LargeIcon view, where the suffix is added again.
                        const String CHECK_REGEX_STR = "\\s\\(\\d+\\)$";
                        Match match = Regex.Match(item.Text, CHECK_REGEX_STR);
                        if (match.Success)
                        {
                            String titleWithoutDmx = item.Text.Substring(0, match.Index);
                            item.Text = titleWithoutDmx;
                        }
                        item.ImageIndex = IconImageListControl.FileIcon;
                    }
                }
                this.ListView.Refresh();
                this.ListView.Sort(); 
                this.ListView.ArrangeIcons();
            }
            catch (Exception e)
            {
                // Errors are logged rather than thrown, so a view switch or refresh does not fail
                // because of the image list.
                MemoryLogger.LogWriteException(e);
            }
        }
        #endregion
    }
}
