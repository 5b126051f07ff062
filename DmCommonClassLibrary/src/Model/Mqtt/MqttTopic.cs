namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// A topic of a broker, with the port of the listener it is proxied to and a payload to publish.
    /// </summary>
    public class MqttTopic
    {
        public string StrBrokerAdress { get; set; } = string.Empty;
        public string StrTopic { get; set; } = string.Empty;
        public byte BQos { get; set; }
        public int IPort { get; set; }
        public EnuMqttTopicRole Role { get; set; }
        public string StrPayload { get; set; } = string.Empty;

        public MqttTopic() { }

        public MqttTopic(MqttTopic other)
        {
            StrBrokerAdress = other.StrBrokerAdress;
            StrTopic = other.StrTopic;
            BQos = other.BQos;
            IPort = other.IPort;
            Role = other.Role;
            StrPayload = other.StrPayload;
        }

        public override bool Equals(object obj)
        {
            MqttTopic other = obj as MqttTopic;
            return other != null && StrBrokerAdress == other.StrBrokerAdress && StrTopic == other.StrTopic;
        }

        public override int GetHashCode()
        {
            return (StrBrokerAdress + "|" + StrTopic).GetHashCode();
        }
    }
}
