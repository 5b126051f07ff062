/*
 * Holds a three-axis angular reading alongside the inherited battery fields and exposes it through
 * the ISynovioSensor methods as one line of text. Each axis property simply wraps its backing
 * field, with no scaling or range check.
 */
using System;
using IxsaZa.Model.Synovio.Payload.DataItems;

namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasAngularDataItem : WirepasSensorBatteryDataItem, ISynovioSensor
    {
        /**-------- ANGULAR DATA ----------------------*/
        private int m_x;
        private int m_y;
        private int m_z;

        public uint type { get; set; }

        public uint length { get; set; }

        public int x_value
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }
        public int y_value
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        public int z_value
        {
            get
            {
                return m_z;
            }
            set
            {
                m_z = value;
            }
        }
        // IMPLEMENTS ISENSOR

        public void setPrefix(string prefix)
        {

        }

        /// <summary>
        /// Angular readings carry no unit, so an empty string is returned.
        /// </summary>
        public string getDataUnit()
        {
            return String.Empty;
        }

        /// <summary>
        /// For axes 10, -3 and 0 this yields " X : 10 / Y : -3 / Z : 0 ", with leading and trailing
        /// spaces. No prefix appears, because setPrefix stores nothing.
        /// </summary>
        public string getFormattedSensorData()
        {
            return string.Format(" X : {0} / Y : {1} / Z : {2} ", x_value, y_value, z_value);
        }
    }
}
