/*
 * Fills the inherited file list with the entries of one folder on the local disk. It supplies four
 * columns, a proxy for the local file system and one folder path. That path is returned both as
 * FileSharePath and as TargetFolder, so copies in and out use the same folder. Dropped paths are
 * kept only when IsValidDropFile accepts them. A double click on a subfolder hands the work to the
 * LocalFolderTreeNode of this list, which finds and expands the child node; that node then becomes
 * the main form's selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Nodes;
using Valvinix.DL2.Management.Server.Utility;
using Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// The folders and files of a folder on this machine's own disk (the local server's). Files
	/// can be renamed, deleted, copied out and pasted in; a double click on a folder opens it in
	/// the tree.
	/// </summary>
	internal class LocalFileSystemListViewControl : FileSystemItemListViewControl
	{
		/// <summary>
		/// Stays the empty string until the FolderPath setter runs, and both FileSharePath and
		/// TargetFolder return it.
		/// </summary>
		private string folderPath = "";
		private readonly LocalFileSystemProxy proxy = new LocalFileSystemProxy();

		public LocalFileSystemListViewControl()
		{
			MainMenuItem.Text = "Local Files";
			this.ListView.DoubleClick += new EventHandler(this.listView_DoubleClick);
		}

		public string FolderPath
		{
			set { folderPath = value; }
		}

		protected override ColumnHeader[] GetListViewHeaders()
		{
			return new ColumnHeader[] { NameColumnHeader, TypeColumnHeader, SizeColumnHeader, DateColumnHeader };
		}

		protected override MenuItem[] GetMenuItems()
		{
			// PrepareMenuItemsForShow runs before cloning so the clones carry the enabled states
			// it sets. Refresh is a new item wired to this class's own handler, so Refresh here
			// rebuilds the local drives of the tree.
			PrepareMenuItemsForShow();
			MenuItem refreshMenuItem = new MenuItem(RefreshMenuItem.Text, new EventHandler(this.refreshMenuItem_Click));
			return new MenuItem[] {
				refreshMenuItem,
				Sep1MenuItem.CloneMenu(),
				RenameMenuItem.CloneMenu(),
				DeleteMenuItem.CloneMenu(),
				Sep2MenuItem.CloneMenu(),
				CopyMenuItem.CloneMenu(),
				PasteMenuItem.CloneMenu()
			};
		}

		public override void ResetUi()
		{
			ListView.Items.Clear();
		}

		protected override void AddData(FileSystemContentDataEntry itemData)
		{
			// Folder or file is decided by looking at the disk when the row is added; a path that
			// no longer exists shows as a file.
			bool isFolder = Directory.Exists(itemData.AbsolutePath);
			// The type column is the extension without its dot, e.g. "clip.mpg" gives "mpg"; a
			// name with no extension gives an empty cell. Folders get no size.
			ListViewItem item = new ListViewItem(new string[] {
				itemData.Name,
				isFolder ? "Folder" : Path.GetExtension(itemData.Name).TrimStart('.'),
				isFolder ? "" : GetFormattedFileSizeString(itemData.Size),
				itemData.Date.ToString() }, isFolder ? IconImageListControl.FolderIcon : IconImageListControl.FileIcon);
			item.Tag = itemData;
			ListView.Items.Add(item);
		}

		protected override bool IsPublic
		{
			get { return true; }
		}

		protected override string FileFilterRegularExpression
		{
			get { return ".*"; }
		}

		protected override string FileSharePath
		{
			get { return folderPath; }
		}

		protected override string TargetFolder
		{
			get { return folderPath; }
		}

		protected override string LowercaseItemCategoryName
		{
			get { return "file"; }
		}

		protected override string UppercaseItemCategoryName
		{
			get { return "Items"; }
		}

		protected override IFileSystemProxy FileSystemProxy
		{
			get { return proxy; }
		}

		/// <summary>
		/// The local server's address, which gives the free disk space.
		/// </summary>
		protected override string IPAddress
		{
			get { return MainClass.ClientIpAddress; }
		}

		protected override string[] FilterOutInvalidFiles(string[] fileList)
		{
			// Keeps the dropped paths in their order and leaves out those IsValidDropFile rejects;
			// an empty input gives an empty array.
			List<string> validFiles = new List<string>();
			foreach (string file in fileList)
			{
				if (IsValidDropFile(file))
				{
					validFiles.Add(file);
				}
			}
			return validFiles.ToArray();
		}

		/// <summary>
		/// Refresh reads the local folders of the tree again as well as this list.
		/// </summary>
		private void refreshMenuItem_Click(object sender, EventArgs e)
		{
			MainForm.RefreshLocalDrives();
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			FileSystemContentDataEntry itemData = FirstSelectedItem;
			LocalFolderTreeNode folderNode = TreeNode as LocalFolderTreeNode;
			// Nothing happens without a selected item, when this list does not belong to a
			// LocalFolderTreeNode, or when the item is a file rather than an existing directory.
			if (itemData == null || folderNode == null || !Directory.Exists(itemData.AbsolutePath))
			{
				return;
			}
			LocalFolderTreeNode childNode = folderNode.FindAndExpandNodeForFolder(itemData.AbsolutePath);
			// When no node is found for the folder, the tree selection stays where it was.
			if (childNode != null)
			{
				MainForm.SelectedNode = childNode;
			}
		}
	}
}
