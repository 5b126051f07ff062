using System.Reflection;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// String enumeration of the interoperable tag fields: each static instance carries the key of
    /// one field. Derived classes add their own fields the same way.
    /// </summary>
    public class EnuInteroperableTagFields
    {
        private static readonly string KEY_WIREPAS_NETWORK_ADDRESS = "JalnotorWirepasAppProtocole_NetworkAddress";
        private static readonly string KEY_WIREPAS_NETWORK_CHANNEL = "JalnotorWirepasAppProtocole_NetworkChannel";

        public static readonly EnuInteroperableTagFields JalnotorWirepasAppProtocole_NetworkAddress = new EnuInteroperableTagFields(KEY_WIREPAS_NETWORK_ADDRESS);
        public static readonly EnuInteroperableTagFields JalnotorWirepasAppProtocole_NetworkChannel = new EnuInteroperableTagFields(KEY_WIREPAS_NETWORK_CHANNEL);

        public string Value { get; }

        protected EnuInteroperableTagFields(string value)
        {
            Value = value;
        }

        /// <summary>
        /// True when one of the fields declared here carries the given key.
        /// </summary>
        public static bool checkEnum(string strValue)
        {
            foreach (FieldInfo field in typeof(EnuInteroperableTagFields).GetFields())
            {
                EnuInteroperableTagFields enu = field.GetValue(null) as EnuInteroperableTagFields;

                if (enu != null && enu.Value.Equals(strValue))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
