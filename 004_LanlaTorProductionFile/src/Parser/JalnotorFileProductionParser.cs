using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace LanlaTor.ProductionFile.Parser
{
    /// <summary>
    /// Permet d'intéragir avec un objet JalnotorFileProduction pour sauvegarder du contenu XML.
    /// </summary>
    public class JalnotorFileProductionParser
    {
        /// <summary>
        /// Permet de lire un fichier déjà existant à un chemin donnée.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static JalnotorFileProduction parse(string filePath)
        {
            // Returns null on a missing file, unreadable XML, a signature mismatch or any
            // exception. Callers cannot tell these cases apart.
            JalnotorFileProduction fp = new JalnotorFileProduction();
            if (!File.Exists(filePath))
            {
                return null;
            }

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(JalnotorFileProduction));

                // load
                using (StreamReader streamReader = new StreamReader(filePath))
                using (XmlReader xmlReader = XmlReader.Create(streamReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    JalnotorFileProduction XmlFp = (JalnotorFileProduction)xmlSerializer.Deserialize(xmlReader);

                    if (XmlFp.checkSignature())
                    {
                        // Only a file whose signature matches its content is copied into the
                        // returned object.
                        fp.clone(XmlFp);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }

            return fp;
        }

        /// <summary>
        /// Permet de sauvegarder un fichier à n'importe quelle endroit.
        /// </summary>
        /// <param name="fp"></param>
        /// <param name="filePath"></param>
        public static bool save(JalnotorFileProduction fp, string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            // Directory creation sits outside the try, so its exceptions reach the caller instead
            // of returning false.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            try
            {
                // The old file is removed before writing. A failure after this point leaves no
                // file at the path.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // Signs the caller's object in place, so fp.Signature changes even if writing
                // fails.
                fp.Sign();

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(JalnotorFileProduction));

                using (StreamWriter streamWriter = new StreamWriter(filePath))
                {
                    xmlSerializer.Serialize(streamWriter, fp);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
