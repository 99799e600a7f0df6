/*
 * Base for tree nodes that stand for one server folder of a fixture. Selecting one hands three
 * things to the shared file list control: the owning fixture, found by walking up the tree; the
 * folder data; and the subclass's access type. It then swaps in that control's menu. Refresh and
 * right click go to the same control.
 */
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for FileTreeNode.
	/// </summary>
	internal abstract class FileTreeNode : ValvinixTreeNode
	{
		private FileListViewControl contentControl;
		private ContentService.FolderData folderData;

		public FileTreeNode(string text, ContentService.FolderData folderDataArg, FileListViewControl controlToUse)
			: base(text, IconImageListControl.FolderIcon, IconImageListControl.FolderIcon)
		{
			this.contentControl = controlToUse;
			this.folderData = folderDataArg;
		}
        
		public ContentService.FolderData FolderData
		{
			get
			{
				return this.folderData;
			}
		}

		protected FileListViewControl ContentControl
		{
			get
			{
				return this.contentControl;
			}
		}
        
		override public void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
			ContentControl.ShowContextMenu(this.TreeView, mouseClickLocation);
		}

		public override void Select(MainForm parentForm)
		{
			ContentControl.SetAsActiveControl(GetFixtureData(), this.FolderData, this.NodeAccessType);
			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );
		}
        
		/// <summary>
		/// Private folders report Private, public ones Public.
		/// </summary>
		protected abstract ContentService.AccessType NodeAccessType { get; }

		/// <summary>
		/// Refreshes only the list on the right; this node's place in the tree and its folder data
		/// stay as they are.
		/// </summary>
		public override void RefreshRightPanel()
		{
			ContentControl.StartRefresh();
		}
	}
}
