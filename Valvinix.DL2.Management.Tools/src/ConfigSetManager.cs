/*
 * Keeps one shared store of configuration values keyed by backslash paths and serves it to other
 * processes as a MarshalByRefObject. SetValue writes the value into the registry under
 * Software\Valvinix\Configuration and queues the key and value. A thread running
 * PerformConfigSetNotifications takes those pairs off the queue in order and calls Notify on each
 * client registered for that key. GetValue first asks a ConfigSetProvider registered for the exact
 * key and falls back to the registry. Registry reads and writes happen under a mutex, while the
 * provider map and the client map each have their own lock, and the lifetime section keeps the
 * remoted instance alive by sponsoring its own lease.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;



namespace Valvinix.DL2.Management.Tools
{
    public class ConfigSetManager : MarshalByRefObject, ISponsor
    {
        /// <summary>
        /// Counts instances in the process: the constructor increments it and the finalizer
        /// decrements it, and the constructor throws once the count passes one.
        /// </summary>
        private static int numInstances = 0;

        /// <summary>
        /// Immutable key and value pair carried through the notification queue.
        /// </summary>
        private struct ConfigSet
        {
            public ConfigSet(string key, string valu)
            {
                this.key = key;
                this.valu = valu;
            }

            readonly private string key;
            public string Key{ get{ return key; } }

            readonly private string valu;
            public string Value { get { return valu; } }

        }


        /* Class that stores items to be notified in a FIFO queue */
        private class NotificationsQueue
        {

            readonly Queue<ConfigSet> pendingNotificationQueue = new Queue<ConfigSet>();
            readonly object notificationsLock = new object();

            /// <summary>
            /// Pulsing while holding the lock wakes one thread waiting in GetNextNotification,
            /// which can only resume once this enqueue is complete and the lock is free.
            /// </summary>
            internal void AddNotification(ConfigSet changeToAdd)
            {
                lock (notificationsLock)
                {
                    pendingNotificationQueue.Enqueue(changeToAdd); 
                    Monitor.Pulse(notificationsLock);
                }
            }

            /// <summary>
            /// Wait releases the lock while blocked, and the loop checks the count again after each
            /// wake-up before dequeuing under the same lock.
            /// </summary>
            internal ConfigSet GetNextNotification() // BLOCKING call
            {
                ConfigSet retVal;
                
                lock (notificationsLock)
                {
                    while (pendingNotificationQueue.Count == 0)
                    {
                        Monitor.Wait(notificationsLock);
                    }
                    retVal = pendingNotificationQueue.Dequeue();
                }

                return retVal;
            }

        }

        /// <summary>
        /// Wraps registry access; contentKey is opened in the constructor and closed in Dispose,
        /// and Store and Retrieve open their own keys instead.
        /// </summary>
        private class DataStore : IDisposable
        {
            readonly private Microsoft.Win32.RegistryKey contentKey;

            public DataStore()
            {
                contentKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Valvinix\\ContentRoot");
            }

            public void Dispose()
            {
                contentKey.Close();
            }

            /// <summary>
            /// A key under the main key, opened from the root on each use: under Mono, closing any
            /// other handle of the main key (HardwareConfigSetProvider does) marks a kept handle of
            /// it as deleted.
            /// </summary>
            private static Microsoft.Win32.RegistryKey CreateSubKey(string name)
            {
                return Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Valvinix\\Configuration\\" + name);
            }

            /// <summary>
            /// For a key such as "Audio\\Volume" this writes the value named Volume under
            /// Configuration\Audio; any failure is logged and replaced by a plain Exception naming
            /// the key and value.
            /// </summary>
            internal void Store(string configSetKey, string configSetValue)
            {
                try
                {
                    string[] keyElements = SplitConfigSetKey(configSetKey);

                    using (Microsoft.Win32.RegistryKey mantraKey = CreateSubKey(keyElements[0]))
                    {
                        mantraKey.SetValue( keyElements[1], configSetValue);
                    }
                }
                catch (Exception ex)
                {
                    Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                    throw new Exception("ConfigSetManager.PersistConfigSetKeyInRegistry: failed to set key, possibly an invalid key name. " + "configSetKey= " + configSetKey + ", configSetValue=" + configSetValue);
                }
            }

            /// <summary>
            /// An empty key returns a single space without touching the registry, a missing value
            /// returns null, and a value that is not a string also returns null because of the "as"
            /// cast.
            /// </summary>
            internal string Retrieve(string configSetKey)
            {
                string retVal = null;
                try
                {
                    if (configSetKey != "")
                    {
                        string[] keyElements = SplitConfigSetKey(configSetKey);

                        using (Microsoft.Win32.RegistryKey mantraKey = CreateSubKey(keyElements[0]))
                        {
                            retVal = mantraKey.GetValue(keyElements[1]) as String;
                        }
                    }
                    else
                        retVal = " ";
                }
                catch (Exception ex)
                {
                    Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                    throw new Exception("ConfigSetManager.RetrieveConfigSetKeyFromRegistry: failed to get key, possibly an invalid key path. " + "configSetKey= " + configSetKey);
                }

                return retVal;
            }

            /// <summary>
            /// Splits at the last backslash: "Menu\\Quit" gives {"Menu", "Quit"} and "A\\B\\C"
            /// gives {"A\\B", "C"}; a key with no backslash makes LastIndexOf return -1 and
            /// Substring throw, which Store and Retrieve turn into their own exception.
            /// </summary>
            static private string[] SplitConfigSetKey(string configSetKey)
            {
		        int index = configSetKey.LastIndexOf("\\");
		        string keyPath = configSetKey.Substring(0, index);
		        string keyName = configSetKey.Substring(index+1); 	
		        return new string[] {keyPath, keyName};
            }

        }

        readonly private DataStore dataStore;
        /// <summary>
        /// Exact key to provider; when two providers list the same key, the one registered last
        /// wins.
        /// </summary>
        readonly private Dictionary<String, ConfigSetProvider> configSetProviderMap = new Dictionary<string, ConfigSetProvider>();
        readonly private object configSetProviderLock = new object();

        /// <summary>
        /// Key to a List of clients; a client appears once per registration that listed the key.
        /// </summary>
        readonly private Hashtable configSetChangeNotificationClientMap = new Hashtable();
        readonly private object configSetChangeNotificationLock = new object();

        /// <summary>
        /// Unnamed, so it only orders registry access among threads of this process.
        /// </summary>
        readonly private Mutex mutex = new Mutex();

        /// <summary>
        /// Filled by SetValue and drained by PerformConfigSetNotifications.
        /// </summary>
        readonly private NotificationsQueue notificationsQueue = new NotificationsQueue();

        /// <summary>
        /// Registers the two built-in providers, so their keys are answered by them and never by
        /// the registry.
        /// </summary>
        public ConfigSetManager()
        {
            numInstances++;

            dataStore = new DataStore();

            if (numInstances > 1)
            {
                throw new Exception("ConfigSetManager constructor: cannot create more than one instance of this class!");
            }

            RegisterConfigSetProvider(new LocalConfigSetProvider());
            RegisterConfigSetProvider(new HardwareConfigSetProvider());
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the instance; it closes the ContentRoot
        /// key and lowers the instance count.
        /// </summary>
        ~ConfigSetManager()
        {
            dataStore.Dispose();
            numInstances--;
        }
        

        //--------------------------------------------------------------------------
        // The following methods are called by the client code
        // to manipulate the ConfigSetManager
        #region ClientAPI
		public bool Test()
		{
			// A cheap round trip that ConfigSetManagerClient uses to confirm that the server
			// answers.
			return true;
		}

        /// <summary>
        /// The value is always written to the registry, even for a key a provider serves, so
        /// GetValue for such a key still returns the provider's value.
        /// </summary>
        public void SetValue(string configSetKey, string configSetValue)
        {
            // The store is written under the mutex that GetValue reads it under.
            mutex.WaitOne();
            try
            {
                dataStore.Store(configSetKey, configSetValue);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            // Queued after the mutex is released, and only when Store did not throw.
            notificationsQueue.AddNotification(new ConfigSet(configSetKey, configSetValue));
        }

        public string GetValue(string configSetKey)
        {
            try
            {
                if (!mutex.WaitOne())
                {
                    Valvinix.DL2.Tools.MemoryLogger.LogWriteError("ConfigSetManager::GetValue, failed to get mutex on key " + configSetKey);
                    return "";
                }

                ConfigSetProvider configSetProviderForKey;
                
                // try to find a dynamic config set that provides the key
                lock (configSetProviderLock)
                {
                    // The provider is called while both the mutex and the provider lock are held.
                    if (configSetProviderMap.TryGetValue(configSetKey, out configSetProviderForKey))
                    {
                        string retVal = configSetProviderForKey.GetConfigurationValue(configSetKey);
                        return retVal;
                    }
                }
                // Reached only when no provider owns the key.
                return dataStore.Retrieve(configSetKey);
            }
            catch (Exception)
            {
                // Any failure, including one thrown by a provider, becomes a plain Exception
                // naming the key; the finally still releases the mutex.
                throw new Exception("ConfigSetManager.GetValue: Failed to get value! configSetKey="+configSetKey);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Every key the provider lists is taken over by it, replacing any earlier provider for
        /// that key.
        /// </summary>
        public void RegisterConfigSetProvider(ConfigSetProvider configSetProvider)
        {
            try
            {
                ArrayList configSetKeys;
                lock(configSetProviderLock)
                {
                    configSetKeys = configSetProvider.GetSupportedConfigSetKeys();

                    foreach (string keyAttribute in configSetKeys)
                    {
                        configSetProviderMap[keyAttribute] = configSetProvider;
                    }
                }
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                throw new Exception("ConfigSetManager.RegisterConfigSetProvider: Failed to register config set provider");
            }
        }

        /// <summary>
        /// Removes every key the provider lists, even one that a later-registered provider now
        /// owns.
        /// </summary>
        public void UnRegisterConfigSetProvider(ConfigSetProvider configSetProvider)
        {
            try
            {
                ArrayList configSetKeys;
                lock(configSetProviderLock)
                {
                    configSetKeys = configSetProvider.GetSupportedConfigSetKeys();

                    foreach (string keyAttribute in configSetKeys)
                    {
                        configSetProviderMap.Remove(keyAttribute);
                    }
                }
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                throw new Exception("ConfigSetManager.UnRegisterConfigSetProvider: Failed to unregister config set provider");
            }
        }

        public void RegisterConfigSetChangeNotificationClient(ConfigSetChangeNotificationClient configSetNotificationClient)
        {
            try
            {
                // Keys are fetched before the lock is taken; registering the same client twice
                // lists it twice, so it is notified twice per change.
                ArrayList configSetKeys = configSetNotificationClient.GetConfigSetKeysToWatch();

                lock(configSetChangeNotificationLock)
                {
                    foreach(string key in configSetKeys)
                    {
                        List<ConfigSetChangeNotificationClient> clientList;
                        if (configSetChangeNotificationClientMap.ContainsKey(key))
                        {
                            clientList = configSetChangeNotificationClientMap[key] as List<ConfigSetChangeNotificationClient>;
                        }                        
                        else
                        {
                            clientList = new List<ConfigSetChangeNotificationClient>();
                        }
                        //add it
                        clientList.Add(configSetNotificationClient);
                        configSetChangeNotificationClientMap[key] = clientList;
                    }
                }
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                throw new Exception("ConfigSetManager.RegisterConfigSetChangeNotificationClient: Failed to register notification client");
            }
        }

        public void UnRegisterConfigSetChangeNotificationClient(ConfigSetChangeNotificationClient configSetNotificationClient)
        {
            try
            {
                ArrayList configSetKeys = configSetNotificationClient.GetConfigSetKeysToWatch();

                lock (configSetChangeNotificationLock)
                {
                    foreach (string key in configSetKeys)
                    {   
                        // An unknown key throws after earlier keys in the list were already
                        // removed; List.Remove drops only the first occurrence of the client.
                        if (!configSetChangeNotificationClientMap.ContainsKey(key))
                        {
                          throw new Exception("ConfigSetManager.UnRegisterConfigSetChangeNotificationClient: cannot unregister config set key: " + key + " for this client, because it was not in the map");
                        }
                        List<ConfigSetChangeNotificationClient> clientList = configSetChangeNotificationClientMap[key] as List<ConfigSetChangeNotificationClient>;
                        // remove it
                        clientList.Remove(configSetNotificationClient);
                    }
                }
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                throw new Exception("ConfigSetManager.UnRegisterConfigSetChangeNotificationClient: Failed to unregister register notification client");
            }
        }
		#endregion //Client API

        /* This methods blocks; trying to return next pending notification (add it the FIFO that the client code sees) */
        public void PerformConfigSetNotifications()
        {
            try
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo("ConfigSetManager::PerformConfigSetNotifications starting");
                // Runs until a shutdown value arrives, so it needs a dedicated thread, because
                // GetNextNotification blocks while the queue is empty.
                while (true)
                {
                    try
                    {
                        ConfigSet setToNotify = notificationsQueue.GetNextNotification();

                        // The key must be exactly "Menu\\Quit" with one of the three values;
                        // clients get no notice of that change, and anything still queued is never
                        // delivered.
                        if (setToNotify.Key.CompareTo("Menu\\Quit") == 0 &&
                            (setToNotify.Value.CompareTo("RebootMediaServer") == 0 ||
                            setToNotify.Value.CompareTo("ShutdownMediaServer") == 0 ||
                            setToNotify.Value.CompareTo("DLApplicationShutdown") == 0))
                        {
                            // we're doing a shutdown, stop it where we are
                            lock(configSetProviderLock)
                            {
                                // With the map empty, later GetValue calls read the registry for
                                // every key.
                                configSetProviderMap.Clear();
                            }
                            return;
                        }

                        // Notify runs while the client lock is held, so register and unregister
                        // calls on other threads wait until every client for the key has returned.
                        lock(configSetChangeNotificationLock)
                        {
                            if (configSetChangeNotificationClientMap.ContainsKey(setToNotify.Key))
                            {
                                List<ConfigSetChangeNotificationClient> clientList =
                                    configSetChangeNotificationClientMap[setToNotify.Key] as List<ConfigSetChangeNotificationClient>;
                                foreach(ConfigSetChangeNotificationClient client in clientList)
                                {
                                    try
                                    {
                                        client.Notify(setToNotify.Key, setToNotify.Value);
                                    }
                                    catch (Exception ex)
                                    {
                                        // don't let a rogue client break others
                                        Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // don't let this thread die
                        Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                    }
                }
            }
            catch(Exception ex)
            {
                // Reached only if the starting log call throws, since the inner catch handles
                // everything inside the loop.
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
            }


        }



        //--------------------------------------------------------------------------
        // This section contains methods to control the lifetime of the ConfigSetManager
        // so that the client wouldn't need to call RegisterAsLeaseManager to keep it
        // alive
        #region Lifetime control
        public override System.Object InitializeLifetimeService()
        {
            // Lease properties can only be changed while the lease is in its Initial state; in
            // .NET Remoting an InitialLeaseTime of zero means the lease does not expire.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        /// <summary>
        /// Makes this object the sponsor of its own lease, so the lease manager asks Renewal for
        /// more time.
        /// </summary>
        public void RegisterAsLeaseManager()
        {
            ILease lease = (ILease)InitializeLifetimeService();
            lease.Register(this);
        }

        public TimeSpan Renewal(ILease lease)
        {
            // One day: 1 day, 0 hours, 0 minutes, 0 seconds, 0 milliseconds.
            return new TimeSpan(1, 0, 0, 0, 0);
        }
        #endregion
    }
}
