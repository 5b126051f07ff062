using System;
using System.Collections.Generic;
using System.Globalization;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data
{
    /// <summary>
    /// The service data a tag advertises (16-bit UUIDs of the 0x16 sections) and the values of a
    /// record as they are displayed.
    /// </summary>
    public static class AdvertisingTools
    {
        // service data UUIDs
        public const int UUID_BATTERY = 0x2A19;         // u16 LE, mV
        public const int UUID_HEALTH_THERMOMETER = 0x2A1C; // i16 LE, 0.01 °C
        public const int UUID_TEMPERATURE = 0x2A6E;     // i16 LE, 0.01 °C
        public const int UUID_HUMIDITY = 0x2A6F;        // u8, %
        public const int UUID_MOVEMENT = 0x2A06;        // level u8, counter u16 LE
        public const int UUID_MAGNETIC = 0x2A07;        // level u8, counter u16 LE
        public const int UUID_PIR = 0x2A08;             // level u8, counter u16 LE
        public const int UUID_DIGITAL_INPUT = 0x2A56;   // level u8, counter u16 LE
        public const int UUID_DIGITAL_OUTPUT = 0x2A57;  // level u8, counter u16 LE
        public const int UUID_ANALOG = 0x2A58;          // u16 LE, mV
        public const int UUID_ANGLE = 0x2A5D;           // 3 x i16 LE, degrees
        public const int UUID_PROXIR = 0x2A6D;          // distance u16 LE mm, integrity u8
        public const int UUID_RAINFALL = 0x2A78;        // u16 LE, 0.1 mm
        public const int UUID_EDDYSTONE = 0xFEAA;
        public const int COMPANY_IBEACON = 0x004C;

        public const string KEY_RSSI = "RSSI";
        public const string KEY_TEMPERATURE = "Temperature";
        public const string KEY_HEALTH_THERMOMETER = "Health thermometer";
        public const string KEY_HUMIDITY = "Humidity";
        public const string KEY_ANALOG = "Analog input";
        public const string KEY_ANG_X = "Angle X";
        public const string KEY_ANG_Y = "Angle Y";
        public const string KEY_ANG_Z = "Angle Z";
        public const string KEY_MOVEMENT = "Movement";
        public const string KEY_MAGNETIC = "Magnetic";
        public const string KEY_PIR = "PIR";
        public const string KEY_DI = "Digital input";
        public const string KEY_DO = "Digital output";
        public const string KEY_COUNTER = "counter";
        public const string KEY_LEVEL = "level";
        public const string KEY_PROXIR_DISTANCE = "Proximity distance";
        public const string KEY_PROXIR_INTEGRITY = "Proximity integrity";
        public const string KEY_BATTERY = "Battery voltage";
        public const string KEY_MANUF_ID = "Manufacturer data";
        public const string KEY_IBEACON_UUID = "iBeacon UUID";
        public const string KEY_IBEACON_MAJOR = "iBeacon major";
        public const string KEY_IBEACON_MINOR = "iBeacon minor";
        public const string KEY_EDDYSTONE_NID = "Eddystone NID";
        public const string KEY_EDDYSTONE_BID = "Eddystone BID";

        public static string getKeyRssi() { return KEY_RSSI; }
        public static string getKeyTemperature() { return KEY_TEMPERATURE; }
        public static string getKeyHealthThermometer() { return KEY_HEALTH_THERMOMETER; }
        public static string getKeyHumidity() { return KEY_HUMIDITY; }
        public static string getKeyAnalog() { return KEY_ANALOG; }
        public static string getKeyAngX() { return KEY_ANG_X; }
        public static string getKeyAngY() { return KEY_ANG_Y; }
        public static string getKeyAngZ() { return KEY_ANG_Z; }
        public static string getKeyCounter() { return KEY_COUNTER; }
        public static string getKeyLevelCounter() { return KEY_LEVEL; }
        public static string getKeyProxirDistance() { return KEY_PROXIR_DISTANCE; }

        #region Raw advertisement

        /// <summary>
        /// A payload that fails to parse with FormatException counts as lacking every service, so
        /// each is* check answers false instead of throwing. Other exceptions are not caught.
        /// </summary>
        private static bool hasService(string rawPayload, int uuid)
        {
            try
            {
                // True if any section carries the UUID, wherever it sits among the sections.
                return AdvertisingSection.parse(rawPayload).Exists(s => s.ServiceUuid == uuid);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Each check parses the payload again, so testing several services parses it once per
        /// call.
        /// </summary>
        public static bool isBatteryInformations(string rawPayload) { return hasService(rawPayload, UUID_BATTERY); }
        public static bool isHealthThermometer(string rawPayload) { return hasService(rawPayload, UUID_HEALTH_THERMOMETER); }
        public static bool isThermometer(string rawPayload) { return hasService(rawPayload, UUID_TEMPERATURE); }
        public static bool isHumidity(string rawPayload) { return hasService(rawPayload, UUID_HUMIDITY); }
        public static bool isMag(string rawPayload) { return hasService(rawPayload, UUID_MAGNETIC); }
        public static bool isMov(string rawPayload) { return hasService(rawPayload, UUID_MOVEMENT); }
        public static bool isAngle(string rawPayload) { return hasService(rawPayload, UUID_ANGLE); }
        public static bool isAnalog(string rawPayload) { return hasService(rawPayload, UUID_ANALOG); }
        public static bool isRainfall(string rawPayload) { return hasService(rawPayload, UUID_RAINFALL); }

        #endregion

        #region Record

        /// <summary>
        /// True when the record carries a value beyond its address and signal strength.
        /// </summary>
        public static bool isKnownInformations(JalnotorBaseData data)
        {
            // More than 1 because RSSI is always the first entry of a non-null record. A record
            // with only RSSI, or null, gives false.
            return getAvailableData(data).Count > 1;
        }

        /// <summary>
        /// The values of a record, RSSI first, then identification, sensors and diagnostic.
        /// </summary>
        public static List<AdvertisingValue> getAvailableData(JalnotorBaseData data)
        {
            List<AdvertisingValue> values = new List<AdvertisingValue>();
            // Null data gives an empty list, with no RSSI entry.
            if (data == null) return values;
            // Added even when it is 0, so RSSI is always at index 0.
            add(values, KEY_RSSI, data.rssi, "dBm");

            JalnotorIdenficationObject id = data.identification;
            if (id != null)
            {
                // Null texts are skipped, but empty strings are kept as entries.
                addText(values, KEY_MANUF_ID, id.manufacturerId);
                addText(values, KEY_IBEACON_UUID, id.uuid);
                addText(values, KEY_IBEACON_MAJOR, id.major);
                addText(values, KEY_IBEACON_MINOR, id.minor);
                addText(values, KEY_EDDYSTONE_NID, id.nid);
                addText(values, KEY_EDDYSTONE_BID, id.bid);
            }

            JalnotorSensorObject s = data.sensor;
            if (s != null)
            {
                if (s.temperature != null) add(values, KEY_TEMPERATURE, s.temperature.value, s.temperature.unit);
                if (s.humidity != null) add(values, KEY_HUMIDITY, s.humidity.value, s.humidity.unit);
                if (s.analoginput != null) add(values, KEY_ANALOG, s.analoginput.value, s.analoginput.unit);
                if (s.angular != null)
                {
                    string[] keys = { KEY_ANG_X, KEY_ANG_Y, KEY_ANG_Z };
                    // At most three angles (X, Y, Z); extra entries are ignored. A null entry is
                    // skipped while the others keep their own key, so a null Y gives only "Angle
                    // X" and "Angle Z".
                    for (int i = 0; i < s.angular.Length && i < keys.Length; i++)
                    {
                        if (s.angular[i] != null) add(values, keys[i], s.angular[i].value, s.angular[i].unit);
                    }
                }
                // Each counter adds two entries, named for example "Movement level" and "Movement
                // counter".
                addCounter(values, KEY_MOVEMENT, s.movement);
                addCounter(values, KEY_MAGNETIC, s.magnetic);
                addCounter(values, KEY_PIR, s.pir);
                addCounter(values, KEY_DI, s.digitalinput);
                addCounter(values, KEY_DO, s.digitaloutput);
                if (s.proxir != null)
                {
                    add(values, KEY_PROXIR_DISTANCE, s.proxir.distance, "mm");
                    // The integrity flag is shown as 1 or 0, with no unit.
                    add(values, KEY_PROXIR_INTEGRITY, s.proxir.integrity ? 1 : 0, string.Empty);
                }
            }
            // A missing diagnostic or a missing battery voltage gives no battery entry.
            if (data.diagnostic?.batteryVoltage != null) add(values, KEY_BATTERY, data.diagnostic.batteryVoltage.value, data.diagnostic.batteryVoltage.unit);
            return values;
        }

        /// <summary>
        /// StrDataValue uses the invariant culture, so 21.5 reads "21.5" in every locale. A null
        /// unit becomes empty.
        /// </summary>
        private static void add(List<AdvertisingValue> values, string name, double value, string unit)
        {
            values.Add(new AdvertisingValue
            {
                StrDataName = name,
                DValue = value,
                StrDataValue = value.ToString(CultureInfo.InvariantCulture),
                StrDataUnit = unit ?? string.Empty
            });
        }

        private static void addText(List<AdvertisingValue> values, string name, string value)
        {
            if (value == null) return;
            // Text entries leave DValue unset; only StrDataValue holds the value.
            values.Add(new AdvertisingValue { StrDataName = name, StrDataValue = value, StrDataUnit = string.Empty });
        }

        private static void addCounter(List<AdvertisingValue> values, string name, JalnotorCounterObject counter)
        {
            if (counter == null) return;
            add(values, name + " " + KEY_LEVEL, counter.level, string.Empty);
            add(values, name + " " + KEY_COUNTER, counter.counter, string.Empty);
        }

        #endregion
    }
}
