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

        public new TagBleBase300_properties properties
        {
            get { return base.properties as TagBleBase300_properties; }
            set { base.properties = value; }
        }

        public TagBleBase300_production production;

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
                if (production == null) production = new TagBleBase300_production();
                return JsonTools.setMember(production, name, name.Equals("Date") ? value?.ToString() : value);
            }
            return base.setProperty(field, property, value);
        }

        protected override GenericProperties createProperties()
        {
            return new TagBleBase300_properties();
        }

        public class TagBleBase300_properties : GenericProperties
        {
            public JsonField BattVoltSR;
            public JsonField NfcFastConnectEnable;
            public JsonField NfcFastConnectTime;
        }

        public class TagBleBase300_production
        {
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PWD;
            public string Date;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object SN;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object CmdN;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object HwV;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PR;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object MatCfg;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object SpeMatCfg;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object EN12830;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object TZ;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object DateTime;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object CalScale;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object ExtCal;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object CalNb;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object CalAB;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object CalMeas;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PolyNb;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PolyCoeff;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object PolyExpo;
            [Newtonsoft.Json.JsonConverter(typeof(JsonPlainObjectConverter))]
            public object LogDate;
        }
    }
}
