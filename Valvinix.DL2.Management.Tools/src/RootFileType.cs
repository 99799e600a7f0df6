namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// Where a content file lives: media files are in the public (or private) folders.
	/// </summary>
	public enum RootFileType
	{
		PublicFolder,
		Objects,
		Media = PublicFolder
	}
}
