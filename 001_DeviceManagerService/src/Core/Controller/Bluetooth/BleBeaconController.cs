/*
 * Declares two callback signatures: one delivers new BLE data for a device id, and the other
 * reports that a device has stopped.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Service;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;

namespace DeviceManagerService.Core.Controller.Bluetooth
{
    public delegate void NotifyNewData(string deviceId, BleDevice bledata);
    public delegate void NotifyStopped(string deviceId);

}
