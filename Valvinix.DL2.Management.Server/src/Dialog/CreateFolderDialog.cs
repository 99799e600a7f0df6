/*
 * Folder-creation version of the name dialog: it sets its prompt and caption, and starts with
 * Footer2Button disabled.
 */
using System;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class CreateFolderDialog : FolderManipulationDialog
	{
		public CreateFolderDialog()
		{
			LabelText = "Enter folder name";

			this.Name = "CreateFolderDialog";
			if(!this.DesignMode)
				this.Text = "Create Folder";
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// An empty box is invalid, and only a text edit enables this button again.
			Footer2Button.Enabled = false;

			base.OnLoad (e);
		}
	}
}
