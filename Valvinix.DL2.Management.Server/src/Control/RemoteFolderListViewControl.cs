/*
 * Lists the folders of the server described by FixtureData, through a RemoteFolderProxy addressed
 * by the fixture's IP address. AccessType decides which menu items ResetUi shows on the template
 * items that GetMenuItems later clones. DMX changes go through ChangeDmx, which runs the proxy
 * call, then refreshes the list and the tree node. Dropped local folders are posted with
 * BeginInvoke to CopyFolderFileList, which creates each folder on the server and copies its media
 * files in a modal CopyFilesProgressDialog. FixtureData has to be set before anything reads
 * IPAddress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Server.Nodes;
using Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// The list of a server's public ("User Media") or private folders. Public folders can be
	/// created, renamed, deleted, given DMX values, and filled by dropping local folders on the
	/// list; both kinds can be copied out. A double click opens the folder's files.
	/// </summary>
	internal class RemoteFolderListViewControl : FolderListViewControl
	{
		/// <summary>
		/// Null until the FixtureData setter runs; IPAddress, Drop and the copy dereference it.
		/// </summary>
		private FixtureData fixtureData;
		private AccessType accessType = AccessType.Public;
		private readonly RemoteFolderProxy proxy = new RemoteFolderProxy();

		/// <summary>
		/// These DMX items and the separator are templates: their click handlers are wired once in
		/// the constructor, and GetMenuItems hands out clones of them.
		/// </summary>
		private MenuItem editDmxMenuItem = new MenuItem();
		private MenuItem autoSetDmxMenuItem = new MenuItem();
		private MenuItem resetDmxMenuItem = new MenuItem();
		private MenuItem autoSetAllDmxMenuItem = new MenuItem();
		private MenuItem resetAllDmxMenuItem = new MenuItem();
		private MenuItem sep3MenuItem = new MenuItem();

		public RemoteFolderListViewControl()
		{
			this.editDmxMenuItem.Text = "Edit DMX";
			this.editDmxMenuItem.Click += new EventHandler(this.editDmxMenuItem_Click);
			this.autoSetDmxMenuItem.Text = "AutoSet DMX";
			this.autoSetDmxMenuItem.Click += new EventHandler(this.autoSetDmxMenuItem_Click);
			this.resetDmxMenuItem.Text = "Reset DMX";
			this.resetDmxMenuItem.Click += new EventHandler(this.resetDmxMenuItem_Click);
			this.autoSetAllDmxMenuItem.Text = "AutoSet All DMX";
			this.autoSetAllDmxMenuItem.Click += new EventHandler(this.autoSetAllDmxMenuItem_Click);
			this.resetAllDmxMenuItem.Text = "Reset All DMX";
			this.resetAllDmxMenuItem.Click += new EventHandler(this.resetAllDmxMenuItem_Click);
			this.sep3MenuItem.Text = "-";
			// Drop posts this delegate with BeginInvoke, so the copy runs later on the UI thread
			// rather than inside the drop event.
			this.copyItemFileListDelegate = new CopyItemFileListDelegate(this.CopyFolderFileList);
		}

		public FixtureData FixtureData
		{
			get { return fixtureData; }
			set { fixtureData = value; }
		}

		public override AccessType AccessType
		{
			get { return accessType; }
			set { accessType = value; }
		}

		protected override IFileSystemFolderProxy FileSystemProxy
		{
			get { return proxy; }
		}

		protected override string IPAddress
		{
			get { return fixtureData.IpAddress; }
		}

		protected override string LowercaseItemCategoryName
		{
			get { return "folder"; }
		}

		private bool IsPublic
		{
			get { return accessType == AccessType.Public; }
		}

		/// <summary>
		/// Private folders can only be refreshed and copied out.
		/// </summary>
		public override void ResetUi()
		{
			ListView.Items.Clear();
			foreach (MenuItem menuItem in new MenuItem[] { newFolderMenuItem, RenameMenuItem, DeleteMenuItem, PasteMenuItem, Sep2MenuItem,
				editDmxMenuItem, autoSetDmxMenuItem, resetDmxMenuItem, autoSetAllDmxMenuItem, resetAllDmxMenuItem, sep3MenuItem })
			{
				// Visibility is set on the templates, so clones made later by GetMenuItems inherit
				// it.
				menuItem.Visible = IsPublic;
			}
		}

		protected override MenuItem[] GetMenuItems()
		{
			PrepareMenuItemsForShow();
			return new MenuItem[] {
				RefreshMenuItem.CloneMenu(),
				Sep1MenuItem.CloneMenu(),
				newFolderMenuItem.CloneMenu(),
				RenameMenuItem.CloneMenu(),
				DeleteMenuItem.CloneMenu(),
				Sep2MenuItem.CloneMenu(),
				editDmxMenuItem.CloneMenu(),
				autoSetDmxMenuItem.CloneMenu(),
				resetDmxMenuItem.CloneMenu(),
				autoSetAllDmxMenuItem.CloneMenu(),
				resetAllDmxMenuItem.CloneMenu(),
				sep3MenuItem.CloneMenu(),
				CopyMenuItem.CloneMenu(),
				PasteMenuItem.CloneMenu()
			};
		}

		protected override void PrepareMenuItemsForShow()
		{
			base.PrepareMenuItemsForShow();
			// Edit needs exactly one folder because it edits a single value; AutoSet and Reset
			// take any number of selected folders. The "All" items are not tied to the selection.
			editDmxMenuItem.Enabled = (SelectedItemCount == 1);
			autoSetDmxMenuItem.Enabled = (SelectedItemCount > 0);
			resetDmxMenuItem.Enabled = (SelectedItemCount > 0);
		}

		public override void AddData(FileSystemEntryData folderData)
		{
			// The cast throws if the entry is not a FolderData.
			FolderData folder = (FolderData)folderData;
			ListViewItem item = new ListViewItem(new string[] {
				folder.Name,
				folder.Dmx.ToString(),
				folder.FileCount.ToString(),
				folder.Date.ToString() }, IconImageListControl.FolderIcon);
			item.Tag = folder;
			ListView.Items.Add(item);
		}

		/// <summary>
		/// Each dropped local folder becomes a public folder of the same name, and its media files
		/// are copied into it.
		/// </summary>
		protected override void Drop(IDataObject data)
		{
			// Drops are ignored on private lists or when CanDrop refuses the data.
			if (!IsPublic || !CanDrop(data))
			{
				return;
			}
			List<string> folderList = new List<string>();
			// Only directories are kept, so dropped files are ignored; when no directory remains,
			// nothing is posted.
			foreach (string path in (string[])data.GetData(DataFormats.FileDrop, true))
			{
				if (Directory.Exists(path))
				{
					folderList.Add(path);
				}
			}
			if (folderList.Count > 0)
			{
				BeginInvoke(copyItemFileListDelegate, new object[] { folderList.ToArray(), fixtureData.PublicFolderShare });
			}
		}

		protected override void CopyFolderFileList(string[] folderFileList, string destinationFolder)
		{
			foreach (string folder in folderFileList)
			{
				// The trailing separator is trimmed so that "C:\Clips\" yields "Clips" and not an
				// empty name.
				string folderName = Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
				List<string> fileList = new List<string>();
				foreach (string file in Directory.GetFiles(folder))
				{
					Match match = Regex.Match(Path.GetFileName(file), fixtureData.MediaFileFilterRegex);
					// The match must end at the end of the name. With a pattern such as mpg,
					// "clip.mpg" matches at index 5 with length 3 (5 + 3 = 8, the name length) and
					// is kept, while "clip.mpg.bak" ends at 8 of 12 and is skipped.
					if (match.Success && (match.Index + match.Length) == Path.GetFileName(file).Length)
					{
						fileList.Add(file);
					}
				}
				try
				{
					// If creating a folder fails, the loop stops. That folder and the ones after
					// it are not copied, but the list and tree are still refreshed.
					proxy.CreateNewItem(IPAddress, folderName);
				}
				catch (Exception exception)
				{
					ShowErrorMessageBox("Create failed", exception);
					break;
				}
				CopyFilesProgressDialog dialog = new CopyFilesProgressDialog();
				// Overwriting is off, so an existing file makes the dialog ask the user.
				dialog.SetDestinationFolderAndFileListToCopy(destinationFolder + "\\" + folderName, fileList.ToArray(), false);
				// ShowDialog blocks, so the folders are copied one after another.
				dialog.ShowDialog(this);
			}
			StartRefresh();
			RefreshTreeNode();
		}

		protected override void listView_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key acts only on public lists with a selection; one item uses the
			// single-item overload, several use the list overload.
			if (e.KeyCode == Keys.Delete && IsPublic && SelectedItemCount > 0)
			{
				if (SelectedItemCount == 1)
				{
					DeleteItem(FirstSelectedItem);
				}
				else
				{
					DeleteItem(GetSelectedItemList());
				}
			}
		}

		/// <summary>
		/// Selects the folder's own node in the tree, which shows its files.
		/// </summary>
		protected override void listView_DoubleClick(object sender, EventArgs e)
		{
			FolderData folderData = FirstSelectedItem;
			if (folderData == null)
			{
				return;
			}
			// Only public and private folder tree nodes can find the child node; under any other
			// node the double click does nothing.
			TreeNode folderNode = null;
			if (TreeNode is PublicFolderTreeNode)
			{
				folderNode = ((PublicFolderTreeNode)TreeNode).FindNodeForFolder(folderData.AbsolutePath);
			}
			else if (TreeNode is PrivateFolderTreeNode)
			{
				folderNode = ((PrivateFolderTreeNode)TreeNode).FindNodeForFolder(folderData.AbsolutePath);
			}
			if (folderNode != null)
			{
				MainForm.SelectedNode = folderNode;
			}
		}

		/// <summary>
		/// Runs one DMX change, then shows the new values in the list and the tree.
		/// </summary>
		private void ChangeDmx(string failureText, MethodInvoker change)
		{
			// On failure the refresh is skipped, the default cursor is restored and the error is
			// shown. On success this method leaves the cursor as it is.
			try
			{
				ShowWaitCursor();
				change();
				StartRefresh();
				RefreshTreeNode();
			}
			catch (Exception exception)
			{
				ShowDefaultCursor();
				ShowErrorMessageBox(failureText, exception);
			}
		}

		private void editDmxMenuItem_Click(object sender, EventArgs e)
		{
			FolderData folderData = FirstSelectedItem;
			EditDmxDialog dialog = new EditDmxDialog();
			dialog.Dmx = folderData.Dmx;
			// Cancel, or an unchanged value, makes no server call.
			if (dialog.ShowDialog(this) != DialogResult.OK || dialog.Dmx == folderData.Dmx)
			{
				return;
			}
			// Text that is not a number reaches here as -1.
			if (dialog.Dmx < 0)
			{
				MessageBox.Show("Invalid DMX value.", "Error");
				return;
			}
			ChangeDmx("Edit failed", delegate { proxy.ChangeItemDmx(folderData, dialog.Dmx); });
		}

		private void autoSetDmxMenuItem_Click(object sender, EventArgs e)
		{
			// The selection is read before ChangeDmx runs, so the loop works on the folders
			// selected when the item was clicked.
			FolderData[] folderDataList = GetSelectedItemList();
			ChangeDmx("AutoSet failed", delegate
			{
				foreach (FolderData folderData in folderDataList)
				{
					proxy.AutoSetDmxForItem(folderData);
				}
			});
		}

		private void resetDmxMenuItem_Click(object sender, EventArgs e)
		{
			FolderData[] folderDataList = GetSelectedItemList();
			ChangeDmx("Reset failed", delegate
			{
				foreach (FolderData folderData in folderDataList)
				{
					proxy.ResetDmxForItem(folderData);
				}
			});
		}

		private void autoSetAllDmxMenuItem_Click(object sender, EventArgs e)
		{
			// The selection plays no part here; the call goes to the fixture's address with an
			// empty string as the folder argument.
			ChangeDmx("AutoSet failed", delegate { proxy.AutoSetDmxForFolder(IPAddress, ""); });
		}

		private void resetAllDmxMenuItem_Click(object sender, EventArgs e)
		{
			ChangeDmx("Reset failed", delegate { proxy.ResetDmxForFolder(IPAddress, ""); });
		}
	}
}
