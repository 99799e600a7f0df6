namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// The server's render engine, which ContentManager tells of every content change; the program
	/// that hosts ContentManager hands it in.
	/// </summary>
	public interface IGraphicsEngine
	{
		void EditMediaFile(FileData mediaFile, int dmx);

		void EditMediaFile(FileData mediaFile, string newFileName);

		void EditMediaFolder(FolderData mediaFolder, int dmx);

		void EditMediaFolder(FolderData mediaFolder, string newFolderName);

		bool GenerateThumbnail(string filePath, string thumbnailPath);

		void RemoveAllMediaFolders();

		void RefreshAllContent();
	}
}
