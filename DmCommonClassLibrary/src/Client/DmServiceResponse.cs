using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Service;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// The service answer to a DmClientRequest, as XML. Starts as SERVICE_RESPONSE_OK.
    /// </summary>
    public class DmServiceResponse
    {
        /// <summary>
        /// Starts at ERROR_CONNECTION_OK (0), so a response that no step sets an error on reads as
        /// success.
        /// </summary>
        public int ILastErrorCode { get; set; } = ConnectionErrors.ERROR_CONNECTION_OK;
        public string StrLastErrorMessage { get; set; } = string.Empty;
        public ServiceInformation ServiceInformation { get; set; }
        public DmClientRequest OriginalRequest { get; set; }

        public DmServiceResponse() { }

        public string serialize()
        {
            return XmlTools.serialize(this);
        }

        public void deserialize(string xml)
        {
            // XmlSerializer builds a new object, so its members are copied into this instance and
            // references already held to it stay valid.
            DmServiceResponse r = XmlTools.deserialize<DmServiceResponse>(xml);
            ILastErrorCode = r.ILastErrorCode;
            StrLastErrorMessage = r.StrLastErrorMessage;
            ServiceInformation = r.ServiceInformation;
            OriginalRequest = r.OriginalRequest;
        }
    }
}
