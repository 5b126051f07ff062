/*
 * Plain set of unsigned boot diagnostic values, such as boot count, node role, four software
 * version parts and stack details, with no logic or validation; every property defaults to zero.
 */
namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    public class WirepasBootDiagDataItem
    {
        public uint boot_count { get; set; }
        public uint node_role { get; set; }
        public uint sw_dev_version { get; set; }
        public uint sw_main_version { get; set; }
        public uint sw_minor_version { get; set; }
        public uint sw_major_version { get; set; }
        public uint scratchpad_equence { get; set; }
        public uint hw_magic { get; set; }
        public uint stack_profile { get; set; }
        public uint otap_enabled { get; set; }
        public uint boot_line_number { get; set; }
        public uint file_hash { get; set; }
        public uint stack_trace { get; set; }
    }
}
