/*
 * Mirrors a folder of the local file system as a tree node. Refresh lists the folder's subfolders
 * through LocalFileSystemProxy, removes child nodes whose name is no longer listed and adds nodes
 * for new ones. A new subfolder that has subfolders of its own is filled at once. Selecting a node
 * points the local file list control at its path; right-panel refresh, copy and paste go to that
 * control.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Utility;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for LocalFolderTreeNode.
	/// </summary>
	internal class LocalFolderTreeNode : FolderTreeNode
	{	
		/// <summary>
		/// Shared by all instances. A Monitor lock can be re-entered by the same thread, so the
		/// recursive Refresh of a new child does not block itself.
		/// </summary>
		private static object synchronizationObject = new object();

		private LocalFileSystemListViewControl contentControl;
		private string myFolderPath;

		public LocalFolderTreeNode(string folderPathToUse, LocalFileSystemListViewControl controlToUse)
			: base(LocalFileSystemProxy.GetNodeNameForPath(folderPathToUse), IconImageListControl.FolderIcon, IconImageListControl.FolderIcon )
		{
			this.contentControl = controlToUse;
			this.myFolderPath = folderPathToUse;
		}

		public string FolderPath
		{
			get
			{
				return this.myFolderPath;
			}
		}
        
		override public void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
		}

		public override void Select(MainForm parentForm)
		{
			// Node and path are set before ResetUi and StartRefresh so both act on this folder.
			this.contentControl.TreeNode = this;
			this.contentControl.FolderPath = this.FolderPath;

			this.contentControl.ResetUi();
			this.contentControl.StartRefresh();
			this.contentControl.BringToFront();

			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );
		}
        
		override public void Refresh()
		{
			lock ( synchronizationObject )
			{
				// Holds repainting while nodes are removed and added; EndUpdate follows the catch,
				// so it is reached after a failure too.
				this.TreeView.BeginUpdate();

				try
				{
					string[] folderPathList = LocalFileSystemProxy.GetFolderList(FolderPath);

					CleanOutInvalidNodes(folderPathList);
					AddNewNodes(folderPathList);
				}
				catch(Exception ex)
				{
					ex.Equals(null);
					MessageBox.Show("Error communicating with server.");
				}
			
				this.TreeView.EndUpdate();
			}
		}

		private void AddNewNodes( string[] folderPathList )
		{
			foreach ( string folderPathToCheck in folderPathList )
			{
				string nodeNameForFolder = LocalFileSystemProxy.GetNodeNameForPath(folderPathToCheck);

				// Only new folders with subfolders are refreshed, which fills the whole new
				// branch; existing nodes are not refreshed again here.
				if ( LocalFileSystemProxy.DoesPathContainSubfolders( folderPathToCheck ) )
				{
					if ( !DoesNodeHaveSubEntryWithText( nodeNameForFolder ) )
					{
						LocalFolderTreeNode treeNode = new LocalFolderTreeNode(folderPathToCheck, contentControl);

						// Added before its Refresh runs, since Refresh uses TreeView, which is
						// null for a node not in a tree.
						this.Nodes.Add( treeNode );
						treeNode.Refresh();
					}
				}
				else if ( !DoesNodeHaveSubEntryWithText( nodeNameForFolder ) )
				{
					TreeNode treeNode = new LocalFolderTreeNode(folderPathToCheck, contentControl);

					this.Nodes.Add( treeNode );
				}
			}
		}

		/// <summary>
		/// Keeps a child only if its text equals the node name of some listed path. With children
		/// A, B, C and only A and C listed: A is kept (index 1), B is removed so C shifts to index
		/// 1, C is kept, and the loop ends.
		/// </summary>
		private void CleanOutInvalidNodes( string[] folderPathList )
		{
			int nodeIndex = 0;

			while ( nodeIndex < this.Nodes.Count )
			{
				bool nodeIsInvalid = true;

				foreach ( string folderPath in folderPathList )
				{
					string folderName = LocalFileSystemProxy.GetNodeNameForPath(folderPath);

					if ( folderName.CompareTo(this.Nodes[nodeIndex].Text) == 0 )
					{
						nodeIsInvalid = false;
					}
				}

				if ( nodeIsInvalid )
				{
					this.Nodes[nodeIndex].Remove();
				}
				else
				{
					++nodeIndex;
				}
			}
		}

		public override void RefreshRightPanel()
		{
			this.contentControl.StartRefresh();
		}

		public override void CopyRightPanel()
		{
			this.contentControl.CopySelectedItemListToClipboard();
		}

		public override void PasteRightPanel()
		{
			this.contentControl.PasteClipboard();
		}

		/// <summary>
		/// Recursively searches for the node to expand.
		/// </summary>
		/// <param name="folderToSelect">Absolute path to the node to expand, including the node.</param>
		public LocalFolderTreeNode FindAndExpandNodeForFolder(string folderToSelect)
		{
			// Depth first over descendants only, with exact full-path matches. The first match is
			// expanded and returned; null means no loaded descendant matched.
			foreach ( TreeNode treeNode in this.Nodes )
			{
				LocalFolderTreeNode currentLocalFolderTreeNode = treeNode as LocalFolderTreeNode;

				if ( currentLocalFolderTreeNode != null )
				{
					if ( folderToSelect.CompareTo( currentLocalFolderTreeNode.FolderPath ) == 0 )
					{
						currentLocalFolderTreeNode.Expand();

						return currentLocalFolderTreeNode;
					}
					else
					{
						LocalFolderTreeNode selectedNode = currentLocalFolderTreeNode.FindAndExpandNodeForFolder(folderToSelect);

						if ( selectedNode != null )
						{
							return selectedNode;
						}
					}
				}
			}

			return null;
		}
	}
}
