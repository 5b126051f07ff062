using System;

namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// Reads a topic role from its text (the "type" key of the broker configuration).
    /// </summary>
    public static class TranslateMqttRole
    {
        /// <summary>
        /// Topic that matches every topic of a broker.
        /// </summary>
        public const string KEY_GENERIC_TOPIC = "#";

        public static EnuMqttTopicRole getMqttRole(string role)
        {
            EnuMqttTopicRole eRole;
            if (!string.IsNullOrEmpty(role) && Enum.TryParse(role.Trim(), true, out eRole))
            {
                return eRole;
            }
            return EnuMqttTopicRole.Both;
        }
    }
}
