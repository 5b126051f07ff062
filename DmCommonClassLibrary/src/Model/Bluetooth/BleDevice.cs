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
        public string ela_base_object_json { get; set; } = string.Empty;

        public BleDevice() { }

        public void clone(BleDevice other)
        {
            LocalName = other.LocalName;
            MacAdress = other.MacAdress;
            ela_base_object_json = other.ela_base_object_json;
        }

        public string xmlSerialize()
        {
            return XmlTools.serialize(this);
        }
    }
}
