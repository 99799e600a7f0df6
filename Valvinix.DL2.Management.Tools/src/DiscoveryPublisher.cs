/*
 * Supplies Publisher with the discovery datagram and with the group, port and interval from
 * DiscoverySettings. Each timer tick builds a DiscoveryMessage holding the configured fixture id
 * and the local FixtureData as XML. It sends that XML as UTF-8, the form DiscoveryMessageParser
 * falls back to when it finds no header block.
 */
using System;
using System.Net;
using System.Text;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    public class DiscoveryPublisher : Publisher
    {
        private readonly DiscoverySettings settings = new DiscoverySettings();

        public DiscoveryPublisher(Logger log)
        : base(log)
        {}
        
        public DiscoveryPublisher()
        {}

        protected override byte[] GetPacketToSend()
        {
            String discoveryMessageStr = new DiscoveryMessage()
            {
                FixtureId = ConfigurationSystem.FixtureId,
                Data = XmlTools.SerializeXml(FileSystem.FixtureData)
            }
            .SerializeXml();

            return new UTF8Encoding().GetBytes(discoveryMessageStr);
        }

        protected override IPAddress GroupAddress
        {
            get
            {
                return settings.GroupAddress;
            }
        }

        protected override int ServerPort
        {
            get
            {
                return settings.ServerPort;
            }
        }

        protected override int NotificationInterval
        {
            get
            {
                return settings.NotificationInterval;
            }
        }
    }
}
