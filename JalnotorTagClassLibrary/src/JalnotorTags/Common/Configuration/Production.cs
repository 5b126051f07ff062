using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using Newtonsoft.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Configuration
{
    /// <summary>
    /// The production data of a Bluetooth tag (JSON "production" object): production date and
    /// password, serial and command numbers, hardware and material, calibration and datalogger
    /// data. They are plain values, not parameters.
    /// </summary>
    public class Production
    {
        /// <summary>
        /// Every member except Date goes through JsonPlainObjectConverter, so it is read and
        /// written as a plain value rather than as a parameter object.
        /// </summary>
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object PWD;
        /// <summary>
        /// Date is a plain string with default JSON handling and no converter.
        /// </summary>
        public string Date;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object SN;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object CmdN;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object HwV;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object PR;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object MatCfg;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object SpeMatCfg;
        /// <summary>
        /// TagBleFactory allows the EN12830 option only from firmware 4.1.0.
        /// </summary>
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object EN12830;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object TZ;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object DateTime;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object CalScale;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object ExtCal;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object CalNb;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object CalAB;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object CalMeas;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object PolyNb;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object PolyCoeff;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object PolyExpo;
        [JsonConverter(typeof(JsonPlainObjectConverter))]
        public object LogDate;
    }
}
