/*
 * Behaves exactly like the MQTT broker service, only flagged as its LoRa variant.
 */
using LanlaDor.Controller.Communication.Mqtt;

namespace LanlaDor.Controller.Communication.Lora
{
    public class LoraService : MqttService
    {
        public LoraService()
        { 
            m_bIsLoraService = true;
        }
    }
}
