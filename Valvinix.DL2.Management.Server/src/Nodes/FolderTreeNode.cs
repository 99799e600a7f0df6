/*
 * Base for folder nodes whose children a subclass rebuilds in Refresh. It adds a lookup of
 * children by displayed text and a helper that wraps Refresh in a wait cursor.
 */
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Nodes
{
    /// <summary>
    /// Summary description for FolderTreeNode.
    /// </summary>
    internal abstract class FolderTreeNode : ValvinixTreeNode
    {
        public abstract void Refresh();

        protected FolderTreeNode(string text, int imageIndex, int selectedImageIndex)
            : base(text, imageIndex, selectedImageIndex)
        { }

        /// <summary>
        /// Matches by displayed text, not by path, so two folders with the same shown name count as
        /// one.
        /// </summary>
        protected bool DoesNodeHaveSubEntryWithText(string textToSearchFor)
        {
            foreach ( TreeNode node in Nodes )
            {
                if ( textToSearchFor.CompareTo( node.Text ) == 0 )
                {
                    return true;
                }
            }

            return false;
        }

        protected void DisplayWaitCursorAndRefresh()
        {
            TreeView.TopLevelControl.Cursor = Cursors.WaitCursor;

            // Lets the wait cursor paint before Refresh blocks the UI thread; the second DoEvents
            // does the same for the restored cursor.
            Application.DoEvents();

            this.Refresh();

            TreeView.TopLevelControl.Cursor = Cursors.Default;

            Application.DoEvents();
        }
    }
}
