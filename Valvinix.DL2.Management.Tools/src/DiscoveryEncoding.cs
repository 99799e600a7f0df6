namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// The text encoding of an advertise packet.
	/// </summary>
	public enum DiscoveryEncoding
	{
		UTF16,
		UTF8
	}
}
