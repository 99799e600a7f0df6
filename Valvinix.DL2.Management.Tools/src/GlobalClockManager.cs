/*
 * Keeps a sorted list of node addresses reported by discovery, each stored with the tick count of
 * its last report, and picks the address that sorts first as master. SetMaster writes "Master" or
 * "Slave" and the master's address to the registry under the discovery key. It runs when a new
 * address is added, when an expired entry is pruned, and on each tick of a 30-second timer started
 * by the constructor. Changes to the list are made under a private lock object. The timer fires on
 * a thread-pool thread, so SetMaster can run at the same time as AddFixture.
 */
using System;
using System.Timers;
using System.Net;
using System.Collections;
using Valvinix.DL2.Tools;
using System.Threading;

namespace Valvinix.DL2.Management.Tools
{


    public sealed class GlobalClockManager
    {
        /// <summary>
        /// Age limit in milliseconds (30000 = 30 s). It serves both as the timer interval and as
        /// the age after which an unrefreshed entry is dropped.
        /// </summary>
        private const uint                  lifespan            =   30000    ;
        private const String                discoveryRootKey    =   "Software\\ValviNix\\DLDiscovery";
        private       DateTime              lastMasterCalculation = DateTime.Now;
        public        System.Timers.Timer   gclkRegistryRefreshTimer;

        /// <summary>
        /// Sorted list of known nodes keyed/sorted by IP address.  If there
        /// are GCLK master/slave nodes, thier master should be first element.
        /// </summary>
        private SortedList addressList;

        private const string regStatusValueName = "Status";
        private const string regMasterIPValueName = "MasterIPAddress";

        /// <summary>
        /// Lock taken around each Add, Remove, Clear and timestamp write on addressList.
        /// </summary>
        private object synchronizationObject = new Object();

        /// <summary>
        /// The registry is not written here; the first write happens on the first AddFixture of a
        /// new address or the first timer tick, 30 s later.
        /// </summary>
        public GlobalClockManager()
        {
            this.addressList = new SortedList();
			this.lastMasterCalculation = DateTime.Now;

            InitControls();
        }

        /// <summary>
        /// Only the finalizer disposes the timer, so the timer keeps firing until then.
        /// </summary>
        ~GlobalClockManager()
        {
			if( 	this.gclkRegistryRefreshTimer != null)
			{
				this.gclkRegistryRefreshTimer.Dispose();
			}
        }

        private void InitControls()
        {            
			this.gclkRegistryRefreshTimer = new System.Timers.Timer();
			// Expiration is 30000, so the registry values are rewritten every 30 s even when no
			// discovery message arrives.
			this.gclkRegistryRefreshTimer.Interval =GlobalClockManager.Expiration;

			this.gclkRegistryRefreshTimer.Elapsed +=new System.Timers.ElapsedEventHandler(gclkRegistryRefreshTimer_Elapsed);
			this.gclkRegistryRefreshTimer.Start();
        }

	

		private void gclkRegistryRefreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.SetMaster();
		}


