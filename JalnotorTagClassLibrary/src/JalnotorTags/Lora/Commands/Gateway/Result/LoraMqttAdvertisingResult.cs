using System;
using System.Globalization;
using System.Text;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags.Lora.Commands.Gateway.Result
{
    /// <summary>
    /// Reads the uplink messages a LoRa network server publishes for a device
    /// (topic ".../device/{devEUI}/rx" or ".../up", JSON body) into interoperable records.
    /// The body gives "devEUI", "rxInfo"[0]."rssi" (or "rssi"), "time", "data" (the payload in
    /// base64) and, when the server decoded it, "object" with the sensor values.
    /// </summary>
    public static class LoraMqttAdvertisingResult
    {
        public const string FORMAT_TIMESTAMP = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// The record of an uplink message; null for any other topic, for a body that is not
        /// JSON, or for one without device EUI.
        /// </summary>
        public static JalnotorBaseData getBaseData(string topic, byte[] message)
        {
            if (topic == null || message == null) return null;
            if (!topic.EndsWith("/rx") && !topic.EndsWith("/up")) return null;

            JObject body;
            try
            {
                body = JToken.Parse(Encoding.UTF8.GetString(message)) as JObject;
            }
            catch (JsonException)
            {
                return null;
            }
            string devEui = (string)(body?["devEUI"] ?? body?["deveui"] ?? body?["devEui"]);
            if (string.IsNullOrEmpty(devEui)) return null;

            JalnotorBaseData data = new JalnotorBaseData
            {
                techno = JalnotorTagTechno.LORA,
                version = JalnotorModelVersion.get(),
                identification = new JalnotorIdenficationObject { deveui = devEui.ToUpperInvariant() }
            };

            JToken rssi = body["rxInfo"] is JArray rx && rx.Count > 0 ? rx[0]["rssi"] : body["rssi"];
            if (rssi != null && rssi.Type == JTokenType.Integer) data.rssi = rssi.Value<int>();

            DateTime time;
            string strTime = (string)body["time"];
            if (strTime == null || !DateTime.TryParse(strTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out time)) time = DateTime.UtcNow;
            data.timestamp = time.ToString(FORMAT_TIMESTAMP, CultureInfo.InvariantCulture);

            string payload = (string)body["data"];
            if (!string.IsNullOrEmpty(payload))
            {
                try
                {
                    data.payload = BitConverter.ToString(Convert.FromBase64String(payload)).Replace("-", string.Empty);
                }
                catch (FormatException)
                {
                    data.payload = null;
                }
            }

            if (body["object"] is JObject decoded)
            {
                data.sensor = new JalnotorSensorObject();
                data.sensor.temperature = value(decoded["temperature"], "°C");
                data.sensor.humidity = value(decoded["humidity"], "%");
                data.sensor.analoginput = value(decoded["analoginput"], "mV");
                data.sensor.lux = value(decoded["lux"], "lx");
                JalnotorValueObject battery = value(decoded["battery"], "mV");
                if (battery != null) data.diagnostic = new JalnotorDiagnosticObject { batteryVoltage = battery };
            }
            return data;
        }

        private static JalnotorValueObject value(JToken token, string unit)
        {
            if (token == null || (token.Type != JTokenType.Integer && token.Type != JTokenType.Float)) return null;
            return new JalnotorValueObject { value = token.Value<double>(), unit = unit };
        }
    }
}
