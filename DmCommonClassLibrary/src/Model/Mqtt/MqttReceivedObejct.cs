using DmCommonClassLibrary.Client;
using System;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// A message received on a broker topic, as the service proxies it to a client listener (XML,
    /// the message bytes in base64). Several may arrive in one read.
    /// </summary>
    public class MqttReceivedObejct
    {
        /// <summary>
        /// Topic of the messages that only keep the link alive.
        /// </summary>
        public const string STR_KEY_KEEP_ALIVE = "KEEP_ALIVE";
        private const string STR_CLOSE = "</MqttReceivedObejct>";

        public string Topic { get; set; }
        public byte[] Message { get; set; }

        public void clone(MqttReceivedObejct other)
        {
            Topic = other.Topic;
            Message = other.Message == null ? null : (byte[])other.Message.Clone();
        }

        public string serialize()
        {
            return XmlTools.serialize(this);
        }

        public static List<MqttReceivedObejct> getFromXml(string xml)
        {
            List<MqttReceivedObejct> items = new List<MqttReceivedObejct>();
            int start = xml.IndexOf("<MqttReceivedObejct", StringComparison.Ordinal);
            while (start >= 0)
            {
                int end = xml.IndexOf(STR_CLOSE, start, StringComparison.Ordinal);
                if (end < 0) break;
                items.Add(XmlTools.deserialize<MqttReceivedObejct>(xml.Substring(start, end + STR_CLOSE.Length - start)));
                start = xml.IndexOf("<MqttReceivedObejct", end, StringComparison.Ordinal);
            }
            return items;
        }
    }
}
