/*
 * Builds a WirepasJsonObject from raw protobuf bytes by parsing a WirepasFlow and translating it
 * through its JSON form. WirepasObject stays null when the bytes do not parse or carry no data
 * packet.
 */
using Google.Protobuf;
using System.Text.Json;

namespace IxsaZa.Model.Wirepas
{
    public class WirepasInputMessage
    {
        public WirepasInputMessage() { }

        /// <summary>
        /// This method parses the protobuf message and create a WirepasFlow object
        /// </summary>  
        public WirepasInputMessage(byte[] ProtobufMsg)
        {
            WirepasFlow wFlow = new WirepasFlow();
            try
            {
                wFlow = WirepasFlow.Parser.ParseFrom(ProtobufMsg);

            }
            catch (InvalidProtocolBufferException) { }
            // A failed parse leaves the empty flow created above, whose FlowData is null.
            if (null != wFlow.FlowData)
                if (null != wFlow.FlowData.DataPacket)
                    WirepasObject = new TranslateToWirepasObject(wFlow).WirepasObj;
        }

        public WirepasJsonObject WirepasObject { get; set; }
    }
}
