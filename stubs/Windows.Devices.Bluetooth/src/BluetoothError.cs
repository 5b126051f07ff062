// Stands in for the Windows Runtime Windows.Devices.Bluetooth.BluetoothError (why a watcher stopped).
namespace Windows.Devices.Bluetooth
{
    public enum BluetoothError
    {
        Success,
        RadioNotAvailable,
        ResourceInUse,
        DeviceNotConnected,
        OtherError
    }
}
