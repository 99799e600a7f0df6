/*
 * Tree node that, when selected, shows the shared configuration panel for no particular fixture
 * and puts that panel's menu in the main form; right clicks go to the same panel.
 */
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for AllConfigurationTreeNode.
	/// </summary>
	internal class AllConfigurationTreeNode : ValvinixTreeNode
	{
		private AllConfigurationContentControl contentControl;

		public AllConfigurationTreeNode(AllConfigurationContentControl controlToUse)
			: base("All Configuration", IconImageListControl.FolderIcon, IconImageListControl.FolderIcon)
		{
			contentControl = controlToUse;
		}

		override public void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
			contentControl.ShowContextMenu(this.TreeView, mouseClickLocation);
		}

		public override void Select(MainForm parentForm)
		{
			// Cleared before the refresh so the panel is not scoped to a fixture left over from an
			// earlier selection.
			contentControl.FixtureData = null;
			contentControl.StartRefresh();
			contentControl.BringToFront();

			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );
		}
	}
}
