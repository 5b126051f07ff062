// Stands in for the M2Mqtt library's uPLibrary.Networking.M2Mqtt.MqttSslProtocols (TLS choice of the client).
namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        None
    }
}
