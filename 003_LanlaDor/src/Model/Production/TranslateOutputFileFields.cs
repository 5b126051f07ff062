/*
 * Converts between EnuOutputFileField members and text. TranslateOutputField turns a member into a
 * human-readable column label held in one of this class's static strings. getEnumFromTranslation
 * turns a key string from the tag library back into a member. Both are stateless if/else chains
 * that test in a fixed order, return at the first match, and otherwise fall back to string.Empty
 * or EnuOutputFileField.unknown. Many tag families reuse the same label text, so a label alone
 * does not identify one member, and a new field needs an enum member, a label and a branch in each
 * chain or it falls through to the fallback.
 */
using System;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Elason;



namespace LanlaDor.Model.Production
{
    /// <summary>
    /// Has no instance state: every member is static and every field is a readonly string, so
    /// callers go through the type name and concurrent calls share nothing that can change.
    /// </summary>
    public class TranslateOutputFileFields
    {
        #region constants BLE
        /// <summary>
        /// Labels of the BLE region. They are static readonly rather than const, so another
        /// assembly reads the value at run time instead of compiling in its own copy. 'Mac Address'
        /// here is distinct from QP_MAC_ADD's 'Tag MAC Address' and from
        /// ELASON_VIRTUAL_MAC_ADDRESS.
        /// </summary>
        public static readonly string BLE_MAC_ADD = "Mac Address";
        /// <summary>
        /// 'Advertising Name' is used by this label only; the WLE Bluetooth name labels read
        /// 'Bluetooth Name' instead.
        /// </summary>
        public static readonly string BLE_NAME = "Advertising Name";
        /// <summary>
        /// 'TAG Enable State' spells TAG in capitals, as ELASON_ENABLE does, while the WLE and QP
        /// enable labels use 'Tag'. Any case-sensitive comparison of these labels treats the two
        /// spellings as different texts.
        /// </summary>
        public static readonly string BLE_ENABLE = "TAG Enable State";
        /// <summary>
        /// Same text as ELASON_MAIN_TX_POWER, so a 'TAG Power' column can stand for either the BLE
        /// or the Elason field.
        /// </summary>
        public static readonly string BLE_POWER = "TAG Power";
        public static readonly string BLE_FORMAT = "TAG Format";
        /// <summary>
        /// BLE_LOG_ENABLE and BLE_LOG_REC form the data-logger pair; they have no matching label in
        /// any other region.
        /// </summary>
        public static readonly string BLE_LOG_ENABLE = "Data Logger Enable";
        public static readonly string BLE_LOG_REC = "Data Logger period";
        public static readonly string BLE_ACC_THRES = "Acceleration Threshold";
        /// <summary>
        /// BLE_MAG_LAT shares 'MAG Sensor Reactivity' with ELASON_MAG_LATENCY. BLE_MOV_LAT shares
        /// 'Sensitivity MOV sensor' with QP_MOV_LAT and ELASON_PIR_SENSIVITY_LEVEL.
        /// </summary>
        public static readonly string BLE_MAG_LAT = "MAG Sensor Reactivity";
        public static readonly string BLE_MOV_LAT = "Sensitivity MOV sensor";
        public static readonly string BLE_EVT_REC = "Advertising interval on event";
        /// <summary>
        /// BLE_EVT_REC and BLE_IT_FR both describe behaviour on an event, as their texts show; they
        /// are kept as separate labels with separate enum members.
        /// </summary>
        public static readonly string BLE_IT_FR = "Nb of frames on event";
        public static readonly string BLE_PIR_LVL = "Detection sensitivity";
        /// <summary>
        /// The member ble_advertising is labeled 'BLE Emit Period'. The label and the member name
        /// share no words, so a search for one will not find the other.
        /// </summary>
        public static readonly string BLE_ADVERTISING = "BLE Emit Period";
        /// <summary>
        /// Shares 'Manufacturer Data Mode' with ELASON_MANUFACTURER_DATA_ENABL.
        /// </summary>
        public static readonly string BLE_MAN_DATA = "Manufacturer Data Mode";
        public static readonly string BLE_MAN_ID = "Manufacturer ID";
        /// <summary>
        /// The iBeacon and Eddystone labels from here through BLE_BID are repeated character for
        /// character in the Elason region (ELASON_IBEACON_UUID through ELASON_EDDYSTONE_BID).
        /// </summary>
        public static readonly string BLE_UUID = "UUID (iBeacon)";
        public static readonly string BLE_MAJOR = "Major (iBeacon)";
        public static readonly string BLE_MINOR = "Minor (iBeacon)";
        public static readonly string BLE_NID = "NID (Eddystone)";
        public static readonly string BLE_BID = "BID (Eddystone)";
        #endregion

        #region constants WLE 1.1.0
        /// <summary>
        /// Labels of the WLE 1.1.0 region. 'Identifiant Channel', 'Network Channel', 'Tag Class',
        /// 'Tag Enable State' and 'Sensors Format' recur in the 1.0.0 region, so a label cannot
        /// tell which generation a column belongs to. WLE_ID_110 is 'Tag Identifiant', while WLE_ID
        /// below is 'Tag Identifiant(hex)'.
        /// </summary>
        public static readonly string WLE_ID_110 = "Tag Identifiant";
        public static readonly string WLE_ADDRESS_110 = "Identifiant Channel";
        public static readonly string WLE_CHANNEL_110 = "Network Channel";
        public static readonly string WLE_CLASS_110 = "Tag Class";
        public static readonly string WLE_ENABLE_110 = "Tag Enable State";
        /// <summary>
        /// 'Tag Role' appears only here. The 1.0.0 role members and ELASON_TAG_WP_ROLE use 'Node
        /// Role' instead.
        /// </summary>
        public static readonly string WLE_ROLE_V110 = "Tag Role";
        /// <summary>
        /// WLE_PMIN and WLE_PMAX appear only in this region, labeled 'Fast Period' and 'Slow
        /// Period'.
        /// </summary>
        public static readonly string WLE_PMIN = "Fast Period";
        public static readonly string WLE_PMAX = "Slow Period";
        public static readonly string WLE_FORMAT_110 = "Sensors Format";
        /// <summary>
        /// Although it sits in the 1.1.0 region, WLE_V100_THRESHOLD carries the same 'Motion
        /// Threshold' text as WLE_THRESHOLD in the 1.0.0 region.
        /// </summary>
        public static readonly string WLE_V100_THRESHOLD = "Motion Threshold";
        public static readonly string WLE_V110_MOV_LAT = "MOV Sensor Latency";
        public static readonly string WLE_V110_MAG_LAT = "MAG Sensor Latency";
        /// <summary>
        /// These four Bluetooth labels match the four *_OLD labels of the 1.0.0 region text for
        /// text. Only the enum member and the library key tell the pairs apart.
        /// </summary>
        public static readonly string WLE_BLE_ENABLE_STATE = "Bluetooth Enable";
        public static readonly string WLE_BLE_NAME = "Bluetooth Name";
        public static readonly string WLE_BLE_EMIT_PERIOD = "Bluetooth Period";
        /// <summary>
        /// 'Bluetooth Power' is distinct from the BLE region's 'TAG Power', although both name a
        /// power setting.
        /// </summary>
        public static readonly string WLE_BLE_POWER = "Bluetooth Power";
        #endregion

