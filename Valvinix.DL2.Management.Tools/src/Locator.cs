/*
 * Base for a multicast UDP listener that keeps working across network changes. Locate binds a
 * client to the subclass's port, joins the multicast group on every nonzero IP of every known
 * adapter, and starts a background thread. That thread receives datagrams and hands each one, with
 * its sender, to ProcessRecievedData. A receive failure parks the thread on a reset event until a
 * network address change rebuilds the client and signals it; Stop signals the event and closes the
 * client so the thread can exit. Separately, the constructor may start a timer that calls
 * SendLocalMessage.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    public abstract class Locator : IDisposable
    {
        private HesUdpClient  receiveUdpClient   = null;
        private Thread        receiveThread      = null;
        private bool          bReceive           = false;
        private	System.Timers.Timer	pumpFakeMessage = null;

        private readonly string zero = "0.0.0.0";
        /// <summary>
        /// How long Stop waits for the receive thread to end before aborting it.
        /// </summary>
        private readonly TimeSpan waitTime = new TimeSpan(0, 0, 1);
        private bool disposed = false;
        /// <summary>
        /// Starts signaled so the first receive proceeds; Reset parks the receive thread before its
        /// next Receive until something calls Set.
        /// </summary>
        private ManualResetEvent eventOnNetworkAddressChange = new ManualResetEvent(true);
        private NetworkAdapterChangeNotifier naChangeNotifier = NetworkAdapterChangeNotifier.Instance;
        /// <summary>
        /// CleanupUdpClient drops memberships on this snapshot, the one the last
        /// InitializeUdpClient joined on.
        /// </summary>
        private ArrayList alNetworkAdapterList = new ArrayList();
        /// <summary>
        /// The receive thread and a network change each rebuild the client; one at a time, so that
        /// neither leaves a second client bound to the port.
        /// </summary>
        private readonly object udpClientLock = new object();

        protected abstract void ProcessRecievedData(byte[] recievedBuffer, IPAddress senderAddress);
        protected abstract int ServerPort { get; }
        protected abstract IPAddress GroupAddress { get; }
        protected abstract void SendLocalMessage(object source, ElapsedEventArgs e);
        protected abstract int NotificationInterval { get; }
        
        /// <summary>
        /// The constructor calls the abstract NotificationInterval, which runs before a subclass
        /// constructor body, so that override must not rely on state the subclass sets there. The
        /// timer is created only when the config set manager is reachable and Menu\FixtureModel is
        /// eMotion, and it runs whether or not Locate is called.
        /// </summary>
        public Locator()
        {
            alNetworkAdapterList = naChangeNotifier.GetListOfNetworkAdapters();
            naChangeNotifier.OnNetworkAddressChanged +=
                new EventHandler<NetworkAddressChangedEventArgs>
                (AddressChangedCallback);

            ConfigSetManager cm = ConfigSetManagerClient.GetConfigSetManager();

            if (cm != null)
            {
                String strFixtureModel = cm.GetValue("Menu\\FixtureModel");

                if (0 == strFixtureModel.CompareTo("eMotion"))
                {
                    pumpFakeMessage = new System.Timers.Timer();
                    pumpFakeMessage.Elapsed += new ElapsedEventHandler(this.SendLocalMessage);
                    pumpFakeMessage.Enabled = true;
                    pumpFakeMessage.Interval = NotificationInterval;
                }
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Closes the event, the client and the notifier on the first call only; later calls just
        /// set the flag again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!this.disposed)
            {
                eventOnNetworkAddressChange.Close();
                if(receiveUdpClient != null)
                    receiveUdpClient.Close();
                if(naChangeNotifier != null)
                    naChangeNotifier.Dispose();
            }
            disposed = true;
        }
        
        ~Locator()
        {
            Dispose(false);
        }

        private void InitializeUdpClient()
        {
            try
            {
                // Binds to any local address on ServerPort. If construction throws
                // SocketException, receiveUdpClient keeps its previous value, which is null after
                // CleanupUdpClient, and the next Receive fails into the thread's general catch.
                IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, ServerPort);
                alNetworkAdapterList = naChangeNotifier.GetListOfNetworkAdapters();
                receiveUdpClient = new HesUdpClient(ipEndPoint, true);
                if (receiveUdpClient != null)
                {
                    for (int i = 0; i < alNetworkAdapterList.Count; i++)
                    {
                        AdapterInfo ai = (AdapterInfo)alNetworkAdapterList[i];
                        ArrayList list = ai.IpAddressList;
                        for (int j = 0; j < list.Count; j++)
                        {
                            // Each address joins the group separately, and a failure on one is
                            // logged without stopping the others.
                            try
                            {
                                IPAddressInfo ipAddressInfo = (IPAddressInfo)list[j];

                                if (0 != zero.CompareTo(ipAddressInfo.Address.ToString()))
                                {
                                    receiveUdpClient.JoinMulticastGroup(GroupAddress,
                                                                   ipAddressInfo.Address);
                                }
                            }
                            catch (SocketException se)
                            {
                                MemoryLogger.LogWriteError(String.Format("unable to bind to interface. reason: {0}", se.Message));
                            }
                        }
                    }
                }
            }
            catch(SocketException sex)
            {
                MemoryLogger.LogWriteError(
                    String.Format("eMotion Discovery caught a SocketException the multicast group cannont be joined if the interface has no IP address ErrorCode : {0} Message : {1}",
                    sex.ErrorCode,
                    sex.Message
                    )
                );
            }
        }

        private void CleanupUdpClient()
        {
            try
            {
                // Does nothing when no client exists, so a second call in a row has no effect.
                if (receiveUdpClient != null)
                {
                    for (int i = 0; i < alNetworkAdapterList.Count; i++)
                    {
                        AdapterInfo ai = (AdapterInfo)alNetworkAdapterList[i];
                        ArrayList list = ai.IpAddressList;
                        for (int j = 0; j < list.Count; j++)
                        {
                            try
                            {
                                IPAddressInfo ipAddressInfo = (IPAddressInfo)list[j];

                                if (0 != zero.CompareTo(ipAddressInfo.Address.ToString()))
                                {
                                    receiveUdpClient.DropMulticastGroup(GroupAddress,
                                                                   ipAddressInfo.Address);
                                }
                            }
                            catch (SocketException se)
                            {
                                MemoryLogger.LogWriteError(String.Format("unable to bind to interface. reason: {0}", se.Message));
                            }
                        }
                    }

                    // Closing the client ends a Receive blocked on it in the receive thread with a
                    // SocketException.
                    receiveUdpClient.Close();
                    receiveUdpClient = null;
                }
            }
            catch (SocketException se)
            {
                receiveUdpClient.Close();
                receiveUdpClient = null;
                MemoryLogger.LogWriteException(se);
            }
        }

        public void Locate()
        {
            // Repeated calls while receiving do nothing; bReceive is set after the client is built
            // and before the thread starts, so the thread's loop runs.
            if (bReceive)
                return;

            InitializeUdpClient();
            
            bReceive = true;
            
            receiveThread = new Thread(new ThreadStart(ReceiveThreadMain));
            receiveThread.Name = GetType().FullName.ToString();
            // A background thread does not keep the process alive.
            receiveThread.IsBackground = true;
            receiveThread.Start();
        }

        public void Stop()
        {
            if (!bReceive)
                return;
            
            // Cleared first so that the thread, once woken, leaves its loop instead of rebuilding
            // the client.
            bReceive = false;

            if (pumpFakeMessage != null)
            {
                pumpFakeMessage.Stop();
            }

            // Wakes a thread parked in WaitOne after a failure; without this, Join would time out
            // and the thread would be aborted.
            eventOnNetworkAddressChange.Set();

            CleanupUdpClient();

            try 
            {
                // Waits up to one second and then aborts; a ThreadStateException from either call
                // is logged rather than thrown.
                if(receiveThread.Join(waitTime) == false)
                    receiveThread.Abort();
            }
            catch (ThreadStateException tex)
            {
                MemoryLogger.LogWriteException(tex);
            }
        }

        private void ReceiveThreadMain()
        {
            while (bReceive)
            {
                try
                {
                    byte[] arrReceiveBytes = null;
                    IPEndPoint remoteIpEndPoint = null;

                    // Blocks here while the event is reset after a failure, until an address
                    // change or Stop sets it.
                    eventOnNetworkAddressChange.WaitOne();
                    arrReceiveBytes = receiveUdpClient.Receive(ref remoteIpEndPoint);

                    ProcessRecievedData(arrReceiveBytes, remoteIpEndPoint.Address);
                }
                catch (SocketException sex) 
                {
                    // 10004 is the WSACancelBlockingCall case named in the log. Unless Stop closed
                    // the client, it is rebuilt and receiving resumes straight away.
                    if (sex.ErrorCode == 10004 && bReceive)
                    {
                        MemoryLogger.LogWriteError(String.Format("eMotion Locator receive thread caught a WSACancelBlockingCall, restarting UDP client"));

                        lock (udpClientLock)
                        {
                            CleanupUdpClient();
                            InitializeUdpClient();
                            eventOnNetworkAddressChange.Set();
                        }
                    }
                    else
                    {
                        MemoryLogger.LogWriteError(
                                    String.Format("eMotion Discovery receive thread caught a SocketException ErrorCode : {0} Message : {1}",
                                        sex.ErrorCode,
                                        sex.Message
                                        )
                                    );

                        // wait until we get a network address change to try to
                        // restart the UDP client
                        eventOnNetworkAddressChange.Reset();
                    }
                }
                catch (ThreadAbortException tex)
                {
                    // Only logged here: the runtime rethrows ThreadAbortException at the end of
                    // the catch, so an abort from Stop still ends the thread.
                    MemoryLogger.LogWriteException(tex);
                }
                catch(Exception e)
                {
                    // wait until we get a network address change to try to
                    // restart the UDP client
                    eventOnNetworkAddressChange.Reset();
                    MemoryLogger.LogWriteException(e);
                }
            }
        }

        private void AddressChangedCallback(object sender, 
                                            NetworkAddressChangedEventArgs networkEvent)
        {
            MemoryLogger.LogWriteError(String.Format("[ Locator.AddressChangedCallback ] networkEvent.Status = {0}", networkEvent.Status));

            // Only a Started status rebuilds the client and releases a parked receive thread;
            // other statuses are just logged.
            if (networkEvent.Status == NetworkAdapterStatus.Started)
            {
                lock (udpClientLock)
                {
                    CleanupUdpClient();
                    InitializeUdpClient();
                    eventOnNetworkAddressChange.Set();
                }
            }
        }

        /// <summary>
        /// True from Locate until Stop, whatever the state of the client.
        /// </summary>
        public bool IsLocating
        {
            get { return bReceive; }
        }
    
    }
}
