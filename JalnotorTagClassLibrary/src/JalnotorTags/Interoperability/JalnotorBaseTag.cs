using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability
{
    /// <summary>
    /// A technology-neutral view of a tag configuration: enable state, naming, NFC protection,
    /// custom frame, production and sensor data, with the configuration it was read from.
    /// InteroperableTagFactory makes one from a configuration and writes it back into one.
    /// </summary>
    public class JalnotorBaseTag
    {
        public JalnotorBaseTagProperties properties = new JalnotorBaseTagProperties();
        public JalnotorNfcInfos nfcInfos;
        public JalnotorCustomFrameInfos customFrame;
        public JalnotorProductionInfos production;
        public JalnotorBaseTagSensor sensor = new JalnotorBaseTagSensor();
        public JalnotorPropertyObject networkAddress;
        public JalnotorPropertyObject networkChannel;

        /// <summary>
        /// The JSON of the configuration this view was read from.
        /// </summary>
        public string configuration;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }

        /// <summary>
        /// Reads either a tag configuration JSON (of any technology) or the JSON of a base tag;
        /// false when it is neither.
        /// </summary>
        public bool fromJson(string json)
        {
            object tag = TagFactory.getInstance().getConfig(json);
            JalnotorBaseTag read = null;
            if (tag != null)
            {
                read = InteroperableTagFactory.GetBaseTag(tag);
            }
            else
            {
                try
                {
                    read = JsonTools.fromJson<JalnotorBaseTag>(json);
                    if (read?.configuration == null) read = null;
                }
                catch (JsonException)
                {
                    read = null;
                }
            }
            if (read == null) return false;
            properties = read.properties ?? new JalnotorBaseTagProperties();
            nfcInfos = read.nfcInfos;
            customFrame = read.customFrame;
            production = read.production;
            sensor = read.sensor ?? new JalnotorBaseTagSensor();
            networkAddress = read.networkAddress;
            networkChannel = read.networkChannel;
            configuration = read.configuration;
            return true;
        }

        /// <summary>
        /// A parameter by its interoperable key (EnuInteroperableTagFields); null when the tag has
        /// none.
        /// </summary>
        public object getProperty(string key)
        {
            if (EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value.Equals(key)) return networkAddress;
            if (EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value.Equals(key)) return networkChannel;
            return null;
        }
    }
}
