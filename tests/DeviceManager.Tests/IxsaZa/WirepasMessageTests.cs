using System;
using Google.Protobuf;
using IxsaZa;
using IxsaZa.Model.Wirepas;
using LanlaDor.Controller.Communication.Wirepas;
using Xunit;

namespace DeviceManager.Tests.IxsaZa
{
    public class WirepasMessageTests
    {
        [Fact]
        public void InputMessage_DecodesGatewayProtobufIntoJsonObject()
        {
            WirepasFlow flow = new WirepasFlow { FlowData = new FlowData { DataPacket = new DataPacket
            {
                PacketHeader = new PacketHeader { GwId = "gw1", SinkId = "sink0", EventId = 7 },
                SourceAddress = 0x123456,
                DestinationAddress = 1,
                SourceEndpoint = 10,
                DestinationEndpoint = 170,
                TravelTimeMs = 25,
                RxTimeMsEpoch = 1700000000123UL,
                Qos = 1,
                Payload = ByteString.CopyFrom(new byte[] { 1, 2, 3 })
            } } };

            // The gateway's protobuf bytes are decoded into the JSON-shaped object checked below.
            WirepasInputMessage input = new WirepasInputMessage(flow.ToByteArray());

            WirepasJsonObject.DataPacketReceived packet = input.WirepasObject.FlowData.DataPacket;
            Assert.Equal("gw1", packet.packetHeader.gwId);
            Assert.Equal("sink0", packet.packetHeader.sinkId);
            Assert.Equal(7UL, packet.packetHeader.eventId);
            Assert.Equal(0x123456u, packet.sourceAddress);
            Assert.Equal(170u, packet.destinationEndpoint);
            Assert.Equal(25u, packet.travelTimeMs);
            Assert.Equal(1700000000123UL, packet.rxTimeMsEpoch);
            // The payload is kept as base64 text, not as bytes.
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3 }), packet.payload);
        }

        [Fact]
        public void MicroservicePacket_TellsItsDataTypeFromItsEndpoints()
        {
            Assert.Equal("Location", new DataPacket { SourceEndpoint = 238, DestinationEndpoint = 238 }.LastUpdatedDataType);
            Assert.Equal("Battery", new DataPacket { SourceEndpoint = 11, DestinationEndpoint = 11 }.LastUpdatedDataType);
            Assert.Equal("Diagnostic", new DataPacket { SourceEndpoint = 253, DestinationEndpoint = 255 }.LastUpdatedDataType);
            Assert.Equal(string.Empty, new DataPacket { SourceEndpoint = 10, DestinationEndpoint = 99 }.LastUpdatedDataType);

            // the Wirepas record step reads its sensor data as it does a gateway's: 3300 mV analog
            DataPacket analog = new DataPacket { SourceAddress = 70005, SourceEndpoint = 180, DestinationEndpoint = 180, Payload = ByteString.CopyFrom(180, 2, 0xE4, 0x0C, 11, 2, 0xF0, 0x0A) };
            Assert.Equal("3.3 V", new WirepasDisplayInformations(analog).StrSensorData);
        }

        [Fact]
        public void InputMessage_MalformedOrEmptyMessage_LeavesNoObject()
        {
            // Both malformed bytes and a flow with no data packet leave WirepasObject null instead
            // of throwing.
            Assert.Null(new WirepasInputMessage(new byte[] { 0x0A, 0x05, 0x01 }).WirepasObject);
            Assert.Null(new WirepasInputMessage(new WirepasFlow { FlowData = new FlowData() }.ToByteArray()).WirepasObject);
        }

        [Fact]
        public void OutputMessage_BuildsSendPacketRequestJsonAndReadsItBack()
        {
            WirepasOutputMessage output = new WirepasOutputMessage();
            output.updateRequest("sink1", 0xABCDEF, 170, 10, new byte[] { 0x41, 0x42 });
            string json = output.toJson();

            // The JSON must parse as the gateway's SendPacketReq, so its field names follow the
            // protobuf JSON mapping.
            SendPacketReq req = SendPacketReq.Parser.ParseJson(json);
            Assert.Equal("sink1", req.Header.SinkId);
            Assert.Equal(0xABCDEFu, req.DestinationAddress);
            Assert.Equal(170u, req.DestinationEndpoint);
            Assert.Equal(10u, req.SourceEndpoint);
            Assert.Equal(new byte[] { 0x41, 0x42 }, req.Payload.ToByteArray());

            WirepasOutputMessage copy = new WirepasOutputMessage();
            Assert.True(copy.fromJson(json));
            // Reading the JSON back and writing it again must give the very same text.
            Assert.Equal(json, copy.toJson());
            Assert.False(copy.fromJson("{ not json"));
        }

        [Fact]
        public void OutputMessage_RequestIdsRise()
        {
            WirepasOutputMessage output = new WirepasOutputMessage();
            output.updateRequest("s", 1, 1, 1, new byte[0]);
            // Each updateRequest on the same output message takes a new request id, higher than
            // the one before.
            ulong first = SendPacketReq.Parser.ParseJson(output.toJson()).Header.ReqId;
            output.updateRequest("s", 1, 1, 1, new byte[0]);
            Assert.True(SendPacketReq.Parser.ParseJson(output.toJson()).Header.ReqId > first);
        }
    }
}