        /// <summary>
        /// A new address is stored with the current ticks and the master is recomputed at once. A
        /// known address only refreshes its own timestamp, and during that same pass any other
        /// entry older than Expiration is removed and the master is recomputed. Stale entries are
        /// therefore pruned only when some already-known node reports again.
        /// </summary>
        public void AddFixture(IPAddress address)
        {
            //parameter validation
            if (address == null)
            {
                MemoryLogger.LogWriteError("The address argument cannot be null");
                throw new ArgumentNullException("address", "The address argument cannot be null");
            }

            try
            {
                string addr = address.ToString();
                // IndexOfKey returns -1 when the string key is not in the list, which marks a
                // first report.
                int index = addressList.IndexOfKey(addr);

                if (index == -1)
                {
                    lock (this.synchronizationObject)
                    {
                        // The value is a long tick count (100 ns units), which the ageing loop
                        // casts back with (long).
                        addressList.Add(addr, DateTime.Now.Ticks);
                    }

                    SetMaster();
                }
                else
                {
                    IList keys = addressList.GetKeyList();

                    for (int i = 0; i < keys.Count; i++)
                    {
                        string key = (string)keys[i];
                        long val = (long)addressList[key];
                        // The stored ticks are turned into an age. For example, a difference of
                        // 350,000,000 ticks is 35,000 ms, which exceeds 30000 and gets the entry
                        // removed below.
                        TimeSpan tick = new TimeSpan(DateTime.Now.Ticks - val);

                        if (key.CompareTo(addr) == 0)
                        {
                            lock (this.synchronizationObject)
                            {
                                // The reporting node's own entry is refreshed and skipped by the
                                // continue, so it is never aged out in the pass it triggered.
                                addressList[key] = DateTime.Now.Ticks;
                            }
                            continue;
                        }

                        if (tick.TotalMilliseconds > Expiration)
                        {
                            lock (this.synchronizationObject)
                            {
                                addressList.Remove(key);
                            }

                            // The key list is fetched again after the removal so the loop carries
                            // on over the list's current keys.
                            keys = addressList.GetKeyList();
                            SetMaster();
                        }
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                // These exceptions are logged and swallowed, so callers never see a failure. For
                // example, SortedList.Add raises ArgumentException when the key is already
                // present.
                MemoryLogger.LogWriteException(ane);
            }
            catch (ArgumentException ae)
            {
                MemoryLogger.LogWriteException(ae);
            }
            catch (System.Security.SecurityException se)
            {
                MemoryLogger.LogWriteException(se);
            }
            catch (InvalidOperationException ios)
            {
                MemoryLogger.LogWriteException(ios);
            }
        }//end of method AddFixture

        /// <summary>
        /// Null throws without being logged, unlike in AddFixture. Removing an address that is not
        /// in the list does nothing. SetMaster is not called, so the registry keeps the old master
        /// until the next timer tick or new address.
        /// </summary>
        public void RemoveFixture(IPAddress address)
        {
            //parameter validation
            if (address == null)
            {
                throw new ArgumentNullException("address", "The address argument cannot be null");
            }

            try
            {
                lock (this.synchronizationObject)
                {
                    addressList.Remove(address.ToString());
                }
            }
            catch (NotSupportedException nse)
            {
                MemoryLogger.LogWriteException(nse);
            }
        }//end of method RemoveFixture

        /// <summary>
        /// SetMaster writes nothing for an empty list, so after a clear the registry keeps its last
        /// Status and MasterIPAddress values.
        /// </summary>
        public void RemoveAllFixtures()
        {
            try
            {
                lock (this.synchronizationObject)
                {
                    addressList.Clear();
                }
            }
            catch (NotSupportedException nse)
            {
                MemoryLogger.LogWriteException(nse);
            }
        }//end of method RemoveAllFixtures

        public void DiscoveryReceivedEventHandler(object source, DiscoveryReceivedEventArgs e)
        {
            // Every discovery message counts as a report, so repeated announcements keep the
            // sender's entry fresh and let AddFixture prune the others.
            AddFixture(e.DiscoveryMessage.Address);
        }

        private void SetMaster()
        {
            try
            {
				this.lastMasterCalculation = DateTime.Now;

                IList keys = addressList.GetKeyList();

                if (keys.Count > 0)
                {
                    string master = (string)keys[0];
                    string local = NetworkTools.LocalIpAddress.ToString();
                    bool found = (local.CompareTo(master) == 0);
                    string status = found ? "Master" : "Slave";

                    RegistryTools.SetStringValue(RegistryRoot.HKeyLocalMachine, discoveryRootKey, regStatusValueName, status);
                    RegistryTools.SetStringValue(RegistryRoot.HKeyLocalMachine, discoveryRootKey, regMasterIPValueName, master);
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                // Only UnauthorizedAccessException from the registry writes is caught here; any
                // other exception propagates to the caller or timer thread.
                MemoryLogger.LogWriteException(uae);
            }
        }//end of method SetMaster

        public static string DiscoveryRootKey
        {
            get
            {
                return (GlobalClockManager.discoveryRootKey);
            }
        }

        /// <summary>
        /// Returns the uint lifespan, which AddFixture compares against TimeSpan.TotalMilliseconds
        /// (a double).
        /// </summary>
        private static uint Expiration
        {
            get
            {
                return (GlobalClockManager.lifespan);
            }
        }
    }
}
