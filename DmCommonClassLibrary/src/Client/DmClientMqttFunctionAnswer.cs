using System.Collections.Generic;
using DmCommonClassLibrary.Model.Mqtt;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// The service answer to an MQTT function request: the broker configurations it holds.
    /// </summary>
    public class DmClientMqttFunctionAnswer
    {
        public List<MqttHostConfiguration> MqttBrokerConfiguration { get; set; } = new List<MqttHostConfiguration>();
    }
}
