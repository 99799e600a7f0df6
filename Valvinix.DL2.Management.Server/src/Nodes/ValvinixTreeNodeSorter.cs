/*
 * Orders tree nodes. File nodes sort by Dmx, or by name when both Dmx values are zero; fixture
 * nodes sort by FixtureId, or by name when the ids match. Any other pairing, including a file node
 * against a fixture node, compares as equal.
 */
using System;
using System.Collections;

namespace Valvinix.DL2.Management.Server.Nodes
{
	internal class ValvinixTreeNodeSorter : IComparer
	{	
		#region IComparer Members

		public int Compare(object x, object y)
		{
			FileTreeNode leftSideFileTreeNode = x as FileTreeNode;

			if ( leftSideFileTreeNode != null )
			{
				FileTreeNode rightSideFileTreeNode = y as FileTreeNode;

				if ( rightSideFileTreeNode != null )
				{
					if ( leftSideFileTreeNode.FolderData.Dmx == 0 && rightSideFileTreeNode.FolderData.Dmx == 0 )
					{
						return leftSideFileTreeNode.FolderData.Name.CompareTo( (rightSideFileTreeNode).FolderData.Name );
					}
					else
					{
						// Difference of the Dmx values: 3 against 7 gives -4, and 0 against 5
						// gives -5, so a zero-Dmx folder sorts before numbered ones.
						return leftSideFileTreeNode.FolderData.Dmx - rightSideFileTreeNode.FolderData.Dmx;
					}
				}
			}
			else
			{
				FixtureTreeNode lefSideFixtureTreeNode = x as FixtureTreeNode;

				if ( lefSideFixtureTreeNode != null )
				{
					FixtureTreeNode rightSideFixtureTreeNode = y as FixtureTreeNode;

					if ( rightSideFixtureTreeNode != null )
					{
						if ( lefSideFixtureTreeNode.FixtureData.FixtureId == rightSideFixtureTreeNode.FixtureData.FixtureId )
						{
							return lefSideFixtureTreeNode.FixtureData.FixtureName.CompareTo( rightSideFixtureTreeNode.FixtureData.FixtureName );
						}
						else
						{
							return lefSideFixtureTreeNode.FixtureData.FixtureId - rightSideFixtureTreeNode.FixtureData.FixtureId;
						}
					}
				}
			}

			return 0;
		}

		#endregion

	}
}
