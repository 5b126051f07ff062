/*
 * Plain container of traffic diagnostics for a node, with no logic or validation. It holds access
 * cycles, cluster channel, receive and transmit amounts, several success and duplicate ratios, and
 * slot usage figures; every value defaults to zero.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasTrafficDiagDataItem
    {
        public uint Access_cycles { get; set; }
        public uint Cluster_channel { get; set; }
        public uint Channel_reliability { get; set; }
        public uint Rx_amount { get; set; }
        public uint Tx_amount { get; set; }
        public uint Aloha_Rx_ratio { get; set; }
        public uint Reserved_Rx_success_ratio { get; set; }
        public uint Data_rx_ratio { get; set; }
        public uint Rx_duplicate_ratio { get; set; }
        public uint CCA_success_ratio { get; set; }
        public uint CB_MAC_load { get; set; }
        public uint Failed_unicast_ratio { get; set; }
        public uint Max_reserved_slot_usage { get; set; }
        public uint Average_reserved_slot_usage { get; set; }
        public uint Max_aloha_slot_usage { get; set; }
    }
}
