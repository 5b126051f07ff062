/*
 * Carries a distance reading in millimetres and an integrity value alongside the inherited battery
 * fields, and renders them as text through ISynovioSensor with an optional prefix.
 */
using System;
using IxsaZa.Model.Synovio.Payload.DataItems;

namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasProxirDataItem : WirepasSensorBatteryDataItem, ISynovioSensor
    {
        private string m_strPrefix = String.Empty;
        private const string DISTANCE_UNIT = "mm";

        public uint type { get; set; }

        public uint length { get; set; }

        public uint integrity { get; set; }

        public uint distance { get; set; }

        public string getDataUnit()
        {
            return DISTANCE_UNIT;
        }

        public string getFormattedSensorData()
        {
            // Distance 250, integrity 1 and an empty prefix give "Distance:250mm / integrity:1".
            return string.Format("{0}Distance:{1}{2} / integrity:{3}", m_strPrefix, distance, DISTANCE_UNIT, integrity);
        }

        public void setPrefix(string prefix)
        {
            m_strPrefix = prefix;
        }
    }
}
