using System.Collections.Generic;

namespace LanlaTor.ProductionFile
{
    /// <summary>
    /// Sticker settings for a production file. CustomFields, ImagesFields, Logo, Datamatrix and
    /// LabName feed the parent file's signature.
    /// </summary>
    public class ProductionStickerConfiguration
    {
        /// <summary>
        /// Contient tous les information a imprimer en texte suivant un ordre précis.
        /// </summary>
        public List<string> CustomFields { get; set; }
        /// <summary>
        /// Contient toutes les informations a imprimer avec lesquel on doit chercher dans les dossier des images du client.
        /// </summary>
        public List<string> ImagesFields { get; set; }

        /// <summary>
        /// chemin vers le dossier du logo a imprimer sur l'étiquette
        /// </summary>
        public string Logo { get; set; }
        /// <summary>
        /// chemin vers la datamatrix a afficher
        /// </summary>
        public string Datamatrix { get; set; }
        /// <summary>
        /// Nom du lab a utiliser pour imprimer.
        /// </summary>
        public string LabName { get; set; }

        /// <summary>
        /// Nom du lab a utilisé en cas d'erreur d'impression.
        /// </summary>
        public string ErrorLabName { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to deserialize this type.
        /// </summary>
        public ProductionStickerConfiguration()
        {

        }
    
        /// <summary>
        /// A null psc leaves every member null.
        /// </summary>
        public ProductionStickerConfiguration(ProductionStickerConfiguration psc)
        {
            clone(psc);
        }

        public void clone (ProductionStickerConfiguration sc)
        {
            // A null source changes nothing here. A null source list leaves the current list
            // untouched.
            if (sc != null)
            {
                if (sc.CustomFields != null)
                {
                    // A new list is built so that edits to one configuration's lists never reach
                    // the other.
                    CustomFields = new List<string>();
                    CustomFields.AddRange(sc.CustomFields);
                }

                if (sc.ImagesFields != null)
                {
                    ImagesFields = new List<string>();
                    ImagesFields.AddRange(sc.ImagesFields);
                }

                Logo = sc.Logo;
                Datamatrix = sc.Datamatrix;
                LabName = sc.LabName;
                ErrorLabName = sc.ErrorLabName;
            }
        }
    }
    
}
