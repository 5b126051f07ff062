using System;
using System.Collections.Generic;
using Google.Protobuf;
using IxsaZa;
using IxsaZa.Model.Wirepas;
using IxsaZa.Model.Wirepas.Payload;
using Xunit;

namespace DeviceManager.Tests.IxsaZa
{
    public class WirepasPayloadTests
    {
        /// <summary>Base64 of the values written little-endian, each on its given byte count.</summary>
        private static string Payload(params long[] valueSizePairs)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < valueSizePairs.Length; i += 2)
            {
                for (int b = 0; b < valueSizePairs[i + 1]; b++)
                {
                    // The shift takes byte b of the value, lowest byte first.
                    bytes.Add((byte)(valueSizePairs[i] >> (8 * b)));
                }
            }
            return Convert.ToBase64String(bytes.ToArray());
        }

        /// <summary>
        /// Each field sits on the byte count that follows it, so changing one count shifts every
        /// later field.
        /// </summary>
        private static string NodeReport(long nextHop1, long sinkAddress)
        {
            return Payload(1200, 2, 3, 1, 2900, 2, 80, 1, 40, 1, 0, 1, 5, 2, 4, 1, 2, 1,
                100, 2, 200, 2, 50, 2, 9, 2, 0, 2, 0, 2, 0, 2, 0, 2, 1, 2,
                nextHop1, 4, sinkAddress, 2, 1, 1, 250, 1, 0, 2, 0, 1, 0, 1, 2, 1, 300, 2, 1, 1);
        }

        [Fact]
        public void Diagnostics_DecodesNodeAndTrafficReports()
        {
            WirepasDiagnostics diag = new WirepasDiagnostics();
            // Endpoint 253 carries the node report.
            Assert.True(diag.update(NodeReport(0xABCDEF, 0x1234), 253));
            Assert.Equal(1200u, diag.NodeDiagResults.Access_cycles);
            Assert.Equal(2900u, diag.NodeDiagResults.Voltage);
            Assert.Equal(80u, diag.NodeDiagResults.Max_buffer_usage);
            Assert.Equal(0xABCDEFu, diag.NodeDiagResults.Next_hop_address_1);
            Assert.Equal(0x1234u, diag.NodeDiagResults.Sink_Address);
            Assert.Equal(300u, diag.NodeDiagResults.Duty_cycle);
            Assert.Equal(1u, diag.NodeDiagResults.Antenna);

            // Endpoint 251 carries the traffic report. Decoding it leaves the node results read
            // before untouched.
            Assert.True(diag.update(Payload(1000, 2, 7, 1, 95, 1, 300, 2, 150, 2, 1, 1, 2, 1, 3, 1, 4, 1, 5, 1, 6, 1, 7, 1, 8, 1, 9, 1, 10, 1), 251));
            Assert.Equal(7u, diag.TrafficDiagResults.Cluster_channel);
            Assert.Equal(300u, diag.TrafficDiagResults.Rx_amount);
            Assert.Equal(10u, diag.TrafficDiagResults.Max_aloha_slot_usage);
            Assert.Equal(1200u, diag.NodeDiagResults.Access_cycles);
        }

        [Fact]
        public void Diagnostics_ShortPayloadFailsAndKeepsResults_UnknownEndpointIgnored()
        {
            // Endpoint 252 carries the neighbour report.
            WirepasDiagnostics diag = new WirepasDiagnostics(Payload(0x01020304, 4, 11, 1, 2, 1, 3, 1, 200, 1), 252);
            Assert.Equal(0x01020304u, diag.NeighbourDiagResults.Address);
            Assert.Equal(200u, diag.NeighbourDiagResults.RSSI);

            // Four bytes are too short for a neighbour report, so the update fails and the earlier
            // results stay.
            Assert.False(diag.update(Payload(5, 4), 252));
            Assert.Equal(0x01020304u, diag.NeighbourDiagResults.Address);
            Assert.False(diag.update("not base64!", 252));
            // An endpoint with no report is accepted without anything being decoded.
            Assert.True(diag.update(Payload(1, 1), 12));
        }

        [Fact]
        public void Diagnostics_DecodesBootReport()
        {
            // Endpoint 254 carries the boot report.
            WirepasDiagnostics diag = new WirepasDiagnostics(Payload(12, 1, 2, 1, 0, 1, 5, 1, 1, 1, 4, 1, 9, 1, 0x1234, 2, 7, 2, 1, 1, 340, 2, 0x11223344, 4, 0, 2), 254);
            Assert.Equal(12u, diag.BootDiagResults.boot_count);
            Assert.Equal(4u, diag.BootDiagResults.sw_major_version);
            Assert.Equal(0x1234u, diag.BootDiagResults.hw_magic);
            Assert.Equal(0x11223344u, diag.BootDiagResults.file_hash);
        }

        [Fact]
        public void Angular_DecodesSignedBigEndianAnglesAndBattery()
        {
            // Angles are signed 16-bit big-endian: FF F6 reads -10, 00 2D reads 45 and 01 00 reads
            // 256. The battery is little-endian: 54 0B gives 0x0B54, which is 2900.
            byte[] raw = { 170, 6, 0xFF, 0xF6, 0x00, 0x2D, 0x01, 0x00, 11, 2, 0x54, 0x0B };
            WirepasAngular angular = new WirepasAngular(Convert.ToBase64String(raw));
            Assert.Equal(-10, angular.AngularResult.x_value);
            Assert.Equal(45, angular.AngularResult.y_value);
            Assert.Equal(256, angular.AngularResult.z_value);
            Assert.Equal(170u, angular.AngularResult.type);
            Assert.Equal(2900u, angular.AngularResult.sensor_battery);
            // Three bytes are too short, and the failed update keeps the previous angles.
            Assert.False(angular.update(Convert.ToBase64String(new byte[] { 170, 6, 0 })));
            Assert.Equal(-10, angular.AngularResult.x_value);
        }

        [Fact]
        public void AnalogInputAndBatteryVoltage_DecodeTheirValues()
        {
            WirepasAnalogInput analog = new WirepasAnalogInput(Payload(180, 1, 2, 1, 3300, 2, 11, 1, 2, 1, 2800, 2));
            Assert.Equal(3300u, analog.AnalogInputResult.voltage_raw);
            Assert.Equal(2u, analog.AnalogInputResult.length_batt);
            Assert.Equal(2800u, analog.AnalogInputResult.sensor_battery);

            WirepasBatteryVoltage battery = new WirepasBatteryVoltage(Payload(11, 1, 2, 1, 3012, 2));
            Assert.Equal(3012u, battery.BatVoltResult.battery_voltage);
            Assert.Equal(11u, battery.BatVoltResult.type);
        }

        [Fact]
        public void ArrachementTag_DecodesEventCounterWithItsPrefix()
        {
            WirepasArrachementTag tag = new WirepasArrachementTag(Payload(140, 1, 3, 1, 1, 1, 300, 2, 11, 1, 2, 1, 2950, 2));
            Assert.Equal("AT State : 1 / Count : 300", tag.AtResult.getFormattedSensorData());
        }
        /// <summary>
        /// Builds a gateway flow message and decodes it as received bytes are decoded, so the
        /// factory sees the endpoints and payload as they arrive from the network.
        /// </summary>
        private static WirepasJsonObject Received(uint srcEndpoint, uint dstEndpoint, string payload)
        {
            WirepasFlow flow = new WirepasFlow { FlowData = new FlowData { DataPacket = new DataPacket
            {
                PacketHeader = new PacketHeader { GwId = "gw1" },
                SourceEndpoint = srcEndpoint,
                DestinationEndpoint = dstEndpoint,
                Payload = ByteString.FromBase64(payload)
            } } };
            return new WirepasInputMessage(flow.ToByteArray()).WirepasObject;
        }

        [Fact]
        public void PayloadFactory_PicksDecoderByEndpoint()
        {
            // Each location entry is a 4-byte address and a 1-byte RSSI. The two trailing bytes do
            // not make a third entry.
            WirepasLocation location = Assert.IsType<WirepasLocation>(WirepasPayloadFactory.GetInstance().Get(Received(238, 238, Payload(0x1001, 4, 60, 1, 0x1002, 4, 75, 1, 9, 2))));
            Assert.Equal(2, location.LocationResults.Count);
            Assert.Equal(0x1002u, location.LocationResults[1].node_address);
            Assert.Equal((ushort)75, location.LocationResults[1].rssi);

            // Diagnostics are chosen here by source endpoint 253 and the angular decoder by
            // destination endpoint 170. A pair matching neither gives null.
            Assert.IsType<WirepasDiagnostics>(WirepasPayloadFactory.GetInstance().Get(Received(253, 255, Payload(0, 2))));
            Assert.IsType<WirepasAngular>(WirepasPayloadFactory.GetInstance().Get(Received(10, 170, Payload(0, 12))));
            Assert.Null(WirepasPayloadFactory.GetInstance().Get(Received(10, 99, Payload(0, 2))));
        }
    }
}
