/*
 * Sets up the server side of remoting. It opens an IPC channel named DLRemotingPort, registers
 * ConfigSetManager and ContentManager as singletons, and has each one sponsor its own lease. The
 * channel must be registered before the service types, because each Get call connects through it,
 * and that first call creates the singleton on the server. Failures are logged and not rethrown,
 * so the calling process carries on without remoting.
 */
using System;
using System.Collections;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;


namespace Valvinix.DL2.Management.Tools
{  

    public class RemotingInitializer
    {
        public const string DL_REMOTING_PORT = "DLRemotingPort";

        public static void InitializeChannelAndRegisterRemoteObjects()
        {
            try
            {
                // highest level of reflection support
                BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
                // Full lets the server deserialize any serializable type and object references
                // sent as call arguments, which the default Low level rejects.
                provider.TypeFilterLevel = TypeFilterLevel.Full;

                IDictionary props = new Hashtable();
                props["portName"] = DL_REMOTING_PORT;

                // for sharing IPC channel with less privileged processes
                props["authorizedGroup"] = "Everyone";

                IpcChannel ipcChannel = new IpcChannel(props, new BinaryClientFormatterSinkProvider(), provider); 

                // The second argument false registers the channel without channel security.
                ChannelServices.RegisterChannel(ipcChannel, false); 

                // register singleton remote objects
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ConfigSetManager), "ConfigSetManager.rem", WellKnownObjectMode.Singleton);
                // Calls through the proxy, so the lease that gets sponsored is the server
                // singleton's; a null return throws here, lands in the catch, and ContentManager
                // is then never registered.
                ConfigSetManagerClient.GetConfigSetManager().RegisterAsLeaseManager();


                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ContentManager), "ContentManager.rem", WellKnownObjectMode.Singleton);
                ContentManagerClient.GetContentManager().RegisterAsLeaseManager();


            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteError("InitializeChannelAndRegisterRemoteObjects failed. This can happen if the process was hard terminated and the socket was not properly cleaned up.");
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
            }

        }
    }
}
