/*
 * Tree node for one fixture, holding the fixture data that descendant nodes read through
 * GetFixtureData. Selecting it expands it, points the configuration panel at this fixture,
 * refreshes and shows that panel and installs its menu. Refresh clears each public folder child
 * back to a placeholder when the given fixture is this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ContentService = Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Server.Control;

namespace Valvinix.DL2.Management.Server.Nodes
{
	/// <summary>
	/// Summary description for FixtureTreeNode.
	/// </summary>
	internal class FixtureTreeNode : ValvinixTreeNode
	{
		private ContentService.FixtureData fixtureData;
		private readonly ConfigurationContentControl contentControl;

		/// <summary>
		/// The icon is picked from the fixture model and is the same for the normal and selected
		/// states.
		/// </summary>
		public FixtureTreeNode(string text, ContentService.FixtureData fixtureDataArg, ConfigurationContentControl contentControlToUse)
			: base(text, IconImageListControl.GetFixtureIcon( fixtureDataArg.Model ), IconImageListControl.GetFixtureIcon( fixtureDataArg.Model ))
		{
			this.fixtureData = fixtureDataArg;
			this.contentControl = contentControlToUse;
		}

		/// <summary>
		/// Retargets this node in place to another fixture; its children and icon are left as they
		/// are.
		/// </summary>
		public void SelectNewFixture(string newText, ContentService.FixtureData newFixtureData)
		{
			this.Text = newText;
			this.fixtureData = newFixtureData;
		}

		override public void ShowContextMenu(System.Drawing.Point mouseClickLocation)
		{
			/* nothing happens with right mouse click on devices */
		}

		public ContentService.FixtureData FixtureData
		{
			get
			{
				return this.fixtureData;
			}
		}

		public override void Select(MainForm parentForm)
		{
			Expand(); //expand fixture node (uses lazy load so we don't load up the children until the use requests it)

			this.contentControl.FixtureData = GetFixtureData();
			this.contentControl.StartRefresh();
			this.contentControl.BringToFront();

			parentForm.ChangeContextSpecificMainMenu( contentControl.MainMenuItem );
		}

		public void Refresh( ContentService.FixtureData fixtureToRefresh )
		{
			// Matched by UniqueNumber only, so data with the same number but other fields still
			// counts as this fixture.
			if ( this.FixtureData.UniqueNumber.Equals( fixtureToRefresh.UniqueNumber ))
			{
				foreach ( TreeNode node in this.Nodes )
				{
					if ( node is PublicFolderTreeNode )
					{
						node.Nodes.Clear();
						// A single placeholder child keeps the expand marker showing while the
						// real folder children are gone.
						node.Nodes.Add(new TreeNode("PlaceHolder", 0, 0));
						node.Collapse();
					}
				}
			}
		}
	}
}
