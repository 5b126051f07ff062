/*
 * Turns a BLE device's stored JSON description into display strings and writes them as one CSV
 * line: timestamp, MAC address, local name, RSSI and three service values. The BleDevice
 * constructor parses jalnotor_base_object_json into JalnotorBaseData and copies the identification
 * fields. The service values live in AdvertisingValue objects and are reached through their
 * StrDataValue. getFormattedCSV reads the separator from the user settings held by
 * DmConfiguration.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using System;

namespace LanlaDor.Model.JalnotorTags.Bluetooth
{
    public class BleDisplayInformations
    {
        private const string FORMAT_TIMESTAMP = "hh\\:mm\\:ss\\.fff";
        private const string CSV_SEP = ";";

        private DateTimeOffset m_timestamp = DateTimeOffset.Now;

        private string m_sTimestamp = string.Empty;

        private string m_sBluetoothMacAdress = string.Empty;

        private string m_sLocalName = string.Empty;

        private string m_sRssiValue = string.Empty;

        /// <summary>
        /// Each of the three service fields is created here and never reassigned, so the string
        /// properties below read and write StrDataValue directly.
        /// </summary>
        private JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue m_sServBatteryLevel = new JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue();

        private JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue m_sServHealthTemperature = new JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue();

        private JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue m_sServTemperatureValue = new JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue();


        /// <summary>
        /// Simple constructor with no particular object, for test purpose
        /// </summary>
        public BleDisplayInformations()
        {

        }

        /// <summary>
        /// Construct the object using a given BleDevice, that is interpreted here
        /// </summary>
        /// <param name="ble"></param>
        /// <param name="bTimestampFromComputer"></param>
        public BleDisplayInformations(BleDevice ble, bool bTimestampFromComputer = false)
        {
            // Every guard must pass: a non-null device, non-empty JSON, a successful parse and
            // identification present. Otherwise the object keeps empty strings and default service
            // values, as with the parameterless constructor.
            if (ble != null)
            {
                if(string.IsNullOrEmpty(ble.jalnotor_base_object_json) == false)
                {
                    JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData blebase = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData();
                    if(blebase.fromJson(ble.jalnotor_base_object_json) == true)
                    {
                        // The timestamp is copied as the string held in the parsed data, while
                        // RSSI is turned into text with ToString; the three service values are not
                        // filled here.
                        if(blebase.identification != null)
                        {
                            // 1. Timestamp
                            this.STimestamp = blebase.timestamp;

                            // 2. Bluetooth identification
                            this.SBluetoothMacAdress = blebase.identification.macaddress;

                            // 3. Local name
                            this.SLocalName = blebase.identification.localname;

                            // 4. RSSI
                            this.SRssiValue = blebase.rssi.ToString();

                            // 5. All sensors
                            var availableSensors = blebase.sensor;
                            
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Retrieve the string timestamp
        /// </summary>
        public string STimestamp
        {
            get
            {
                return this.m_sTimestamp;
            }

            set
            {
                this.m_sTimestamp = value;
            }
        }

        /// <summary>
        /// Retrieve the MAC Address of Bluetooth device (fe:94:aa...)
        /// </summary>
        public string SBluetoothMacAdress
        {
            get
            {
                return this.m_sBluetoothMacAdress;
            }
            set
            {
                this.m_sBluetoothMacAdress = value;
            }
        }

        public string SLocalName
        {
            get
            {
                return this.m_sLocalName;
            }

            set
            {
                this.m_sLocalName = value;
            }
        }

        /// <summary>
        /// Retrieve RSSI as a string value
        /// </summary>
        public string SRssiValue
        {
            get
            {
                return this.m_sRssiValue;
            }

            set
            {
                this.m_sRssiValue = value;
            }
        }

        /// <summary>
        /// The SServ properties forward to the matching AdvertisingValue, so setting one changes
        /// what getFormattedCSV writes in that column.
        /// </summary>
        public string SServBatteryLevel
        {
            get
            {
                return this.m_sServBatteryLevel.StrDataValue; ;
            }

            set
            {
                this.m_sServBatteryLevel.StrDataValue = value;
            }
        }

        public string SServHealthTemperature
        {
            get
            {
                return this.m_sServHealthTemperature.StrDataValue; ;
            }

            set
            {
                this.m_sServHealthTemperature.StrDataValue = value;
            }
        }

        public string SServTemperatureValue
        {
            get
            {
                return this.m_sServTemperatureValue.StrDataValue; ;
            }

            set
            {
                this.m_sServTemperatureValue.StrDataValue = value;
            }
        }

        /// <summary>
        /// Get all available and relevant data in a formatted CSV string
        /// </summary>
        /// <returns></returns>
        public string getFormattedCSV()
        {
            string strSep = CSV_SEP;
            // The configured separator is used only when it is non-empty; an empty setting leaves
            // the default semicolon.
            if (Configuration.DmConfiguration.getInstance().CfgUser.CurrentSettings.getCsvSeparator().Equals(string.Empty) == false)
            {
                strSep = Configuration.DmConfiguration.getInstance().CfgUser.CurrentSettings.getCsvSeparator();
            }

            // Seven fields are written in a fixed order, each followed by the separator, so the
            // line ends with one. For example, timestamp 10:00, MAC aa, name X, RSSI -60 and
            // values 80, 36.5 and 21 give 10:00;aa;X;-60;80;36.5;21; with the default separator.
            return this.STimestamp + strSep +
					 this.SBluetoothMacAdress + strSep +
					 this.SLocalName + strSep +
					 this.SRssiValue + strSep +
                     this.m_sServBatteryLevel.StrDataValue + strSep +
                     this.m_sServHealthTemperature.StrDataValue + strSep +
                     this.m_sServTemperatureValue.StrDataValue + strSep;
        }

    }
}
