using DmCommonClassLibrary.Service;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// A request sent by a dm_client to the service over TCP, as XML.
    /// </summary>
    public class DmClientRequest
    {
        public EnuServiceFunction EServiceFunction { get; set; }
        public EnuServiceApplications EServiceApplication { get; set; }
        public DmClientInformation ClientInformation { get; set; } = new DmClientInformation();
        /// <summary>
        /// Serialized configuration object (for example a MqttConfigurationObject) the function works on.
        /// </summary>
        public string StrConfigurationObject { get; set; } = string.Empty;

        public DmClientRequest() { }

        public DmClientRequest(DmClientRequest other)
        {
            EServiceFunction = other.EServiceFunction;
            EServiceApplication = other.EServiceApplication;
            ClientInformation = new DmClientInformation(other.ClientInformation);
            StrConfigurationObject = other.StrConfigurationObject;
        }

        public string serialize()
        {
            return XmlTools.serialize(this);
        }

        public void deserialize(string xml)
        {
            DmClientRequest r = XmlTools.deserialize<DmClientRequest>(xml);
            EServiceFunction = r.EServiceFunction;
            EServiceApplication = r.EServiceApplication;
            ClientInformation = r.ClientInformation;
            StrConfigurationObject = r.StrConfigurationObject;
        }
    }
}
