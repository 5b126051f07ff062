using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LanlaTor.ProductionFile
{
    /// <summary>
    /// Names are used both in the XML and in the signature, so renaming a member breaks files
    /// already saved. Reordering members does not.
    /// </summary>
    public enum EnuMsCoreProdFunction
    {
        // NFC Config C0E
        NFC_CONFIG_INITIAL,
        NFC_CONFIG_SPECIFIC,
        NFC_CONFIG_FINAL,
        NFC_CONFIG_REJECT,
        NFC_CONFIG_CUSTOM,

        // BLE Test C0F
        BLE_TEST_CLASSIC,
        BLE_TEST_SPECIFIC,
        BLE_TEST_CHORUS,
        BLE_TEST_CUSTOM,

        // BLE Associate C15
        BLE_CONNECT_STATUS,
        BLE_CONNECT_CONFIG,
        BLE_CONNECT_REJECT,
        BLE_CONNECT_CUSTOM,

        // STICKER PRINT C16
        STICKER_CLEAR,
        STICKER_PRINT,
        STICKER_ERROR,

        // VISION C17
        VISION_TEST_CLASSIC,

        // WLE C18
        WLE_TEST_CLASSIC,
        WLE_TEST_SPECIFIC,

        // COMMON C1B
        COMMON_DO_NOTHING,
    }

    /// <summary>
    /// Classe définissant toutes les informations du fichier de production XML.
    /// </summary>
    public class JalnotorFileProduction
    {
        /// <summary>
        /// File format version this code knows about. getVersion exposes it; ComputeSignature uses
        /// the Version property instead.
        /// </summary>
        private const string KEY_VERSION = "1.0.0";
        /// <summary>
        /// Separator between fields in the signed string. Changing it invalidates every existing
        /// signature.
        /// </summary>
        private const string sep = ";";

        /// <summary>
        /// Version du format du fichier.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Nom du client à qui est destiné le lot. (C03)
        /// </summary>
        public string Customer { get; set; }
        /// <summary>
        /// Numéro de commande correspondant. (C03)
        /// </summary>
        public int OrderNum { get; set; }
        /// <summary>
        /// Numéro du cycle de fabrication correspondant. (C03)
        /// </summary>
        public int OfNum { get; set; }
        /// <summary>
        /// Chaîne de production sur laquelle le lot sera utilisé. (C03)
        /// </summary>
        public string Line { get; set; }
        /// <summary>
        /// Numéro de lot dans le cycle de fabrication. (C03)
        /// </summary>
        public string IDF { get; set; }
        /// <summary>
        /// Numéro de série exporté à partir du code EAN. (C03)
        /// </summary>
        public string Designation { get; set; }
        /// <summary>
        /// Quantité de produit dans la commande. (C03).
        /// </summary>
        public int GlobalQuantity { get; set; }
        /// <summary>
        /// Quantité de produits dans le lot. (C03)
        /// </summary>
        public int BatchQuantity { get; set; }
        /// <summary>
        /// Structure de donnée stockant les informations de la techno utilisé dans la production au format caractère. (C01)
        /// </summary>
        public ApplicationInfo Techno { get; set; }
        /// <summary>
        /// Version du firmware à utilisé pour ce lot. (C01)
        /// </summary>
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// Format du mesurande à utiliser, ie comment il doit-être calculé. (C01)
        /// </summary>
        public SensorFormats FirmwareFormat { get; set; }
        /// <summary>
        /// Format associé au logiciel du tag, permettant à l'ATE de différencier les modes du tag. (C01)
        /// </summary>
        public EnuTagHardwareType HardwareFormat { get; set; }
        /// <summary>
        /// Liste de cartes de configurations à utiliser pour tester le tag. (C01)
        /// </summary>
        public List<string> LConfiguration { get; set; }
        /// <summary>
        /// Liste des variables du client. (C02)
        /// Par exemple temps d'attente, seuils, ...
        /// </summary>
        public List<string> LCustomerVariable { get; set; }
        /// <summary>
        /// Liste des fonctions de production devant être jouées.
        /// </summary>
        public List<EnuMsCoreProdFunction> LProdFunction { get; set; }
        /// <summary>
        /// Fichier de configuration de l'impression de l'étiquette
        /// </summary>
        public ProductionStickerConfiguration StickerFile { get; set; }
        /// <summary>
        /// signature qui confirme l'intégrité de l'ensemble des données du fichier.
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// Permet de cloner un JalnotorFileProduction
        /// </summary>
        /// <param name="fp">fichier a cloner</param>
        public void clone(JalnotorFileProduction fp)
        {
            if (fp != null)
            {

                // Lists are reset first so that a null list in the source leaves null here, not
                // the old list.
                LConfiguration = null;
                LCustomerVariable = null;
                LProdFunction = null;

                Version = fp.Version;
                Customer = fp.Customer;
                OrderNum = fp.OrderNum;
                OfNum = fp.OfNum;
                Line = fp.Line;
                IDF = fp.IDF;
                Designation = fp.Designation;
                GlobalQuantity = fp.GlobalQuantity;
                BatchQuantity = fp.BatchQuantity;
                Techno = fp.Techno;
                FirmwareVersion = fp.FirmwareVersion;
                FirmwareFormat = fp.FirmwareFormat;
                HardwareFormat = fp.HardwareFormat;
                // Lists are rebuilt element by element, so later edits to this copy do not change
                // fp's lists.
                if (fp.LConfiguration != null)
                {
                    LConfiguration = new List<string>();
                    foreach (string str in fp.LConfiguration)
                    {
                        LConfiguration.Add(str);
                    }
                }
                if (fp.LCustomerVariable != null)
                {
                    LCustomerVariable = new List<string>();
                    foreach (string str in fp.LCustomerVariable)
                    {
                        LCustomerVariable.Add(str);
                    }
                }
                if (fp.LProdFunction != null)
                {
                    LProdFunction = new List<EnuMsCoreProdFunction>();
                    foreach (EnuMsCoreProdFunction str in fp.LProdFunction)
                    {
                        LProdFunction.Add(str);
                    }
                }
                if (fp.StickerFile != null)
                {
                    StickerFile = new ProductionStickerConfiguration();
                    StickerFile.clone(fp.StickerFile);
                }
                // Copied as is, not recomputed, so the copy stays valid only while its fields
                // match the source.
                Signature = fp.Signature;
            }
        }

        /// <summary>
        /// Builds "Version;Customer;OrderNum;..." in this fixed order and hashes it. Reordering,
        /// adding or removing a field invalidates existing signatures. Null strings concatenate as
        /// empty text. Null lists and null sticker parts add nothing. ErrorLabName never takes
        /// part.
        /// </summary>
        private string ComputeSignature()
        {
            StringBuilder hex = new StringBuilder();
            string str = Version +
                sep + Customer +
                sep + OrderNum.ToString() +
                sep + OfNum.ToString() +
                sep + Line +
                sep + IDF +
                sep + Designation +
                sep + GlobalQuantity.ToString() +
                sep + BatchQuantity.ToString() +
                sep + Techno.ToString() +
                sep + FirmwareVersion +
                sep + FirmwareFormat.ToString() +
                sep + HardwareFormat.ToString();

            if (LConfiguration != null)
            {
                foreach (string conf in LConfiguration)
                {
                    str += sep + conf;
                }
            }

            if (LCustomerVariable != null)
            {
                foreach (string cV in LCustomerVariable)
                {
                    str += sep + cV;
                }
            }

            if (LProdFunction != null)
            {
                foreach (EnuMsCoreProdFunction pF in LProdFunction)
                {
                    // Enum names, not numeric values, enter the hash.
                    str += sep + pF.ToString();
                }
            }

            if (StickerFile != null)
            {
                if (StickerFile.CustomFields != null)
                {
                    foreach (string customField in StickerFile.CustomFields)
                    {
                        str += sep + customField;
                    }
                }

                if (StickerFile.ImagesFields != null)
                {
                    foreach (string imageField in StickerFile.ImagesFields)
                    {
                        str += sep + imageField;
                    }
                }

                if (StickerFile.Logo != null)
                {
                    str += sep + StickerFile.Logo;
                }

                if (StickerFile.Datamatrix != null)
                {
                    str += sep + StickerFile.Datamatrix;
                }

                if (StickerFile.LabName != null)
                {
                    str += sep + StickerFile.LabName;
                }
            }

            // SHA-256 gives 32 bytes. "x2" turns each byte into two lowercase hex digits, for
            // example 0x0A into "0a", for 64 characters in all.
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(str));

                // Convert the hash to a hexadecimal string
                for (int i = 0; i < hash.Length; i++)
                {
                    hex.Append(hash[i].ToString("x2"));
                }

            }
            return hex.ToString();

        }

        /// <summary>
        /// Permet de calculer la signature du fichier.
        /// </summary>
        public void Sign()
        {
            // Must run after the last field change. Any later edit makes checkSignature return
            // false.
            Signature = ComputeSignature();
        }

        /// <summary>
        /// Permet de vérifier la signature du fichier.
        /// </summary>
        /// <returns></returns>
        public bool checkSignature()
        {
            // Comparison is ordinal and case-sensitive, so an uppercase hex signature fails. A
            // null Signature throws here, which parse turns into null.
            return Signature.Equals(ComputeSignature());
        }


        /// <summary>
        /// Permet de récupérer la version du fichier actuelle.
        /// </summary>
        /// <returns></returns>
        public static string getVersion()
        {
            return KEY_VERSION;
        }
    }
}
