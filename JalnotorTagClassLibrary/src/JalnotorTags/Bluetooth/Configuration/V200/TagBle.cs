using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200
{
    /// <summary>
    /// A Bluetooth tag configuration whose parameters can be set by EnuTagFields.
    /// </summary>
    public class TagBle : TagBleBase200
    {
        /// <summary>
        /// Maps a field to the parameter member it sets. Two enum names can share one member, so
        /// BLE_NAME and Name both set "Name". The table is static and shared by all instances and
        /// subclasses.
        /// </summary>
        protected static readonly Dictionary<EnuTagFields, string> m_dicFields = new Dictionary<EnuTagFields, string>()
        {
            { EnuTagFields.BLE_NAME, "Name" },
            { EnuTagFields.Name, "Name" },
            { EnuTagFields.BLE_ENABLE_BEACON, "EN" },
            { EnuTagFields.Enable, "EN" },
            { EnuTagFields.BLE_TRANSMISSION_POWER, "Power" },
            { EnuTagFields.Power, "Power" },
            { EnuTagFields.BLE_FORMAT, "Format" },
            { EnuTagFields.Format, "Format" },
            { EnuTagFields.BLE_ADVERTISEMENT_INTERVAL, "AdvRec" },
            { EnuTagFields.BLE_MEASURE_PERIODICITY, "LogRec" },
            { EnuTagFields.BLE_ENABLE_LOG, "LogEN" },
            { EnuTagFields.BLE_UUID_BEACON, "UUID" },
            { EnuTagFields.BLE_MAJOR_BEACON, "Major" },
            { EnuTagFields.Major, "Major" },
            { EnuTagFields.BLE_MINOR_BEACON, "Minor" },
            { EnuTagFields.Minor, "Minor" },
            { EnuTagFields.BLE_NID_EDDYSTONE, "NID" },
            { EnuTagFields.BLE_BID_EDDYSTONE, "BID" },
            { EnuTagFields.BLE_ID_MANUFACTURER_DATA, "MfrID" },
            { EnuTagFields.BLE_ENABLE_MANUFACTOR_DATA, "MfrData" },
            { EnuTagFields.BLE_ACCELERATION_THRESHOLD, "AccThresh" },
            { EnuTagFields.ThresholdAcceleration, "AccThresh" },
            { EnuTagFields.BLE_LATENCY_BEFORE_START_ALERT, "MovLat" },
            { EnuTagFields.MoveLatency, "MovLat" },
            { EnuTagFields.BLE_LATENCY_BEFORE_END_ALERT, "MagLat" },
            { EnuTagFields.MagnetLatency, "MagLat" },
            { EnuTagFields.BLE_FIGURES_OF_MERIT_INTERVAL, "EvtRec" },
            { EnuTagFields.BLE_FIGURES_OF_MERITS_SENT_BY_IT_FRAME, "NbITFrames" },
            { EnuTagFields.BLE_PIR_SENSITIVITY, "PirSenseLvl" },
            { EnuTagFields.BLE_BATTERY_VOLTAGE_SAMPLING_RATE, "BattVoltSR" },
            { EnuTagFields.BLE_ENABLE_RAPID_PAIRING_DURING_N_SECOND, "NfcFastConnectEnable" },
            { EnuTagFields.BLE_CONNECT_WINDOW_DELAY_SINCE_RF_FIELD, "NfcFastConnectTime" },
        };

        /// <summary>
        /// Sets one property (value, init or a bound) of a parameter. A parameter this firmware
        /// does not hold is left out.
        /// </summary>
        public virtual bool setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            // A field missing from the table returns false before properties are created, so an
            // unsupported field leaves the configuration as it was.
            if (!m_dicFields.TryGetValue(field, out string name)) return false;
            // Created lazily through the virtual createProperties, so a subclass gets its own
            // properties type without overriding this method.
            if (properties == null) properties = createProperties();
            return JsonTools.setField(properties, name, property, value);
        }

        /// <summary>
        /// Override to return a properties type that holds more members. TagBleBase300 returns
        /// TagBleBase300_properties.
        /// </summary>
        protected virtual Common.Configuration.GenericProperties createProperties()
        {
            return new Common.Configuration.GenericProperties();
        }
    }
}
