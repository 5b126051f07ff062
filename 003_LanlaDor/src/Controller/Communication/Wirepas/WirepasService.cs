using LanlaDor.Controller.Communication.Mqtt;

namespace LanlaDor.Controller.Communication.Wirepas
{
    /// <summary>
    /// Listener of the Wirepas gateway traffic the service proxies from its MQTT broker (the
    /// MQTT listener in its Wirepas form, as LoraService is in its LoRa form).
    /// </summary>
    public class WirepasService : MqttService
    {
        public WirepasService()
        {
        }
    }
}
