namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// What a ContentArchiveAssistant may report its progress to.
	/// </summary>
	public interface IContentArchiveProgress
	{
	}
}
