using DmCommonClassLibrary.Client;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    /// <summary>
    /// One BLE advertisement as the service pushes it to its clients: name, address and the JSON
    /// record of the device.
    /// </summary>
    public class BleDevice
    {
        public const string FORMAT_TIMESTAMP = "yyyy-MM-dd HH:mm:ss.fff";

        public string LocalName { get; set; } = string.Empty;
        public string MacAdress { get; set; } = string.Empty;
        public string jalnotor_base_object_json { get; set; } = string.Empty;
        /// <summary>
        /// Readable values of the record, filled by the client for display.
        /// </summary>
        public string FormattedDataValue { get; set; } = string.Empty;

        public BleDevice() { }

        public void clone(BleDevice other)
        {
            LocalName = other.LocalName;
            MacAdress = other.MacAdress;
            jalnotor_base_object_json = other.jalnotor_base_object_json;
        }

        /// <summary>
        /// The device as one CSV line: address, name and formatted values, each followed by ';'.
        /// </summary>
        public string getFormattedCSV()
        {
            return $"{MacAdress};{LocalName};{FormattedDataValue};";
        }

        public string xmlSerialize()
        {
            return XmlTools.serialize(this);
        }
    }
}
