// Stands in for a Bluetooth tag reached through the Bluetooth microservice: what a device heard by
// BluetoothMicroservice holds, and its answer to a command. It holds the record of its last
// advertisement and the values written to it. The commands a tag carries out (LED, buzzer, output
// and counter reset) are answered with their name; another command with data writes the data under
// the command's name and answers it, one without data answers the value written under that name.
// DIAG_FORMATS answers the format its advertisement shows; DIAG_FW_ID and DIAG_HW the firmware
// version and hardware that the last line "<address> firmware <version> [LED] [Buzzer]" of the
// advertisement file gives it. Once a password is written (under PWD, the key of the BLE password in
// the tag configuration), every other command must carry it. A wrong password, and a command the
// device holds nothing for, are answered ACK_COMMAND_FAILED.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using Windows.Devices.Bluetooth.Advertisement;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    internal class MsBluetoothDevice
    {
        internal const string STR_ANSWER_FAILED = "ACK_COMMAND_FAILED";
        private const string KEY_PASSWORD = "PWD";
        private const string KEY_FIRMWARE = "firmware";
        private static readonly HashSet<string> ACTIONS = new HashSet<string>
        {
            JalnotorBleAvailableCommand.COMMAND_LED_ON, JalnotorBleAvailableCommand.COMMAND_LED_OFF,
            JalnotorBleAvailableCommand.COMMAND_BUZZED_ON, JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF,
            JalnotorBleAvailableCommand.COMMAND_RAZ_COUNT_UART_CMD,
            JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_CMD, JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_CMD,
            JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_STR, JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_STR
        };

        private JalnotorBaseData m_record;
        private readonly Dictionary<string, string> m_dicValues = new Dictionary<string, string>();

        internal void hear(JalnotorBaseData record)
        {
            lock (m_dicValues)
            {
                m_record = record;
            }
        }

        internal string execute(string strCommand, string strPassword, string strData)
        {
            lock (m_dicValues)
            {
                string strValue;
                if (JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD.Equals(strCommand))
                {
                    return string.Format("Current format: \"{0}\"\r\n", getFormat());
                }
                if (JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD.Equals(strCommand) || JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD.Equals(strCommand))
                {
                    string[] firmware = getFirmware();
                    if (firmware == null) return STR_ANSWER_FAILED;
                    if (JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD.Equals(strCommand)) return string.Format("Version: {0}\r\n", firmware[2]);
                    HashSet<string> hardware = new HashSet<string>(firmware.Skip(3), StringComparer.OrdinalIgnoreCase);
                    return string.Format("LED: {0}\r\nBuzzer: {1}\r\n", hardware.Contains("LED") ? "YES" : "NO", hardware.Contains("Buzzer") ? "YES" : "NO");
                }
                if (m_dicValues.TryGetValue(KEY_PASSWORD, out strValue) && !strValue.Equals(strPassword))
                {
                    return STR_ANSWER_FAILED;
                }
                if (ACTIONS.Contains(strCommand))
                {
                    return strCommand;
                }
                if (!string.IsNullOrEmpty(strData))
                {
                    m_dicValues[strCommand] = strData;
                    return strData;
                }
                return m_dicValues.TryGetValue(strCommand, out strValue) ? strValue : STR_ANSWER_FAILED;
            }
        }

        /// <summary>
        /// The fields of the last line of the advertisement file that gives this device its
        /// firmware; null when none does.
        /// </summary>
        private string[] getFirmware()
        {
            string strFile = BluetoothLEAdvertisementWatcher.getAdvertisementFile();
            string[] firmware = null;
            if (string.IsNullOrEmpty(strFile) || !File.Exists(strFile)) return null;
            // shared as the radio stand-in shares it, while lines are appended
            string strText;
            using (StreamReader reader = new StreamReader(new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                strText = reader.ReadToEnd();
            }
            foreach (string line in strText.Split('\n'))
            {
                string[] fields = line.Trim().Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length >= 3 && KEY_FIRMWARE.Equals(fields[1], StringComparison.OrdinalIgnoreCase)
                    && m_record.identification.macaddress.Replace(":", string.Empty).Equals(fields[0].Replace(":", string.Empty).Replace("-", string.Empty), StringComparison.OrdinalIgnoreCase)) firmware = fields;
            }
            return firmware;
        }

        /// <summary>
        /// The firmware key of the format the last advertisement shows.
        /// </summary>
        private string getFormat()
        {
            JalnotorSensorObject sensor = m_record.sensor ?? new JalnotorSensorObject();
            if (m_record.identification.uuid != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IBEACON;
            if (m_record.identification.nid != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_EDDYSTONE;
            if (sensor.movement != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
            if (sensor.magnetic != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
            if (sensor.digitalinput != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI;
            if (sensor.digitaloutput != null) return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO;
            return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID;
        }
    }
}
