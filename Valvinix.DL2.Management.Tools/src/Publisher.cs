/*
 * Base for a multicast sender. Once Advertise is called, a repeating timer asks the subclass for a
 * packet every NotificationInterval ms and sends it to the group endpoint. A send failure stops
 * the timer. A network address change reported as Started restarts it while a client exists, and
 * one reported as Stopped stops it. Stop halts the timer and closes the client; IsAdvertising
 * reports whether the timer was last started or stopped.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    public abstract class Publisher : IDisposable
    {
        private UdpClient sendUdpClient;
        private IPEndPoint groupEndPoint;
        private bool bIsTimerRunning = false;
        private readonly System.Timers.Timer sendTimer = new System.Timers.Timer();
        private readonly NetworkAdapterChangeNotifier naChangeNotifier;

        private Logger log;
        private bool disposed = false;

        protected abstract byte[] GetPacketToSend();
        protected abstract IPAddress GroupAddress { get; }
        protected abstract int ServerPort { get; }
        protected abstract int NotificationInterval { get; }

        /// <summary>
        /// The logging constructor gets the notifier from LoggedInstance with the given logger; the
        /// parameterless one uses the shared Instance and leaves log null, so Log writes nothing.
        /// </summary>
        public Publisher(Logger log)
        {
            this.log = log;
            Log("Publisher constructor starting variable initialization");
            naChangeNotifier = NetworkAdapterChangeNotifier.LoggedInstance(log);
            naChangeNotifier.OnNetworkAddressChanged +=
                new EventHandler<NetworkAddressChangedEventArgs>
                (AddressChangedCallback);
            Log("Publisher constructor variable initialization finished ");
        }

        public Publisher()
        {
            naChangeNotifier = NetworkAdapterChangeNotifier.Instance;
            naChangeNotifier.OnNetworkAddressChanged +=
                new EventHandler<NetworkAddressChangedEventArgs>
                (AddressChangedCallback);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the timer, client and notifier on the first call only.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if(sendTimer != null)
                    sendTimer.Dispose();

                if(sendUdpClient != null)
                    sendUdpClient.Close();

                if(naChangeNotifier != null)
                    naChangeNotifier.Dispose();
            }
            disposed = true;
        }

        ~Publisher()
        {
            Dispose(false);
        }
        
        public void Advertise()
        {
            // Guarded by the timer flag rather than the client, so after a send failure has
            // stopped the timer, Advertise builds a new client and endpoint.
            if (IsAdvertising)
                return;

            sendUdpClient = new UdpClient();
            // GroupAddress and ServerPort are read only here; later changes take effect on the
            // next Advertise that gets past the guard.
            groupEndPoint = new IPEndPoint(GroupAddress, ServerPort);

            // Removing before adding keeps exactly one subscription across repeated calls, since a
            // new delegate for the same method and instance compares equal to the old one.
            sendTimer.Elapsed -= new ElapsedEventHandler(this.SendDataHandler);
            sendTimer.Elapsed += new ElapsedEventHandler(this.SendDataHandler);
            sendTimer.AutoReset = true;
            sendTimer.Interval = NotificationInterval;
            sendTimer.Start();

            bIsTimerRunning = true;
        }

        public void Stop()
        {
            // Returns early when Advertise was never called or Stop already ran, since both leave
            // the client null.
            if (sendUdpClient == null)
                return;

            try
            {
                sendTimer.Stop();
                bIsTimerRunning = false;

                lock (sendUdpClient)
                {
                    sendUdpClient.Close();
                    sendUdpClient = null;
                }
            }
            catch (SocketException sex)
            {
                MemoryLogger.LogWriteError(
                    String.Format(
                        "Publisher System.Net.Sockets.UdpClient.Close() threw a SocketException ErrorCode : {0} Message : {1}",
                        sex.ErrorCode,
                        sex.Message
                        )
                    );
            }
        }

        private void SendDataHandler(object sender, ElapsedEventArgs args)
        {
            SendData();
        }

        private void SendData()
        {
            try
            {
                // A tick that fires after Stop finds no client and sends nothing.
                if (sendUdpClient == null)
                {
                    return;
                }

                // The packet is built fresh on each tick, so changes in the subclass's data show
                // up in the next send.
                Byte[] arrSendBytes = GetPacketToSend();
                try
                {
                    lock (sendUdpClient)
                    {
                        sendUdpClient.Send(arrSendBytes, arrSendBytes.Length, groupEndPoint);
                    }
                }
                catch (SocketException sex)
                {
                    // Stopping the timer ends periodic sends until an address change reported as
                    // Started, or a new Advertise, starts it again.
                    sendTimer.Stop();
                    bIsTimerRunning = false;
                    MemoryLogger.LogWriteError(
                        String.Format("Connectivity may be down. Message send attempt to {0} ErrorCode : {1} threw a socket exception with message: {2}",
                            GroupAddress,
                            sex.ErrorCode,
                            sex.Message
                            )
                        );
                }
                catch (Exception e)
                {
                    sendTimer.Stop();
                    bIsTimerRunning = false;
                    MemoryLogger.LogWriteException(e);
                }
            }
            catch (Exception e)
            {
                MemoryLogger.LogWriteException(e);
            }
        }

        private void AddressChangedCallback(object sender,
                                            NetworkAddressChangedEventArgs networkEvent)
        {
            MemoryLogger.LogWriteError(
                String.Format(
                    "[ Publisher.AddressChangedCallback ] networkEvent.Status = {0}",
                    networkEvent.Status)
                );

            // A restart needs an existing client, so a Started event before Advertise or after
            // Stop does not begin sending.
            if (networkEvent.Status == NetworkAdapterStatus.Started && sendUdpClient != null)
            {
                sendTimer.Start();
                bIsTimerRunning = true;
            }
            else if (networkEvent.Status == NetworkAdapterStatus.Stopped)
            {
                sendTimer.Stop();
                bIsTimerRunning = false;
            }
        }

        /// <summary>
        /// Calls the logger delegate only when one was supplied.
        /// </summary>
        public void Log(string message)
        {
            if (log != null)
            {
                log(message);
            }
        }

        public bool IsAdvertising
        {
            get { return bIsTimerRunning; }
        }
    }
}
