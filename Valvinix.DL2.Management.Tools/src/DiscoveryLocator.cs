/*
 * Specializes Locator for fixture discovery: received datagrams pass through
 * DiscoveryMessageParser and become events, and a timer-driven local message makes this machine's
 * own fixture appear among the discovered ones. Subscribers attach to OnDiscoveryMessageReceived.
 * ProcessRecievedData and SendLocalMessage both pass its handler list to DelegateInvoker, together
 * with this locator and a DiscoveryReceivedEventArgs.
 */
using System;
using System.Net;
using System.Timers;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    public class DiscoveryLocator : Locator
    {
        private EventHandler<DiscoveryReceivedEventArgs> handler;
        
        public event EventHandler<DiscoveryReceivedEventArgs> OnDiscoveryMessageReceived
        {
            // Lock-free add: combine with the list last read and store the result only if the
            // field still holds that list; if another thread changed it meanwhile, CompareExchange
            // returns the newer list and the loop retries against it.
            add
            {
                EventHandler<DiscoveryReceivedEventArgs> discoveryReceivedEventHandler = this.handler;
                EventHandler<DiscoveryReceivedEventArgs> previous;
                do
                {
                    previous = discoveryReceivedEventHandler;
                    EventHandler<DiscoveryReceivedEventArgs> addition = (EventHandler<DiscoveryReceivedEventArgs>)System.Delegate.Combine(previous, value);
                    discoveryReceivedEventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<DiscoveryReceivedEventArgs>>(ref this.handler, addition, previous);
                } while (discoveryReceivedEventHandler != previous);
            }
            // Uses the same retry loop as add, but with Delegate.Remove; removing a handler that
            // is not subscribed leaves the list unchanged.
            remove
            {
                EventHandler<DiscoveryReceivedEventArgs> discoveryReceivedEventHandler = this.handler;
                EventHandler<DiscoveryReceivedEventArgs> previous;
                do
                {
                    previous = discoveryReceivedEventHandler;
                    EventHandler<DiscoveryReceivedEventArgs> subtraction = (EventHandler<DiscoveryReceivedEventArgs>)System.Delegate.Remove(previous, value);
                    discoveryReceivedEventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<DiscoveryReceivedEventArgs>>(ref this.handler, subtraction, previous);
                } while (discoveryReceivedEventHandler != previous);
            }
        }
        
        private DiscoveryMessageParser parser = new DiscoveryMessageParser();
        private readonly DiscoverySettings settings = new DiscoverySettings();

        protected override void ProcessRecievedData(byte[] recievedBuffer, IPAddress senderAddress)
        {
            parser.Message = recievedBuffer;
            parser.ParseMessage();
            IDiscoveryMessage receivedMessage = parser.GetDiscoveryMessage();
            // Setting Address also rewrites the fixture data's PublicFolderShare from the sender's
            // IP.
            receivedMessage.Address = senderAddress;

            // Only messages with a nonzero fixture id and model eMotion are raised; all others are
            // dropped without a log entry.
            if (receivedMessage.Data.FixtureId != 0 &&
                receivedMessage.Data.Model == "eMotion")
            {
                DelegateInvoker.ProcessDelegate(handler,
                                                new object[] { 
                                                                this,
                                                                new DiscoveryReceivedEventArgs(receivedMessage)
                                                             }
                                               );
            }
        }

        protected override int ServerPort
        {
            get
            {
                return settings.ServerPort;
            }
        }

        protected override IPAddress GroupAddress
        {
            get
            {
                return settings.GroupAddress;
            }
        }

        /// <summary>
        /// Runs on Locator's timer, which exists only when the configured fixture model is eMotion.
        /// It wraps the local FixtureData in an advertise addressed with the local IP and raises it
        /// as if received, skipping both parsing and the filter above.
        /// </summary>
        protected override void SendLocalMessage(System.Object source, System.Timers.ElapsedEventArgs e) 
        {
            IPAddress address = NetworkTools.LocalIpAddress;
            FixtureData fd = FileSystem.FixtureData;

            IDiscoveryMessage fakeMessage = new DiscoveryAdvertise(fd);

            fakeMessage.Address = address;

            DelegateInvoker.ProcessDelegate(handler,
                new object[] { 
                                 this,
                                 new DiscoveryReceivedEventArgs(
                                                    fakeMessage
                                                    )
                             }
            );
        }

        protected override int NotificationInterval
        {
            // Fixed at 30000 ms, the value Locator's constructor gives its timer, rather than a
            // value from DiscoverySettings.
            get { return 30000; }
        }
    }
}
