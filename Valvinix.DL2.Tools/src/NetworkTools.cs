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
		/// This machine's address: the one the setting Network.LocalIpAddress names, else the first
		/// IPv4 address of an adapter that is up (loopback last).
		/// </summary>
		public static IPAddress LocalIpAddress
		{
			get
			{
				IPAddress address;
				if (IPAddress.TryParse(Config.Instance().GetConfigString("Network.LocalIpAddress", ""), out address))
					return address;
				foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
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
