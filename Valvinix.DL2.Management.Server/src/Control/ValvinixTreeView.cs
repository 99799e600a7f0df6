/*
 * Tree view for the management window that sorts nodes with ValvinixTreeNodeSorter, forwards panel
 * commands to the selected node and marks the selected node with a light gray background.
 * lastSelectedTreeNode links the selection handlers: each new selection resets that node's color
 * to the tree's before highlighting the new one. Folder nodes are reloaded before they expand,
 * right clicks select the node under the pointer and open its context menu, and the
 * fixture-stepping methods wrap around among siblings. Exceptions in the event overrides are
 * logged through MemoryLogger instead of propagating.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Nodes;
using Valvinix.DL2.Management.Services.Client.ContentService;
using System.Drawing;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
    internal class ValvinixTreeView : TreeView
    {
        /// <summary>
        /// Node currently painted light gray; it goes back to the tree's BackColor when another
        /// node is highlighted.
        /// </summary>
        private TreeNode lastSelectedTreeNode = null;

        #region Public Methods

        public ValvinixTreeView()
        {
            TreeViewNodeSorter = new ValvinixTreeNodeSorter();
        }

        private void InitializeComponent()
        {
        }
        #endregion
        /// <summary>
        /// DoEvents lets the cursor change appear before the blocking work that follows.
        /// </summary>
        public void ShowWaitCursor()
        {
            this.TopLevelControl.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
        }

        public void ShowDefaultCursor()
        {
            this.TopLevelControl.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        /// <summary>
        /// Looks only one level under each RootTreeNode and takes every child there as a
        /// FixtureTreeNode; the last child whose UniqueNumber matches becomes the selection, which
        /// runs OnAfterSelect. A child of another type makes the cast null, so the exception is
        /// logged and the scan stops.
        /// </summary>
        internal void SelectFixture(FixtureData fixtureData)
        {
            try
            {
                foreach (TreeNode treeNode in this.Nodes)
                {
                    if (treeNode is RootTreeNode)
                    {
                        foreach (TreeNode fixtureNode in treeNode.Nodes)
                        {
                            if (fixtureData.UniqueNumber.CompareTo((fixtureNode as FixtureTreeNode).FixtureData.UniqueNumber) == 0)
                            {
                                this.SelectedNode = fixtureNode;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
        }

        internal void RefreshRightPanel()
        {
            ValvinixTreeNode valvinixTreeNode = this.SelectedNode as ValvinixTreeNode;
            if (valvinixTreeNode != null)
            {
                valvinixTreeNode.RefreshRightPanel();
            }
        }

        internal void CopyRightPanel()
        {
            ValvinixTreeNode valvinixTreeNode = this.SelectedNode as ValvinixTreeNode;
            if (valvinixTreeNode != null)
            {
                valvinixTreeNode.CopyRightPanel();
            }
        }

        internal void PasteRightPanel()
        {
            ValvinixTreeNode valvinixTreeNode = this.SelectedNode as ValvinixTreeNode;
            if (valvinixTreeNode != null)
            {
                valvinixTreeNode.PasteRightPanel();
            }
        }

        /// <summary>
        /// Null unless the selection is a ValvinixTreeNode, otherwise whatever that node returns.
        /// </summary>
        internal FixtureData CurrentFixtureData
        {
            get
            {
                ValvinixTreeNode valvinixTreeNode = this.SelectedNode as ValvinixTreeNode;
                if (valvinixTreeNode != null)
                {
                    return valvinixTreeNode.GetFixtureData();
                }
                return null;
            }
        }

        /// <summary>
        /// Folder nodes reload under a wait cursor, while fixture and root nodes are collapsed
        /// instead; the checks are separate ifs, so a node matching several types gets each action.
        /// </summary>
        internal void RefreshTreeNode(ValvinixTreeNode node)
        {
            try
            {
                if (node is RemoteFolderTreeNode)
                {
                    ShowWaitCursor();
                    (node as RemoteFolderTreeNode).Refresh();
                    ShowDefaultCursor();
                }

                if (node is LocalFolderTreeNode)
                {
                    ShowWaitCursor();
                    (node as LocalFolderTreeNode).Refresh();
                    ShowDefaultCursor();
                }

                if (node is FixtureTreeNode)
                {
                    node.Collapse();
                }

                if (node is RootTreeNode)
                {
                    node.Collapse();
                }
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
        }


        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            try
            {
                ValvinixTreeNode node = e.Node as ValvinixTreeNode;
                // A null node, meaning one that is not a ValvinixTreeNode, throws here and is
                // logged, so the highlight is not updated.
                node.Select(this.TopLevelControl as MainForm);

                // The reset has its own try, so a failure on the old node still lets the new one
                // be highlighted.
                if (lastSelectedTreeNode != null)
                {
                    try
                    {
                        lastSelectedTreeNode.BackColor = this.BackColor;
                    }
                    catch (Exception exception)
                    {
                        MemoryLogger.LogWriteException(exception);
                    }
                }
                this.SelectedNode.BackColor = Color.LightGray;
                lastSelectedTreeNode = this.SelectedNode;
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
            // Called after the highlight, so AfterSelect subscribers run once node.Select has
            // finished.
            base.OnAfterSelect(e);
        }


        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            try
            {
                ValvinixTreeNode node = e.Node as ValvinixTreeNode;
                // Only FolderTreeNode kinds are refreshed, so their children are current when
                // shown; the base call still raises BeforeExpand if the refresh fails.
                if (node is FolderTreeNode)
                {
                    RefreshTreeNode(node);
                }
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
            base.OnBeforeExpand(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    Point p = new Point(e.X, e.Y);
                    TreeNode rightClickedTreeNode = this.GetNodeAt(p);

                    if (rightClickedTreeNode != null)
                    {
                        // Selecting first runs OnAfterSelect, so the menu opens for the clicked
                        // node with it already selected and highlighted.
                        this.SelectedNode = rightClickedTreeNode;
                        ValvinixTreeNode valvinixTreeNode = rightClickedTreeNode as ValvinixTreeNode;
                        if (valvinixTreeNode != null)
                        {
                            valvinixTreeNode.ShowContextMenu(p);
                        }
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    Point p = new Point(e.X, e.Y);
                    TreeNode leftClickedTreeNode = this.GetNodeAt(p);

                    // Clicking the node that is already selected raises no AfterSelect, so a
                    // repeat click on "User Warps" reruns Select and the highlight here by hand;
                    // the match is by display text.
                    if (leftClickedTreeNode != null && lastSelectedTreeNode != null && leftClickedTreeNode.Text == "User Warps" && lastSelectedTreeNode.Text == "User Warps")
                    {
                        ValvinixTreeNode valvinixTreeNode = leftClickedTreeNode as ValvinixTreeNode;
                        valvinixTreeNode.Select(this.TopLevelControl as MainForm);
                        if (lastSelectedTreeNode != null)
                        {
                            try
                            {
                                lastSelectedTreeNode.BackColor = this.BackColor;
                            }
                            catch (Exception exception)
                            {
                                MemoryLogger.LogWriteException(exception);
                            }
                        }
                        this.SelectedNode.BackColor = Color.LightGray;
                        lastSelectedTreeNode = this.SelectedNode;
                    
                    }
                }
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Needs a selected node that has a parent; from the first sibling it wraps to the last, so
        /// with three siblings the first moves to the third.
        /// </summary>
        public void SelectPreviousFixture()
        {
            if (SelectedNode.PrevNode == null)
            {
                TreeNodeCollection treeNodeCollection = this.SelectedNode.Parent.Nodes;
                this.SelectedNode = treeNodeCollection[treeNodeCollection.Count - 1];
            }
            else
            {
                this.SelectedNode = this.SelectedNode.PrevNode;
            }
        }

        /// <summary>
        /// Mirror of SelectPreviousFixture: from the last sibling it wraps to the first.
        /// </summary>
        public void SelectNextFixture()
        {
            if (SelectedNode.NextNode == null)
            {
                this.SelectedNode = this.SelectedNode.Parent.Nodes[0];
            }
            else
            {
                this.SelectedNode = this.SelectedNode.NextNode;
            }
        }
    }
}
