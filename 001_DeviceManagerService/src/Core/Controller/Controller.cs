using DeviceManagerService.Core.Controller.DataProcessing;
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Tools.DeviceEncoding;
using SyvoMex.Tools.Files.Credential;
using SyvoMex.Tools.Files.Ini;
using SyvoMex.Tools.Files.Ini.Field;
using SyvoMex.Tools.Files.Logger;
using SyvoMex.Tools.Files.Serialization.Json;
using SyvoMex.Tools.Net.Socket.Client;
using SyvoMex.Tools.Net.Socket.Server;
using SyvoMex.Tools.Net.Socket.Structure;
using SyvoMex.Tools.Net.Socket.Structure.Interface;
using System.Runtime.InteropServices.WindowsRuntime;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace DeviceManagerService.Core.Controller
{
    /// <summary>
    /// Parameterless notification raised once a disconnection has completed.
    /// </summary>
    public delegate void NotifyDisconnectionSuccessEventHandler();
    /// <summary>
    /// Carries the key of the client being dropped, so handlers can find which connection it was.
    /// </summary>
    public delegate void notifyAutoDisconnectEventHandler(string targetClientKey);
}
