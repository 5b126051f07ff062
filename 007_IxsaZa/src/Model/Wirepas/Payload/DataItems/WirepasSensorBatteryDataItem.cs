/*
 * Base for sensor items: unsigned battery type, length and value, unvalidated.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasSensorBatteryDataItem
    {
        public uint type_batt { get; set; }

        public uint length_batt { get; set; }

        public uint sensor_battery { get; set; }
    }
}
