/*
 * Callback signature that receives one Bluetooth device and no sender.
 */
using DmCommonClassLibrary.Model.Bluetooth;

namespace LanlaDor.Controller.Communication.Bluetooth
{
    public delegate void BleDeviceReceived(BleDevice bleReceived);
}
