using System;
using System.Reflection;

namespace LanlaTor.ProductionFile
{
    using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

    /// <summary>
    /// Values here are checked by checkEnum on top of those accepted by EnuInteroperableTagFields.
    /// </summary>
    public class EnuCustomerFields : EnuInteroperableTagFields
    {
        private static readonly string KEY_MAC_ADDRESS = "MacAddress";

        public static readonly EnuCustomerFields MacAddress = new EnuCustomerFields(KEY_MAC_ADDRESS);

        private EnuCustomerFields(string value) : base(value)
        { }

        new public static bool checkEnum(string strValue)
        {
            if (EnuInteroperableTagFields.checkEnum(strValue))
            {
                return true;
            }

            // GetFields() without flags yields only public fields, so the private KEY_MAC_ADDRESS
            // is skipped. The "as" cast drops any field that is not an EnuCustomerFields.
            foreach (FieldInfo enuCustomerField in typeof(EnuCustomerFields).GetFields())
            {
                EnuCustomerFields enu = enuCustomerField.GetValue(null) as EnuCustomerFields;

                if (enu != null)
                {
                    if (enu.Value.Equals(strValue))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
