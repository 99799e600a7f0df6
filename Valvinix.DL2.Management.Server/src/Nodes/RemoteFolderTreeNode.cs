/*
 * Base for folder nodes whose children come from the owning fixture's content service. Selecting
 * one gives the remote folder list control this node, its fixture and the subclass access type,
 * then refreshes and shows it and swaps the menu. It then syncs the child nodes under a wait
 * cursor. Subclasses supply the server query, the access type and the cleanup and add steps.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for RemoteFolderTreeNode.
	/// </summary>
	internal abstract class RemoteFolderTreeNode : FolderTreeNode
	{
		/// <summary>
		/// Right panel for this node; the second control is handed to the file nodes that
		/// subclasses create.
		/// </summary>
		private RemoteFolderListViewControl contentControl;
		private FileListViewControl fileListViewControl;

		public RemoteFolderTreeNode(string textToUse, RemoteFolderListViewControl controlToUse, FileListViewControl fileListControlToUse)
			: base(textToUse, IconImageListControl.FolderIcon, IconImageListControl.FolderIcon)
		{
			contentControl = controlToUse;
			fileListViewControl = fileListControlToUse;
		}

		public override void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
			contentControl.ShowContextMenu(this.TreeView, mouseClickLocation);
		}

		public override void RefreshRightPanel()
		{
			contentControl.StartRefresh();
		}

		public override void Select(MainForm parentForm)
		{
			contentControl.TreeNode = this;
			contentControl.FixtureData = GetFixtureData();
			contentControl.AccessType = NodeAccessType;

			contentControl.ResetUi();
			contentControl.StartRefresh();
			contentControl.BringToFront();

			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );

			DisplayWaitCursorAndRefresh();
		}
        
		override public void Refresh()
		{
			try
			{
				// Fetched before any change. A failure here, including a missing fixture ancestor,
				// only shows the message and leaves the children as they were.
				ContentService.FolderData[] folderDataList = GetFolderDataListFromServer( GetFixtureData().IpAddress );

				CleanInvalidSubnodes(folderDataList);
				AddMissingSubnodes( fileListViewControl, folderDataList );
			}
			catch(Exception ex)
			{
				ex.Equals(null);
				MessageBox.Show("Error communicating with server.");
			}
		}

		protected abstract ContentService.FolderData[] GetFolderDataListFromServer( string serverIPAddress );
		protected abstract ContentService.AccessType NodeAccessType { get; }
		protected abstract void AddMissingSubnodes(FileListViewControl fileListControlToUse, ContentService.FolderData[] folderDataList);
		protected abstract void CleanInvalidSubnodes( ContentService.FolderData[] folderDataList );
	}
}
