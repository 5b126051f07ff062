/*
 * Delegates for linking a custom frame file to a MAC address and for pinning a tag configuration
 * by key.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.User;
using SyvoMex.Model.Users;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    public delegate void CustomFrameAssociateEventHandler(object sender, string macaddress, string customframefile);
    public delegate void PinTagConfiguretionEventHandler(object sender, string key);
}
