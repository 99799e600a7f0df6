/*
 * "Stock Media" folder node whose children come from the content service's private folder list for
 * the owning fixture. Each listed folder becomes a PrivateFileTreeNode. Refresh keeps children
 * whose text matches a listed folder, drops the rest and adds nodes for folders whose text is
 * missing. FindNodeForFolder looks up a direct child by absolute path.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Utility;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for PrivateFolderTreeNode.
	/// </summary>
	internal class PrivateFolderTreeNode : RemoteFolderTreeNode
	{	
		public PrivateFolderTreeNode(RemoteFolderListViewControl controlToUse, FileListViewControl fileListControlToUse)
			: base("Stock Media", controlToUse, fileListControlToUse)
		{
		}

		protected override ContentService.FolderData[] GetFolderDataListFromServer(string serverIPAddress)
		{
			return Services.GetContentService(serverIPAddress).GetPrivateFolderDataList();
		}

		protected override void AddMissingSubnodes(FileListViewControl fileListViewControl, ContentService.FolderData[] folderDataList)
		{
			foreach ( ContentService.FolderData folderDataToUse in folderDataList )
			{
				// Deduplicated by displayed text, so of two folders giving the same text only the
				// first gets a node.
				if ( !DoesNodeHaveSubEntryWithText( PrivateFileTreeNode.GetTextFromFolderData( folderDataToUse ) ) )
				{
					PrivateFileTreeNode treeNode = new PrivateFileTreeNode(folderDataToUse, fileListViewControl);

					this.Nodes.Add( treeNode );
				}
			}
		}

		protected override void CleanInvalidSubnodes( ContentService.FolderData[] folderDataList )
		{
			int nodeIndex = 0;

			while ( nodeIndex < this.Nodes.Count )
			{
				// Children of any other type stay marked invalid and are removed.
				PrivateFileTreeNode currentFileTreeNode = this.Nodes[nodeIndex] as PrivateFileTreeNode;

				bool nodeIsInvalid = true;

				if ( currentFileTreeNode != null )
				{
					foreach ( ContentService.FolderData folderData in folderDataList )
					{
						if ( currentFileTreeNode.IsOurFolder( folderData ) )
						{
							nodeIsInvalid = false;
						}
					}
				}

				if ( nodeIsInvalid )
				{
					// Only kept nodes advance the index, because Remove shifts the next child into
					// the current slot.
					this.Nodes[nodeIndex].Remove();
				}
				else
				{
					++nodeIndex;
				}
			}
		}

		protected override ContentService.AccessType NodeAccessType
		{
			get
			{
				return ContentService.AccessType.Private;
			}
		}

		public PrivateFileTreeNode FindNodeForFolder( string absolutePathOfFolderToSelect)
		{
			foreach (TreeNode treeNode in this.Nodes )
			{
				PrivateFileTreeNode fileTreeNode = treeNode as PrivateFileTreeNode;

				if ( fileTreeNode != null )
				{
					ContentService.FolderData fileTreeNodeFolder = fileTreeNode.FolderData;

					// Only direct children are searched, with an exact ordinal path comparison. On
					// a match, the whole subtree below this node is expanded.
					if ( fileTreeNodeFolder.AbsolutePath == absolutePathOfFolderToSelect )
					{
						this.ExpandAll();

						return fileTreeNode;
					}
				}
			}

			return null;
		}
	}
}