        #region constants WLE 1.0.0
        /// <summary>
        /// Labels of the WLE 1.0.0 region. These pairs have identical text: WLE_ENABLE_RTLS and
        /// WLE_ENABLE_RTLS_V101, WLE_ADDRESS and WLE_NETWORK_ID, WLE_CHANNEL and
        /// WLE_NETWORK_CHANNEL, WLE_CLASS_100 and WLE_CLASS_101, WLE_ROLE_V100 and WLE_ROLE_OLD.
        /// Each member of a pair still has its own enum member and its own branch in both methods.
        /// </summary>
        public static readonly string WLE_ENABLE = "Tag Enable State";
        public static readonly string WLE_ENABLE_RTLS = "Tag Localization State";
        /// <summary>
        /// 'Long Sleep Enable' is also the text of QP_STORAGE_LS and ELASON_QP_STORAGE_LONGSLEEP.
        /// WLE_LONG_SLEEP_PERIOD has no such twin.
        /// </summary>
        public static readonly string WLE_LONG_SLEEP_ENABLE = "Long Sleep Enable";
        public static readonly string WLE_LONG_SLEEP_PERIOD = "Long Sleep Period";
        public static readonly string WLE_ENABLE_RTLS_V101 = "Tag Localization State";
        public static readonly string WLE_FORMAT = "Sensors Format";
        /// <summary>
        /// 'Localization Period' is used only by this label; the 1.1.0 region has no label with the
        /// same text.
        /// </summary>
        public static readonly string WLE_PERIOD = "Localization Period";
        public static readonly string WLE_THRESHOLD = "Motion Threshold";
        /// <summary>
        /// WLE_NAME and WLE_ID end in '(hex)', and WLE_NAME has a space before the parenthesis
        /// while WLE_ID has none. Plain 'Tag Name' belongs to QP_NAME and ELASON_NAME.
        /// </summary>
        public static readonly string WLE_NAME = "Tag Name (hex)";
        public static readonly string WLE_ID = "Tag Identifiant(hex)";
        public static readonly string WLE_ADDRESS = "Identifiant Channel";
        public static readonly string WLE_NETWORK_ID = "Identifiant Channel";
        public static readonly string WLE_CHANNEL = "Network Channel";
        public static readonly string WLE_NETWORK_CHANNEL = "Network Channel";
        public static readonly string WLE_CLASS_100 = "Tag Class";
        public static readonly string WLE_CLASS_101 = "Tag Class";
        /// <summary>
        /// 'Mode' carries no family qualifier. Among the labels in this class, only WLE_MODE has
        /// exactly this text.
        /// </summary>
        public static readonly string WLE_MODE = "Mode";
        public static readonly string WLE_ROLE_V100 = "Node Role";
        public static readonly string WLE_ROLE_OLD = "Node Role";
        /// <summary>
        /// 'Node Role Flag' differs from 'Node Role' only by a suffix. A prefix or contains match
        /// would confuse the two, but an exact string comparison keeps them apart.
        /// </summary>
        public static readonly string WLE_NODE_ROLE_FLAG = "Node Role Flag";
        public static readonly string WLE_BLE_ENABLE_STATE_OLD = "Bluetooth Enable";
        public static readonly string WLE_BLE_NAME_OLD = "Bluetooth Name";
        public static readonly string WLE_BLE_EMIT_PERIOD_OLD = "Bluetooth Period";
        /// <summary>
        /// WLE_BLE_POWER_OLD ends the region with the same 'Bluetooth Power' text as WLE_BLE_POWER.
        /// </summary>
        public static readonly string WLE_BLE_POWER_OLD = "Bluetooth Power";
        #endregion

        #region constants QP
        /// <summary>
        /// Labels of the QP region. QP_NAME shares 'Tag Name' with ELASON_NAME, QP_ENABLE shares
        /// 'Tag Enable State' with the WLE enable labels, and QP_ACC_EN shares 'Accelerometer
        /// Activation' with ELASON_QP_ENABLE_ACC.
        /// </summary>
        public static readonly string QP_NAME = "Tag Name";
        public static readonly string QP_ENABLE = "Tag Enable State";
        public static readonly string QP_MAC_ADD = "Tag MAC Address";
        public static readonly string QP_ACC_EN = "Accelerometer Activation";
        /// <summary>
        /// Labeled 'Motion detection limit', not 'Motion Threshold' as the WLE thresholds are. The
        /// two texts stay distinct even where the fields are alike.
        /// </summary>
        public static readonly string QP_ACC_TH = "Motion detection limit";
        public static readonly string QP_STORAGE_LS = "Long Sleep Enable";
        /// <summary>
        /// Third holder of 'Sensitivity MOV sensor', after BLE_MOV_LAT and before
        /// ELASON_PIR_SENSIVITY_LEVEL.
        /// </summary>
        public static readonly string QP_MOV_LAT = "Sensitivity MOV sensor";
        #endregion

