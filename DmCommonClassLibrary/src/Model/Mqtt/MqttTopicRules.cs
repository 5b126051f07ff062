using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// Values a topic may take.
    /// </summary>
    public static class MqttTopicRules
    {
        /// <summary>
        /// The MQTT QoS levels: 0 at most once, 1 at least once, 2 exactly once.
        /// </summary>
        public static List<string> getQos()
        {
            return new List<string> { "0", "1", "2" };
        }
    }
}
