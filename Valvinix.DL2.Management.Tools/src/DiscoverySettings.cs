using System.Net;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    struct DiscoverySettings
    {
        private IPAddress ipMulticastGroupAddress;
        public IPAddress GroupAddress
        {
            get
            {
                try
                {
                    if (ipMulticastGroupAddress == null)
                    {
						// IPAddress.Parse throws on a malformed configured string, which lands in
						// the catch and yields the fallback group.
						ipMulticastGroupAddress = IPAddress.Parse(
							Config.Instance().GetConfigString("mainDiscovery.MulticastGroupAddress", "230.0.0.1")
						);
                    }
                    return ipMulticastGroupAddress;
                }
                catch
                {
                    return IPAddress.Parse("230.0.0.1");
                }
            }
        }

        private int port;
        public int ServerPort
        {
            get
            {
                try
                {
                    // A configured 0 is never kept, because the zero check treats it as unset and
                    // reads Config again on the next call.
                    if (port == 0)
                    {
                        port = Config.Instance().GetConfigInt("mainDiscovery.ServerPort", 5000);
                    }
                    return port;
                }
                catch
                {
                    return 5000;
                }
            }
        }

        private int ttl;
        public int DefaultGroupTTL
        {
            get
            {
                try
                {
                    if (ttl == 0)
                    {
                        ttl = Config.Instance().GetConfigInt("mainDiscovery.DefaultGroupTTL", 1);
                    }
                    return ttl;
                }
                catch
                {
                    return 1;
                }
            }
        }

        private int notificationInterval;
        public int NotificationInterval 
        {
            get 
            {
                try
                {
                    if (notificationInterval == 0)
                    {
                        notificationInterval = Config.Instance().GetConfigInt("mainDiscovery.NotificationInterval", 30000);
                    }
                    return notificationInterval;
                }
                catch
                {
                    return 30000;
                }
            }
        }
    }
}
