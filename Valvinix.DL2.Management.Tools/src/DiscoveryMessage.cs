/*
 * Defines the envelope used by DiscoveryPublisher: a fixture id, an IP address string and a Data
 * string holding fixture XML, which can be converted to and from binary or XML form. Binary
 * deserialization goes through a binder that accepts only the DiscoveryMessage type name. XML
 * reading prohibits DTDs and has no resolver, so a document that declares a DTD fails instead of
 * being processed. DiscoveryMessageNullException is what the parser throws when it has no bytes to
 * parse.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valvinix.DL2.Management.Tools
{
    [Serializable()]
    public class DiscoveryMessage
    {
        public DiscoveryMessage()
        {}
        
        public byte[] Serialize()
        {            
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, this);
            
            // The stream is rewound before reading because serialization leaves its position at
            // the end; the buffer holds the stream's whole length.
            byte[] arr = new byte[ms.Length];
            ms.Seek(0, SeekOrigin.Begin);
            ms.Read(arr, 0, (int)ms.Length);
            ms.Close();
            
            return arr;
        }
        
        public static DiscoveryMessage Deserialize(byte[] buffer)
        {
            // The buffer is used as given; an empty or truncated buffer makes Deserialize throw.
            MemoryStream ms = new MemoryStream(buffer);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new DiscoveryMessageBinder();
            Object obj = bf.Deserialize(ms);
            ms.Close();
            
            return (DiscoveryMessage)obj;
        }

        public string SerializeXml()
        {
            XmlSerializer xs = new XmlSerializer(typeof(DiscoveryMessage));
            
            using(StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, this);
                return sw.GetStringBuilder().ToString();
            }
        }
        
        public static DiscoveryMessage DeserializeXml(string xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(DiscoveryMessage));
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using(StringReader sr = new StringReader(xml))
            using(XmlReader reader = XmlReader.Create(sr, readerSettings))
            {
                return (DiscoveryMessage)xs.Deserialize(reader);
            }
        }

        /// <summary>
        /// These fields are plain storage; the setters apply no validation, so null and zero pass
        /// through.
        /// </summary>
        private string ipAddress;
        public string IpAddress
        {
            get { return ipAddress; }
            set
            {
                ipAddress = value;
            }
        }

        private string data;
        public string Data
        {
            get { return data; }
            set
            {
                data = value;
            }
        }

        private int fixtureId;
        public int FixtureId
        {
            get { return fixtureId; }
            set
            {
                fixtureId = value;
            }
        }

        private sealed class DiscoveryMessageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Matching uses the full type name alone; the assembly name is not checked. Any
                // other name stops deserialization with a SerializationException.
                if (typeName == typeof(DiscoveryMessage).FullName)
                    return typeof(DiscoveryMessage);
                throw new SerializationException("Unexpected type in discovery message: " + typeName);
            }
        }
    }

    [Serializable()]
    public class DiscoveryMessageNullException : ApplicationException
    {
        public DiscoveryMessageNullException()
        {}
        
        public DiscoveryMessageNullException(string message): base(message)
        {}
        
        /// <summary>
        /// The deserialization constructor that a [Serializable] exception needs in order to be
        /// rebuilt from SerializationInfo.
        /// </summary>
        protected DiscoveryMessageNullException(System.Runtime.Serialization.SerializationInfo info,
                                     System.Runtime.Serialization.StreamingContext context) 
                                     : base(info, context)
        {}

        public DiscoveryMessageNullException(string message, Exception innerException)
        : base(message, innerException)
        {}
    }
}
