using System;
using System.IO;
using System.Xml.Serialization;

namespace SyvoMex.Model.Users
{
    /// <summary>
    /// Writes and reads the XML files of the users and their settings; a file that cannot be
    /// written gives false, one that cannot be read gives null.
    /// </summary>
    internal static class XmlFileTools
    {
        public static bool write(object item, string strFilePath)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(item.GetType());
                using (StreamWriter writer = new StreamWriter(strFilePath))
                {
                    serializer.Serialize(writer, item);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static T read<T>(Type type, string strFilePath) where T : class
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (StreamReader reader = new StreamReader(strFilePath))
                {
                    return serializer.Deserialize(reader) as T;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
