using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// One per process: lists the network adapters, and raises OnNetworkAddressChanged when an
	/// address of this machine comes or goes (Started while the network is available, else
	/// Stopped).
	/// </summary>
	public sealed class NetworkAdapterChangeNotifier : IDisposable
	{
		private static NetworkAdapterChangeNotifier instance;
		private static readonly object instanceLock = new object();
		private Logger log;

		public event EventHandler<NetworkAddressChangedEventArgs> OnNetworkAddressChanged;

		private NetworkAdapterChangeNotifier()
		{
			NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChanged);
		}

		public static NetworkAdapterChangeNotifier Instance
		{
			get
			{
				lock (instanceLock)
				{
					if (instance == null)
						instance = new NetworkAdapterChangeNotifier();
					return instance;
				}
			}
		}

		/// <summary>
		/// The instance, which from now on also writes what it notices to the given logger.
		/// </summary>
		public static NetworkAdapterChangeNotifier LoggedInstance(Logger log)
		{
			NetworkAdapterChangeNotifier notifier = Instance;
			notifier.log = log;
			return notifier;
		}

		private void AddressChanged(object sender, EventArgs e)
		{
			NetworkAdapterStatus status = NetworkInterface.GetIsNetworkAvailable() ? NetworkAdapterStatus.Started : NetworkAdapterStatus.Stopped;
			if (log != null)
				log("Network address changed, adapters " + status);
			DelegateInvoker.ProcessDelegate(OnNetworkAddressChanged, this, new NetworkAddressChangedEventArgs(status));
		}

		/// <summary>
		/// An AdapterInfo for each adapter, with its IPv4 addresses as IPAddressInfo items.
		/// </summary>
		public ArrayList GetListOfNetworkAdapters()
		{
			ArrayList adapters = new ArrayList();
			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				AdapterInfo adapterInfo = new AdapterInfo();
				adapterInfo.AdapterName = adapter.Name;
				adapterInfo.AdapterDescription = adapter.Description ?? "";
				adapterInfo.AdapterAddress = new MacAddress(adapter.GetPhysicalAddress());
				foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
				{
					if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
						adapterInfo.IpAddressList.Add(new IPAddressInfo(unicast.Address));
				}
				adapters.Add(adapterInfo);
			}
			return adapters;
		}

		/// <summary>
		/// The instance is shared by every user in the process, so it stays on.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
