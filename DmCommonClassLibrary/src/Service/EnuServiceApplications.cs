namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// Applications of the service a request is meant for.
    /// </summary>
    public enum EnuServiceApplications
    {
        APP_HOST,
        BLUETOOTH_DEVICE_MANAGER,
        MQTT_PROXY,
        WIREPAS_PROXY,
        LORA_PROXY,
        NONE
    }
}