        #region constants Elason
        /// <summary>
        /// Labels of the Elason region. Besides the beacon labels copied from the BLE region, it
        /// reuses 'Tag Name', 'Tag Identifiant', 'Network Channel', 'TAG Enable State', 'TAG
        /// Power', 'Node Role', 'Long Sleep Enable', 'Manufacturer Data Mode', 'Accelerometer
        /// Activation', 'MAG Sensor Reactivity' and 'Sensitivity MOV sensor' from other families.
        /// </summary>
        public static readonly string ELASON_NAME = "Tag Name";
        /// <summary>
        /// Same 'Tag Identifiant' text as WLE_ID_110.
        /// </summary>
        public static readonly string ELASON_INDENTIFIANT_WP = "Tag Identifiant";
        public static readonly string ELASON_VIRTUAL_MAC_ADDRESS = "Virtual Mac Address";
        public static readonly string ELASON_MANUFACTURER_DATA_NUMBER = "Manufacturer Number";
        public static readonly string ELASON_NETWORK_ADDRESS = "Network Address";
        public static readonly string ELASON_NETWORK_CHANNEL = "Network Channel";
        /// <summary>
        /// 'Network Class' differs from 'Tag Class' in the WLE regions and from 'Device Class' of
        /// ELASON_LORA_CLASS. These three labels can therefore be told apart in output.
        /// </summary>
        public static readonly string ELASON_NETWORK_CLASS = "Network Class";
        /// <summary>
        /// The three LoRa labels (DevEUI, AppEUI, AppKEY) occur in no other region. This class maps
        /// only their names; the values written beside them are handled elsewhere.
        /// </summary>
        public static readonly string ELASON_LORA_DEVEUI = "DevEUI address";
        public static readonly string ELASON_LORA_APPEUI = "AppEUI for LoRa server";
        public static readonly string ELASON_LORA_APPKEY = "AppKEY for LoRa server";
        public static readonly string ELASON_IBEACON_UUID = "UUID (iBeacon)";
        public static readonly string ELASON_IBEACON_MAJOR = "Major (iBeacon)";
        public static readonly string ELASON_IBEACON_MINOR = "Minor (iBeacon)";
        public static readonly string ELASON_EDDYSTONE_NID = "NID (Eddystone)";
        public static readonly string ELASON_EDDYSTONE_BID = "BID (Eddystone)";
        /// <summary>
        /// Uppercase 'TAG Enable State', matching BLE_ENABLE rather than the 'Tag' spelling of the
        /// WLE and QP regions.
        /// </summary>
        public static readonly string ELASON_ENABLE = "TAG Enable State";
        public static readonly string ELASON_MAIN_TX_POWER = "TAG Power";
        public static readonly string ELASON_LORA_CLASS = "Device Class";
        public static readonly string ELASON_LORA_DR_MODE = "Interface data rate";
        public static readonly string ELASON_LORA_TX_ACK = "Frame Acknowledgment";
        /// <summary>
        /// 'Node Role', the same text as WLE_ROLE_V100 and WLE_ROLE_OLD, even though the WLE 1.1.0
        /// role is 'Tag Role'.
        /// </summary>
        public static readonly string ELASON_TAG_WP_ROLE = "Node Role";
        public static readonly string ELASON_QP_STORAGE_LONGSLEEP = "Long Sleep Enable";
        /// <summary>
        /// ELASON_TX_EMIT_PERIOD_1_MS and _2_MS end in _MS, but their labels 'Emit Period 1' and
        /// 'Emit Period 2' carry no unit. A reader of the output sees no unit in the header.
        /// </summary>
        public static readonly string ELASON_TX_EMIT_PERIOD_1_MS = "Emit Period 1";
        public static readonly string ELASON_TX_EMIT_PERIOD_2_MS = "Emit Period 2";
        public static readonly string ELASON_BLE_FRAME_TYPE = "Frame type";
        public static readonly string ELASON_BLE_TX_CHANNELS = "Emit Channels";
        /// <summary>
        /// 'Emulated Bluetooth Enable' and 'Emulated Bluetooth Period' extend the WLE 'Bluetooth
        /// Enable' and 'Bluetooth Period' texts with a prefix. They therefore never equal those
        /// labels exactly.
        /// </summary>
        public static readonly string ELASON_EMULATED_BLE_ENABLE = "Emulated Bluetooth Enable";
        public static readonly string ELASON_EMULATED_BLE_PERIOD = "Emulated Bluetooth Period";
        public static readonly string ELASON_WP_BATTVOLTAGE_PERIOD = "Battery Voltage Period";
        /// <summary>
        /// 'Battery Voltage' is a prefix of 'Battery Voltage Period' above. Exact comparison keeps
        /// them apart; prefix matching would not.
        /// </summary>
        public static readonly string ELASON_BATTVOLTAGE_IN_SR = "Battery Voltage";
        public static readonly string ELASON_MANUFACTURER_DATA_ENABL = "Manufacturer Data Mode";
        public static readonly string ELASON_DATA_TRANSMIT_MODE = "Data Transmit Mode";
        public static readonly string ELASON_EVENT_TX_MS = "Event Transmit";
        /// <summary>
        /// The numbered labels 'Sensor Edge 01/02' and 'Sensor Threshold 01/02' keep the two-digit
        /// suffix of their member names.
        /// </summary>
        public static readonly string ELASON_SENSOR_EDGE_DETECT_01 = "Sensor Edge 01";
        public static readonly string ELASON_SENSOR_EDGE_DETECT_02 = "Sensor Edge 02";
        public static readonly string ELASON_DT_SENSOR_INFO_DETECT = "Sensor Info Detect";
        public static readonly string ELASON_NULL_PAYLOAD_FRAMES = "Null Payload Frame";
        /// <summary>
        /// 'Sensor Format' (singular Sensor) differs from the WLE 'Sensors Format', so the Elason
        /// and WLE format columns have distinct headers.
        /// </summary>
        public static readonly string ELASON_SENSOR_FORMAT = "Sensor Format";
        public static readonly string ELASON_NUMBER_USED_SENSOR = "Number Used Sensors";
        public static readonly string ELASON_SIMULTANEOUS_SENSOR_CONFIG = "Tag Sensors";
        /// <summary>
        /// 'Sensor Measurement Period' and 'Sensor Datalog Period' carry no unit, even though the
        /// library keys they pair with end in _MS.
        /// </summary>
        public static readonly string ELASON_SENSOR_MEASUREMENT_PERIOD = "Sensor Measurement Period";
        public static readonly string ELASON_SENSOR_THRESHOLD_01 = "Sensor Threshold 01";
        public static readonly string ELASON_SENSOR_THRESHOLD_02 = "Sensor Threshold 02";
        public static readonly string ELASON_SENSOR_DATALOG_ENABLE = "Sensor Datalog Enable";
        public static readonly string ELASON_SENSOR_DATALOG_PERIOD = "Sensor Datalog Period";
        /// <summary>
        /// Shares 'Accelerometer Activation' with QP_ACC_EN. The accelerometer latency below has a
        /// label of its own.
        /// </summary>
        public static readonly string ELASON_QP_ENABLE_ACC = "Accelerometer Activation";
        public static readonly string ELASON_ACC_LATENCY = "Accelerometer Latency";
        public static readonly string ELASON_MAG_LATENCY = "MAG Sensor Reactivity";
        public static readonly string ELASON_PIR_SENSIVITY_LEVEL = "Sensitivity MOV sensor";
        public static readonly string ELASON_TD_RANGE_MODE = "T Prode Range Mode";
        /// <summary>
        /// The four DOT labels close the region. The last one is held in ELASON_RESET_TIME, whose
        /// name drops the DOT that its text and its enum member elason_dot_reset_time keep.
        /// </summary>
        public static readonly string ELASON_DOT_RSSI_LEVEL = "DOT RSSI Level";
        public static readonly string ELASON_DOT_ACTIVATION_DELAY = "DOT Activation delay";
        public static readonly string ELASON_DOT_DISABLE_DELAY = "DOT Deactivation delay";
        public static readonly string ELASON_RESET_TIME = "DOT Reset time";
        #endregion

        #region constants Common
        /// <summary>
        /// Labels not tied to a tag family. The region opened above also encloses both translation
        /// methods, so collapsing it in an editor hides them as well.
        /// </summary>
        public static readonly string COMMON_PASSWORD = "Lock Password";
        public static readonly string COMMON_PACK = "Lock Pack";
        /// <summary>
        /// 'Card Id' is the last label, and its branch is the last test in TranslateOutputField.
        /// </summary>
        public static readonly string COMMON_CARD_ID = "Card Id";

