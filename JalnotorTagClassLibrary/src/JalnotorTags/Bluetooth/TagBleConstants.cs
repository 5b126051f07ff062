using System.Globalization;
using System.Text;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth
{
    /// <summary>
    /// The keys of the Bluetooth parameters in the configuration forms and production files, and
    /// the display name, description and constraints of any parameter key (of every
    /// technology).
    /// </summary>
    public class TagBleConstants
    {
        public const string KEY_TAG_BLE_ACC_THRES = "ble_acc_thres";
        public const string KEY_TAG_BLE_ADVERTISING = "ble_advertising";
        public const string KEY_TAG_BLE_BATT_VOLTAGE_SR = "ble_batt_voltage_sr";
        public const string KEY_TAG_BLE_BID = "ble_bid";
        public const string KEY_TAG_BLE_ENABLE = "ble_enable";
        public const string KEY_TAG_BLE_EVT_REC = "ble_evt_rec";
        public const string KEY_TAG_BLE_FORMAT = "ble_format";
        public const string KEY_TAG_BLE_IT_FR = "ble_it_fr";
        public const string KEY_TAG_BLE_LOG_ENABLE = "ble_log_enable";
        public const string KEY_TAG_BLE_LOG_REC = "ble_log_rec";
        public const string KEY_TAG_BLE_MAC_ADD = "ble_mac_add";
        public const string KEY_TAG_BLE_MAG_LAT = "ble_mag_lat";
        public const string KEY_TAG_BLE_MAJOR = "ble_major";
        public const string KEY_TAG_BLE_MAN_DATA = "ble_man_data";
        public const string KEY_TAG_BLE_MAN_ID = "ble_man_id";
        public const string KEY_TAG_BLE_MINOR = "ble_minor";
        public const string KEY_TAG_BLE_MOV_LAT = "ble_mov_lat";
        public const string KEY_TAG_BLE_NAME = "ble_name";
        public const string KEY_TAG_BLE_NID = "ble_nid";
        public const string KEY_TAG_BLE_PIR_LVL = "ble_pir_lvl";
        public const string KEY_TAG_BLE_POWER = "ble_power";
        public const string KEY_TAG_BLE_UUID = "ble_uuid";

        public const string BLE_SERVICE_GENERIC_NAME_GAP_SERVICE_PROPERTIES_CONNECTIONSTATUS_KEY = "gap_connection_status";

        /// <summary>
        /// The name shown for a parameter key: its words, first one capitalised
        /// ("tx_emit_period_1_ms" gives "Tx emit period 1 ms").
        /// </summary>
        public static string getLocalizedParameterName(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return string.Empty;
            StringBuilder sb = new StringBuilder();
            string[] words = key.Replace('_', ' ').Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                if (i > 0) sb.Append(' ');
                sb.Append(i == 0 ? char.ToUpper(words[i][0], CultureInfo.InvariantCulture) + words[i].Substring(1) : words[i]);
            }
            return sb.ToString();
        }

        public static string getLocalizedParameterDescription(string key)
        {
            return getLocalizedParameterName(key);
        }

        /// <summary>
        /// The unit a parameter takes, as its key tells it; an empty string when it tells none.
        /// </summary>
        public static string getLocalizedParameterConstraints(string key)
        {
            if (key == null) return string.Empty;
            string k = key.ToLowerInvariant();
            if (k.EndsWith("_ms")) return "Duration in milliseconds";
            if (k.EndsWith("_period") || k.EndsWith("_delay") || k.EndsWith("_time") || k.EndsWith("_timeout")) return "Duration";
            if (k.EndsWith("enable")) return "0 (disabled) or 1 (enabled)";
            return string.Empty;
        }
    }
}
