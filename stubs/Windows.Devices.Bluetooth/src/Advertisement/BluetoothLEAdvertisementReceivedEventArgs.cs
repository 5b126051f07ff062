// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementReceivedEventArgs.
using System;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; set; }
        public short RawSignalStrengthInDBm { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public BluetoothLEAdvertisement Advertisement { get; set; }
    }
}
