using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Valvinix.DL2.Tools
{
	public sealed class NetworkTools
	{
		private NetworkTools()
		{
		}

		/// <summary>
		/// The hardware address of the first adapter that has one (loopback has none), as twelve
		/// hex digits; "" when there is no such adapter.
		/// </summary>
		public static string FirstAdapterMACAddress
		{
			get
			{
				foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
				{
					string mac = new MacAddress(adapter.GetPhysicalAddress()).ToString();
					if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Trim('0').Length > 0)
						return mac;
				}
				return "";
			}
		}

		/// <summary>
		/// The IPv4 address that this host's name stands for; else the first IPv4 address of an
		/// adapter that is up; else loopback.
		/// </summary>
		public static IPAddress LocalIpAddress
		{
			get
			{
				try
				{
					foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
					{
						if (address.AddressFamily == AddressFamily.InterNetwork)
							return address;
					}
				}
				catch (SocketException ex)
				{
					MemoryLogger.LogWriteException(ex);
				}
				foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (adapter.OperationalStatus != OperationalStatus.Up)
						continue;
					foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
					{
						if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
							return unicast.Address;
					}
				}
				return IPAddress.Loopback;
			}
		}
	}
}
