/*
 * Event signature passing a sender and a received MQTT object to handlers.
 */
using DmCommonClassLibrary.Model.Mqtt;

namespace LanlaDor.Controller.Communication.Wirepas
{
    public delegate void MqttReceivedEventHandler(object sender, MqttReceivedObejct mqttReceived);
}
