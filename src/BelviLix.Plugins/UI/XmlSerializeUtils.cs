using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BelviLix.Plugins.UI
{
    /// <summary>
    /// XML text to and from objects, as the dimensioning programs exchange them.
    /// </summary>
    public static class XmlSerializeUtils
    {
        public static string SerializeObject<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Throws when the text is empty or not XML of the type.
        /// </summary>
        public static T DeserializeObject<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Data contract XML with the known types, as the dimensioning programs' projects are kept.
        /// </summary>
        public static string SerializeObject<T>(T value, List<Type> knownTypes)
        {
            using (StringWriter writer = new StringWriter())
            {
                using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(writer))
                {
                    new DataContractSerializer(typeof(T), knownTypes).WriteObject(xmlWriter, value);
                }
                return writer.ToString();
            }
        }

        public static T DeserializeObject<T>(string xml, List<Type> knownTypes)
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(xml)))
            {
                return (T)new DataContractSerializer(typeof(T), knownTypes).ReadObject(reader);
            }
        }
    }
}
