/*
 * Battery voltage reading with type and length fields, no conversion applied.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasVBatDataItem
    {
        public uint type { get; set; }

        public uint length { get; set; }

        public uint battery_voltage { get; set; }
    }
}
