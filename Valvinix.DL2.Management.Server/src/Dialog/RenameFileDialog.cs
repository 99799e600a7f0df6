/*
 * Reuses the folder name dialog for a file: FileName reads and writes the inherited ItemName, and
 * the label and title refer to a file.
 */
namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class RenameFileDialog : FolderManipulationDialog
	{
		public RenameFileDialog()
		{
			LabelText = "Enter new file name";

			this.Name = "RenameFileDialog";
			if(!this.DesignMode)
				this.Text = "Rename File";
		}

		public string FileName
		{
			get{ return ItemName; }
			set{ ItemName = value; }
		}
	}
}
