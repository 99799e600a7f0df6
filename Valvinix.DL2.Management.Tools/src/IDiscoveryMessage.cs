using System.Net;

namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// A server's announcement: where it came from, and the server's data.
	/// </summary>
	public interface IDiscoveryMessage
	{
		IPAddress Address { get; set; }

		FixtureData Data { get; set; }
	}
}
