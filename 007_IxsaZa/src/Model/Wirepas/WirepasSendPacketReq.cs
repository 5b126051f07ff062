/*
 * Holds endpoint numbers used with the Wirepas platform and builds outgoing send packet requests.
 * WirepasOutputMessage keeps one GenericMessage. updateRequest replaces its send packet request
 * with a new one whose request id comes from a counter shared by every instance. toJson formats
 * that request with the protobuf JSON formatter, and fromJson replaces it with one parsed from
 * JSON. Either updateRequest or fromJson must run before toJson, otherwise there is no request to
 * format.
 */
using System;
using Google.Protobuf;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace IxsaZa.Model.Wirepas
{
    /// <summary>
    /// Static readonly values grouped by role: diagnostic source endpoints, platform destination
    /// endpoints, and one destination endpoint per sensor kind.
    /// </summary>
    public class IxsaZaConstant
    {
        /// <summary>
        /// WIREPAS PLATFORM WNT SENDER DEFINITION CONSTANT
        /// </summary>
        public static readonly UInt32 SOURCE_ENDPOINT_TRAFFIC_DIAGNOSTIC = 0xFB; // 251
        public static readonly UInt32 SOURCE_ENDPOINT_NEIGHTBOUR_DIAGNOSTIC = 0xFC; // 252
        public static readonly UInt32 SOURCE_ENDPOINT_NODE_DIAGNOSTIC = 0xFD; // 253
        public static readonly UInt32 SOURCE_ENDPOINT_BOOT_DIAGNOSTIC = 0xFE; // 254

        /// <summary>
        /// WIREPAS PLATFORM RECEIVER DEFINITION CONSTANTS
        /// </summary>
        public static readonly UInt32 DESTINATION_ENDPOINT_LOCATION = 0xEE; // 238
        public static readonly UInt32 DESTINATION_ENDPOINT_DIAGNOSTIC = 0xFF; // 255
        public static readonly UInt32 DESTINATION_ENDPOINT_BOOT_DIAGNOSTIC = 0xF7; // 247


        /// <summary>
        /// WIREPAS PLATFORM Norneza DEFINITION CONSTANTS
        /// </summary>
        public static readonly UInt32 DESTINATION_ENDPOINT_BATTERY = 0xB; // 11
        public static readonly UInt32 DESTINATION_ENDPOINT_TEMPERATURE = 0x64; // 100
        public static readonly UInt32 DESTINATION_ENDPOINT_RHT = 0x6E; // 110
        public static readonly UInt32 DESTINATION_ENDPOINT_DI = 0x78; // 120
        public static readonly UInt32 DESTINATION_ENDPOINT_DO = 0x82; // 130
        public static readonly UInt32 DESTINATION_ENDPOINT_AT = 0x8C; // 140
        public static readonly UInt32 DESTINATION_ENDPOINT_MAG = 0x96; // 150
        public static readonly UInt32 DESTINATION_ENDPOINT_MOV = 0xA0; // 160
        public static readonly UInt32 DESTINATION_ENDPOINT_ANG = 0xAA; // 170
        public static readonly UInt32 DESTINATION_ENDPOINT_AI = 0xB4; // 180
        public static readonly UInt32 DESTINATION_ENDPOINT_TPROBE = 0xBE; // 190
        public static readonly UInt32 DESTINATION_ENDPOINT_PIR = 0xC8; // 200
        public static readonly UInt32 DESTINATION_ENDPOINT_TOUCH = 0xD2; // 210
        public static readonly UInt32 DESTINATION_ENDPOINT_PROXIR = 0xDC; // 220
    }

    public class WirepasOutputMessage
    {
        private GenericMessage genericMessage = new GenericMessage();
        /// <summary>
        /// Static, so request ids rise across all instances in the process; it starts at 0.
        /// </summary>
        private static UInt64 m_absoluteCounter;

        public WirepasOutputMessage() { }
 
        /// <summary>
        /// update the Wirepas send packet request inside the message, ready to be converted into json
        /// </summary>

        public void updateRequest(
            String sink,
            UInt32 uiDestinationAddress,
            UInt32 uiDestinationEndpoint,
            UInt32 uiSourceEndpoint,
            Byte[] payload)
        {
            // Each call creates a new WirepasMessage and SendPacketReq, so nothing from an earlier
            // request carries over.
            genericMessage.Wirepas = new WirepasMessage();
            genericMessage.Wirepas.SendPacketReq = new SendPacketReq();
            if (null == genericMessage.Wirepas.SendPacketReq.Header)
            {
                genericMessage.Wirepas.SendPacketReq.Header = new RequestHeader();
            }

            // Post-increment, so the first request gets ReqId 0 and the next gets 1.
            genericMessage.Wirepas.SendPacketReq.Header.ReqId = m_absoluteCounter++;
            genericMessage.Wirepas.SendPacketReq.Header.SinkId = sink;
            genericMessage.Wirepas.SendPacketReq.DestinationAddress = uiDestinationAddress;
            genericMessage.Wirepas.SendPacketReq.DestinationEndpoint = uiDestinationEndpoint;
            genericMessage.Wirepas.SendPacketReq.SourceEndpoint = uiSourceEndpoint;
            genericMessage.Wirepas.SendPacketReq.Qos = 0;
            // CopyFrom copies the bytes, so later changes to the caller's array do not alter the
            // request.
            genericMessage.Wirepas.SendPacketReq.Payload = ByteString.CopyFrom(payload);
        }

        /// <summary>
        /// Convert the Wirepas send packet request to a json string
        /// </summary>
        public String toJson()
        {
            // Before any request exists, genericMessage.Wirepas is null; the resulting exception
            // is caught and an empty string is returned.
            try
            {
                // Serialize our SendPacketReq object 
                return JsonFormatter.Default.Format(genericMessage.Wirepas.SendPacketReq);
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Parse the json string, and update the send packet request with it.
        /// </summary>
        public bool fromJson(String json)
        {
            try
            {
                if (null == genericMessage.Wirepas)
                {
                    genericMessage.Wirepas = new WirepasMessage();
                }
                if (null == genericMessage.Wirepas.SendPacketReq)
                {
                    genericMessage.Wirepas.SendPacketReq = new SendPacketReq();
                }
                // On a parse error, the catch returns false. If no request existed beforehand, the
                // empty one created above remains, so toJson then formats an empty request instead
                // of returning an empty string.
                genericMessage.Wirepas.SendPacketReq = SendPacketReq.Parser.ParseJson(json);
                return true;
            }
            catch
            {
                return false;
            }

        }
    }
}
