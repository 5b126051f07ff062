using System;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// Picks the payload decoder of a received data packet from its endpoints and returns the
    /// decoded payload object.
    /// </summary>
    public class WirepasPayloadFactory
    {
        private static WirepasPayloadFactory m_oInstance;

        private WirepasPayloadFactory() { }

        public static WirepasPayloadFactory GetInstance()
        {
            if (null == m_oInstance)
            {
                m_oInstance = new WirepasPayloadFactory();
            }
            return m_oInstance;
        }

        /// <summary>
        /// Returns the decoded payload (WirepasDiagnostics, WirepasLocation, WirepasBatteryVoltage,
        /// WirepasAngular, WirepasAnalogInput or WirepasArrachementTag), or null when the message
        /// holds no data packet or its endpoint has no decoder.
        /// </summary>
        public object Get(WirepasJsonObject wirepasObject)
        {
            WirepasJsonObject.DataPacketReceived packet = wirepasObject?.FlowData?.DataPacket;
            if (null == packet)
            {
                return null;
            }

            UInt32 src = packet.sourceEndpoint;
            UInt32 dst = packet.destinationEndpoint;
            if (src == IxsaZaConstant.SOURCE_ENDPOINT_TRAFFIC_DIAGNOSTIC ||
                src == IxsaZaConstant.SOURCE_ENDPOINT_NEIGHTBOUR_DIAGNOSTIC ||
                src == IxsaZaConstant.SOURCE_ENDPOINT_NODE_DIAGNOSTIC ||
                src == IxsaZaConstant.SOURCE_ENDPOINT_BOOT_DIAGNOSTIC)
            {
                return new WirepasDiagnostics(packet.payload, src);
            }
            if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_LOCATION)
            {
                return new WirepasLocation(packet.payload);
            }
            if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_BATTERY)
            {
                return new WirepasBatteryVoltage(packet.payload);
            }
            if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_ANG)
            {
                return new WirepasAngular(packet.payload);
            }
            if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_AI)
            {
                return new WirepasAnalogInput(packet.payload);
            }
            if (dst == IxsaZaConstant.DESTINATION_ENDPOINT_AT)
            {
                return new WirepasArrachementTag(packet.payload);
            }
            return null;
        }
    }
}
