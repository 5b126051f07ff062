// Stands in for a Bluetooth tag reached through the Bluetooth microservice: what a device heard by
// BluetoothMicroservice holds, and its answer to a command. It holds the record of its last
// advertisement and the values written to it. A command with data writes the data under the
// command's name and answers it; a command without data answers the value written under that name,
// and DIAG_FORMATS the format its advertisement shows. Once a password is written (under PWD, the
// key of the BLE password in the tag configuration), every other command must carry it. A wrong
// password, and a command the device holds nothing for, are answered ACK_COMMAND_FAILED.
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    internal class MsBluetoothDevice
    {
        internal const string STR_ANSWER_FAILED = "ACK_COMMAND_FAILED";
        private const string KEY_PASSWORD = "PWD";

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
                if (m_dicValues.TryGetValue(KEY_PASSWORD, out strValue) && !strValue.Equals(strPassword))
                {
                    return STR_ANSWER_FAILED;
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
