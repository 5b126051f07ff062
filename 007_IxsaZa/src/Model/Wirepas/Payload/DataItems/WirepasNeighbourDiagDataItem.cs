/*
 * Unsigned diagnostic values for one neighbouring node, such as address, channel, power and RSSI.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasNeighbourDiagDataItem
    {
        public uint Address { get; set; }
        public uint Cluster_channel { get; set; }
        public uint Radio_power { get; set; }
        public uint Node_info { get; set; }
        public uint RSSI { get; set; }
    }
}
