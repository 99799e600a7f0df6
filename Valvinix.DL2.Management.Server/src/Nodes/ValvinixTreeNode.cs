/*
 * Common base for the application's tree nodes. Each must show its own context menu and react to
 * selection, while right-panel refresh, copy and paste default to doing nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Server.Control;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for ValvinixTreeNode.
	/// </summary>
	internal abstract class ValvinixTreeNode : System.Windows.Forms.TreeNode
	{
		public abstract void ShowContextMenu(Point mouseClickLocation);
		public abstract void Select(MainForm parentForm);

		protected ValvinixTreeNode(string text, int imageIndex, int selectedImageIndex)
			: base(text, imageIndex, selectedImageIndex)
		{}

		public ContentService.FixtureData GetFixtureData()
		{
			TreeNode currentNode;

			currentNode = this;

			// Starts at this node, so a FixtureTreeNode returns its own data. Reaching the root
			// without a fixture gives null.
			while ( !(currentNode is FixtureTreeNode) )
			{
				if (currentNode.Parent == null)
				{
					return null;
				}

				currentNode = currentNode.Parent;
			}

			return ((FixtureTreeNode)currentNode).FixtureData;
		}

		public virtual void RefreshRightPanel()
		{}

		public virtual void CopyRightPanel()
		{}

		public virtual void PasteRightPanel()
		{}
	}
}
