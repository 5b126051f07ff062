/*
 * Holds a temperature reading whose raw integer, when assigned, is scaled down by 100 into a
 * decoded value in °C. It reports that value as text through ISynovioSensor, with an optional
 * prefix.
 */
using System;
using IxsaZa.Model.Synovio.Payload.DataItems;

namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasTemperatureDataItem : WirepasSensorBatteryDataItem, ISynovioSensor
    {
        private string m_strPrefix = String.Empty;
        /// <summary>
        /// Raw values are hundredths of a degree, so raw 2345 decodes to 23.45.
        /// </summary>
        private const double D_TEMP_SHIFT = 100;
        private const string TEMPERATURE_UNIT = "°C";

        private int m_temperature_raw;

        private double m_temperature_decoded_value;

        public uint type { get; set; }

        public uint length { get; set; }

        public int temperature_raw
        {
            get
            {
                return m_temperature_raw;
            }
            set
            {
                // Setting raw refreshes the decoded value. Setting temperature_decoded_value
                // directly leaves raw unchanged, so the two can then disagree.
                m_temperature_raw = value;
                update(m_temperature_raw);
            }
        }

        public double temperature_decoded_value
        {
            get
            {
                return m_temperature_decoded_value;
            }
            set
            {
                m_temperature_decoded_value = value;
            }
        }

        public void setPrefix(string prefix)
        {
            m_strPrefix = prefix;
        }

        public string getDataUnit()
        {
            return TEMPERATURE_UNIT;
        }

        public string getFormattedSensorData()
        {
            // Prefix "T: " and raw 2150 give "T: 21.5 °C"; the number follows the current
            // culture's formatting.
            return string.Format("{0}{1} {2}", m_strPrefix, temperature_decoded_value, TEMPERATURE_UNIT);
        }

        private void update(int temp)
        {
            // Dividing by a double keeps the fraction, so raw -512 becomes -5.12 instead of being
            // truncated.
            m_temperature_decoded_value = temp / D_TEMP_SHIFT;
        }
    }
}
