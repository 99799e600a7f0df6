/*
 * Turns a received discovery datagram back into fixture data and accepts both wire formats:
 * DiscoveryAdvertise's UTF-16 header-and-body text and DiscoveryPublisher's UTF-8 DiscoveryMessage
 * XML. Set Message first, then call ParseMessage to collect the header lines and pick out the
 * body. Finally call GetDiscoveryMessage, which deserializes that body into FixtureData.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Xml.Serialization;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
    internal class DiscoveryMessageParser
    {
        private byte[] message;

        private readonly string strLineEnding = "\r\n";

        public DiscoveryMessageParser()
        {}
        
        public DiscoveryMessageParser(byte[] buffer)
        {
            if(buffer == null)
                throw new ArgumentNullException("buffer", "buffer cannot be null.");
            if(buffer.Length <= 0)
                throw new ArgumentOutOfRangeException("buffer", "buffer cannot be empty.");
            message = buffer;
        }
        
        private StringCollection strCollHeaders = new StringCollection();
        public StringCollection MessageHeaders
        {
            get { return strCollHeaders; }
        }
        
        private String strMessageBody = String.Empty;
        /// <summary>
        /// Splits on CRLF until it reaches an empty line or finds no further CRLF. Example with
        /// "A\r\nB\r\n\r\nX": headers A and B are collected, nStart ends at 6, and index becomes 8,
        /// the start of X. If the text starts with CRLF or has none, index is 0.
        /// </summary>
        private void ParseMessageHeaders(String message, ref int index /* out */)
        {
            String strHeader = null;
            int nStart = 0;
            strCollHeaders.Clear();
            for(int i = 0; i < message.Length; i++)
            {
                int nEnd = message.IndexOf(strLineEnding, nStart);
                int nLength = nEnd - nStart;
                if(nEnd == -1 || nLength == 0)
                    break;
                strHeader = message.Substring(nStart, nLength);
                strCollHeaders.Add(strHeader);
                nStart = nEnd + strLineEnding.Length;
            }
            if(nStart > 0)
                index = nStart + strLineEnding.Length;
            else
                index = 0;
        }

                
        public void ParseMessage()
        {
            if(message == null)
                throw new DiscoveryMessageNullException("message cannot be null.");
            // Tries UTF-16 first, the encoding DiscoveryAdvertise uses by default; an index of 0
            // means no header block was found, and the bytes are then read as UTF-8 XML instead.
            UnicodeEncoding enc = new UnicodeEncoding();
            String strMsg = enc.GetString(message);
            try
            {
                int nMsgBodyIndex = 0;
                ParseMessageHeaders(strMsg, ref nMsgBodyIndex);
                if (nMsgBodyIndex > 0)
                {
                    strMessageBody = strMsg.Substring(nMsgBodyIndex, strMsg.Length - nMsgBodyIndex);
                }
                else
                {
                    UTF8Encoding encoding = new UTF8Encoding();
                    strMsg = encoding.GetString(message);
                    DiscoveryMessage dMessage = DiscoveryMessage.DeserializeXml(strMsg);
                    strMessageBody = dMessage.Data;
                }
            }
            catch(System.InvalidOperationException ex)
            {
                // On an InvalidOperationException, which XmlSerializer raises for XML it cannot
                // read, the UTF-8 XML path runs again; any exception from that attempt propagates
                // to the caller.
                MemoryLogger.LogWriteException(ex);
                UTF8Encoding encoding = new UTF8Encoding();
                strMsg = encoding.GetString(message);
                DiscoveryMessage dMessage = DiscoveryMessage.DeserializeXml(strMsg);
                strMessageBody = dMessage.Data;
            }
        }

        public IDiscoveryMessage GetDiscoveryMessage()
        {
            // Uses whatever body the last ParseMessage left, which is the empty string before any
            // parse. The result is a new UTF-16 DiscoveryAdvertise, which serializes the data
            // again.
            return new DiscoveryAdvertise((FixtureData)XmlTools.DeserializeXml(strMessageBody, typeof(FixtureData)));
        }

        public Byte[] Message
        {
            set 
            { 
                if(value == null)
                    throw new ArgumentNullException("value", "value cannot be null.");
                if(value.Length <= 0)
                    throw new ArgumentOutOfRangeException("value", "value cannot be empty.");
                message = value;
            }
            get { return message; }
        }
    }
}
