using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300
{
    /// <summary>
    /// A Bluetooth tag configuration of firmware 3.x and later: the V200 parameters plus the
    /// V300 ones, the production data and the firmware release (FW_RS).
    /// </summary>
    public class TagBleBase300 : TagBle
    {
        /// <summary>
        /// Production data members, checked before the V200 table in setProperty. A field listed in
        /// both tables sets the production member. PWD and Date each have two enum names.
        /// </summary>
        protected static readonly Dictionary<EnuTagFields, string> m_dicProductionFields = new Dictionary<EnuTagFields, string>()
        {
            { EnuTagFields.BLE_PASSWORD, "PWD" },
            { EnuTagFields.BLE_PROD_INFORMATION_PASSWORD, "PWD" },
            { EnuTagFields.BLE_PROD_DATE, "Date" },
            { EnuTagFields.BLE_PROD_INFORMATION_DATE, "Date" },
            { EnuTagFields.BLE_PROD_INFORMATION_SERIAL_NUMBER, "SN" },
            { EnuTagFields.BLE_PROD_INFORMATION_COMMAND_NUMBER, "CmdN" },
            { EnuTagFields.BLE_PROD_INFORMATION_HARDWARE_VERSION, "HwV" },
            { EnuTagFields.BLE_PROD_INFORMATION_PRODUCT_RANGE, "PR" },
            { EnuTagFields.BLE_PROD_INFORMATION_MATERIAL_CONFIG, "MatCfg" },
            { EnuTagFields.BLE_PROD_INFORMATION_SPECIAL_MATERIAL_CONFIG, "SpeMatCfg" },
            { EnuTagFields.BLE_PROD_INFORMATION_EN12830_WAIT_TIMEOUT, "EN12830" },
            { EnuTagFields.BLE_PROD_TIMEZONE, "TZ" },
            { EnuTagFields.BLE_PROD_DATETIME, "DateTime" },
            { EnuTagFields.BLE_PROD_CALIBRATION_SCALE, "CalScale" },
            { EnuTagFields.BLE_PROD_EXTERNAL_CALIBRATION_EXPECTED, "ExtCal" },
            { EnuTagFields.BLE_PROD_TEMPERATURE_CAL_NB, "CalNb" },
            { EnuTagFields.BLE_PROD_TEMPERATURE_CAL_AB, "CalAB" },
            { EnuTagFields.BLE_PROD_TEMPERATURE_CAL_MEASUREMENTS, "CalMeas" },
            { EnuTagFields.BLE_POLYNOMIAL_COEFF_NB, "PolyNb" },
            { EnuTagFields.BLE_POLYNOMIAL_COEFF, "PolyCoeff" },
            { EnuTagFields.BLE_POLYNOMIAL_EXPO, "PolyExpo" },
            { EnuTagFields.BLE_DATALOG_FILE_CREATION_DATETIME, "LogDate" },
        };

        /// <summary>
        /// The V300 parameters. Common parameters given as a plain GenericProperties (through the
        /// base class) are kept: they are carried over into V300 parameters when read.
        /// </summary>
        public new TagBleBase300_properties properties
        {
            get
            {
                // Properties set as a plain GenericProperties are converted by a JSON round trip.
                // Members with matching names carry over, and the V300-only members stay unset.
                // The result replaces the stored object, so the conversion runs once and a
                // reference to the old object no longer follows changes.
                if (base.properties != null && !(base.properties is TagBleBase300_properties))
                {
                    base.properties = JsonTools.fromJson<TagBleBase300_properties>(JsonTools.toJson(base.properties));
                }
                return (TagBleBase300_properties)base.properties;
            }
            set { base.properties = value; }
        }

        public Production production;

        public string FW_RS;

        public void copy(TagBleBase300 source)
        {
            copyFrom(source);
        }

        public override bool setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            if (m_dicProductionFields.TryGetValue(field, out string name))
            {
                // production data are plain values: only their value is set
                if (property != EnuJsonProperty.VALUE) return false;
                // Production is created on the first production field set.
                if (production == null) production = new Production();
                // Only "Date" is passed as text: ToString under the current culture, and null
                // stays null. DateTime and LogDate get the value as given.
                return JsonTools.setMember(production, name, name.Equals("Date") ? value?.ToString() : value);
            }
            // Fields other than production ones go to the V200 table and properties.
            return base.setProperty(field, property, value);
        }

        /// <summary>
        /// Lazy creation in TagBle then gives the V300 type directly, and the properties getter has
        /// nothing to convert.
        /// </summary>
        protected override GenericProperties createProperties()
        {
            return new TagBleBase300_properties();
        }

        /// <summary>
        /// The member names must match the values in TagBle's table ("BattVoltSR",
        /// "NfcFastConnectEnable", "NfcFastConnectTime"), or setProperty cannot reach them.
        /// </summary>
        public class TagBleBase300_properties : GenericProperties
        {
            public JsonField BattVoltSR;
            public JsonField NfcFastConnectEnable;
            public JsonField NfcFastConnectTime;
        }
    }
}
