/*
 * Holds a temperature and humidity reading alongside the inherited battery fields. Assigning
 * either raw property immediately recomputes its decoded counterpart, and getFormattedSensorData
 * renders both values. Raw temperature is in hundredths of a degree, while humidity passes through
 * unscaled.
 */
using IxsaZa.Model.Synovio.Payload.DataItems;

namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasTemperatureHumidityDataItem : WirepasSensorBatteryDataItem, ISynovioSensor
    {
        private const double D_TEMP_SHIFT = 100;
        private const string TEMPERATURE_UNIT = "°C";
        private const string HUMIDITY_UNIT = "%";

        public uint type { get; set; }

        public uint length { get; set; }

        private int m_temperature_raw;
        public int temperature_raw
        {
            get
            {
                return m_temperature_raw;
            }
            set
            {
                // Writing raw refreshes the decoded temperature; writing temperature_decoded_value
                // directly does not update raw.
                m_temperature_raw = value;
                updateTemperature(m_temperature_raw);
            }
        }

        private uint m_humidity_raw;
        public uint humidity_raw
        {
            get
            {
                return m_humidity_raw;
            }
            set
            {
                m_humidity_raw = value;
                updateHumidity(m_humidity_raw);
            }
        }

        private double m_temperature_decoded_value;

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

        private double m_humidity_decoded_value;
        /// <summary>
        /// There is no public setter, so only the humidity_raw setter changes this value.
        /// </summary>
        public double humidity_decoded_value
        {
            get
            {
                return m_humidity_decoded_value;
            }
        }

        public void setPrefix(string prefix)
        {
        }

        /// <summary>
        /// Only the temperature unit is reported, even though humidity is also rendered.
        /// </summary>
        public string getDataUnit()
        {
            return TEMPERATURE_UNIT;
        }

        /// <summary>
        /// Raw temperature 2150 and humidity 45 give " Temperature : 21.5 °C / Humidity : 45 % ".
        /// No prefix appears, because setPrefix stores nothing, and numbers follow the current
        /// culture.
        /// </summary>
        public string getFormattedSensorData()
        {
            return string.Format(" Temperature : {0} {1} / Humidity : {2} {3} ", temperature_decoded_value, TEMPERATURE_UNIT, humidity_decoded_value, HUMIDITY_UNIT);
        }

        private void updateTemperature(int temp)
        {
            // Double division keeps the fraction: raw -75 becomes -0.75.
            m_temperature_decoded_value = temp / D_TEMP_SHIFT ;
        }

        private void updateHumidity(uint humidity)
        {
            // The uint is widened to double unchanged, so raw 45 becomes 45.0.
            m_humidity_decoded_value = humidity ;
        }
    }
}
