namespace DmCommonClassLibrary.Model.Mqtt
{
    /// <summary>
    /// What a MqttConfigurationObject asks the service to do with its host configuration.
    /// </summary>
    public enum EnuMqttFunction
    {
        ADD_BROKER,
        UPDATE_BROKER,
        REMOVE_BROKER,
        REMOVE_ALL_BROKER,
        TOPIC_ADD,
        TOPIC_REMOVE,
        PublishTopic
    }
}
