/*
 * Mirrors the JSON form of a received Wirepas flow so System.Text.Json can fill it. fromJson
 * deserializes into a new object, and copy moves that object's FlowData reference into this one.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace IxsaZa.Model.Wirepas
{
    public class WirepasJsonObject
    {
        public WirepasJsonObject() { }

        [JsonPropertyName("flowData")]
        public FlowDataReceived FlowData { get; set; }

        public void copy(WirepasJsonObject _wpobj)
        {
            // Shares the FlowData reference rather than duplicating it, so both objects see the
            // same nested data.
            FlowData = _wpobj.FlowData;
        }

        public bool fromJson(string input)
        {
            try
            {
                // Returns false when the text is not valid JSON or is the literal null, since copy
                // would then dereference a null object. The error message goes to the console.
                copy(JsonSerializer.Deserialize<WirepasJsonObject>(input));
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return false;
            }
        }

        public class PacketHeader
        {
            public String gwId { get; set; }
            public String sinkId { get; set; }
            public UInt64 eventId { get; set; }
        }

        public class DataPacketReceived
        {
            public PacketHeader packetHeader { get; set; }
            public UInt32 sourceAddress { get; set; }
            public UInt32 destinationAddress { get; set; }
            public UInt32 sourceEndpoint { get; set; }
            public UInt32 destinationEndpoint { get; set; }
            public UInt32 travelTimeMs { get; set; }
            /// <summary>
            /// Accepts the number as a quoted string, which is how the protobuf JSON formatter
            /// writes 64-bit integers.
            /// </summary>
            [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
            public UInt64 rxTimeMsEpoch { get; set; }
            public UInt32 qos { get; set; }
            public String payload { get; set; }
        }

        public class FlowDataReceived
        {
            [JsonPropertyName("dataPacket")]
            public DataPacketReceived DataPacket { get; set; }
        }
    }
}
