namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// Direction of a topic: published to the broker, received at its final listener, or both.
    /// </summary>
    public enum EnuMqttTopicRole
    {
        Both,
        Publisher,
        Final
    }
}
