/*
 * Holds production hardware settings. ProductionHardwareType keeps one techno value, which
 * updateTechnoType resolves from a key string. It also keeps a growing list of ProductDescriptor
 * entries that addHardwareAvailable appends. Each descriptor derives its hardware type from its
 * name once, at construction. ProductionTesterConfigurationTools carries string key constants.
 */
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

using System.Collections.Generic;

namespace LanlaDor.Configuration
{
    public class ProductionHardwareType
    {
        // Keys
        public static readonly string KEY_NRG                = "NRG";
        public static readonly string KEY_MAIN_BOARD         = "Main Board";
        public static readonly string KEY_SECONDARY_BOARD    = "Secondary Board";
        public static readonly string KEY_DEMI_AA            = "Demi AA";


        // Attributes ------------------------------------------------------------------
        private JalnotorTagTechno m_eTechno;

        /// <summary>
        /// The list is created with the object and handed out by reference through
        /// LHardwareAvailable, so callers can change it directly.
        /// </summary>
        private List<ProductDescriptor> m_lHardwareAvailable = new List<ProductDescriptor>();

        // Properties ------------------------------------------------------------------
        public JalnotorTagTechno ETechno                                 { get { return m_eTechno; } }
        public List<ProductDescriptor> LHardwareAvailable           { get { return m_lHardwareAvailable; } }

        // Builder ---------------------------------------------------------------------
        public ProductionHardwareType()
        { }


        // Public ----------------------------------------------------------------------
        public bool updateTechnoType(string key)
        {
            // The field is overwritten even when translation fails, so after a false return
            // ETechno reads UNKNOW rather than the earlier value.
            m_eTechno = AvailableTechnoTagsTranslator.fromTranslation(key);
            if (m_eTechno.Equals(JalnotorTagTechno.UNKNOW))
            {
                return false;
            }
            return true;
        }

        public void addHardwareAvailable(string sVersion, string sName)
        {
            // Appends without any duplicate check, so calling twice with the same pair stores two
            // equal entries.
            m_lHardwareAvailable.Add(new ProductDescriptor(sVersion, sName));
        }





        // Embedded Class --------------------------------------------------------------
        public class ProductDescriptor
        {
            public string version           { get; set; }
            public string name              { get; set; }
            public EnuTagHardwareType type  { get; set; }

            /// <summary>
            /// Leaves version and name null and type at its enum default, because match is never
            /// called here.
            /// </summary>
            public ProductDescriptor()
            { }

            public ProductDescriptor(string v, string n)
            {
                version = v;
                name    = n;
                // Type comes from the name alone; the version plays no part. A later change to
                // name through its setter does not refresh type.
                type    = TagHardwareAllowedTypeTranslate.match(n);
            }

            /// <summary>
            /// For example, name "A" and version "2" give "product = A, version = 2"; a null field
            /// formats as empty text.
            /// </summary>
            public string getFormatted()
            {
                return string.Format("product = {0}, version = {1}", name, version);
            }
        }
    }

    public class ProductionTesterConfigurationTools
    {
        public static readonly string KEY_BLE_RECORD_SENSOR_DATA        = "SmiBluePuckRecordBlutooth.BleSensorTesterName";
        public static readonly string KEY_QP_MACADDR_HTTP_REQUEST       = "SmiQuuppaReadHttp.QpMacAddr";
        public static readonly string KEY_WLE_RECORD_SENSOR_DATA        = "SmiWirepasRecord.WleSensorTesterName";
        public static readonly string KEY_LORA_RECORD_SENSOR_DATA       = "SmiLoraRecord.LoraSensorTesterName";


        // Statics ----------------------------------------------------------------
        public static string getClassName(System.Type type)
        {
            return string.Empty;
        }
    }
}
