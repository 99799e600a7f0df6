/*
 * File tree node for a public server folder. It reports Public access and, unlike the private
 * variant, passes copy and paste of the right panel to the shared file list control.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Utility;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for PublicFileTreeNode.
	/// </summary>
	internal class PublicFileTreeNode : FileTreeNode
	{
		public PublicFileTreeNode(ContentService.FolderData folderData, FileListViewControl controlToUse)
			: base(GetTextFromFolderData(folderData), folderData, controlToUse)
		{}

		public override void CopyRightPanel()
		{
			ContentControl.CopySelectedItemListToClipboard();
		}

		public override void PasteRightPanel()
		{
			ContentControl.PasteClipboard();
		}

		internal bool IsOurFolder(ContentService.FolderData folderToTest)
		{
			return (0 == this.Text.CompareTo(GetTextFromFolderData(folderToTest)));
		}

		public static string GetTextFromFolderData( ContentService.FolderData folderToUse )
		{
			// Always appends the Dmx, zero included: Name "Logos" with Dmx 0 gives "Logos (0)".
			// IsOurFolder compares this text with the node's own.
			return string.Format("{0} ({1})", folderToUse.Name, folderToUse.Dmx);
		}

		protected override ContentService.AccessType NodeAccessType
		{
			get
			{
				return ContentService.AccessType.Public;
			}
		}
	}
}
