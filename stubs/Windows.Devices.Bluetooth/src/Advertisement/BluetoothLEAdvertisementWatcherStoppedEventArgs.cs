// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcherStoppedEventArgs.
namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisementWatcherStoppedEventArgs
    {
    }
}
