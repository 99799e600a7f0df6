/*
 * Returns a proxy to the ConfigSetManager served on the local IPC port DLRemotingPort, or null
 * when no server answers. Activator.GetObject builds the proxy without contacting the server, so
 * Test forces a round trip, and any exception it raises yields null.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

namespace Valvinix.DL2.Management.Tools
{
    public class ConfigSetManagerClient
    {
        public static ConfigSetManager GetConfigSetManager() 
        {
            try
            {
                ConfigSetManager csm = (ConfigSetManager) System.Activator.GetObject(typeof(Valvinix.DL2.Management.Tools.ConfigSetManager), "ipc://DLRemotingPort/ConfigSetManager.rem");
                if (!csm.Test())
                {
                    return null;
                }
                return csm;
            }
            catch (Exception)
            {
                // A remoting exception is thrown if the server is not running
                return null;
            }
        }    
    }
}
