using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Valvinix.DL2.Tools
{
    public sealed class XmlTools
    {
        private XmlTools()
        {
        }

        /// <summary>
        /// A null obj throws NullReferenceException on GetType. The runtime type is used, so
        /// derived types serialize with their own members.
        /// </summary>
        public static string SerializeXml(object obj)
        {
            var xs = new XmlSerializer(obj.GetType());
            using (var textWriter = new StringWriter())
            {
                xs.Serialize(textWriter, obj);
                // A StringWriter writes UTF-16, so the XML declaration states utf-16 encoding.
                return textWriter.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// The result must be cast by the caller; a null xml makes StringReader throw
        /// ArgumentNullException.
        /// </summary>
        public static object DeserializeXml(string xml, Type type)
        {
            var xs = new XmlSerializer(type);

            object result;

            using (var textReader = new StringReader(xml))
            {
                result = xs.Deserialize(textReader);
            }

            return result;
        }


        /// <summary>
        /// Returns the InnerXml of the specified XmlNode
        /// </summary>
        /// <param name="defaultValue">The default value that will be returned if the requested node is not found</param>
        /// <returns>The InnerXml of the XmlNode or the default value if the XmlNode was not found</returns>
        public static string GetNodeInnerXml(XmlNode baseNode, string path, string defaultValue)
        {
            // Only baseNode is checked; a malformed or null path is handled by the catches below.
            if (baseNode == null)
            {
                throw new ArgumentNullException("baseNode");
            }

            // The default is returned both when no node matches and when the query throws.
            string result = defaultValue;

            try
            {
                XmlNode node = baseNode.SelectSingleNode(path);

                if (node != null)
                {
                    // InnerXml keeps child markup and entity escaping, so "a &amp; b" is not
                    // unescaped to "a & b".
                    result = node.InnerXml;
                }
            }
            catch (InvalidOperationException ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
            catch (XmlException ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
            catch (XPathException ex)
            {
                MemoryLogger.LogWriteException(ex);
            }

            return result;
        }
    }
}
