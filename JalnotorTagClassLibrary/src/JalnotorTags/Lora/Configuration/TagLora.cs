using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration
{
    public class TagLora : TagJsonBase
    {
        /// <summary>
        /// Maps each generic field to its JSON name here, and setProperty refuses fields not
        /// listed. Accelthreshold and ThresholdAcceleration both write AccThresh, so the later
        /// write wins.
        /// </summary>
        protected static readonly Dictionary<EnuTagFields, string> m_dicFields = new Dictionary<EnuTagFields, string>()
        {
            { EnuTagFields.Name, "Name" },
            { EnuTagFields.Enable, "EN" },
            { EnuTagFields.PowerLora, "tagPower" },
            { EnuTagFields.Servicemode, "LoRaClass" },
            { EnuTagFields.LoraDrMode, "tagDRMode" },
            { EnuTagFields.LoraAckMode, "tagLoRaAck" },
            { EnuTagFields.DevEui, "LoRaDEVEUI" },
            { EnuTagFields.AppEui, "LoRaAppEUI" },
            { EnuTagFields.AppKey, "LoRaAppKEY" },
            { EnuTagFields.NumSensor, "NbSensors" },
            { EnuTagFields.PeriodStandard, "StandardPeriod" },
            { EnuTagFields.PeriodMotion, "MotionPeriod" },
            { EnuTagFields.Accelthreshold, "AccThresh" },
            { EnuTagFields.ThresholdAcceleration, "AccThresh" },
        };

        /// <summary>
        /// Stays null until setProperty first runs or the JSON holds it.
        /// </summary>
        public TagLora_properties properties;

        public void copy(TagLora source)
        {
            copyFrom(source);
        }

        /// <summary>
        /// Sets one property (value, init or a bound) of a parameter. A parameter this
        /// configuration does not hold is left out.
        /// </summary>
        public bool setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            if (!m_dicFields.TryGetValue(field, out string name)) return false;
            // Properties are created on the first write, so a fresh configuration accepts
            // setProperty.
            if (properties == null) properties = new TagLora_properties();
            return JsonTools.setField(properties, name, property, value);
        }

        public class TagLora_properties
        {
            public JsonField Name;
            public JsonField EN;
            public JsonField tagPower;
            public JsonField LoRaClass;
            public JsonField tagDRMode;
            public JsonField tagLoRaAck;
            public JsonField LoRaDEVEUI;
            public JsonField LoRaAppEUI;
            public JsonField LoRaAppKEY;
            public JsonField NbSensors;
            public JsonField StandardPeriod;
            public JsonField MotionPeriod;
            public JsonField AccThresh;
            /// <summary>
            /// Not in the field table, so it is set directly and never through setProperty.
            /// </summary>
            public SensorsProperties Sensors;
        }

        /// <summary>
        /// The sensors a LoRa tag reports, one field per slot, and the sensors it may report.
        /// </summary>
        public class SensorsProperties
        {
            public JsonField Sensor1;
            public JsonField Sensor2;
            public JsonField Sensor3;
            public JsonField Sensor4;
            public JsonField Sensor5;
            public JsonField Sensor6;
            public JsonField Sensor7;

            /// <summary>
            /// The list holds untyped objects, so each entry is written through
            /// JsonPlainObjectConverter.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(ItemConverterType = typeof(JsonPlainObjectConverter))]
            public List<object> items = new List<object>();
        }
    }
}
