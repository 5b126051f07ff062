namespace IxsaZa.Model.Wirepas.Payload.DataItems
{
    /// <summary>
    /// Analog input reading kept raw, with the battery fields from the base class.
    /// </summary>
    public class WirepasAnalogInputDataItem : WirepasSensorBatteryDataItem
    {
        public uint type { get; set; }

        public uint length { get; set; }

        public uint voltage_raw { get; set; }
    }
}
