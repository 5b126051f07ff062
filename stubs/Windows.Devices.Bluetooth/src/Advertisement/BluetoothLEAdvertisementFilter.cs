// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementFilter:
// an advertisement passes when the filter's LocalName is empty or equal to its own.
namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisementFilter
    {
        public BluetoothLEAdvertisement Advertisement { get; set; } = new BluetoothLEAdvertisement();

        internal bool accept(BluetoothLEAdvertisement adv)
        {
            return string.IsNullOrEmpty(Advertisement.LocalName) || Advertisement.LocalName == adv.LocalName;
        }
    }
}
