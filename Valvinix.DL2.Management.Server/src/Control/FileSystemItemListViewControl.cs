/*
 * Shows the files and folders of one folder on a remote host in a list view, and lets the user
 * refresh, rename, delete, copy to the clipboard, paste, drag out and drop in items, while
 * subclasses supply the columns, menu items, proxy, host, folder and file filter through virtual
 * members. A refresh clears the view and starts RefreshWorker, whose DoWork runs StartWork on the
 * worker thread to fill the synchronized dataArrayList from FileSystemProxy and post a status text
 * with the item count and free disk space. On completion the list is copied into syncDataList and
 * rebuilt through AddDataList, which calls the subclass's AddData once per entry. Drops and pastes
 * pass CanDrop and FilterOutInvalidFiles, then CopyFileList runs through BeginInvoke, shows a
 * progress dialog and refreshes again. dataArrayList is created only in OnLoad, so a refresh
 * depends on the control having loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// Summary description for FileListViewControl.
	/// </summary>
	internal class FileSystemItemListViewControl : ListViewContentControl
	{
		/// <summary>
		/// Written by StartWork on the worker thread and read on completion; null until OnLoad
		/// assigns the synchronized list.
		/// </summary>
		private ArrayList dataArrayList;
		/// <summary>
		/// Snapshot of dataArrayList taken when a refresh completes; RefreshListView rebuilds the
		/// view from it, and FolderFileHasDmxAssigned scans it.
		/// </summary>
		private FileSystemContentDataEntry[] syncDataList;
		/// <summary>
		/// Small area around the last left-button press; a drag starts only once the pointer leaves
		/// it.
		/// </summary>
		private Rectangle dragRectangle = new Rectangle(0, 0, 0, 0);
		private CopyFileListDelegate copyFileListDelegate;
		/// <summary>
		/// Selection captured on left mouse down and also replaced by FolderFileHasDmxAssigned on
		/// right-click; set to null after a drag so another drag needs a new press.
		/// </summary>
		private FileSystemContentDataEntry[] dragDataList;
		/// <summary>
		/// Button held when the drag area was set; MouseMove ignores moves made with any other
		/// button.
		/// </summary>
		private MouseButtons dragButton;

		/// <summary>
		/// Headers are only created here; subclasses hand them out through GetListViewHeaders, and
		/// AddDataList resizes the name column after every fill.
		/// </summary>
		private ColumnHeader nameColumnHeader = new ColumnHeader();
		private ColumnHeader typeColumnHeader = new ColumnHeader();
		private ColumnHeader sizeColumnHeader = new ColumnHeader();
		private ColumnHeader dateColumnHeader = new ColumnHeader();

		/// <summary>
		/// Each item is shared by the context menu and the Files submenu; which of them appear is
		/// decided by the GetMenuItems override.
		/// </summary>
		private MenuItem refreshMenuItem = new MenuItem();
        MenuItem renameMenuItem = new MenuItem();
        MenuItem copyMenuItem = new MenuItem();
        MenuItem pasteMenuItem = new MenuItem();
        MenuItem deleteMenuItem = new MenuItem();
        MenuItem sep1MenuItem = new MenuItem();
        MenuItem sep2MenuItem = new MenuItem();

		/// <summary>
		/// Files submenu for the main form, refilled from GetMenuItems each time it pops up.
		/// </summary>
		private MenuItem mainMenuItem = new MenuItem();

		/// <summary>
		/// Supplies the small icons, attached to the list view in OnLoad outside design mode.
		/// </summary>
		IconImageListControl iconImageListControl;

        /// <summary>
        /// Set on every right-click by FolderFileHasDmxAssigned just before the context menu is
        /// rebuilt, so a GetMenuItems override can read it.
        /// </summary>
        protected bool showSetTestVideoMenuItem;

        protected IContainer components;

		#region Constructor should only be called by sub classes
		/// <summary>
		/// Default constructor should only be called by sub classes
		/// </summary>
		protected FileSystemItemListViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Context menu on the right mouse button
			ListViewContextMenu.MenuItems.AddRange(this.GetMenuItems());
            // Both menus are filled once here and filled again before every show by
            // ShowContextMenu and mainMenuItem_Popup, because the right items depend on the
            // current selection.
            mainMenuItem.MenuItems.AddRange(this.GetMenuItems());
		}
		#endregion

        #region Protected get properties
        /// <summary>
        /// Selection as it was at the last left mouse press, for subclasses that build menu items
        /// or drags from it.
        /// </summary>
        protected FileSystemContentDataEntry[] DragDataList
        {
            get{ return this.dragDataList; }
        }

        /// <summary>
        /// Lets subclasses reach the shared list that a refresh fills from the worker thread.
        /// </summary>
        protected ArrayList DataArrayList
        {
            get { return this.dataArrayList; }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, not on the finalizer
        /// path where disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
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
            components = new System.ComponentModel.Container();
            iconImageListControl = new IconImageListControl();

            this.SuspendLayout();

            // Event handling (RefreshWorker)
            this.RefreshWorker.DoWork += new EventHandler<Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs>(this.refreshWorker_DoWork);
            this.RefreshWorker.RunWorkerCompleted += new EventHandler<Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs>(this.refreshWorker_RunWorkerCompleted);
            this.RefreshWorker.ProgressChanged += new EventHandler<Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs>(this.refreshWorker_ProgressChanged);

            // Event handling (ListView)
            this.ListView.Columns.AddRange(GetListViewHeaders());
            this.ListView.MultiSelect = true;
            this.ListView.Name = "listView";
            this.ListView.Size = new System.Drawing.Size(400, 400);
            this.ListView.TabIndex = 0;
            this.ListView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
            this.ListView.MouseDown += new MouseEventHandler(this.listView_MouseDown);
            this.ListView.MouseUp += new MouseEventHandler(this.listView_MouseUp);
            this.ListView.DragDrop += new DragEventHandler(this.listView_DragDrop);
            this.ListView.DragEnter += new DragEventHandler(this.listView_DragEnter);
            this.ListView.MouseMove += new MouseEventHandler(this.listView_MouseMove);
            
            // Column header properties (ListView)
            nameColumnHeader.Text = "Name";
            nameColumnHeader.Width = 200;
            typeColumnHeader.Text = "Type";
            sizeColumnHeader.Text = "Size";
            sizeColumnHeader.TextAlign = HorizontalAlignment.Right;
            sizeColumnHeader.Width = 100;
            dateColumnHeader.Text = "Date";
            dateColumnHeader.Width = 150;

            // ContextMenu (ListView) - RefreshMenuItem
            this.RefreshMenuItem.Index = 1;
            this.RefreshMenuItem.Text = "Refresh";
            this.RefreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);

            // ContextMenu (ListView) - Sep1MenuItem
            this.Sep1MenuItem.Index = 2;
            this.Sep1MenuItem.Text = "-";

            // ContextMenu (ListView) - RenameMenuItem
            this.RenameMenuItem.Index = 3;
            this.RenameMenuItem.Text = "Rename";
            this.RenameMenuItem.Click += this.renameMenuItem_Click;

            // ContextMenu (ListView) - DeleteMenuItem
            this.deleteMenuItem.Index = 4;
            this.deleteMenuItem.Text = "Delete";
            this.deleteMenuItem.Click += this.deleteMenuItem_Click;

            // ContextMenu (ListView) - Sep2MenuItem
            this.Sep2MenuItem.Index = 8;
            this.Sep2MenuItem.Text = "-";

            // MainMenu (MainForm) - MainMenuItem
            this.mainMenuItem.Index = 1;
            this.mainMenuItem.Text = "Files";
            this.mainMenuItem.Popup += this.mainMenuItem_Popup;

            // MainMenu (MainForm) - CopyMenuItem
            this.copyMenuItem.Index = 12;
            this.copyMenuItem.Text = "Copy";
            this.copyMenuItem.Click += this.copyMenuItem_Click;

            // MainMenu (MainForm) - PasteMenuItem
            this.pasteMenuItem.Index = 13;
            this.pasteMenuItem.Text = "Paste";
            this.pasteMenuItem.Click += this.pasteMenuItem_Click;

            // FileListViewControl
            this.Name = "FileListViewControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);
        }
        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            // Synchronized means that the ArrayList is accessed by multiple threads (this class,
            // plus sub class from RefreshWork DoWork thread.
            this.dataArrayList = ArrayList.Synchronized(new ArrayList());
            // In the designer no icon list is attached, so the control can be shown without
            // loading images.
            if(!DesignMode)
            {
                // Set the reference to the image list to use with small icons for the specific list view.
                ListView.SmallImageList = iconImageListControl.ImageList;
            }

            // Important to call OnLoad after the data in the ListView has been set.
            base.OnLoad (e);
        }
        #endregion

        #region Abstract and virtual methods

        /// <summary>
        /// Subclasses return the columns to show; InitializeComponent hands the result straight to
        /// Columns.AddRange.
        /// </summary>
        protected virtual ColumnHeader[] GetListViewHeaders()
        {
            return null;
        }

        /// <summary>
        /// The getter returns Private here and the setter ignores its value; StartWork passes this
        /// value to GetItemListInFolder.
        /// </summary>
        public virtual AccessType AccessType
        {
            get{ return AccessType.Private; }
            set {}
        }

        /// <summary>
        /// When true, the Delete key deletes the selected items in listView_KeyDown.
        /// </summary>
        protected virtual bool IsPublic
        {
            get{ return false; }
        }

        /// <summary>
        /// When true, dropping, pasting and the copy effect on drag-enter are all refused.
        /// </summary>
        protected virtual bool IsPrivate
        {
            get{ return false; }
        }

        /// <summary>
        /// Pattern checked by IsValidDropFile; the match has to reach the end of the file name.
        /// </summary>
        protected virtual string FileFilterRegularExpression
        {
            get{ return ""; }
        }

        /// <summary>
        /// Appended to the error shown when a dropped file name fails the pattern.
        /// </summary>
        protected virtual string FileFilterRegularExpressionDescription
        {
            get{ return ""; }
        }

        /// <summary>
        /// Destination folder that Drop passes to CopyFileList.
        /// </summary>
        protected virtual string FileSharePath
        {
            get{ return ""; }
        }

        /// <summary>
        /// Folder whose items StartWork requests from the proxy.
        /// </summary>
        protected virtual string TargetFolder
        {
            get{ return ""; }
        }

        /// <summary>
        /// Used in the rename error text; the uppercase form labels the count in the status bar.
        /// </summary>
        protected virtual string LowercaseItemCategoryName
        {
            get{ return ""; }
        }

        protected virtual string UppercaseItemCategoryName
        {
            get{ return ""; }
        }

        /// <summary>
        /// Proxy used for listing, renaming and deleting items.
        /// </summary>
        protected virtual IFileSystemProxy FileSystemProxy
        {
            get{ return null; }
        }

        /// <summary>
        /// Host used for listing and free disk space, and by DragEnter to refuse paths that start
        /// under this host's own share.
        /// </summary>
        protected virtual string IPAddress
        {
            get{ return ""; }
        }
        #endregion

        #region Protected controls
        /// <summary>
        /// Gets the Column header with the name of the items.
        /// </summary>
        protected ColumnHeader NameColumnHeader
        {
            get{ return this.nameColumnHeader; }
        }
        /// <summary>
        /// Gets the Column header with the type of the items.
        /// </summary>
        protected ColumnHeader TypeColumnHeader
        {
            get{ return this.typeColumnHeader; }
        }
        /// <summary>
        /// Gets the Column header with the size of the items.
        /// </summary>
        public ColumnHeader SizeColumnHeader
        {
            get{ return this.sizeColumnHeader; }
        }
        /// <summary>
        /// Gets the Column header with the date of the items.
        /// </summary>
        protected ColumnHeader DateColumnHeader
        {
            get{ return this.dateColumnHeader; }
        }        
        /// <summary>
        /// Gets the MenuItem reference for the Files submenu.
        /// </summary>
        public MenuItem MainMenuItem
        {
            get{ return this.mainMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the refresh menu item.
        /// </summary>
        protected MenuItem RefreshMenuItem
        {
            get{ return this.refreshMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the rename menu item.
        /// </summary>
        protected MenuItem RenameMenuItem
        {
            get{ return this.renameMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the copy menu item.
        /// </summary>
        protected MenuItem CopyMenuItem
        {
            get{ return this.copyMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the delete menu item.
        /// </summary>
        protected MenuItem DeleteMenuItem
        {
            get{ return this.deleteMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the paste menu item.
        /// </summary>
        protected MenuItem PasteMenuItem
        {
            get{ return this.pasteMenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the seperator 1 menu item.
        /// </summary>
        protected MenuItem Sep1MenuItem
        {
            get{ return this.sep1MenuItem; }
        }
        /// <summary>
        /// Gets the MenuItem reference for the seperator 2 menu item.
        /// </summary>
        protected MenuItem Sep2MenuItem
        {
            get{ return this.sep2MenuItem; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Resets the UI, ie. clears references to loosely coupled UI components.
        /// </summary>
        public virtual void ResetUi()
        {
        }
        /// <summary>
        /// Sets up the menu items for this ListView control.
        /// </summary>
        protected virtual MenuItem[] GetMenuItems()
        {
            // The base returns null; subclasses return the items that the context menu and the
            // Files submenu should hold.
            return null;
        }

        /// <summary>
        /// Spawns a thread for retrieving data and refreshing the content of the ListView control.
        /// </summary>
        public void StartRefresh()
        {
            // Reset before refreshing the list
            this.ListView.Items.Clear();
            // Refresh and DoEvents let the emptied list paint before the list is hidden and the
            // worker starts.
            ListView.Refresh();
            Application.DoEvents();

            HideListView();

            Application.DoEvents();

            // If a refresh is already running no second one starts; the view is still cleared, and
            // the running refresh fills it again when it completes.
            if(!this.RefreshWorker.IsRunning)
            {
                this.ShowWaitCursor();
                // The result arrives in refreshWorker_RunWorkerCompleted, which also restores the
                // default cursor.
                this.RefreshWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Refreshes the ListView by clearing the item list and filling it with the sync data list.
        /// </summary>
        public virtual void RefreshListView()
        {
            // Rebuilds from the snapshot taken at completion, not from the list the worker writes
            // into.
            this.ListView.Items.Clear();
            this.AddDataList(this.syncDataList);
        }

        /// <summary>
        /// Adds the items to the list view control and recalculates the width of the name column.
        /// </summary>
        public void AddDataList(FileSystemContentDataEntry[] itemDataList)
        {
            // Get current sort order
            SortOrder currentSortOrder = this.ListView.Sorting;
            // Suspend sorting while adding the items
            this.ListView.Sorting = SortOrder.None;
            
            this.ListView.SuspendLayout();
            // Graphics of this control measures each name in the control's font and is disposed
            // after the loop.
            Graphics g = this.CreateGraphics();
            int newFirstColumnWidth = 0;
            Font font = this.Font;
            int itemWidth;
            // Keeps the widest measured name; for names measuring 87 and 143 pixels the name
            // column becomes 143 + 30 = 173 pixels.
            foreach (FileSystemContentDataEntry newItemData in itemDataList)
            {
                // Get the width of the substring
                itemWidth = (int)g.MeasureString(newItemData.Name, font).Width;
                // If the width of the substring is larger than the width of the first column...
                if (itemWidth > newFirstColumnWidth)
                {
                    newFirstColumnWidth = itemWidth;
                }
                this.AddData(newItemData);
            }
            // With an empty list no name is measured, so the column shrinks to the 30-pixel margin
            // alone.
            nameColumnHeader.Width = newFirstColumnWidth + 30;
            g.Dispose();
            this.ListView.ResumeLayout();

            // Reset to old sorting
            this.ListView.Sorting = currentSortOrder;
            // Sorting was off while items were added so the list was not resorted after each
            // insert; it is restored and applied once here.
            this.ListView.Sort();
        }

        #region Virtual

        /// <summary>
        /// The subclass turns one entry into a list item; FirstSelectedItem and GetSelectedItemList
        /// expect that entry in the item's Tag.
        /// </summary>
        protected virtual void AddData(FileSystemContentDataEntry itemData)
        {
        }
        #endregion
        #endregion

        #region Public get properties

        public int SelectedItemCount
        {
            get {return this.ListView.SelectedItems.Count;}
        }
        public FileSystemContentDataEntry FirstSelectedItem
        {
            get
            {
                // Null when nothing is selected or when the first selected item's Tag is not an
                // entry.
                if(SelectedItemCount > 0)
                {
                    return this.ListView.SelectedItems[0].Tag as FileSystemContentDataEntry;
                }
                return null;
            }
        }
        /// <summary>
        /// Entries come in SelectedItems order; an item whose Tag is not an entry adds a null
        /// element.
        /// </summary>
        public FileSystemContentDataEntry[] GetSelectedItemList()
        {
            List<FileSystemContentDataEntry> list = new List<FileSystemContentDataEntry>();
            foreach(ListViewItem item in this.ListView.SelectedItems)
            {
                FileSystemContentDataEntry itemData = item.Tag as FileSystemContentDataEntry;
                list.Add(itemData);
            }
            return list.ToArray();
        }
        #endregion

        #region Virtual and Public Event Handling Methods

        /// <summary>
        /// A drop is allowed only when the list is not private and the data holds at least one path
        /// in the file-drop format.
        /// </summary>
        protected virtual bool CanDrop(IDataObject data)
        {
            if(this.IsPrivate)
            {
                return false;
            }

            // Filter out all controls and formats we can't handle; under Mono an empty clipboard
            // gives no data object at all.
            if(data == null || !data.GetDataPresent(DataFormats.FileDrop, true))
            {
                return false;
            }

            // Filter out no data
            string[] dropList = (string[])data.GetData(DataFormats.FileDrop, true);
            if(dropList.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The base accepts no file, so nothing is copied until a subclass returns the files it
        /// allows; IsValidDropFile is there for that check.
        /// </summary>
        protected virtual string[] FilterOutInvalidFiles(string[] fileList)
        {
            return new string[0];
        }

        /// <summary>
        /// Checks if a specific file has a valid filename and extension (extension checks depend on the file filter).
        /// Also checks that the specified path is not a folder  and that the file exists.
        /// </summary>
        /// <param name="file">File to check against.</param>
        /// <returns>true is specified path is valid, otherwise false.</returns>
        protected bool IsValidDropFile(string file)
        {
            // Checks run in order folder, existence, then name pattern, and each failure shows its
            // own message box, so this has to run on the UI thread.
            string fileName = System.IO.Path.GetFileName(file);
            if(Directory.Exists(file))
            {
                string message = String.Format("No folders allowed. ({0})", file);
                MessageBox.Show(this, message, "Error, no folders allowed.");
                return false;
            }
            if(!File.Exists(file))
            {
                string message = String.Format("File not found. ({0})", file);
                MessageBox.Show(this, message, "Error, file not found.");
                return false;
            }
            
            Match match = Regex.Match(fileName, FileFilterRegularExpression);
            // The match must end at the last character of the name; for "clip.mpg.txt" a pattern
            // of \.mpg matches at 4 with length 4, ending at 8 of 12, so the file is refused.
            if(!match.Success || (match.Index + match.Length) != fileName.Length)
            {
                MessageBox.Show(this, String.Format("Error, invalid file name/extension: ({0}).\n{1}", fileName, FileFilterRegularExpressionDescription), "Error");
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Drag-drop and paste both end here: CanDrop, then FilterOutInvalidFiles, then the copy if
        /// any file is left.
        /// </summary>
        private void Drop(IDataObject data)
        {
            if(!CanDrop(data))
            {
                return;
            }
            string[] dropList = (string[])data.GetData(DataFormats.FileDrop, true);

            string[] fileList = FilterOutInvalidFiles(dropList);
            if(fileList.Length == 0)
            {
                return;
            }

            this.copyFileListDelegate = new CopyFileListDelegate(this.CopyFileList);
            // BeginInvoke queues the copy on the UI thread, so the drop event returns before the
            // modal progress dialog opens.
            this.BeginInvoke(this.copyFileListDelegate, new object[] {fileList, FileSharePath});
        }

        /// <summary>
        /// Paste uses the same checks as a drop, applied to whatever is on the clipboard.
        /// </summary>
        public bool CanPasteClipboard()
        {
            return CanDrop(Clipboard.GetDataObject());
        }
        public void PasteClipboard()
        {
            Drop(Clipboard.GetDataObject());
        }

        /// <summary>
        /// Puts the share path of each selected entry on the clipboard in the file-drop format, the
        /// same format CanDrop accepts.
        /// </summary>
        public void CopySelectedItemListToClipboard()
        {
            ArrayList arrayList = new ArrayList();
            FileSystemContentDataEntry[] itemDataList = GetSelectedItemList();
            foreach(FileSystemContentDataEntry itemData in itemDataList)
            {
                arrayList.Add(itemData.SharePath);
            }
            string[] fileNames = (string[])arrayList.ToArray(typeof(string));
            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, fileNames));
        }

        /// <summary>
        /// Copies a number of files in a thread specified the file list in form a string array.
        /// </summary>
        /// <param name="fileList">List of files to copy.</param>
        /// <param name="destinationFolder">Folder to copy the files to.</param>
        protected virtual void CopyFileList(string[] fileList, string destinationFolder)
        {
            // The dialog is modal, so the list is refreshed only after the copy dialog closes.
            MemoryLogger.LogWriteInfo("fileList.Length = " + fileList.Length.ToString());
            CopyFilesProgressDialog dialog = new CopyFilesProgressDialog();
            dialog.SetDestinationFolderAndFileListToCopy(destinationFolder, fileList, false);
            dialog.ShowDialog(this);
            StartRefresh();
        }

        /// <summary>
        /// An unchanged name returns without calling the proxy; a new name may hold only
        /// whitespace, word characters, dots and hyphens, so "my clip.mpg" passes and "a/b" is
        /// refused.
        /// </summary>
        private void RenameItem(FileSystemContentDataEntry itemData)
        {
            RenameFileDialog dialog = new RenameFileDialog();
            dialog.FileName = itemData.Name;
            DialogResult result = dialog.ShowDialog(this);
            if(result == DialogResult.OK)
            {
                if(itemData.Name.Equals(dialog.FileName))
                {
                    return;
                }
                Match match = Regex.Match(dialog.FileName, @"^[\s\w\.-]*$");
                if(!match.Success)
                {
                    ShowErrorMessageBox("Invalid " + LowercaseItemCategoryName + " name.");
                    return;
                }

                try
                {
                    // The wait cursor stays on through the refresh that follows and is reset when
                    // it completes; on failure it is reset here.
                    ShowWaitCursor();
                    this.FileSystemProxy.RenameItem(itemData, dialog.FileName);
                    StartRefresh();
                }
                catch(Exception exception)
                {
                    ShowDefaultCursor();
                    ShowErrorMessageBox("Rename failed.", exception);
                }
            }
        }
        private void DeleteItem(FileSystemContentDataEntry itemData)
        {
            // Asks for confirmation before the one selected item is removed through the proxy.
            DialogResult result = MessageBox.Show(this, "Delete File", "Delete ?", MessageBoxButtons.OKCancel);
            if(result == DialogResult.OK)
            {
                try
                {
                    ShowWaitCursor();
                    this.FileSystemProxy.DeleteItem(itemData);
                    StartRefresh();
                }
                catch(Exception exception)
                {
                    ShowDefaultCursor();
                    ShowErrorMessageBox("Delete failed", exception);
                }
            }
        }

        /// <summary>
        /// Items are deleted in order and the loop stops at the first failure; items deleted before
        /// it stay deleted and no refresh runs.
        /// </summary>
        private void DeleteItem(FileSystemContentDataEntry[] itemDataList)
        {
            DialogResult result = MessageBox.Show(this, String.Format("Delete {0} Files", itemDataList.Length), "Delete ?", MessageBoxButtons.OKCancel);
            if(result == DialogResult.OK)
            {
                try
                {
                    ShowWaitCursor();
                    foreach(FileSystemContentDataEntry itemData in itemDataList)
                    {
                        this.FileSystemProxy.DeleteItem(itemData);
                    }
                    StartRefresh();
                }
                catch(Exception exception)
                {
                    ShowDefaultCursor();
                    ShowErrorMessageBox("Delete failed", exception);
                }
            }
        }

        public void ShowContextMenu(System.Windows.Forms.Control parentWindow, Point location)
        {
            // Pumps messages every 100 ms until a running refresh ends, so the menu built next
            // matches the finished list.
            while(this.RefreshWorker.IsRunning)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            // Recreate context menu depending on the type and state of the medias that are selected
            this.ListViewContextMenu.MenuItems.Clear();
            this.ListViewContextMenu.MenuItems.AddRange(this.GetMenuItems());

            ListViewContextMenu.Show(parentWindow, location);
        }
        #endregion

        #region Private Event Handling Methods

        private void refreshMenuItem_Click(object sender, EventArgs e)
        {
            this.StartRefresh();
        }

        private void renameMenuItem_Click(object sender, EventArgs e)
        {
                    // Renames only the first selected item; PrepareMenuItemsForShow enables Rename
                    // for exactly one selection.
                    this.RenameItem(this.FirstSelectedItem);
			}
			
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
                    // One item or many decides which confirmation text the user sees.
                    if(GetSelectedItemList().Length == 1)
                    {
                        this.DeleteItem(this.FirstSelectedItem);
                    }
                    else
                    {
                        this.DeleteItem(GetSelectedItemList());
                    }
                }

        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            CopySelectedItemListToClipboard();
        }

        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            PasteClipboard();
        }

        private void mainMenuItem_Popup(object sender, EventArgs e)
        {
            // Recreate context menu depending on the type and state of the medias that are selected
            this.mainMenuItem.MenuItems.Clear();
            this.mainMenuItem.MenuItems.AddRange(this.GetMenuItems());
        }

        /// <summary>
        /// Enables Rename for exactly one selected item, Delete and Copy for at least one, and
        /// Paste only when the clipboard passes CanDrop.
        /// </summary>
        protected virtual void PrepareMenuItemsForShow()
        {
            RenameMenuItem.Enabled = (SelectedItemCount == 1);
            DeleteMenuItem.Enabled = SelectedItemCount > 0;
            CopyMenuItem.Enabled = SelectedItemCount > 0;
            PasteMenuItem.Enabled = CanPasteClipboard();
        }

        #region Drag and Drop
     
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.dragDataList = this.GetSelectedItemList();  
                this.dragButton = e.Button;
                int dragThreshold = 10;
                int doubleClickThreshold = 10;
                // A press at (100, 50) gives a rectangle from (95, 45) sized 10 by 10, so moves up
                // to x 104 and y 54 start no drag.
                this.dragRectangle = new Rectangle(e.X - dragThreshold / 2, e.Y - doubleClickThreshold / 2, dragThreshold, doubleClickThreshold);
            }
        }

        /// <summary>
        /// True only when exactly one item is selected, its relative path contains PrivateFolder or
        /// PublicFolder, its Dmx is nonzero, and some entry of the last refresh, read as FileData,
        /// has a nonzero FolderDmx.
        /// </summary>
        private bool FolderFileHasDmxAssigned()
        {
            bool folderFileHasDmxAssigned = false;
            this.dragDataList = GetSelectedItemList();

            bool oneFolderFileWithDmx = false;
            if (this.dragDataList.Length == 1)
            {
                foreach (FileSystemContentDataEntry itemData in this.dragDataList)
                {
                    // Any single item outside those two folders returns false at once.
                    if (this.dragDataList[0].RelativePath.Contains("PrivateFolder") || this.dragDataList[0].RelativePath.Contains("PublicFolder"))
                    {

                        if (itemData.Dmx != 0)
                        {
                            oneFolderFileWithDmx = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                bool fileHasFolderDmx = false;
                foreach (FileSystemContentDataEntry itemData in this.syncDataList)
                {
                    FileData fileData = itemData as FileData;
                    if (fileData.FolderDmx != 0)
                    {
                        fileHasFolderDmx = true;
                        break;
                    }
                }

                if (fileHasFolderDmx)
                {
                    if (oneFolderFileWithDmx)
                    {
                        folderFileHasDmxAssigned = true;
                    }
                }
            }
            return folderFileHasDmxAssigned;
        }

        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            // On right-button release the flag for the test video item is worked out before the
            // menu is rebuilt and shown at the click point.
            if (e.Button == MouseButtons.Right)
            {
                showSetTestVideoMenuItem = FolderFileHasDmxAssigned();
                this.ShowContextMenu(ListView, new Point(e.X, e.Y));
            }
        }

        private void listView_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves with no selection or with a different button from the one pressed are ignored.
            if (SelectedItemCount == 0 || e.Button != this.dragButton)
            {
                return;
            }
            if (this.dragDataList != null && e.Button == this.dragButton && !this.dragRectangle.Contains(e.X, e.Y))
            {
                if (this.dragDataList.Length == 0)
                {
                    return;
                }
                ArrayList selectedItemList = new ArrayList();
                foreach (FileSystemContentDataEntry itemData in this.dragDataList)
                {
                    selectedItemList.Add(itemData.SharePath);
                }
                string[] fileNames = (string[])selectedItemList.ToArray(typeof(string));

                DataObject data = new DataObject(DataFormats.FileDrop, fileNames);
                // DoDragDrop returns when the drag ends; the share paths are offered for copying
                // only.
                ListView.DoDragDrop(data, DragDropEffects.Copy);
                this.dragDataList = null;
            }
        }
        #endregion
        
        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete by key is allowed only for public lists, with the same confirmation as the
            // menu.
            if(e.KeyCode == Keys.Delete && this.IsPublic)
            {
                if(GetSelectedItemList().Length == 1)
                {
                    this.DeleteItem(FirstSelectedItem);
                }
                else
                {
                    this.DeleteItem(GetSelectedItemList());
                }
            }
        }

        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            this.Drop(e.Data);
        }

        /// <summary>
        /// The effect stays None unless the list is not private, file-drop data is present, and the
        /// first path does not contain a \\ followed by this host's address; only the first path is
        /// checked.
        /// </summary>
        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if(this.IsPrivate)
            {
                return;
            }

            if(e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dropList = (string[])e.Data.GetData(DataFormats.FileDrop, true);
                if(dropList.Length != 0)
                {
                    string fileName = dropList[0];

                    // Checking if the file path contains the computer's IP-address or not?
                    if(fileName.IndexOf(String.Format(@"\\{0}", this.IPAddress)) < 0)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }
        #endregion

        #region Refresh worker event handling methods

        /// <summary>
        /// Runs on the worker thread; exceptions are logged here and not passed on.
        /// </summary>
        private void refreshWorker_DoWork(object sender, Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs e)
        {
            try
            {
                StartWork();
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
        }

        private void refreshWorker_ProgressChanged(object sender, Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs e)
        {
            WorkingMessage = e.Message;
        }
        /// <summary>
        /// Runs when the worker ends: the shared list is copied into syncDataList, the view is
        /// rebuilt and the cursor is reset; errors are logged.
        /// </summary>
        private void refreshWorker_RunWorkerCompleted(object sender, Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs e)
        {
            try
            {
                WorkingMessage = "";
                this.syncDataList = (FileSystemContentDataEntry[])this.dataArrayList.ToArray(typeof(FileSystemContentDataEntry));
                RefreshListView();

                ShowDefaultCursor();
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
        }

        /// <summary>
        /// Matches CopyFileList so Drop can queue it through BeginInvoke.
        /// </summary>
        private delegate void CopyFileListDelegate(string[] fileList, string destinationFolder);

        private void StartWork()
        {
            // Invoke runs StartWorking on the UI thread and waits for it before the shared list is
            // cleared and refilled.
            this.Invoke(new MethodInvoker(this.StartWorking));
            this.dataArrayList.Clear();

            FileSystemContentDataEntry[] itemDataList = this.FileSystemProxy.GetItemListInFolder(IPAddress, AccessType, this.TargetFolder) as FileSystemContentDataEntry[];
            foreach (FileSystemContentDataEntry newItemData in itemDataList)
            {
                this.dataArrayList.Add(newItemData);
            }

            // For 12 items, a category of Files and 1536 MB free this reads "12 Files (Disk Free
            // Space: 1.50 GB)"; if the disk query fails the free space part is empty.
            string message = dataArrayList.Count.ToString() + " " + this.UppercaseItemCategoryName + " (Disk Free Space: " + ConfigurationServiceHelper.GetFreeDiskSpace(IPAddress) + ")";
            
            // The text is set from the worker thread, then StatusBarTextChanged runs on the main
            // form's thread through Invoke.
            this.MainForm.StatusBarText = message;
            this.MainForm.Invoke(new MethodInvoker(this.MainForm.StatusBarTextChanged));
            // Reports "Done", which refreshWorker_ProgressChanged shows as the working message
            // until completion clears it.
            this.RefreshWorker.ReportProgress(0, 0, "Done");
        }
        #endregion
    }
}
