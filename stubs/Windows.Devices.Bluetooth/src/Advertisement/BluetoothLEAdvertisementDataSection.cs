// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementDataSection
// (one [type, data] section of an advertisement).
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisementDataSection
    {
        public byte DataType { get; set; }
        public IBuffer Data { get; set; }

        public BluetoothLEAdvertisementDataSection(byte dataType, IBuffer data)
        {
            DataType = dataType;
            Data = data;
        }
    }
}
