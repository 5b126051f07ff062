/*
 * Event signature passing a sender and a Bluetooth device to handlers.
 */
using DmCommonClassLibrary.Model.Bluetooth;

namespace LanlaDor.Controller.Communication.Actionners
{
    public delegate void NotifyNewTagAddedEventHandler(object sender, BleDevice device);
}
