/*
 * "User Media" folder node whose children come from the content service's public folder list for
 * the owning fixture, one PublicFileTreeNode per folder. Refresh drops children whose text matches
 * no listed folder, including children of any other type, and adds nodes for folders whose text is
 * missing. The placeholder left by FixtureTreeNode.Refresh is therefore removed on the next
 * Refresh.
 */
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for PublicFolderTreeNode.
	/// </summary>
	internal class PublicFolderTreeNode : RemoteFolderTreeNode
	{	
		public PublicFolderTreeNode(RemoteFolderListViewControl controlToUse, FileListViewControl fileListControlToUse)
			: base("User Media", controlToUse, fileListControlToUse)
		{}

		protected override ContentService.FolderData[] GetFolderDataListFromServer(string serverIPAddress)
		{
			return Services.GetContentService(serverIPAddress).GetPublicFolderDataList();
		}
    
		protected override void AddMissingSubnodes(FileListViewControl fileListViewControl, ContentService.FolderData[] folderDataList)
		{
			foreach ( ContentService.FolderData folderDataToUse in folderDataList )
			{
				// The text includes the Dmx, so folders differing only in Dmx get separate nodes,
				// while equal name and Dmx share one.
				if ( !DoesNodeHaveSubEntryWithText( PublicFileTreeNode.GetTextFromFolderData( folderDataToUse ) ) )
				{
					PublicFileTreeNode treeNode = new PublicFileTreeNode(folderDataToUse, fileListViewControl);

					this.Nodes.Add( treeNode );
				}
			}
		}

		protected override void CleanInvalidSubnodes( ContentService.FolderData[] folderDataList )
		{
			int nodeIndex = 0;

			while ( nodeIndex < this.Nodes.Count )
			{
				PublicFileTreeNode currentFileTreeNode = this.Nodes[nodeIndex] as PublicFileTreeNode;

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
					// Kept nodes advance the index; a removal shifts the next child into the
					// current slot instead.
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
				return ContentService.AccessType.Public;

			}
		}

		public PublicFileTreeNode FindNodeForFolder( string absolutePathOfFolderToSelect)
		{
			foreach (TreeNode treeNode in this.Nodes )
			{
				PublicFileTreeNode fileTreeNode = treeNode as PublicFileTreeNode;

				if ( fileTreeNode != null && treeNode != null )
				{
					ContentService.FolderData fileTreeNodeFolder = fileTreeNode.FolderData;

					// Direct children only, with an exact path match; ExpandAll then opens this
					// node and everything beneath it.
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
