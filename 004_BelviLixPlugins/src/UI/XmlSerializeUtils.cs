using System.IO;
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
    }
}
