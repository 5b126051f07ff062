using DmCommonClassLibrary.Client;

namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// Carried in DmClientRequest.StrConfigurationObject: a host configuration and what to do with it.
    /// </summary>
    public class MqttConfigurationObject
    {
        public EnuMqttFunction EMqttFunction { get; set; }
        public MqttHostConfiguration HostConfiguration { get; set; } = new MqttHostConfiguration();

        public string serialize()
        {
            return XmlTools.serialize(this);
        }

        public static MqttConfigurationObject deserialize(string xml)
        {
            return XmlTools.deserialize<MqttConfigurationObject>(xml);
        }
    }
}
