// Stands in for the M2Mqtt library's uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase (the QoS level constant called).
namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public abstract class MqttMsgBase
    {
        public const byte QOS_LEVEL_EXACTLY_ONCE = 0x02;
    }
}
