// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEManufacturerData.
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEManufacturerData
    {
        public IBuffer Data { get; set; }

        public BluetoothLEManufacturerData(IBuffer data)
        {
            Data = data;
        }
    }
}
