using Google.Protobuf;
using System;
using System.Text.Json;

namespace IxsaZa.Model.Wirepas
{
    internal class ProtoToJsonConverter
    {
        public string FormatedJsonString;

        public ProtoToJsonConverter() { }

        /// <summary>
        /// Initiate a convert a proto message to json string in variable formatedJsonString
        /// </summary>
        public ProtoToJsonConverter(WirepasFlow _wirepas_flow)
        {
            // Fields at their default are left out and byte fields become base64 strings, the form
            // the payload decoders read.
            FormatedJsonString =
                JsonFormatter.Default.Format(_wirepas_flow);
        }
    }
    internal class TranslateToWirepasObject
    {
        public WirepasJsonObject WirepasObj;

        public TranslateToWirepasObject() { }

        /// <summary>
        /// Convert a proto message into a WirepasJsonObject through its json form
        /// </summary>
        public TranslateToWirepasObject(WirepasFlow _wirepas_flow)
        {
            WirepasObj = new WirepasJsonObject();
            // fromJson only logs a failed parse, so WirepasObj then keeps a null FlowData.
            WirepasObj.fromJson(new ProtoToJsonConverter(_wirepas_flow).FormatedJsonString);
        }
    }
}
