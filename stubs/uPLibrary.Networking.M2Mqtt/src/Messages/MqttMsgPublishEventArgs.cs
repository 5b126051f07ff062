// Stands in for the M2Mqtt library's uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs (a received PUBLISH).
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public string Topic { get; private set; }
        public byte[] Message { get; private set; }

        public MqttMsgPublishEventArgs(string topic, byte[] message)
        {
            Topic = topic;
            Message = message;
        }
    }
}
