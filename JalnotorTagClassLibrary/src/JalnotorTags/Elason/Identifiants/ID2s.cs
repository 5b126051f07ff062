using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants
{
    /// <summary>
    /// The ID2 identifiers of the Elason binary configuration: the properties of a parameter
    /// (its value, bounds and allowed items), and the sensor formats of the sensor_format
    /// parameter.
    /// </summary>
    public class ID2s
    {
        public const int ID2_VALUE = 0x01;
        public const int ID2_MINIMUM = 0x02;
        public const int ID2_MAXIMUM = 0x03;
        public const int ID2_ITEMS = 0x04;
        public const int ID2_INIT = 0x05;

        /// <summary>
        /// The sensor formats an Elason tag reports (value of sensor_format).
        /// </summary>
        public static class Formats
        {
            public const int FORMAT_NONE = 0;
            public const int FORMAT_ID = 1;
            public const int FORMAT_T = 2;
            public const int FORMAT_RHT = 3;
            public const int FORMAT_MAG = 4;
            public const int FORMAT_MOV = 5;
            public const int FORMAT_ANG = 6;
            public const int FORMAT_IBEACON = 7;
            public const int FORMAT_EDDYSTONE = 8;
            public const int FORMAT_DIGI_IN = 9;
            public const int FORMAT_DIGI_OUT = 10;
            public const int FORMAT_ANALOG_IN = 11;
            public const int FORMAT_PIR = 12;
            public const int FORMAT_T_EN = 13;
            public const int FORMAT_TD = 14;
            public const int FORMAT_TF_EN = 15;
            public const int FORMAT_PROXIR = 16;
            public const int FORMAT_TOUCH = 17;
        }

        private static ID2s m_oInstance;

        private readonly Dictionary<int, string> m_dicDescriptions = new Dictionary<int, string>()
        {
            { ID2_VALUE, "value" },
            { ID2_MINIMUM, "minimum" },
            { ID2_MAXIMUM, "maximum" },
            { ID2_ITEMS, "items" },
            { ID2_INIT, "init" }
        };

        private ID2s()
        {
        }

        public static ID2s getInstance()
        {
            if (m_oInstance == null) m_oInstance = new ID2s();
            return m_oInstance;
        }

        public string getIdDescription(int id)
        {
            return m_dicDescriptions.TryGetValue(id, out string s) ? s : string.Empty;
        }

        /// <summary>
        /// The ID2 of a JsonField property name; 0 when it has none.
        /// </summary>
        public int getId(string description)
        {
            foreach (KeyValuePair<int, string> p in m_dicDescriptions)
            {
                if (p.Value.Equals(description)) return p.Key;
            }
            return 0;
        }
    }
}
