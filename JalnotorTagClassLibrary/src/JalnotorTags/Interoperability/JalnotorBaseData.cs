using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability
{
    /// <summary>
    /// The interoperable record of what a device sent: who it is, when and how strongly it was
    /// received, its sensor and diagnostic values, and the raw payload.
    /// </summary>
    public class JalnotorBaseData
    {
        public string version;
        public JalnotorTagTechno techno;
        public JalnotorProvider provider;
        public JalnotorIdenficationObject identification;
        public int rssi;
        public string timestamp;
        public string payload;
        public JalnotorSensorObject sensor;
        public JalnotorDiagnosticObject diagnostic;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        /// <summary>
        /// Reads a record; false (and this left as it was) when the JSON is not one.
        /// </summary>
        public bool fromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return false;
            try
            {
                JalnotorBaseData d = JsonTools.fromJson<JalnotorBaseData>(json);
                if (d == null) return false;
                version = d.version;
                techno = d.techno;
                provider = d.provider;
                identification = d.identification;
                rssi = d.rssi;
                timestamp = d.timestamp;
                payload = d.payload;
                sensor = d.sensor;
                diagnostic = d.diagnostic;
                return true;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }
    }
}
