/*
 * Builds an HTTP-like discovery datagram that announces a fixture: text header lines, a blank
 * line, then the fixture's XML, all encoded in UTF-16 by default or in UTF-8. The constructors
 * serialize the FixtureData to set the Content-Length header, then seed the header list with the
 * type, server and length lines. GetMessageBytes serializes the data again, swaps the fresh length
 * line into the list, concatenates and encodes the headers, and appends the encoded body.
 * DiscoveryMessageParser reads this layout back by splitting on CRLF.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using Valvinix.DL2.Tools;


namespace Valvinix.DL2.Management.Tools
{
    public class DiscoveryAdvertise : IDiscoveryMessage
    {
        private IPAddress        ipAddress;
        private FixtureData      data;

        /// <summary>
        /// Byte count of the encoded body, not a character count; GetMessageBytes sizes its output
        /// array with it.
        /// </summary>
        private int				 nContentLength = 0;
        private String           strContentLength = String.Empty;
        private DiscoveryEncoding   encoding = DiscoveryEncoding.UTF16;

        private readonly string  strLineEnding = "\r\n";
        private readonly string  strTypeHeader = "HES ADVERTISE\r\n";
        private readonly string  strVersionHeader = "Server: HES/1.0\r\n";
        private readonly string  strContentLengthHeader = "Content-Length: ";

        private StringCollection strCollHeaders = new StringCollection();
        private String           strXmlMessageBody = String.Empty;
        
		private DiscoveryAdvertise()
		{
			
		}
		
        public DiscoveryAdvertise(FixtureData fd)
        {
            data = fd;
            SerializeMessageBody();
            InitializeStandardMessageHeaders();
        }

        public DiscoveryAdvertise(FixtureData fd,
                                  DiscoveryEncoding charEncoding)
        {
            data = fd;
            this.encoding = charEncoding;
            SerializeMessageBody();
            InitializeStandardMessageHeaders();
        }

        private void SerializeMessageBody()
        {
            strXmlMessageBody = XmlTools.SerializeXml(data);
            Encoding ue;
            if(this.encoding == DiscoveryEncoding.UTF16)
                ue = new UnicodeEncoding();
            else
                ue = new UTF8Encoding();
            // Counted in bytes of the selected encoding: in UTF-16, two per character, a
            // 100-character body gives Content-Length: 200.
            nContentLength = ue.GetByteCount(strXmlMessageBody);
            strContentLength = strContentLengthHeader + nContentLength.ToString();
            strContentLength += strLineEnding;
        }
        
        private void InitializeStandardMessageHeaders()
        {
            strCollHeaders.Add(strTypeHeader);
            strCollHeaders.Add(strVersionHeader);
            strCollHeaders.Add(strContentLength);
        }
        
        private String ConcatenateMessageHeaders()
        {
            StringBuilder sb = new StringBuilder();
            StringEnumerator enumerator = strCollHeaders.GetEnumerator();
            while(enumerator.MoveNext())
                sb.Append(enumerator.Current);
            // The extra line ending after the last header leaves an empty line, which is where the
            // parser stops reading headers and the body begins.
            sb.Append(strLineEnding);
            return sb.ToString();
        }
        
        private Byte[] EncodeMessageHeaders(String strHeaders)
        {
            Encoding encoding;
            if(this.encoding == DiscoveryEncoding.UTF16)
                encoding = new UnicodeEncoding();
            else
                encoding = new UTF8Encoding();
            int strHeadersByteCount = encoding.GetByteCount(strHeaders);
            // The array is sized from GetByteCount for the same string and encoding, so GetBytes
            // fills it exactly.
            byte[] arrByteMsgHeaders = new byte[strHeadersByteCount];
            encoding.GetBytes(strHeaders, 0, strHeaders.Length, arrByteMsgHeaders, 0);
            return arrByteMsgHeaders;
        }

        /// <summary>
        /// Headers are appended verbatim after Content-Length; each must carry its own CRLF, since
        /// concatenation inserts none.
        /// </summary>
        public void AddMessageHeader(String header)
        {
            strCollHeaders.Add(header);
        }

        public byte[] GetMessageBytes()
        {
            if(data == null)
                throw new NullReferenceException("FixtureData cannot be null.");

            // The index is looked up before SerializeMessageBody replaces strContentLength,
            // because afterwards the old line could no longer be found; if the data changed, the
            // new length line takes its place in the list.
            int nLengthHeaderIndex = strCollHeaders.IndexOf(strContentLength);
            SerializeMessageBody();
            if(nLengthHeaderIndex >= 0)
                strCollHeaders[nLengthHeaderIndex] = strContentLength;
                
            String strConcatenatedHeaders = ConcatenateMessageHeaders();
            byte[] arrMsgHeaders = EncodeMessageHeaders(strConcatenatedHeaders);
            int nTotalMessageLength = arrMsgHeaders.Length;
            // Total size is header bytes plus body bytes; for example, 70 header characters and a
            // 100-character body in UTF-16 give 140 + 200 = 340 bytes.
            nTotalMessageLength += nContentLength;
            byte[] arrMsgBytes = new byte[nTotalMessageLength];
            int nIndex = 0;
            for(; nIndex < arrMsgHeaders.Length; nIndex++)
                arrMsgBytes[nIndex] = arrMsgHeaders[nIndex];

            Encoding encoding;
            if(this.encoding == DiscoveryEncoding.UTF16)
                encoding = new UnicodeEncoding();
            else
                encoding = new UTF8Encoding();
            // The body is written directly after the header bytes, starting at nIndex, and fills
            // the rest of the array.
            encoding.GetBytes(strXmlMessageBody, 0,
                              strXmlMessageBody.Length,
                              arrMsgBytes, nIndex);
            return arrMsgBytes;
        }

        public IPAddress Address    { 
            get { return ipAddress; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("Address", "Address cannot be null");
                ipAddress = value;
                data.PublicFolderShare = "\\\\" + this.ipAddress.ToString() + "\\" + "PublicFolder";
            }
        }
        
        public FixtureData Data
        {
            set { 
                if(value == null)
                    throw new ArgumentNullException("Data", "Data cannot be null");
                data = value;
            }
            get { return data; }
        }
        
        public StringCollection MessageHeaders
        {
            get { return strCollHeaders; }
        }
    }
}
