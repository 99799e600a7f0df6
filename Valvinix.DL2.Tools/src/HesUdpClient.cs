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
		/// Joins the group on the given local interface address. A group the socket can't join
		/// (such as a unicast address) is a SocketException, as on Windows; Mono reports it as an
		/// ArgumentException.
		/// </summary>
		public new void JoinMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
		{
			SetMembership(SocketOptionName.AddMembership, multicastAddr, localAddress);
		}

		/// <summary>
		/// Leaves the group on the given local interface address. A client that is closed already
		/// has left every group.
		/// </summary>
		public void DropMulticastGroup(IPAddress multicastAddr, IPAddress localAddress)
		{
			try
			{
				SetMembership(SocketOptionName.DropMembership, multicastAddr, localAddress);
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		private void SetMembership(SocketOptionName membership, IPAddress multicastAddr, IPAddress localAddress)
		{
			try
			{
				Client.SetSocketOption(SocketOptionLevel.IP, membership, new MulticastOption(multicastAddr, localAddress));
			}
			catch (System.ArgumentException)
			{
				throw new SocketException((int)SocketError.InvalidArgument);
			}
		}
	}
}
