using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// XML text of the objects exchanged between the service and its clients.
    /// </summary>
    public static class XmlTools
    {
        public static string serialize<T>(T o)
        {
            // No XML declaration and an empty default prefix, so the text starts with the root
            // element and has no xmlns:xsi or xmlns:xsd attributes.
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter w = XmlWriter.Create(sw, settings))
                {
                    new XmlSerializer(typeof(T)).Serialize(w, o, ns);
                }
                // Read only after the XmlWriter is disposed, which flushes it. Read inside the
                // inner block, the text could be cut short.
                return sw.ToString();
            }
        }

        public static T deserialize<T>(string xml)
        {
            using (StringReader sr = new StringReader(xml))
            {
                // Malformed text or a different root element throws InvalidOperationException.
                return (T)new XmlSerializer(typeof(T)).Deserialize(sr);
            }
        }
    }
}