        /// <summary>
        /// Returns the label for field by walking an if/else chain in region order (BLE, WLE 1.1.0,
        /// WLE 1.0.0, QP, Elason, common) and returning at the first branch whose value equals
        /// field. Example: ble_power fails the four BLE tests before it and returns 'TAG Power'. A
        /// member with no branch, including EnuOutputFileField.unknown, reaches the end and yields
        /// string.Empty. Callers must treat an empty result as "no label", not as a column name.
        /// </summary>
        public static string TranslateOutputField(EnuOutputFileField field) {
            // Equals takes an object here, so the compared member is boxed on each test. It
            // matches when the enum type and underlying value agree, which gives the same result
            // as ==. If two enum members share an underlying value, the earlier branch decides the
            // label.
            if (field.Equals(EnuOutputFileField.ble_mac_add)) {
                return BLE_MAC_ADD;
            } else if (field.Equals(EnuOutputFileField.ble_name)) {
                return BLE_NAME;
            } else if (field.Equals(EnuOutputFileField.ble_enable)) {
                return BLE_ENABLE;
            } else if (field.Equals(EnuOutputFileField.ble_power)) {
                return BLE_POWER;
            } else if (field.Equals(EnuOutputFileField.ble_format)) {
                // Each test costs one comparison, so the number of comparisons grows with a
                // member's position. ble_format returns after five tests, while the Elason and
                // common members run through all BLE, WLE and QP tests first.
                return BLE_FORMAT;
            } else if (field.Equals(EnuOutputFileField.ble_log_enable)) {
                return BLE_LOG_ENABLE;
            } else if (field.Equals(EnuOutputFileField.ble_log_rec)) {
                return BLE_LOG_REC;
            } else if (field.Equals(EnuOutputFileField.ble_acc_thres)) {
                return BLE_ACC_THRES;
            } else if (field.Equals(EnuOutputFileField.ble_mag_lat)) {
                return BLE_MAG_LAT;
            } else if (field.Equals(EnuOutputFileField.ble_mov_lat)) {
                return BLE_MOV_LAT;
            } else if (field.Equals(EnuOutputFileField.ble_evt_rec)) {
                return BLE_EVT_REC;
            } else if (field.Equals(EnuOutputFileField.ble_it_fr)) {
                return BLE_IT_FR;
            } else if (field.Equals(EnuOutputFileField.ble_pir_lvl)) {
                return BLE_PIR_LVL;
            } else if (field.Equals(EnuOutputFileField.ble_advertising)) {
                // ble_advertising resolves to BLE_ADVERTISING, 'BLE Emit Period'.
                return BLE_ADVERTISING;
            } else if (field.Equals(EnuOutputFileField.ble_man_data)) {
                return BLE_MAN_DATA;
            } else if (field.Equals(EnuOutputFileField.ble_man_id)) {
                return BLE_MAN_ID;
            } else if (field.Equals(EnuOutputFileField.ble_uuid)) {
                // ble_uuid, ble_major, ble_minor, ble_nid and ble_bid return texts identical to
                // those of the matching elason_ibeacon_* and elason_eddystone_* members further
                // down.
                return BLE_UUID;
            } else if (field.Equals(EnuOutputFileField.ble_major)) {
                return BLE_MAJOR;
            } else if (field.Equals(EnuOutputFileField.ble_minor)) {
                return BLE_MINOR;
            } else if (field.Equals(EnuOutputFileField.ble_nid)) {
                return BLE_NID;
            } else if (field.Equals(EnuOutputFileField.ble_bid)) {
                return BLE_BID;
            }

            else if (field.Equals(EnuOutputFileField.wle_id_110)) {
                // The WLE branches start here: the 1.1.0 members first, then the 1.0.0 members
                // from wle_enable onward.
                return WLE_ID_110;
            } else if (field.Equals(EnuOutputFileField.wle_address_110)) {
                return WLE_ADDRESS_110;
            } else if (field.Equals(EnuOutputFileField.wle_channel_110)) {
                return WLE_CHANNEL_110;
            } else if (field.Equals(EnuOutputFileField.wle_class_110)) {
                return WLE_CLASS_110;
            } else if (field.Equals(EnuOutputFileField.wle_enable_110)) {
                return WLE_ENABLE_110;
            } else if (field.Equals(EnuOutputFileField.wle_role_v110)) {
                return WLE_ROLE_V110;
            } else if (field.Equals(EnuOutputFileField.wle_pmin)) {
                // wle_pmin and wle_pmax return 'Fast Period' and 'Slow Period'. No other member
                // returns these texts.
                return WLE_PMIN;
            } else if (field.Equals(EnuOutputFileField.wle_pmax)) {
                return WLE_PMAX;
            } else if (field.Equals(EnuOutputFileField.wle_format_110)) {
                return WLE_FORMAT_110;
            }
            else if (field.Equals(EnuOutputFileField.wle_v100_threshold))
            {
                // wle_v100_threshold sits among the 1.1.0 tests despite its name and returns
                // 'Motion Threshold', the same text wle_threshold returns later.
                return WLE_V100_THRESHOLD;
            } else if (field.Equals(EnuOutputFileField.wle_v110_mov_lat)) {
                return WLE_V110_MOV_LAT;
            } else if (field.Equals(EnuOutputFileField.wle_v110_mag_lat)) {
                return WLE_V110_MAG_LAT;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_enable_state))
            {
                // The four current Bluetooth members (enable state, name, emit period, power)
                // return the same texts as their *_old counterparts at the end of the WLE
                // branches.
                return WLE_BLE_ENABLE_STATE;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_name))
            {
                return WLE_BLE_NAME;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_emit_period))
            {
                return WLE_BLE_EMIT_PERIOD;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_power))
            {
                return WLE_BLE_POWER;
            } else if (field.Equals(EnuOutputFileField.wle_enable)) {
                // From here on come the 1.0.0 labels. wle_enable returns 'Tag Enable State', the
                // same text wle_enable_110 received a few branches earlier.
                return WLE_ENABLE;
            } else if (field.Equals(EnuOutputFileField.wle_enable_rtls)) {
                return WLE_ENABLE_RTLS;
            } else if (field.Equals(EnuOutputFileField.wle_long_sleep_enable)) {
                return WLE_LONG_SLEEP_ENABLE;
            } else if (field.Equals(EnuOutputFileField.wle_long_sleep_period)) {
                return WLE_LONG_SLEEP_PERIOD;
            } else if (field.Equals(EnuOutputFileField.wle_enable_rtls_v101)) {
                // wle_enable_rtls_v101 returns 'Tag Localization State', as wle_enable_rtls two
                // branches above does.
                return WLE_ENABLE_RTLS_V101;
            } else if (field.Equals(EnuOutputFileField.wle_format)) {
                return WLE_FORMAT;
            } else if (field.Equals(EnuOutputFileField.wle_period)) {
                return WLE_PERIOD;
            } else if (field.Equals(EnuOutputFileField.wle_threshold)) {
                return WLE_THRESHOLD;
            } else if (field.Equals(EnuOutputFileField.wle_name)) {
                // wle_name and wle_id return the '(hex)' variants; the 1.1.0 identifier member
                // returns 'Tag Identifiant' without the suffix.
                return WLE_NAME;
            } else if (field.Equals(EnuOutputFileField.wle_id)) {
                return WLE_ID;
            } else if (field.Equals(EnuOutputFileField.wle_address)) {
                // wle_address and wle_network_id both end at 'Identifiant Channel', and
                // wle_channel and wle_network_channel both end at 'Network Channel'. A reader of
                // the output cannot tell these pairs apart.
                return WLE_ADDRESS;
            } else if (field.Equals(EnuOutputFileField.wle_network_id)) {
                return WLE_NETWORK_ID;
            } else if (field.Equals(EnuOutputFileField.wle_channel)) {
                return WLE_CHANNEL;
            } else if (field.Equals(EnuOutputFileField.wle_network_channel)) {
                return WLE_NETWORK_CHANNEL;
            } else if (field.Equals(EnuOutputFileField.wle_class_100)) {
                return WLE_CLASS_100;
            } else if (field.Equals(EnuOutputFileField.wle_class_101)) {
                return WLE_CLASS_101;
            } else if (field.Equals(EnuOutputFileField.wle_mode)) {
                // wle_mode returns the bare 'Mode' text.
                return WLE_MODE;
            } else if (field.Equals(EnuOutputFileField.wle_role_v100)) {
                return WLE_ROLE_V100;
            } else if (field.Equals(EnuOutputFileField.wle_role_old)) {
                return WLE_ROLE_OLD;
            }
            else if (field.Equals(EnuOutputFileField.wle_node_role_flag))
            {
                // wle_node_role_flag returns 'Node Role Flag', while wle_role_v100 and
                // wle_role_old just above both return 'Node Role'.
                return WLE_NODE_ROLE_FLAG;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_enable_state_old))
            {
                // The *_old Bluetooth members return the same four texts as their 1.1.0
                // counterparts. For example, wle_ble_power_old and wle_ble_power both give
                // 'Bluetooth Power'.
                return WLE_BLE_ENABLE_STATE_OLD;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_name_old))
            {
                return WLE_BLE_NAME_OLD;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_emit_period_old))
            {
                return WLE_BLE_EMIT_PERIOD_OLD;
            }
            else if (field.Equals(EnuOutputFileField.wle_ble_power_old))
            {
                return WLE_BLE_POWER_OLD;
            }

            else if (field.Equals(EnuOutputFileField.qp_name)) {
                // The QP branches start here. qp_name returns 'Tag Name', identical to what
                // elason_name returns further down.
                return QP_NAME;
            } else if (field.Equals(EnuOutputFileField.qp_enable)) {
                return QP_ENABLE;
            } else if (field.Equals(EnuOutputFileField.qp_mac_add)) {
                return QP_MAC_ADD;
            } else if (field.Equals(EnuOutputFileField.qp_acc_en)) {
                return QP_ACC_EN;
            } else if (field.Equals(EnuOutputFileField.qp_acc_th)) {
                return QP_ACC_TH;
            } else if (field.Equals(EnuOutputFileField.qp_storage_ls)) {
                // qp_storage_ls returns 'Long Sleep Enable', shared with wle_long_sleep_enable and
                // elason_qp_storage_longsleep.
                return QP_STORAGE_LS;
            } else if (field.Equals(EnuOutputFileField.qp_mov_lat)) {
                return QP_MOV_LAT;
            }

            else if (field.Equals(EnuOutputFileField.elason_name)) {
                // The Elason branches run in the same order as the constants of their region, from
                // elason_name to elason_dot_reset_time.
                return ELASON_NAME;
            }
            else if (field.Equals(EnuOutputFileField.elason_indentifiant_wp))
            {
                return ELASON_INDENTIFIANT_WP;
            }
            else if (field.Equals(EnuOutputFileField.elason_virtual_mac_address))
            {
                return ELASON_VIRTUAL_MAC_ADDRESS;
            }
            else if (field.Equals(EnuOutputFileField.elason_manufacturer_data_number))
            {
                return ELASON_MANUFACTURER_DATA_NUMBER;
            }
            else if (field.Equals(EnuOutputFileField.elason_network_address))
            {
                return ELASON_NETWORK_ADDRESS;
            }
            else if (field.Equals(EnuOutputFileField.elason_network_channel))
            {
                return ELASON_NETWORK_CHANNEL;
            }
            else if (field.Equals(EnuOutputFileField.elason_network_class))
            {
                return ELASON_NETWORK_CLASS;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_deveui))
            {
                // The three LoRa identifier members return labels used nowhere else, so their
                // headers are unambiguous in output.
                return ELASON_LORA_DEVEUI;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_appeui))
            {
                return ELASON_LORA_APPEUI;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_appkey))
            {
                return ELASON_LORA_APPKEY;
            }
            else if (field.Equals(EnuOutputFileField.elason_ibeacon_uuid))
            {
                // The Elason beacon members return the same texts as the BLE beacon members. For
                // example, elason_ibeacon_uuid and ble_uuid both give 'UUID (iBeacon)'.
                return ELASON_IBEACON_UUID;
            }
            else if (field.Equals(EnuOutputFileField.elason_ibeacon_major))
            {
                return ELASON_IBEACON_MAJOR;
            }
            else if (field.Equals(EnuOutputFileField.elason_ibeacon_minor))
            {
                return ELASON_IBEACON_MINOR;
            }
            else if (field.Equals(EnuOutputFileField.elason_eddystone_nid))
            {
                return ELASON_EDDYSTONE_NID;
            }
            else if (field.Equals(EnuOutputFileField.elason_eddystone_bid))
            {
                return ELASON_EDDYSTONE_BID;
            }
            else if (field.Equals(EnuOutputFileField.elason_enable))
            {
                // elason_enable returns 'TAG Enable State' with uppercase TAG, like ble_enable and
                // unlike qp_enable.
                return ELASON_ENABLE;
            }
            else if (field.Equals(EnuOutputFileField.elason_main_tx_power))
            {
                return ELASON_MAIN_TX_POWER;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_class))
            {
                return ELASON_LORA_CLASS;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_dr_mode))
            {
                return ELASON_LORA_DR_MODE;
            }
            else if (field.Equals(EnuOutputFileField.elason_lora_tx_ack))
            {
                return ELASON_LORA_TX_ACK;
            }
            else if (field.Equals(EnuOutputFileField.elason_tag_wp_role))
            {
                // elason_tag_wp_role returns 'Node Role', the text of the WLE 1.0.0 roles rather
                // than the 1.1.0 'Tag Role'.
                return ELASON_TAG_WP_ROLE;
            }
            else if (field.Equals(EnuOutputFileField.elason_qp_storage_longsleep))
            {
                return ELASON_QP_STORAGE_LONGSLEEP;
            }
            else if (field.Equals(EnuOutputFileField.elason_tx_emit_period_1_ms))
            {
                return ELASON_TX_EMIT_PERIOD_1_MS;
            }
            else if (field.Equals(EnuOutputFileField.elason_tx_emit_period_2_ms))
            {
                return ELASON_TX_EMIT_PERIOD_2_MS;
            }
            else if (field.Equals(EnuOutputFileField.elason_ble_frame_type))
            {
                return ELASON_BLE_FRAME_TYPE;
            }
            else if (field.Equals(EnuOutputFileField.elason_ble_tx_channels))
            {
                return ELASON_BLE_TX_CHANNELS;
            }
            else if (field.Equals(EnuOutputFileField.elason_emulated_ble_enable))
            {
                // The emulated Bluetooth members return texts that start with 'Emulated', so they
                // never collide with the WLE Bluetooth labels.
                return ELASON_EMULATED_BLE_ENABLE;
            }
            else if (field.Equals(EnuOutputFileField.elason_emulated_ble_period))
            {
                return ELASON_EMULATED_BLE_PERIOD;
            }
            else if (field.Equals(EnuOutputFileField.elason_wp_battvoltage_period))
            {
                return ELASON_WP_BATTVOLTAGE_PERIOD;
            }
            else if (field.Equals(EnuOutputFileField.elason_battvoltage_in_sr))
            {
                return ELASON_BATTVOLTAGE_IN_SR;
            }
            else if (field.Equals(EnuOutputFileField.elason_manufacturer_data_enabl))
            {
                return ELASON_MANUFACTURER_DATA_ENABL;
            }
            else if (field.Equals(EnuOutputFileField.elason_data_transmit_mode))
            {
                return ELASON_DATA_TRANSMIT_MODE;
            }
            else if (field.Equals(EnuOutputFileField.elason_event_tx_ms))
            {
                // elason_event_tx_ms returns 'Event Transmit'; the _ms in the member name does not
                // appear in the label.
                return ELASON_EVENT_TX_MS;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_edge_detect_01))
            {
                return ELASON_SENSOR_EDGE_DETECT_01;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_edge_detect_02))
            {
                return ELASON_SENSOR_EDGE_DETECT_02;
            }
            else if (field.Equals(EnuOutputFileField.elason_dt_sensor_info_detect))
            {
                return ELASON_DT_SENSOR_INFO_DETECT;
            }
            else if (field.Equals(EnuOutputFileField.elason_null_payload_frames))
            {
                return ELASON_NULL_PAYLOAD_FRAMES;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_format))
            {
                return ELASON_SENSOR_FORMAT;
            }
            else if (field.Equals(EnuOutputFileField.elason_number_used_sensor))
            {
                // elason_number_used_sensor and elason_simultaneous_sensor_config return 'Number
                // Used Sensors' and 'Tag Sensors'; their member names and labels share few words.
                return ELASON_NUMBER_USED_SENSOR;
            }
            else if (field.Equals(EnuOutputFileField.elason_simultaneous_sensor_config))
            {
                return ELASON_SIMULTANEOUS_SENSOR_CONFIG;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_measurement_period))
            {
                return ELASON_SENSOR_MEASUREMENT_PERIOD;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_threshold_01))
            {
                return ELASON_SENSOR_THRESHOLD_01;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_threshold_02))
            {
                return ELASON_SENSOR_THRESHOLD_02;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_datalog_enable))
            {
                return ELASON_SENSOR_DATALOG_ENABLE;
            }
            else if (field.Equals(EnuOutputFileField.elason_sensor_datalog_period))
            {
                return ELASON_SENSOR_DATALOG_PERIOD;
            }
            else if (field.Equals(EnuOutputFileField.elason_qp_enable_acc))
            {
                // elason_qp_enable_acc returns 'Accelerometer Activation', the same as qp_acc_en.
                return ELASON_QP_ENABLE_ACC;
            }
            else if (field.Equals(EnuOutputFileField.elason_acc_latency))
            {
                return ELASON_ACC_LATENCY;
            }
            else if (field.Equals(EnuOutputFileField.elason_mag_latency))
            {
                return ELASON_MAG_LATENCY;
            }
            else if (field.Equals(EnuOutputFileField.elason_pir_sensivity_level))
            {
                // elason_pir_sensivity_level returns 'Sensitivity MOV sensor', the same text as
                // ble_mov_lat and qp_mov_lat.
                return ELASON_PIR_SENSIVITY_LEVEL;
            }
            else if (field.Equals(EnuOutputFileField.elason_td_range_mode))
            {
                return ELASON_TD_RANGE_MODE;
            }
            else if (field.Equals(EnuOutputFileField.elason_dot_rssi_level))
            {
                return ELASON_DOT_RSSI_LEVEL;
            }
            else if (field.Equals(EnuOutputFileField.elason_dot_activation_delay))
            {
                return ELASON_DOT_ACTIVATION_DELAY;
            }
            else if (field.Equals(EnuOutputFileField.elason_dot_disable_delay))
            {
                return ELASON_DOT_DISABLE_DELAY;
            }
            else if (field.Equals(EnuOutputFileField.elason_dot_reset_time))
            {
                // elason_dot_reset_time returns ELASON_RESET_TIME, whose text is 'DOT Reset time'.
                return ELASON_RESET_TIME;
            }


            else if (field.Equals(EnuOutputFileField.common_password)) {
                // The common members are tested last, so common_card_id is reached only after
                // every family test above has failed.
                return COMMON_PASSWORD;
            }else if(field.Equals(EnuOutputFileField.common_pack)) {
                return COMMON_PACK;
            } else if (field.Equals(EnuOutputFileField.common_card_id)) {
                return COMMON_CARD_ID;
            }
            // Reached for any field without a branch, for example EnuOutputFileField.unknown or an
            // integer cast to the enum that matches no tested member. The result is an empty
            // string, not null, so string operations on it do not throw.
            return string.Empty;
        }

        /// <summary>
        /// Maps a key string to an enum member by comparing it in order with key constants from the
        /// tag library (TagBleConstants, the Wirepas TagWleConstants, the Quuppa TagQpConstants,
        /// TagElasonConstants and TagCommonConstants), returning the member paired with the first
        /// equal key. The input is compared with those keys, not with the labels above. A
        /// TranslateOutputField result passed back in therefore finds a member only when its text
        /// equals a key. Text that matches no key gives EnuOutputFileField.unknown.
        /// </summary>
        public static EnuOutputFileField getEnumFromTranslation(string translation) {
            // string.Equals(string) compares ordinally and case-sensitively, so differently
            // capitalized text or text with surrounding spaces will not match a key. A null
            // translation throws NullReferenceException here, before any key is checked.
            if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MAC_ADD))
            {
                // If translation equals TagBleConstants.KEY_TAG_BLE_MAC_ADD, the chain stops at
                // this first test. Any other input goes on to be compared with each later key in
                // turn.
                return EnuOutputFileField.ble_mac_add;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_NAME))
            {
                // Each key is paired with the member of the same position as in
                // TranslateOutputField. For example, the BLE name key yields ble_name, which
                // TranslateOutputField turns into 'Advertising Name'.
                return EnuOutputFileField.ble_name;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_ENABLE))
            {
                return EnuOutputFileField.ble_enable;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_POWER))
            {
                return EnuOutputFileField.ble_power;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_FORMAT))
            {
                return EnuOutputFileField.ble_format;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE))
            {
                return EnuOutputFileField.ble_log_enable;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_LOG_REC))
            {
                return EnuOutputFileField.ble_log_rec;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_ACC_THRES))
            {
                return EnuOutputFileField.ble_acc_thres;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MAG_LAT))
            {
                return EnuOutputFileField.ble_mag_lat;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MOV_LAT))
            {
                return EnuOutputFileField.ble_mov_lat;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_EVT_REC))
            {
                return EnuOutputFileField.ble_evt_rec;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_IT_FR))
            {
                return EnuOutputFileField.ble_it_fr;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_PIR_LVL))
            {
                return EnuOutputFileField.ble_pir_lvl;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_ADVERTISING))
            {
                // The advertising key yields ble_advertising, whose label is 'BLE Emit Period'.
                return EnuOutputFileField.ble_advertising;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MAN_DATA))
            {
                return EnuOutputFileField.ble_man_data;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MAN_ID))
            {
                return EnuOutputFileField.ble_man_id;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_UUID))
            {
                // The BLE beacon keys come before the Elason beacon keys. If the library gives a
                // BLE key and an Elason key the same text, that text always resolves to the ble_*
                // member.
                return EnuOutputFileField.ble_uuid;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MAJOR))
            {
                return EnuOutputFileField.ble_major;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_MINOR))
            {
                return EnuOutputFileField.ble_minor;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_NID))
            {
                return EnuOutputFileField.ble_nid;
            } else if (translation.Equals(TagBleConstants.KEY_TAG_BLE_BID))
            {
                return EnuOutputFileField.ble_bid;
            }

            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ID_110)) {
                // The Wirepas keys are referenced by full namespace. The 1.1.0 keys are tested
                // before the 1.0.0 keys, and if two library keys hold the same text, only the
                // member of the earlier branch can ever be returned for it.
                return EnuOutputFileField.wle_id_110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ADDRESS_110)) {
                return EnuOutputFileField.wle_address_110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_CHANNEL_110)) {
                return EnuOutputFileField.wle_channel_110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_CLASS_110)) {
                return EnuOutputFileField.wle_class_110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ENABLE_110)) {
                return EnuOutputFileField.wle_enable_110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ROLE_V110)) {
                return EnuOutputFileField.wle_role_v110;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_PMIN)) {
                return EnuOutputFileField.wle_pmin;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_PMAX)) {
                return EnuOutputFileField.wle_pmax;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_FORMAT_110)) {
                return EnuOutputFileField.wle_format_110;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_V100_THRESHOLD))
            {
                // KEY_TAG_WP_V100_THRESHOLD yields wle_v100_threshold, which TranslateOutputField
                // labels 'Motion Threshold'.
                return EnuOutputFileField.wle_v100_threshold;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_V110_MOV_LAT)) {
                return EnuOutputFileField.wle_v110_mov_lat;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_V110_MAG_LAT)) {
                return EnuOutputFileField.wle_v110_mag_lat;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE))
            {
                return EnuOutputFileField.wle_ble_enable_state;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_NAME))
            {
                return EnuOutputFileField.wle_ble_name;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD))
            {
                return EnuOutputFileField.wle_ble_emit_period;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_POWER))
            {
                return EnuOutputFileField.wle_ble_power;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ENABLE)) {
                // From KEY_TAG_WP_ENABLE onward the 1.0.0 keys are tested, after every 1.1.0 key.
                // A string equal to both a 1.1.0 key and a 1.0.0 key therefore yields the 1.1.0
                // member.
                return EnuOutputFileField.wle_enable;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ENABLE_RTLS)) {
                return EnuOutputFileField.wle_enable_rtls;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_LONG_SLEEP_ENABLE)) {
                return EnuOutputFileField.wle_long_sleep_enable;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_LONG_SLEEP_PERIOD)) {
                return EnuOutputFileField.wle_long_sleep_period;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101)) {
                return EnuOutputFileField.wle_enable_rtls_v101;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_FORMAT)) {
                return EnuOutputFileField.wle_format;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_PERIOD)) {
                // KEY_TAG_WP_PERIOD yields wle_period, labeled 'Localization Period'.
                return EnuOutputFileField.wle_period;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_THRESHOLD)) {
                return EnuOutputFileField.wle_threshold;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_NAME)) {
                return EnuOutputFileField.wle_name;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ID)) {
                return EnuOutputFileField.wle_id;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ADDRESS)) {
                // KEY_TAG_WP_ADDRESS and KEY_TAG_WP_NETWORK_ID have separate branches and yield
                // separate members, even though those members' labels are equal.
                return EnuOutputFileField.wle_address;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_NETWORK_ID)) {
                return EnuOutputFileField.wle_network_id;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_CHANNEL)) {
                return EnuOutputFileField.wle_channel;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL)) {
                return EnuOutputFileField.wle_network_channel;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_CLASS_100)) {
                return EnuOutputFileField.wle_class_100;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_CLASS_101)) {
                return EnuOutputFileField.wle_class_101;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_MODE)) {
                // KEY_TAG_WP_MODE yields wle_mode; a key equal to the bare word 'Mode' would be
                // caught here before any Elason key.
                return EnuOutputFileField.wle_mode;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ROLE_V100)) {
                return EnuOutputFileField.wle_role_v100;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_ROLE_OLD)) {
                // KEY_TAG_WP_ROLE_V100 is tested before KEY_TAG_WP_ROLE_OLD, so if the two keys
                // shared a text, wle_role_old would never be returned.
                return EnuOutputFileField.wle_role_old;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG))
            {
                return EnuOutputFileField.wle_node_role_flag;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD))
            {
                // The *_OLD Bluetooth keys come after the current ones. As above, the earlier
                // branch wins if key texts coincide.
                return EnuOutputFileField.wle_ble_enable_state_old;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD))
            {
                return EnuOutputFileField.wle_ble_name_old;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD))
            {
                return EnuOutputFileField.wle_ble_emit_period_old;
            }
            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD))
            {
                return EnuOutputFileField.wle_ble_power_old;
            }

            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_NAME)) {
                // The Quuppa keys are also fully qualified. They are tested after all Wirepas keys
                // and before every Elason key.
                return EnuOutputFileField.qp_name;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_ENABLE)) {
                return EnuOutputFileField.qp_enable;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_MAC_ADD)) {
                return EnuOutputFileField.qp_mac_add;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_ACC_EN)) {
                return EnuOutputFileField.qp_acc_en;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_ACC_TH)) {
                return EnuOutputFileField.qp_acc_th;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_STORAGE_LS)) {
                return EnuOutputFileField.qp_storage_ls;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Quuppa.TagQpConstants.KEY_TAG_QP_MOV_LAT)) {
                // KEY_TAG_QP_MOV_LAT yields qp_mov_lat, the last QP member.
                return EnuOutputFileField.qp_mov_lat;
            }

            else if (translation.Equals(TagElasonConstants.KEY_TAG_NAME)) {
                // The Elason keys come from TagElasonConstants. Several key names differ from the
                // member they yield, for example KEY_TAG_ID_WIREPAS to elason_indentifiant_wp,
                // KEY_TAG_LORA_TX_ACQ to elason_lora_tx_ack, and KEY_TAG_BATT_VOLTAGE_IN_SCANRESP
                // to elason_battvoltage_in_sr.
                return EnuOutputFileField.elason_name;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_ID_WIREPAS))
            {
                return EnuOutputFileField.elason_indentifiant_wp;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_VIRTUAL_MAC_ADD))
            {
                return EnuOutputFileField.elason_virtual_mac_address;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM))
            {
                return EnuOutputFileField.elason_manufacturer_data_number;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR))
            {
                // The three network keys KEY_TAG_WP_NETWORK_ADDR, _CHANNEL and _CLASS belong to
                // TagElasonConstants despite their WP prefix, so they yield elason_* members, not
                // wle_* members.
                return EnuOutputFileField.elason_network_address;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL))
            {
                return EnuOutputFileField.elason_network_channel;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS))
            {
                return EnuOutputFileField.elason_network_class;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORA_DEVEUI))
            {
                return EnuOutputFileField.elason_lora_deveui;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORA_APPEUI))
            {
                return EnuOutputFileField.elason_lora_appeui;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORA_APPKEY))
            {
                return EnuOutputFileField.elason_lora_appkey;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_IBEACON_UUID))
            {
                return EnuOutputFileField.elason_ibeacon_uuid;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_IBEACON_MAJOR))
            {
                return EnuOutputFileField.elason_ibeacon_major;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_IBEACON_MINOR))
            {
                return EnuOutputFileField.elason_ibeacon_minor;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_EDDYSTONE_NID))
            {
                return EnuOutputFileField.elason_eddystone_nid;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_EDDYSTONE_BID))
            {
                return EnuOutputFileField.elason_eddystone_bid;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_ENABLE_TAG))
            {
                // KEY_TAG_ENABLE_TAG yields elason_enable; the word order of the key name differs
                // from the member name.
                return EnuOutputFileField.elason_enable;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_MAIN_TX_POWER))
            {
                return EnuOutputFileField.elason_main_tx_power;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORACLASS))
            {
                return EnuOutputFileField.elason_lora_class;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORA_DR_MODE))
            {
                return EnuOutputFileField.elason_lora_dr_mode;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_LORA_TX_ACQ))
            {
                return EnuOutputFileField.elason_lora_tx_ack;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_WP_ROLE))
            {
                // KEY_TAG_WP_ROLE in TagElasonConstants yields elason_tag_wp_role, separate from
                // the Wirepas role keys tested earlier.
                return EnuOutputFileField.elason_tag_wp_role;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP))
            {
                return EnuOutputFileField.elason_qp_storage_longsleep;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1))
            {
                // KEY_TAG_TX_EMIT_PERIOD_1 yields elason_tx_emit_period_1_ms. The key name has no
                // _MS suffix, but the member name does.
                return EnuOutputFileField.elason_tx_emit_period_1_ms;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2))
            {
                return EnuOutputFileField.elason_tx_emit_period_2_ms;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE))
            {
                return EnuOutputFileField.elason_ble_frame_type;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS))
            {
                return EnuOutputFileField.elason_ble_tx_channels;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE))
            {
                // The two emulated Bluetooth keys map to elason_emulated_ble_enable and
                // elason_emulated_ble_period in that order.
                return EnuOutputFileField.elason_emulated_ble_enable;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD))
            {
                return EnuOutputFileField.elason_emulated_ble_period;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD))
            {
                return EnuOutputFileField.elason_wp_battvoltage_period;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP))
            {
                return EnuOutputFileField.elason_battvoltage_in_sr;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE))
            {
                // KEY_TAG_MANUFACTURER_DATA_ENABLE yields elason_manufacturer_data_enabl, the
                // member name that ends in 'enabl'.
                return EnuOutputFileField.elason_manufacturer_data_enabl;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE))
            {
                return EnuOutputFileField.elason_data_transmit_mode;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_EVENT_TX))
            {
                return EnuOutputFileField.elason_event_tx_ms;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
            {
                // The two edge-detect keys map to the _01 and _02 members in that order.
                return EnuOutputFileField.elason_sensor_edge_detect_01;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
            {
                return EnuOutputFileField.elason_sensor_edge_detect_02;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
            {
                return EnuOutputFileField.elason_dt_sensor_info_detect;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER))
            {
                return EnuOutputFileField.elason_null_payload_frames;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_FORMAT))
            {
                // KEY_TAG_SENSOR_FORMAT yields elason_sensor_format, labeled 'Sensor Format',
                // distinct from the WLE format members.
                return EnuOutputFileField.elason_sensor_format;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_NUM_USED_SENSOR))
            {
                return EnuOutputFileField.elason_number_used_sensor;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG))
            {
                return EnuOutputFileField.elason_simultaneous_sensor_config;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS))
            {
                // KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS and KEY_TAG_SENSOR_DATALOG_PERIOD_MS end in
                // _MS, but the members they yield do not.
                return EnuOutputFileField.elason_sensor_measurement_period;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
            {
                return EnuOutputFileField.elason_sensor_threshold_01;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02))
            {
                return EnuOutputFileField.elason_sensor_threshold_02;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE))
            {
                return EnuOutputFileField.elason_sensor_datalog_enable;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS))
            {
                return EnuOutputFileField.elason_sensor_datalog_period;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_QP_ENABLE_ACC))
            {
                return EnuOutputFileField.elason_qp_enable_acc;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_ACC_LATENCY))
            {
                return EnuOutputFileField.elason_acc_latency;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_MAG_LATENCY))
            {
                return EnuOutputFileField.elason_mag_latency;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL))
            {
                // KEY_TAG_PIR_SENSITIVITY_LEVEL yields elason_pir_sensivity_level; the key and the
                // member spell the word differently, and each must stay as the library and the
                // enum define it.
                return EnuOutputFileField.elason_pir_sensivity_level;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_TD_RANGE_MODE))
            {
                return EnuOutputFileField.elason_td_range_mode;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL))
            {
                return EnuOutputFileField.elason_dot_rssi_level;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY))
            {
                // The DOT keys yield the DOT members in the order of their constants.
                return EnuOutputFileField.elason_dot_activation_delay;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY))
            {
                return EnuOutputFileField.elason_dot_disable_delay;
            }
            else if (translation.Equals(TagElasonConstants.KEY_TAG_DOT_RESET_TIME))
            {
                // This is the last Elason branch; the DOT reset key yields elason_dot_reset_time.
                return EnuOutputFileField.elason_dot_reset_time;
            }


            else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Common.TagCommonConstants.KEY_TAG_COMMON_PASSWORD)) {
                // The common keys are checked after all family keys. A common key whose text
                // equals a family key would therefore resolve to the family member.
                return EnuOutputFileField.common_password;
            }else if(translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Common.TagCommonConstants.KEY_TAG_COMMON_PACK)) {
                return EnuOutputFileField.common_pack;
            } else if (translation.Equals(JalnotorTagClassLibrary.JalnotorTags.Common.TagCommonConstants.KEY_TAG_COMMON_CARD_ID)) {
                return EnuOutputFileField.common_card_id;
            }
            // The fallback for text that matches no key, such as a label whose capitalization
            // differs from the key. Callers should test for unknown, and
            // TranslateOutputField(unknown) gives string.Empty.
            return EnuOutputFileField.unknown;
        }

        #endregion
    }
}
