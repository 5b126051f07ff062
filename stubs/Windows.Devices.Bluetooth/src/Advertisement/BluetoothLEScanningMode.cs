// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEScanningMode.
namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode
    {
        Active
    }
}
