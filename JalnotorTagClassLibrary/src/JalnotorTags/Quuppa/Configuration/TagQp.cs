using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;

namespace JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration
{
    public class TagQp : TagJsonBase
    {
        /// <summary>
        /// Maps each field to its JSON name here, and setProperty refuses fields not listed.
        /// </summary>
        protected static readonly Dictionary<EnuTagQpFields, string> m_dicFields = new Dictionary<EnuTagQpFields, string>()
        {
            { EnuTagQpFields.ACC, "AccEN" },
            { EnuTagQpFields.ACCTH, "AccThresh" },
            { EnuTagQpFields.Enable, "EN" },
            { EnuTagQpFields.MacAddr, "MacAddr" },
            { EnuTagQpFields.MovLat, "MovLat" },
            { EnuTagQpFields.Name, "Name" },
            { EnuTagQpFields.Storage_LS, "StorageLS" },
        };

        /// <summary>
        /// Stays null until setProperty first runs or the JSON holds it.
        /// </summary>
        public Properties properties;
        public Production production;
        public string FW_RS;

        public TagQp()
        {
        }

        /// <summary>
        /// A deep copy of the source configuration.
        /// </summary>
        public TagQp(TagQp source)
        {
            copyFrom(source);
        }

        public void copy(TagQp source)
        {
            copyFrom(source);
        }

        /// <summary>
        /// Sets one property (value, init or a bound) of a parameter. A parameter this
        /// configuration does not hold is left out.
        /// </summary>
        public bool setProperty(EnuTagQpFields field, EnuJsonProperty property, object value)
        {
            if (!m_dicFields.TryGetValue(field, out string name)) return false;
            // Properties are created on the first write, so a fresh configuration accepts
            // setProperty.
            if (properties == null) properties = new Properties();
            return JsonTools.setField(properties, name, property, value);
        }

        public class Properties
        {
            public JsonField Name;
            public JsonField EN;
            public JsonField MacAddr;
            public JsonField AccEN;
            public JsonField AccThresh;
            public JsonField MovLat;
            public JsonField StorageLS;
        }

        public class Production
        {
            public string Date;

            /// <summary>
            /// The password's type is not fixed, so it is written through JsonPlainObjectConverter.
            /// </summary>
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PWD;
        }
    }
}
