/*
 * Plain container of node diagnostic counters and routing values, all held as unsigned integers
 * with no logic or validation. Every property stays zero until a caller assigns it.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasNodeDiagDataItem
    {
        public uint Access_cycles { get; set; }
        public uint Role { get; set; }
        public uint Voltage { get; set; }
        public uint Max_buffer_usage { get; set; }
        public uint Average_buffer_usage { get; set; }
        public uint Mem_alloc_fails { get; set; }
        public uint Normal_Priority_buf_delay { get; set; }
        public uint Routers_in_neighborhood { get; set; }
        public uint Scans { get; set; }
        /// <summary>
        /// Delay statistics come in two parallel sets, suffixed 1 and 2 by sink. Each set has an
        /// average, maximum and minimum delay and a sample count.
        /// </summary>
        public uint Average_Delay_from_sink_1 { get; set; }
        public uint MaximumDelay_from_sink_1 { get; set; }
        public uint Minimum_Delay_from_sink_1 { get; set; }
        public uint Samples_received_1 { get; set; }
        public uint Average_Delay_from_sink_2 { get; set; }
        public uint Maximum_Delay_from_sink_2 { get; set; }
        public uint Minimum_Delay_from_sink_2 { get; set; }
        public uint Samples_received_2 { get; set; }
        public uint Dropped_packets { get; set; }
        public uint Sink_Address { get; set; }
        /// <summary>
        /// Next-hop address, cost and link quality likewise repeat as two sets, suffixed 1 and 2.
        /// </summary>
        public uint Next_hop_address_1 { get; set; }
        public uint Cost_1 { get; set; }
        public uint Link_quality_1 { get; set; }
        public uint Next_hop_address_2 { get; set; }
        public uint Cost_2 { get; set; }
        public uint Link_quality_2 { get; set; }
        public uint Events { get; set; }
        public uint Duty_cycle { get; set; }
        public uint Antenna { get; set; }
    }
}
