/*
 * Configures the shared folder dialog for renaming, setting its prompt, name and title.
 */
namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class RenameFolderDialog : FolderManipulationDialog
	{
		public RenameFolderDialog()
		{
			LabelText = "Enter new folder name";

			this.Name = "RenameFolderDialog";
			if(!this.DesignMode)
				this.Text = "Rename Folder";
		}
	}
}
