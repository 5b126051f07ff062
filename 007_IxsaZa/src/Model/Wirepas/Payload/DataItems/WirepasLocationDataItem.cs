/*
 * Pairs a node address with an RSSI value, with no logic.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasLocationDataItem
    {
        public uint node_address { get; set; }

        public ushort rssi { get; set; }
    }
}
