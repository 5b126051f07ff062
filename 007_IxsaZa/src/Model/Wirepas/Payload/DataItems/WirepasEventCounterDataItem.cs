/*
 * Carries a magnetic status and counter alongside the inherited battery fields and renders them as
 * text through ISynovioSensor, prefixed by whatever setPrefix last stored.
 */
using System;
using IxsaZa.Model.Synovio.Payload.DataItems;

namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasEventCounterDataItem : WirepasSensorBatteryDataItem, ISynovioSensor
    {
        private string m_strPrefix = String.Empty;

        public uint type { get; set; }

        public uint length { get; set; }

        public uint magnetic_status { get; set; }

        public uint magnetic_counter { get; set; }

        public string getDataUnit()
        {
            return String.Empty;
        }

        public string getFormattedSensorData()
        {
            // With prefix "A " and values 1 and 42 this yields "A State : 1 / Count : 42"; the
            // prefix starts empty.
            return string.Format("{0}State : {1} / Count : {2}", m_strPrefix, magnetic_status, magnetic_counter);
        }

        public void setPrefix(string prefix)
        {
            m_strPrefix = prefix;
        }
    }
}
