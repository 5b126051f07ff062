using System;
using IxsaZa.Model.Wirepas;

namespace IxsaZa
{
    /// <summary>
    /// Kind of data a packet reported by the Wirepas microservice carries
    /// </summary>
    public sealed partial class DataPacket
    {
        private const string STR_TYPE_LOCATION = "Location";
        private const string STR_TYPE_BATTERY = "Battery";
        private const string STR_TYPE_DIAGNOSTIC = "Diagnostic";
        private const string STR_TYPE_SENSOR = "Sensor";

        /// <summary>
        /// "Location", "Battery", "Diagnostic" or "Sensor", read from the packet's endpoints as
        /// WirepasPayloadFactory picks their decoder; an empty string for an endpoint it does not decode.
        /// </summary>
        public string LastUpdatedDataType
        {
            get
            {
                UInt32 src = SourceEndpoint;
                UInt32 dst = DestinationEndpoint;
                if (src == IxsaZaConstant.SOURCE_ENDPOINT_TRAFFIC_DIAGNOSTIC ||
                    src == IxsaZaConstant.SOURCE_ENDPOINT_NEIGHTBOUR_DIAGNOSTIC ||
                    src == IxsaZaConstant.SOURCE_ENDPOINT_NODE_DIAGNOSTIC ||
                    src == IxsaZaConstant.SOURCE_ENDPOINT_BOOT_DIAGNOSTIC)
                {
                    return STR_TYPE_DIAGNOSTIC;
                }
                if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_LOCATION)
                {
                    return STR_TYPE_LOCATION;
                }
                if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_BATTERY)
                {
                    return STR_TYPE_BATTERY;
                }
                if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_ANG ||
                    dst == IxsaZaConstant.DESTINATION_ENDPOINT_AI ||
                    dst == IxsaZaConstant.DESTINATION_ENDPOINT_AT)
                {
                    return STR_TYPE_SENSOR;
                }
                return string.Empty;
            }
        }
    }
}
