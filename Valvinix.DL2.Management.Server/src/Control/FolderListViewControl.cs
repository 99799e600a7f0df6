/*
 * Shows the folders of one host in a list view, filled by a background refresh and changed through
 * menus, the clipboard and drag and drop. StartRefresh starts the worker. StartWork fetches the
 * folder list through FileSystemProxy into a synchronized list. On completion that list is copied
 * into syncDataList and drawn through AddDataList, which hands each entry to the overridable
 * AddData. Create, rename and delete go through FileSystemProxy, then restart the refresh and
 * reload the matching tree node. Derived controls supply the proxy, host address, menu items, row
 * building and drop handling by overriding the empty virtual members here.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Valvinix.DL2.Tools;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Server.Dialog;
using System.Text.RegularExpressions;

namespace Valvinix.DL2.Management.Server.Control
{
    internal class FolderListViewControl : ListViewContentControl
    {
        private System.ComponentModel.Container components = null;

        // internal data list (Synchronized)
        protected delegate void CopyItemFileListDelegate(string[] fileList, string destinationFolder);
        /// <summary>
        /// Folders gathered by the running refresh: StartWork clears and refills it, and the
        /// completion handler copies it into syncDataList.
        /// </summary>
        private ArrayList dataArrayList;
        /// <summary>
        /// Snapshot of the last completed refresh; RefreshListView redraws from it without asking
        /// the host again.
        /// </summary>
        private FileSystemEntryData[] syncDataList;
        protected CopyItemFileListDelegate copyItemFileListDelegate;

        // drag and drop
        private System.Drawing.Rectangle dragRectangle = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Selection captured on the last left press; null means no drag is pending, and
        /// listView_MouseMove sets it back to null after a drag, so one press starts at most one
        /// drag.
        /// </summary>
        private FileSystemEntryData[] dragDataList = null;
        /// <summary>
        /// Button that armed the pending drag; the drag begins only while this same button is held
        /// during the move.
        /// </summary>
        private MouseButtons dragButton;
        
        // columns
        private ColumnHeader nameColumnHeader = new ColumnHeader();
        private ColumnHeader fileCountColumnHeader = new ColumnHeader();
        private ColumnHeader dateColumnHeader = new ColumnHeader();

        // popup menu
        private IconImageListControl iconImageListControl;
        private MenuItem refreshMenuItem = new MenuItem();
        private MenuItem renameMenuItem = new MenuItem();
        private MenuItem deleteMenuItem = new MenuItem();
        private MenuItem copyMenuItem = new MenuItem();
        private MenuItem pasteMenuItem = new MenuItem();
        protected MenuItem newFolderMenuItem = new MenuItem();

        protected MenuItem sep1MenuItem = new MenuItem();
        protected MenuItem sep2MenuItem = new MenuItem();

        // main menu
        private MenuItem mainMenuItem = new MenuItem();


        protected ColumnHeader dmxColumnHeader = new ColumnHeader();

        public FolderListViewControl()
        {
            InitializeComponent();

            // GetMenuItems is virtual, so an override runs here before the derived class's
            // constructor body and must not depend on fields that body sets.
            ListViewContextMenu.MenuItems.AddRange(GetMenuItems());
            // The same items are offered to the main menu; mainMenuItem_Popup and ShowContextMenu
            // rebuild their menu from GetMenuItems each time it opens.
            mainMenuItem.MenuItems.AddRange(GetMenuItems());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.iconImageListControl = new IconImageListControl();
            this.SuspendLayout();
            // 
            // refreshWorker
            // 
            this.RefreshWorker.DoWork += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs>(this.refreshWorker_DoWork);
            this.RefreshWorker.RunWorkerCompleted += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs>(this.refreshWorker_RunWorkerCompleted);
            this.RefreshWorker.ProgressChanged += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs>(this.refreshWorker_ProgressChanged);
            // 
            // listView
            // 
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.dmxColumnHeader,
            this.fileCountColumnHeader,
            this.dateColumnHeader});
            this.ListView.MultiSelect = true;
            this.ListView.Name = "listView";
            this.ListView.Size = new System.Drawing.Size(400, 400);
            this.ListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            this.ListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            this.ListView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            this.ListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_MouseUp);
            this.ListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
            this.ListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
            this.ListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView_MouseMove);
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 200;
            // 
            // dmxColumnHeader
            // 
            this.dmxColumnHeader.Text = "DMX";
            this.dmxColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // fileCountColumnHeader
            // 
            this.fileCountColumnHeader.Text = "File Count";
            this.fileCountColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fileCountColumnHeader.Width = 100;
            // 
            // dateColumnHeader
            // 
            this.dateColumnHeader.Text = "Date";
            this.dateColumnHeader.Width = 150;
            // 
            // RefreshMenuItem
            // 
            this.RefreshMenuItem.Index = 0;
            this.RefreshMenuItem.Text = "Refresh";
            this.RefreshMenuItem.Click +=new EventHandler(refreshMenuItem_Click);
            // 
            // Sep1MenuItem
            // 
            this.Sep1MenuItem.Index = 1;
            this.Sep1MenuItem.Text = "-";
            // 
            // newFolderMenuItem
            // 
            this.newFolderMenuItem.Index = 2;
            this.newFolderMenuItem.Text = "New";
            this.newFolderMenuItem.Click +=new EventHandler(newFolderMenuItem_Click);
            // 
            // renameMenuItem
            // 
            this.renameMenuItem.Index = 3;
            this.renameMenuItem.Text = "Rename";
            this.renameMenuItem.Click +=new EventHandler(renameMenuItem_Click);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Index = 4;
            this.DeleteMenuItem.Text = "Delete";
            this.DeleteMenuItem.Click +=new EventHandler(deleteMenuItem_Click);
            // 
            // Sep2MenuItem
            // 
            this.Sep2MenuItem.Index = 8;
            this.Sep2MenuItem.Text = "-";
            // 
            // mainMenuItem
            // 
            this.mainMenuItem.Index = 1;
            this.mainMenuItem.Text = "Media Folders";
            this.mainMenuItem.Popup += new System.EventHandler(this.mainMenuItem_Popup);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Index = 12;
            this.CopyMenuItem.Text = "Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Index = 13;
            this.PasteMenuItem.Text = "Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // FolderListViewControl
            // 
            this.Name = "FolderListViewControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // Created here rather than at the field, so a refresh needs the control to have
            // loaded; the wrapper locks each call because the worker writes the list while the UI
            // thread reads it on completion.
            dataArrayList = ArrayList.Synchronized(new ArrayList());
            ListView.SmallImageList = iconImageListControl.ImageList;
            base.OnLoad(e);
        }

        #region properties
        /// <summary>
        /// Base returns null; every create, rename, delete and refresh calls this directly, so a
        /// derived control must return a proxy.
        /// </summary>
        protected virtual IFileSystemFolderProxy FileSystemProxy
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Host address passed to the proxy and to the disk space query, and matched in
        /// listView_DragEnter to refuse files already on that host.
        /// </summary>
        protected virtual string IPAddress
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The getter is fixed at roomRead and the setter discards its value; StartWork passes this
        /// to GetItemListInFolder, so a derived control overrides it to list with other access.
        /// </summary>
        public virtual AccessType AccessType
        {
            get
            {
                return AccessType.roomRead;
            }

            set
            {
            }
        }

        protected virtual string LowercaseItemCategoryName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Plural label that StartWork puts into the status bar text after the folder count.
        /// </summary>
        protected virtual string UppercaseItemCategoryName
        {
            get
            {
                return "Folders";
            }
        }

        protected MenuItem RefreshMenuItem
        {
            get
            {
                return refreshMenuItem;
            }
        }

        protected MenuItem RenameMenuItem
        {
            get
            {
                return renameMenuItem;
            }
        }

        protected MenuItem CopyMenuItem
        {
            get
            {
                return copyMenuItem;
            }
        }

        protected MenuItem DeleteMenuItem
        {
            get
            {
                return deleteMenuItem;
            }
        }

        protected MenuItem PasteMenuItem
        {
            get
            {
                return pasteMenuItem;
            }
        }

        protected MenuItem Sep1MenuItem
        {
            get
            {
                return sep1MenuItem;
            }
        }

        protected MenuItem Sep2MenuItem
        {
            get
            {
                return sep2MenuItem;
            }
        }

        #endregion

        #region methods
        public virtual void ResetUi()
        {
        }

        /// <summary>
        /// Base returns null; derived controls return the items that the constructor,
        /// ShowContextMenu and mainMenuItem_Popup place in the menus.
        /// </summary>
        protected virtual MenuItem[] GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Runs on the UI thread and returns at once; the list itself is filled later by
        /// refreshWorker_RunWorkerCompleted.
        /// </summary>
        public void StartRefresh()
        {
            // make sure all pending updates are processed first
            this.ListView.Refresh();
            System.Windows.Forms.Application.DoEvents();

            // make sure nothing else has grabbed the list
            this.HideListView();
            System.Windows.Forms.Application.DoEvents();


            // start worker
            if (RefreshWorker.IsRunning == false)
            {
                // A request made while the worker is still running is dropped, not queued, so the
                // running refresh's result is what gets shown.
                RefreshWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Redraws from syncDataList alone, so it shows the last completed refresh and never
        /// contacts the host.
        /// </summary>
        public void RefreshListView()
        {
            // refresh
            ListView.Items.Clear();
            AddDataList(syncDataList);
        }

        /// <summary>
        /// Every entry must be a FolderData, or the cast throws InvalidCastException part way
        /// through, after the earlier rows were added.
        /// </summary>
        public void AddDataList(FileSystemEntryData[] folderDataList)
        {
            // remember sort order
            SortOrder sortOrder = ListView.Sorting;
            // Sorting is off during the adds so each insertion does not re-sort; the saved order
            // is restored and applied once at the end.
            ListView.Sorting = SortOrder.None;

            // hide listview
            ListView.SuspendLayout();

            // get width for all folder names
            Graphics graphics = this.CreateGraphics();
            int width = 0;
            Font font = this.Font;
            foreach (FileSystemEntryData fileSystemEntryData in folderDataList)
            {
                FolderData folderData = (FolderData)fileSystemEntryData;

                // Pixel width of the name in the control's font; the widest name sets the column
                // width.
                int length = (int)graphics.MeasureString(folderData.Name, font).Width;
                if (length > width)
                {
                    width = length;
                }
                // AddData is empty here, so rows appear only when a derived control overrides it.
                AddData(folderData);
            }
            // Thirty pixels are added to the widest name: names measuring 85 and 120 give 150, and
            // an empty list gives 30.
            nameColumnHeader.Width = width + 30;
            graphics.Dispose();

            // enable listview
            // refresh
            ListView.ResumeLayout();

            // restore sorting
            this.ListView.Sorting = sortOrder;
            this.ListView.Sort();
        }

        public virtual void AddData(FileSystemEntryData folderData)
        {
        }

        public int SelectedItemCount
        {
            get
            {
                return ListView.SelectedItems.Count;
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the first selected row's Tag is not a FolderData.
        /// </summary>
        public FolderData FirstSelectedItem
        {
            get
            {
                if (SelectedItemCount > 0)
                {
                    FolderData folderData = ListView.SelectedItems[0].Tag as FolderData;
                    return folderData;
                }
                return null;
            }
        }

        /// <summary>
        /// Keeps selection order; a row whose Tag is not a FolderData yields a null entry rather
        /// than being skipped.
        /// </summary>
        public FolderData[] GetSelectedItemList()
        {
            ArrayList folderDataArrayList = new ArrayList();

            foreach (ListViewItem listViewItem in ListView.SelectedItems)
            {
                FolderData folderData = listViewItem.Tag as FolderData;
                folderDataArrayList.Add(folderData);
            }

            FolderData[] list = (FolderData[])folderDataArrayList.ToArray(typeof(FolderData));
            return list;
        }

        protected static bool CanDrop(IDataObject data)
        {
            // The second argument also accepts data that can be converted to the file-drop format.
            // Under Mono an empty clipboard gives no data object at all.
            return (data != null && data.GetDataPresent(DataFormats.FileDrop, true));
        }

        /// <summary>
        /// Base ignores the data; both the drag-drop handler and PasteClipboard end here, so
        /// derived controls put the copy-in logic in the override.
        /// </summary>
        protected virtual void Drop(IDataObject data)
        {
        }

        /// <summary>
        /// Static, so it looks at the clipboard alone and not at any control's state.
        /// </summary>
        public static bool CanPasteClipboard()
        {
            return CanDrop(Clipboard.GetDataObject());
        }

        public void PasteClipboard()
        {
            Drop(Clipboard.GetDataObject());
        }

        /// <summary>
        /// Puts the SharePath of each selected folder on the clipboard in the file-drop format, the
        /// same format CanDrop accepts, so a copy here can be pasted into another folder list.
        /// </summary>
        public void CopySelectedItemListToClipboard()
        {
            ArrayList fileArrayList = new ArrayList();

            FolderData[] list = GetSelectedItemList();
            foreach (FolderData folderData in list)
            {
                fileArrayList.Add(folderData.SharePath);
            }
            string[] fileList = (string[])fileArrayList.ToArray(typeof(string));

            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, fileList));
        }

        protected virtual void CopyFolderFileList(string[] folderFileList, string destinationFolder)
        {
        }
        #endregion

        #region private methods
        /// <summary>
        /// Reloads the tree node behind this list under a wait cursor, so the tree matches the list
        /// after a change.
        /// </summary>
        protected void RefreshTreeNode()
        {
            // get tree node
            this.ShowWaitCursor();
            (TreeNode as Valvinix.DL2.Management.Server.Nodes.FolderTreeNode).Refresh();
            this.ShowDefaultCursor();
        }
        
        /// <summary>
        /// The wait cursor set below is cleared by the refresh's completion handler on success, or
        /// by the catch on failure.
        /// </summary>
        private void CreateNewFolder()
        {
            CreateFolderDialog createFolderDialog = new CreateFolderDialog();
            createFolderDialog.ItemName = "";

            DialogResult dialogResult = createFolderDialog.ShowDialog(ParentForm);
            if (dialogResult == DialogResult.OK)
            {
                // Allows only whitespace, word characters, dots and hyphens: "Show 1.2" passes,
                // "a/b" is refused; the pattern is anchored and uses *, so an empty name passes
                // too.
                if (!Regex.Match(createFolderDialog.ItemName, @"^[\s\w\.-]*$").Success)
                {
                    ListViewContentControl.ShowErrorMessageBox("Invalid folder name.");
                    return;
                }

                try
                {
                    ShowWaitCursor();
                    FileSystemProxy.CreateNewItem(IPAddress, createFolderDialog.ItemName);
                    // The list refresh runs in the background while RefreshTreeNode then blocks on
                    // the tree.
                    StartRefresh();
                    RefreshTreeNode();
                }
                catch (Exception exception)
                {
                    ShowDefaultCursor();
                    ListViewContentControl.ShowErrorMessageBox("Create failed", exception);
                }
            }
        }

        /// <summary>
        /// folderData is used at once, so the selected row must carry a FolderData Tag.
        /// </summary>
        private void RenameItem(FolderData folderData)
        {
            RenameFolderDialog renameFolderDialog = new RenameFolderDialog();
            renameFolderDialog.ItemName = folderData.Name;
            DialogResult dialogResult = renameFolderDialog.ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                // Case-sensitive comparison: an identical name returns without a call, while
                // "Media" to "media" goes on to the proxy.
                if (folderData.Name.Equals(renameFolderDialog.ItemName))
                {
                    return;
                }

                // Same name rule as CreateNewFolder.
                if (!Regex.Match(renameFolderDialog.ItemName, @"^[\s\w\.-]*$").Success)
                {
                    ListViewContentControl.ShowErrorMessageBox("Invalid folder name.");
                    return;
                }

                try
                {
                    ShowWaitCursor();
                    FileSystemProxy.RenameItem(folderData, renameFolderDialog.ItemName);
                    StartRefresh();
                    RefreshTreeNode();
                }
                catch (Exception exception)
                {
                    ShowDefaultCursor();
                    ListViewContentControl.ShowErrorMessageBox("Rename failed", exception);
                }
            }
        }

        /// <summary>
        /// Single-folder form, used when exactly one row is selected.
        /// </summary>
        protected void DeleteItem(FolderData folderData)
        {
            DialogResult dialogResult = MessageBox.Show(this, "Delete ?", "Delete Folder(s)", MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    ShowWaitCursor();
                    FileSystemProxy.DeleteItem(folderData);
                    StartRefresh();
                    RefreshTreeNode();
                }
                catch (Exception exception)
                {
                    ShowDefaultCursor();
                    ListViewContentControl.ShowErrorMessageBox("Delete failed", exception);
                }
            }
        }

        /// <summary>
        /// Deletes in list order; if one delete throws, the folders before it stay deleted, the
        /// rest are not tried and no refresh runs.
        /// </summary>
        protected void DeleteItem(FolderData[] folderDataList)
        {
            // With three folders the prompt reads "Delete 3 Folders".
            DialogResult dialogResult = MessageBox.Show(this, String.Format("Delete {0} Folders", folderDataList.Length), "Delete ?", MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    ShowWaitCursor();
                    foreach (FolderData folderData in folderDataList)
                    {
                        FileSystemProxy.DeleteItem(folderData);
                    }
                    StartRefresh();
                    RefreshTreeNode();
                }
                catch (Exception exception)
                {
                    ShowDefaultCursor();
                    ListViewContentControl.ShowErrorMessageBox("Delete failed", exception);
                }
            }
        }

        /// <summary>
        /// Blocks the UI thread, pumping messages every 100 ms, until the refresh finishes, so the
        /// menu is built against the finished list and selection.
        /// </summary>
        public void ShowContextMenu(System.Windows.Forms.Control parentWindow, Point location)
        {
            while (this.RefreshWorker.IsRunning)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }

            // Cleared and rebuilt so the menu holds the current GetMenuItems result each time it
            // opens.
            ListViewContextMenu.MenuItems.Clear();
            ListViewContextMenu.MenuItems.AddRange(GetMenuItems());
            ListViewContextMenu.Show(parentWindow, location);
        }

        public MenuItem MainMenuItem
        {
            get
            {
                return mainMenuItem;
            }
        }

        #endregion

        #region event handers
        private void refreshMenuItem_Click(object sender, EventArgs e)
        {
            StartRefresh();
        }

        private void newFolderMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewFolder();
        }

        private void renameMenuItem_Click(object sender, EventArgs e)
        {
            RenameItem(FirstSelectedItem);
        }

        /// <summary>
        /// Exactly one selected row uses the single-folder prompt; zero or several use the list
        /// form, which with none selected asks about 0 folders and deletes nothing.
        /// </summary>
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedItemList().Length == 1)
            {
                DeleteItem(FirstSelectedItem);
            }
            else
            {
                DeleteItem(GetSelectedItemList());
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

        /// <summary>
        /// Rebuilt on each opening, as ShowContextMenu does for the context menu.
        /// </summary>
        private void mainMenuItem_Popup(object sender, System.EventArgs e)
        {
            mainMenuItem.MenuItems.Clear();
            mainMenuItem.MenuItems.AddRange(GetMenuItems());
        }

        /// <summary>
        /// Rename needs exactly one row, delete and copy need at least one, and paste needs
        /// file-drop data on the clipboard.
        /// </summary>
        protected virtual void PrepareMenuItemsForShow()
        {
            RenameMenuItem.Enabled = (SelectedItemCount == 1);
            DeleteMenuItem.Enabled = (SelectedItemCount > 0);
            CopyMenuItem.Enabled = (SelectedItemCount > 0);
            PasteMenuItem.Enabled = CanPasteClipboard();
        }

        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragDataList = GetSelectedItemList();
                dragButton = e.Button;

                // remember starting point of drag
                Size dragSize = SystemInformation.DragSize;
                int width = dragSize.Width;
                int height = SystemInformation.DragSize.Height;
                // A box of the system drag size centred on the press: with a 4 by 4 drag size and
                // a press at (100, 50) it spans (98, 48) to (102, 52), and the drag begins once
                // the pointer leaves it.
                dragRectangle = new Rectangle(e.X - width / 2, e.Y - height / 2, width, height);
            }
        }

        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(ListView, new Point(e.X, e.Y));
            }
        }

        private void listView_MouseMove(object sender, MouseEventArgs e)
        {
            if (SelectedItemCount == 0)
            {
                return;
            }

            // start drag and drop
            if (dragDataList != null && e.Button == dragButton && dragRectangle.Contains(e.X, e.Y) == false)
            {
                // An empty snapshot is replaced by the current selection, which the check above
                // shows is not empty.
                if (dragDataList.Length == 0)
                {
                    dragDataList = GetSelectedItemList();
                }

                // build file list
                ArrayList fileArrayList = new ArrayList();
                foreach (FileSystemEntryData fileSystemEntryData in dragDataList)
                {
                    FolderData folderData = (FolderData)fileSystemEntryData;
                    fileArrayList.Add(folderData.SharePath);
                }
                string[] fileList = (string[])fileArrayList.ToArray(typeof(string));

                DataObject data = new DataObject(DataFormats.FileDrop, fileList);
                // DoDragDrop blocks until the drop ends; only a copy is offered, so a target
                // cannot move the folders.
                ListView.DoDragDrop(data, DragDropEffects.Copy);

                // reset
                dragDataList = null;
            }
        }

        protected virtual void listView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            Drop(e.Data);
        }

        /// <summary>
        /// Allows a copy only when the first dropped path does not contain \\ followed by
        /// IPAddress, so for host H a path starting \\H\ is refused; later paths are not checked.
        /// </summary>
        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, true);
                if (fileList.Length > 0)
                {
                    // only copy files that are not already on that machine
                    string file = fileList[0];
                    if (file.IndexOf(String.Format(@"\\{0}", IPAddress)) < 0)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        protected virtual void listView_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Exceptions are logged, not rethrown, so the worker sees a normal end and the completion
        /// handler shows whatever dataArrayList holds.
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
            // StartWork's last report passes "Done"; the completion handler sets the message back
            // to empty.
            WorkingMessage = e.Message;
        }

        private void refreshWorker_RunWorkerCompleted(object sender, Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs e)
        {
            try
            {
                WorkingMessage = "";
                // Copied into a fixed array so RefreshListView works from a snapshot; the cast
                // needs every entry to be a FolderData, which StartWork ensures.
                syncDataList = (FolderData[])dataArrayList.ToArray(typeof(FolderData));
                RefreshListView();
                // Clears the wait cursor set by the create, rename and delete paths.
                ShowDefaultCursor();
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
        }

        /// <summary>
        /// Runs on the worker thread, so UI work goes through Invoke: StartWorking first, then the
        /// status bar update.
        /// </summary>
        private void StartWork()
        {
            this.Invoke(new MethodInvoker(StartWorking));

            // Cleared first so folders from an earlier refresh do not remain.
            dataArrayList.Clear();
            // The as cast gives null if the proxy returns another array type; the foreach then
            // throws and refreshWorker_DoWork logs it.
            FolderData[] folderList = FileSystemProxy.GetItemListInFolder(IPAddress, AccessType, "") as FolderData[];
            foreach (FolderData folderData in folderList)
            {
                dataArrayList.Add(folderData);
            }

            // update disk space
            String diskSpace = this.dataArrayList.Count.ToString() + " " + this.UppercaseItemCategoryName + " (Disk Free Space: " + ConfigurationServiceHelper.GetFreeDiskSpace(this.IPAddress) + ")";
            // For 3 folders with the label "Folders" the text reads "3 Folders (Disk Free Space:
            // X)", with X from ConfigurationServiceHelper; it is set here on the worker and
            // applied by StatusBarTextChanged on the UI thread.
            MainForm.StatusBarText = diskSpace;
            this.MainForm.Invoke(new MethodInvoker(this.MainForm.StatusBarTextChanged));
            
            RefreshWorker.ReportProgress(0, 0, "Done");
        }
        #endregion
    }
}
