using System.IO;
using System.Xml.Serialization;

namespace WMPearlUtilities
{
    /// <summary>
    /// Reads the XML configuration files into their classes.
    /// </summary>
    public class Serialiser
    {
        /// <summary>
        /// Reads the XML file into a T.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T Load<T>(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Throws if fileName does not exist; the reader is closed even when Deserialize throws
            // on malformed XML.
            using (StreamReader reader = new StreamReader(fileName))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
