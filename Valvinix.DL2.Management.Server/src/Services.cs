/*
 * Builds client proxies for the configuration, content and upgrade services on a given host. Each
 * public getter reads the port from the "WebServer.Port" setting and passes it to a private
 * overload. That overload creates the proxy, points its built-in URL at the host and port, sets a
 * 30000 timeout and logs the final URL. Each call returns a new proxy, and no state is kept
 * between calls.
 */
#region

using System;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Tools;
using UpgradeService = Valvinix.DL2.Management.Services.Client.UpgradeService.UpgradeService;

#endregion

namespace Valvinix.DL2.Management.Server
{
    internal sealed class Services
    {
        /// <summary>
        /// Private so the class is only used through its static getters.
        /// </summary>
        private Services()
        {
        }

        private static string SetUrlHostPort(string url, string host, int port)
        {
            var uri = new Uri(url);

            url = string.Format("http://{0}:{1}{2}", host, port, uri.PathAndQuery);
            return (url);
        }

        private static ConfigurationService GetConfigurationService(string host, int port)
        {
            var configurationService = new ConfigurationService();
            configurationService.Url = SetUrlHostPort(configurationService.Url, host, port);
            configurationService.Timeout = 30000;

            MemoryLogger.LogWriteInfo("Url = " + configurationService.Url);

            return (configurationService);
        }

        public static ConfigurationService GetConfigurationService(string host)
        {
            // The port is read on every call, with 80 passed as the fallback value, so a changed
            // setting applies to the next proxy built.
            var port = Config.Instance().GetConfigInt("WebServer.Port", 80);
            return (GetConfigurationService(host, port));
        }

        private static ContentService GetContentService(string host, int port)
        {
            var contentService = new ContentService();
            contentService.Url = SetUrlHostPort(contentService.Url, host, port);
            contentService.Timeout = 30000;

            MemoryLogger.LogWriteInfo("Url = " + contentService.Url);

            return (contentService);
        }

        public static ContentService GetContentService(string host)
        {
            var port = Config.Instance().GetConfigInt("WebServer.Port", 80);
            return (GetContentService(host, port));
        }

        /// <summary>
        /// The alias in the using block picks the UpgradeService class from its namespace of the
        /// same name.
        /// </summary>
        private static UpgradeService GetUpgradeService(string host, int port)
        {
            var upgradeService = new UpgradeService();
            upgradeService.Url = SetUrlHostPort(upgradeService.Url, host, port);
            upgradeService.Timeout = 30000;

            MemoryLogger.LogWriteInfo("Url = " + upgradeService.Url);

            return (upgradeService);
        }

        public static UpgradeService GetUpgradeService(string host)
        {
            var port = Config.Instance().GetConfigInt("WebServer.Port", 80);
            return (GetUpgradeService(host, port));
        }
    }
}
