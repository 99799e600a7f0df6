/*
 * Carries one discovery message, received or locally built, to handlers of DiscoveryLocator's
 * OnDiscoveryMessageReceived event.
 */
using System;

namespace Valvinix.DL2.Management.Tools
{
    public class DiscoveryReceivedEventArgs : EventArgs
    {
        public DiscoveryReceivedEventArgs(IDiscoveryMessage discoveryMessage)
        {
            this.discoveryMessage = discoveryMessage;
        }
        
        IDiscoveryMessage discoveryMessage;
        public IDiscoveryMessage DiscoveryMessage
        {
            get { return discoveryMessage; }
        }
    }
}
