/*
 * Top "All Fixtures" node. Selecting it points the fixture list control at this node, reloads the
 * fixture list, brings the control to the front and installs its menu; right clicks and
 * right-panel refresh go to that control too.
 */
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for RootTreeNode.
	/// </summary>
	internal class RootTreeNode : ValvinixTreeNode
	{
		private FixtureListViewControl contentControl;

		public RootTreeNode(FixtureListViewControl contentControlToUse)
			: base("All Fixtures", IconImageListControl.ValvinixIcon, IconImageListControl.ValvinixIcon)
		{
			this.contentControl = contentControlToUse;
		}

		override public void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
			contentControl.ShowContextMenu(this.TreeView, mouseClickLocation);
		}

		public override void Select(MainForm parentForm)
		{
			contentControl.TreeNode = this;
			contentControl.RefreshFixtureList();
			contentControl.BringToFront();

			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );
		}

		public override void RefreshRightPanel()
		{
			contentControl.RefreshFixtureList();
		}
	}
}
