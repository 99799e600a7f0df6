using System;

using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
    /// <summary>
    /// Helper class for using the configuration service.
    /// </summary>
    internal sealed class ConfigurationServiceHelper
    {
        /// <summary>
        /// Private constructor: the class holds only static members and is never instantiated.
        /// </summary>
        private ConfigurationServiceHelper()
        {
        }

        #region Get methods

        /// <summary>
        /// Returns the amount of free disk space on the specified host as a string.
        /// </summary>
        /// <param name="ipAddress">Host IP address to query for.</param>
        public static string GetFreeDiskSpace(string ipAddress)
        {
            try
            {
                ConfigurationService configurationService = Services.GetConfigurationService(ipAddress);
                // The configuration value is read as a whole number of megabytes; a missing or
                // non-numeric value throws and ends in the catch below.
                int freeDiskSpace = int.Parse(configurationService.GetConfigurationData("DMX\\DiskFreeSpace").Value);
                
                string strFreeDiskSpace;
                if (freeDiskSpace > 1024)
                {
                    // Above 1024 MB the value is shown in gigabytes with two decimals, e.g. 2560
                    // MB gives "2.50 GB"; exactly 1024 stays "1024 MB".
                    strFreeDiskSpace = ((float)freeDiskSpace / 1024).ToString("N2") + " GB";
                }
                else
                {
                    strFreeDiskSpace = freeDiskSpace.ToString() + " MB";
                }

                return strFreeDiskSpace;
            }
            catch(Exception e)
            {
                MemoryLogger.LogWriteException(e);
                // Any failure, including an unreachable host, yields an empty string so the status
                // bar text is still built.
                return "";
            }
        }
        #endregion
    }
}
