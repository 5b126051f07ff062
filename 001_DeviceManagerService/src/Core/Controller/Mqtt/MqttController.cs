/*
 * Declares the callback signatures for MQTT broker events: one reports a host whose discovery
 * finished, and the other reports a service option newly detected on a host.
 */
using System.Collections.Concurrent;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using uPLibrary.Networking.M2Mqtt;

namespace DeviceManagerService.Core.Controller.Mqtt
{
	public delegate void DiscoverFinishedEventHandler(object sender, MqttHostConfiguration host);
	public delegate void NewAvailableTechnoDetectedOnBroker(object sender, MqttHostConfiguration host, EnuServiceOptions option);

}
