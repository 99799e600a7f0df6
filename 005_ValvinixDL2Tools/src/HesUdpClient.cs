using System.Net;
using System.Net.Sockets;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// A UdpClient bound to a local end point, which may share its port with other listeners.
	/// </summary>
	public class HesUdpClient : UdpClient
	{
		public HesUdpClient(IPEndPoint localEP, bool reuseAddress) : base(localEP.AddressFamily)
		{
			if (reuseAddress)
				Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			Client.Bind(localEP);
		}

		/// <summary>
		/// Leaves the group on the given local interface address.
		/// </summary>
		public void DropMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
		{
			Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(multicastAddr, localAddress));
		}
	}
}
