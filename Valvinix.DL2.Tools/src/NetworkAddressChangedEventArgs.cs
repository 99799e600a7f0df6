/*
 * Event data holding the adapter status worked out when an address change was noticed.
 */
using System;

namespace Valvinix.DL2.Tools
{
	public class NetworkAddressChangedEventArgs : EventArgs
	{
		private NetworkAdapterStatus status;

		public NetworkAddressChangedEventArgs(NetworkAdapterStatus status)
		{
			this.status = status;
		}

		public NetworkAdapterStatus Status
		{
			get { return status; }
		}
	}
}
