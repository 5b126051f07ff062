using System.Collections.Concurrent;
using DeviceManagerService.Core.Controller.DataProcessing;
using DmCommonClassLibrary.Messaging.DeviceManager;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Tools.Files.Logger;
using uPLibrary.Networking.M2Mqtt;
using Windows.UI.Notifications;

namespace DeviceManagerService.Core.Controller.Mqtt
{
	/// <summary>
	/// Gives the host configuration found once broker discovery has finished.
	/// </summary>
	public delegate void DiscoverFinishedEventHandler(object sender, MqttHostConfiguration host);
	/// <summary>
	/// Raised when a broker host offers a service option, passing the host and that option.
	/// </summary>
	public delegate void NewAvailableTechnoDetectedOnBroker(object sender, MqttHostConfiguration host, EnuServiceOptions option);

}
