using System;

using Google.Protobuf;
using IxsaZa;
using IxsaZa.Model.Wirepas;
using IxsaZa.Model.Wirepas.Payload;

namespace LanlaDor.Controller.Communication.Wirepas
{
    /// <summary>
    /// What is shown of one Wirepas packet received from a tag: the tag's address (decimal and
    /// "0x" hexadecimal), the packet's endpoints and reception time, and, once update has read
    /// the decoded payload, the kind of data it held and its sensor text (e.g.
    /// "MAG State : 1 / Count : 4", "X : 1 / Y : -2 / Z : 3", "1.2 V") or battery voltage.
    /// </summary>
    public class WirepasDisplayInformations
    {
        public static readonly string STR_TYPE_LOCATION = "Location";
        public static readonly string STR_TYPE_BATTERY = "Battery";
        public static readonly string STR_TYPE_DIAGNOSTIC = "Diagnostic";
        public static readonly string STR_TYPE_SENSOR = "Sensor";

        public string StrTagAddress { get; set; } = string.Empty;

        public string StrTagAddressHexa { get; set; } = string.Empty;

        public uint UiSourceEndpoint { get; set; }

        public uint UiDestinationEndpoint { get; set; }

        public DateTime DtReceived { get; set; } = DateTime.Now;

        public string StrLastUpdatedDataType { get; set; } = string.Empty;

        public string StrSensorData { get; set; }

        public string StrBatteryVoltage { get; set; } = string.Empty;

        /// <summary>
        /// A packet as the MQTT gateway publishes it (decoded WirepasInputMessage).
        /// </summary>
        public WirepasDisplayInformations(WirepasJsonObject.DataPacketReceived packet)
        {
            setAddress(packet.sourceAddress, packet.sourceEndpoint, packet.destinationEndpoint, packet.rxTimeMsEpoch);
        }

        /// <summary>
        /// A packet as the Wirepas microservice reports it, its payload decoded as a gateway's.
        /// </summary>
        public WirepasDisplayInformations(DataPacket packet)
        {
            setAddress(packet.SourceAddress, packet.SourceEndpoint, packet.DestinationEndpoint, packet.RxTimeMsEpoch);
            update(WirepasPayloadFactory.GetInstance().Get(new WirepasInputMessage(new WirepasFlow { FlowData = new FlowData { DataPacket = packet } }.ToByteArray()).WirepasObject));
        }

        private void setAddress(uint uiAddress, uint uiSourceEndpoint, uint uiDestinationEndpoint, ulong ulRxTimeMsEpoch)
        {
            StrTagAddress = uiAddress.ToString();
            StrTagAddressHexa = "0x" + uiAddress.ToString("X");
            UiSourceEndpoint = uiSourceEndpoint;
            UiDestinationEndpoint = uiDestinationEndpoint;
            if (ulRxTimeMsEpoch > 0)
                DtReceived = DateTimeOffset.FromUnixTimeMilliseconds((long)ulRxTimeMsEpoch).LocalDateTime;
        }

        /// <summary>
        /// Reads the payload decoded by WirepasPayloadFactory; another object leaves the
        /// information unchanged.
        /// </summary>
        public void update(object payload)
        {
            if (payload is WirepasLocation)
            {
                StrLastUpdatedDataType = STR_TYPE_LOCATION;
            }
            else if (payload is WirepasBatteryVoltage)
            {
                StrLastUpdatedDataType = STR_TYPE_BATTERY;
                StrBatteryVoltage = (payload as WirepasBatteryVoltage).BatVoltResult.battery_voltage.ToString() + " mV";
            }
            else if (payload is WirepasDiagnostics)
            {
                StrLastUpdatedDataType = STR_TYPE_DIAGNOSTIC;
            }
            else if (payload is WirepasAngular)
            {
                StrLastUpdatedDataType = STR_TYPE_SENSOR;
                StrSensorData = (payload as WirepasAngular).AngularResult.getFormattedSensorData();
            }
            else if (payload is WirepasAnalogInput)
            {
                StrLastUpdatedDataType = STR_TYPE_SENSOR;
                StrSensorData = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} V", (payload as WirepasAnalogInput).AnalogInputResult.voltage_raw / 1000.0);
            }
            else if (payload is WirepasArrachementTag)
            {
                StrLastUpdatedDataType = STR_TYPE_SENSOR;
                StrSensorData = (payload as WirepasArrachementTag).AtResult.getFormattedSensorData();
            }
        }
    }
}
