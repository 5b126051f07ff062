/*
 * Event signature passing a sender and a Bluetooth device to handlers.
 */
using DmCommonClassLibrary.Model.Bluetooth;

namespace LanlaDor.Controller.Communication.Actionners
{
    public delegate void ReportProgressEventhandler(object sender, BleDevice device);
}
