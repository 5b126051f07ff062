namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// Options (tasks) the service offers or runs, and tags of its client connections.
    /// </summary>
    public enum EnuServiceOptions
    {
        DISABLE,
        ALL_SERVICES,
        BLUETOOTH_SERVER,
        BLUETOOTH_NOTIFY,
        MQTT_HOST,
        MQTT_SERVER,
        WIREPAS_SERVER,
        WIREPAS_GATEWAY,
        LORA_SERVER,
        LORA_GATEWAY,
        MICROSERVICES,
        DEVICE_MANAGER_SERVICE,
        DEVICE_MANAGER_HARDWARE_INTERFACE,
        MicroserviceBluetoothMassProd,
        MicroserviceWirepasMassProd,
        MicroserviceLoraMassProd
    }
}
