using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Common.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper
{
    /// <summary>
    /// Turns an Elason JSON configuration into the binary form written to the tag (unwrap) and
    /// back (wrap). The binary form is: the command byte of the mode (none for rawOutput), the
    /// root block 0x0011 holding one ID1 block per parameter (each holding one ID2 block per
    /// JsonField property: value, minimum, maximum, items, init) and a CRC-8, then 0xFE.
    /// </summary>
    public class ElasonWrapper
    {
        public enum EnuCommandMode
        {
            CommandMode,
            ElasonCommandExec,
            dataBody,
            diagService,
            rawOutput
        }

        public const byte END_OF_FRAME = 0xFE;

        /// <summary>
        /// rawOutput has no entry here, so unwrap writes no command byte for it. wrap strips a
        /// first byte only when it is one of these four values.
        /// </summary>
        private static readonly Dictionary<EnuCommandMode, byte> m_dicCommandBytes = new Dictionary<EnuCommandMode, byte>()
        {
            { EnuCommandMode.CommandMode, 0xC0 },
            { EnuCommandMode.ElasonCommandExec, 0xC1 },
            { EnuCommandMode.dataBody, 0xD0 },
            { EnuCommandMode.diagService, 0xD1 }
        };

        // value encodings of an ID2 block: first byte is the type
        private const byte TYPE_NULL = 0x00;
        private const byte TYPE_INTEGER = 0x01;
        private const byte TYPE_REAL = 0x02;
        private const byte TYPE_STRING = 0x03;
        private const byte TYPE_BOOL = 0x04;
        private const byte TYPE_LIST = 0x05;
        private const byte TYPE_JSON = 0x06;

        private static ElasonWrapper m_oInstance;

        private ElasonWrapper()
        {
        }

        public static ElasonWrapper getInstance()
        {
            if (m_oInstance == null) m_oInstance = new ElasonWrapper();
            return m_oInstance;
        }

        /// <summary>
        /// The binary form of an Elason JSON configuration, for the given command mode.
        /// </summary>
        public byte[] unwrap(string json, EnuCommandMode mode = EnuCommandMode.CommandMode)
        {
            JObject config = JObject.Parse(json);
            List<byte> body = new List<byte>();
            foreach (ID1s.ID1Definition def in ID1s.getInstance().getDefinitions())
            {
                // An empty Section means the parameter sits at the top level of the JSON. A
                // parameter whose section or object is missing gets no ID1 block at all.
                JToken section = string.IsNullOrEmpty(def.Section) ? config : config[def.Section];
                if (!(section is JObject so)) continue;
                if (!(so[def.Name] is JObject field)) continue;

                List<byte> id2Blocks = new List<byte>();
                foreach (JProperty p in field.Properties())
                {
                    int id2 = ID2s.getInstance().getId(p.Name);
                    // An id of 0 marks a property name with no ID2. Such properties and null
                    // values are left out.
                    if (id2 == 0 || p.Value.Type == JTokenType.Null) continue;
                    byte[] value = encode(p.Value);
                    // Only the low byte of the ID2 id is written, so ids must fit in one byte.
                    id2Blocks.Add((byte)id2);
                    id2Blocks.AddRange(Length.create(value.Length).rawvalue);
                    id2Blocks.AddRange(value);
                }
                body.AddRange(ConvertHexadecimal.getInterger16ToByteArray((short)def.Id));
                body.AddRange(Length.create(id2Blocks.Count).rawvalue);
                body.AddRange(id2Blocks);
            }

            List<byte> frame = new List<byte>();
            if (m_dicCommandBytes.TryGetValue(mode, out byte command)) frame.Add(command);
            frame.AddRange(ConvertHexadecimal.getInterger16ToByteArray(ID1s.ID1_CONFIGURATION));
            // The length covers the body plus the one CRC byte; END_OF_FRAME lies outside it. A
            // 200-byte body gives a length of 201, written as {0x81, 0xC9}.
            frame.AddRange(Length.create(body.Count + 1).rawvalue);
            frame.AddRange(body);
            // The CRC covers the ID1 blocks only, not the root tag or its length.
            frame.Add(ElasonParser.computeCrc(body.ToArray()));
            frame.Add(END_OF_FRAME);
            return frame.ToArray();
        }

        /// <summary>
        /// The Elason JSON configuration held in a binary form made by unwrap (any mode).
        /// </summary>
        public string wrap(byte[] data)
        {
            int start = 0;
            // Whatever the byte order, the root tag 0x0011 starts with 0x00 or 0x11, neither of
            // which is a command byte. So a rawOutput frame keeps its first byte.
            if (data.Length > 0 && m_dicCommandBytes.ContainsValue(data[0])) start = 1;
            byte[] block = data.Skip(start).ToArray();
            ElasonTlv root = ElasonParser.get(block, EnuIdentifiantsLevel.ID2);

            JObject config = new JObject();
            foreach (ElasonTlv id1 in root.content)
            {
                ID1s.ID1Definition def = ID1s.getInstance().getDefinition(id1.tag.value);
                // Blocks with an unknown ID1, and properties with an unknown ID2, are dropped.
                if (def == null) continue;
                JObject field = new JObject();
                foreach (ElasonTlv id2 in id1.content)
                {
                    string name = ID2s.getInstance().getIdDescription(id2.tag.value);
                    if (!string.IsNullOrEmpty(name)) field[name] = decode(id2.value);
                }
                JObject section = config;
                if (!string.IsNullOrEmpty(def.Section))
                {
                    if (!(config[def.Section] is JObject s))
                    {
                        s = new JObject();
                        config[def.Section] = s;
                    }
                    section = s;
                }
                // A second block with the same ID1 replaces the first.
                section[def.Name] = field;
            }
            // The output is compact, and its property order follows the frame, not the JSON given
            // to unwrap.
            return config.ToString(Formatting.None);
        }

        private static byte[] encode(JToken token)
        {
            List<byte> bytes = new List<byte>();
            switch (token.Type)
            {
                case JTokenType.Integer:
                    bytes.Add(TYPE_INTEGER);
                    // BitConverter gives host byte order; on a little-endian host the reversal
                    // makes the value big-endian. For example, 5 becomes 01 00 00 00 00 00 00 00
                    // 05.
                    bytes.AddRange(BitConverter.GetBytes(token.Value<long>()).Reverse());
                    break;
                case JTokenType.Float:
                    bytes.Add(TYPE_REAL);
                    bytes.AddRange(BitConverter.GetBytes(token.Value<double>()).Reverse());
                    break;
                case JTokenType.Boolean:
                    bytes.Add(TYPE_BOOL);
                    bytes.Add((byte)(token.Value<bool>() ? 1 : 0));
                    break;
                case JTokenType.String:
                    bytes.Add(TYPE_STRING);
                    // The string carries no length of its own; the enclosing length field bounds
                    // it.
                    bytes.AddRange(Encoding.UTF8.GetBytes(token.Value<string>()));
                    break;
                case JTokenType.Array:
                    bytes.Add(TYPE_LIST);
                    foreach (JToken t in token)
                    {
                        byte[] item = encode(t);
                        // Each item has its own length field before its typed bytes, so lists can
                        // nest.
                        bytes.AddRange(Length.create(item.Length).rawvalue);
                        bytes.AddRange(item);
                    }
                    break;
                case JTokenType.Null:
                    bytes.Add(TYPE_NULL);
                    break;
                default:
                    // Objects and any other token types are stored as compact JSON text.
                    bytes.Add(TYPE_JSON);
                    bytes.AddRange(Encoding.UTF8.GetBytes(token.ToString(Formatting.None)));
                    break;
            }
            return bytes.ToArray();
        }

        private static JToken decode(byte[] value)
        {
            // An empty value decodes to JSON null.
            if (value == null || value.Length == 0) return JValue.CreateNull();
            byte[] data = value.Skip(1).ToArray();
            switch (value[0])
            {
                case TYPE_INTEGER:
                    // Fewer than 8 data bytes make BitConverter throw an ArgumentException.
                    return new JValue(BitConverter.ToInt64(data.Reverse().ToArray(), 0));
                case TYPE_REAL:
                    return new JValue(BitConverter.ToDouble(data.Reverse().ToArray(), 0));
                case TYPE_BOOL:
                    return new JValue(data.Length > 0 && data[0] != 0);
                case TYPE_STRING:
                    return new JValue(Encoding.UTF8.GetString(data));
                case TYPE_LIST:
                    JArray array = new JArray();
                    int offset = 0;
                    while (offset < data.Length)
                    {
                        Length l = Length.read(data, offset);
                        if (l == null) throw new FormatException("Elason list item truncated");
                        // If an item's declared length runs past the end, the item is decoded from
                        // the bytes that are left, and the loop then stops.
                        array.Add(decode(data.Skip(offset + l.length).Take(l.value).ToArray()));
                        offset += l.length + l.value;
                    }
                    return array;
                case TYPE_JSON:
                    return JToken.Parse(Encoding.UTF8.GetString(data));
                default:
                    // Unknown type bytes decode to null, as TYPE_NULL does.
                    return JValue.CreateNull();
            }
        }
    }
}
