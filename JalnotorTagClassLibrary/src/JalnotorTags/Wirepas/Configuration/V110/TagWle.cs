using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110
{
    public class TagWle : TagJsonBase
    {
        /// <summary>
        /// Several fields share a JSON name, so the later write wins: Power and Enable both write
        /// EN, and ThresholdAcceleration and Accelthreshold both write Thres. Netaddress goes to
        /// Id, Ch1 to Add and Ch0 to Chan.
        /// </summary>
        protected static readonly Dictionary<EnuTagFields, string> m_dicFields = new Dictionary<EnuTagFields, string>()
        {
            { EnuTagFields.Netaddress, "Id" },
            { EnuTagFields.Ch1, "Add" },
            { EnuTagFields.Ch0, "Chan" },
            { EnuTagFields.Networkclass, "Class" },
            { EnuTagFields.Power, "EN" },
            { EnuTagFields.Enable, "EN" },
            { EnuTagFields.DiagSend, "Role" },
            { EnuTagFields.Pmin, "Pmin" },
            { EnuTagFields.Pmax, "Pmax" },
            { EnuTagFields.Format, "Format" },
            { EnuTagFields.ThresholdAcceleration, "Thres" },
            { EnuTagFields.Accelthreshold, "Thres" },
            { EnuTagFields.MoveLatency, "MovLat" },
            { EnuTagFields.MagnetLatency, "MagLat" },
            { EnuTagFields.BleEn, "EB" },
            { EnuTagFields.BleAdv, "Rec" },
            { EnuTagFields.BleName, "BleName" },
            { EnuTagFields.BlePower, "Pwr" },
            { EnuTagFields.LogLevelLed, "Level" },
            { EnuTagFields.BeaconFormat, "BleFormat" },
            { EnuTagFields.LogUuid, "UUID" },
            { EnuTagFields.Major, "Major" },
            { EnuTagFields.Minor, "Minor" },
            { EnuTagFields.Name, "Name" },
        };

        /// <summary>
        /// Stays null until setProperty first runs or the JSON holds it.
        /// </summary>
        public TagWle_properties properties;
        public string FW_RS;

        public void copy(TagWle source)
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
            if (properties == null) properties = new TagWle_properties();
            return JsonTools.setField(properties, name, property, value);
        }

        public class TagWle_properties
        {
            /// <summary>
            /// The interoperable view reads Id as the Wirepas identifier, Add as the network
            /// address and Chan as the network channel.
            /// </summary>
            public JsonField Id;
            public JsonField Add;
            public JsonField Chan;
            public JsonField Class;
            public JsonField EN;
            public JsonField Role;
            public JsonField Pmin;
            public JsonField Pmax;
            public JsonField Format;
            public JsonField Thres;
            public JsonField MovLat;
            public JsonField MagLat;
            public JsonField EB;
            public JsonField Rec;
            public JsonField BleName;
            public JsonField Pwr;
            public JsonField Level;
            public JsonField BleFormat;
            public JsonField UUID;
            public JsonField Major;
            public JsonField Minor;
            public JsonField Name;
        }
    }
}
