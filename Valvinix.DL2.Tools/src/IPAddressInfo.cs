using System.Net;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// One address of a network adapter (an item of AdapterInfo.IpAddressList).
	/// </summary>
	public class IPAddressInfo
	{
		private IPAddress address;

		public IPAddressInfo(IPAddress address)
		{
			this.address = address;
		}

		public IPAddress Address
		{
			get { return address; }
		}
	}
}
