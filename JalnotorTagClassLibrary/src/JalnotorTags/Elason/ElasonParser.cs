using System;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason
{
    /// <summary>
    /// Reads an Elason binary configuration block (root ID1 0x0011, its parameters' ID1 blocks
    /// and the CRC) into ElasonTlv blocks.
    /// </summary>
    public static class ElasonParser
    {
        /// <summary>
        /// Parses the block that starts at data[0]. With level ID2 each parameter block is split
        /// into its ID2 blocks too. Throws FormatException when the data is not a valid block.
        /// </summary>
        public static ElasonTlv get(byte[] data, EnuIdentifiantsLevel level)
        {
            // Three bytes is the minimum: the two ID1 bytes plus at least one byte of length.
            if (data == null || data.Length < 3) throw new FormatException("Elason block too short");
            ElasonTlv root = readId1(data, 0, out int next);
            // Only the first block is read, and bytes after the root block are ignored.
            if (root == null || root.tag.value != ID1s.ID1_CONFIGURATION) throw new FormatException("Elason block does not start with its root identifier");
            if (root.value.Length < 1) throw new FormatException("Elason block without CRC");

            // The CRC is the last byte of the root value. It covers only the parameter blocks, not
            // the root's ID or length bytes.
            int end = root.value.Length - 1;
            root.crc = root.value[end];
            byte[] body = new byte[end];
            Array.Copy(root.value, body, end);
            // For example, a body of { 0x01 } has CRC 0x07. An empty body has CRC 0, so a root
            // value of { 0x00 } passes with no parameters.
            if (computeCrc(body) != root.crc) throw new FormatException("Elason block CRC mismatch");

            int offset = 0;
            while (offset < body.Length)
            {
                // readId1 advances offset through its out parameter. On truncation it returns
                // null, which throws here instead of looping forever.
                ElasonTlv id1 = readId1(body, offset, out offset);
                if (id1 == null) throw new FormatException("Elason parameter block truncated");
                // At level ID1 the content stays empty and the parameter keeps only its raw value.
                if (level == EnuIdentifiantsLevel.ID2)
                {
                    int o2 = 0;
                    while (o2 < id1.value.Length)
                    {
                        ElasonTlv id2 = readId2(id1.value, o2, out o2);
                        if (id2 == null) throw new FormatException("Elason property block truncated");
                        id1.content.Add(id2);
                    }
                }
                root.content.Add(id1);
            }
            return root;
        }

        /// <summary>
        /// CRC-8 (polynomial 0x07, initial value 0) of the parameter blocks.
        /// </summary>
        public static byte computeCrc(byte[] data)
        {
            byte crc = 0;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    // The CRC shifts out the high bit first, and the cast to byte drops the bit
                    // shifted past bit 7.
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
                }
            }
            return crc;
        }

        private static ElasonTlv readId1(byte[] data, int offset, out int next)
        {
            next = offset;
            if (offset + 2 > data.Length) return null;
            // The ID1 is big-endian, so the bytes 0x01 0x0A give 0x010A.
            int id = (data[offset] << 8) | data[offset + 1];
            Tag tag = new Tag
            {
                value = id,
                length = 2,
                typeid = EnuIdentifiantsLevel.ID1,
                rawvalue = new byte[] { data[offset], data[offset + 1] },
                friendlyname = ID1s.getInstance().getIdDescription(id)
            };
            return readValue(tag, data, offset + 2, out next);
        }

        private static ElasonTlv readId2(byte[] data, int offset, out int next)
        {
            next = offset;
            // An ID2 is a single byte.
            if (offset + 1 > data.Length) return null;
            Tag tag = new Tag
            {
                value = data[offset],
                length = 1,
                typeid = EnuIdentifiantsLevel.ID2,
                rawvalue = new byte[] { data[offset] },
                friendlyname = ID2s.getInstance().getIdDescription(data[offset])
            };
            return readValue(tag, data, offset + 1, out next);
        }

        private static ElasonTlv readValue(Tag tag, byte[] data, int offset, out int next)
        {
            next = offset;
            Length length = Length.read(data, offset);
            if (length == null) return null;
            // The length header may span more than one byte, so the value starts only after all of
            // it.
            int start = offset + length.length;
            // A declared length running past the data gives null, which the callers turn into a
            // FormatException.
            if (start + length.value > data.Length) return null;
            byte[] value = new byte[length.value];
            Array.Copy(data, start, value, 0, length.value);
            next = start + length.value;
            return new ElasonTlv { tag = tag, length = length, value = value };
        }
    }
}
