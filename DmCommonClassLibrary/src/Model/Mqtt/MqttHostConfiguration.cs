using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// A broker the service reaches, the proxy (client listener) its traffic goes to, and its topics.
    /// Two configurations are the same host when their broker addresses match.
    /// </summary>
    public class MqttHostConfiguration
    {
        public string StrProxyAddress { get; set; } = string.Empty;
        public int IProxyPort { get; set; }
        public string StrBrokerHost { get; set; } = string.Empty;
        public string StrUserName { get; set; } = string.Empty;
        public string StrBrokerUser { get; set; } = string.Empty;
        public string StrBrokerPassword { get; set; } = string.Empty;
        public List<MqttTopic> MqttTopics { get; set; } = new List<MqttTopic>();

        public MqttHostConfiguration() { }

        /// <summary>
        /// Topics are copied one by one through their copy constructor into a new list, so editing
        /// the copy's topics leaves the source untouched.
        /// </summary>
        public MqttHostConfiguration(MqttHostConfiguration other)
        {
            StrProxyAddress = other.StrProxyAddress;
            IProxyPort = other.IProxyPort;
            StrBrokerHost = other.StrBrokerHost;
            StrUserName = other.StrUserName;
            StrBrokerUser = other.StrBrokerUser;
            StrBrokerPassword = other.StrBrokerPassword;
            foreach (MqttTopic topic in other.MqttTopics)
            {
                MqttTopics.Add(new MqttTopic(topic));
            }
        }

        /// <summary>
        /// Equal on StrBrokerHost alone, compared ordinally and with case. Proxy, credentials and
        /// topics are ignored, so two configurations of one broker collapse to one key in a set or
        /// dictionary.
        /// </summary>
        public override bool Equals(object obj)
        {
            MqttHostConfiguration other = obj as MqttHostConfiguration;
            return other != null && StrBrokerHost == other.StrBrokerHost;
        }

        /// <summary>
        /// Hashes the same member Equals compares; the two must change together.
        /// </summary>
        public override int GetHashCode()
        {
            return StrBrokerHost.GetHashCode();
        }
    }
}
