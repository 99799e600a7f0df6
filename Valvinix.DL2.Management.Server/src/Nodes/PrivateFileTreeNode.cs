/*
 * File tree node for a private server folder. It reports Private access and, unlike the public
 * variant, keeps the base no-op copy and paste. Its text carries the Dmx only when that number is
 * above zero.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for PrivateFileTreeNode.
	/// </summary>
	internal class PrivateFileTreeNode : FileTreeNode
	{
		public PrivateFileTreeNode(ContentService.FolderData folderData, FileListViewControl controlToUse)
			: base(GetTextFromFolderData(folderData), folderData, controlToUse)
		{}

		internal bool IsOurFolder(ContentService.FolderData folderToTest)
		{
			return (0 == this.Text.CompareTo(GetTextFromFolderData(folderToTest)));
		}

		public static string GetTextFromFolderData( ContentService.FolderData folderToUse )
		{
			// With Name "Logos", Dmx 5 gives "Logos (5)", while Dmx 0 or below gives just "Logos".
			if ( folderToUse.Dmx > 0 )
			{
				return string.Format("{0} ({1})", folderToUse.Name, folderToUse.Dmx);
			}
			else
			{
				return folderToUse.Name;
			}
		}

		protected override ContentService.AccessType NodeAccessType
		{
			get
			{
				return ContentService.AccessType.Private;
			}
		}
	}
}
