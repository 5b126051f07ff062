// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEManufacturerData.
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEManufacturerData
    {
        public ushort CompanyId { get; set; }
        public IBuffer Data { get; set; }

        public BluetoothLEManufacturerData(ushort companyId, IBuffer data)
        {
            CompanyId = companyId;
            Data = data;
        }
    }
}
