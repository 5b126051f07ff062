using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax
{
    /// <summary>
    /// The length part of an Elason TLV.
    /// </summary>
    public class Length
    {
        public int length;
        public int value;
        public byte[] rawvalue;
        public EnuLengthType typelength;

        /// <summary>
        /// The length field for a value of the given size.
        /// </summary>
        public static Length create(int size)
        {
            Length l = new Length { value = size };
            // Below 0x80 the size is its own single byte; larger sizes put 0x81 or 0x82 first,
            // then one or two size bytes. For example, 0x7F gives {0x7F}, 0x80 gives {0x81, 0x80}
            // and 300 gives {0x82, 0x01, 0x2C}.
            if (size < 0x80)
            {
                l.typelength = EnuLengthType.direct;
                l.rawvalue = new byte[] { (byte)size };
            }
            else if (size <= 0xFF)
            {
                l.typelength = EnuLengthType.extended;
                l.rawvalue = new byte[] { 0x81, (byte)size };
            }
            else
            {
                l.typelength = EnuLengthType.extended;
                // Only the low 16 bits of the size are written.
                l.rawvalue = new byte[] { 0x82, (byte)((size >> 8) & 0xFF), (byte)(size & 0xFF) };
            }
            l.length = l.rawvalue.Length;
            return l;
        }

        /// <summary>
        /// Reads a length field at offset; null when the data ends first.
        /// </summary>
        public static Length read(byte[] data, int offset)
        {
            if (offset >= data.Length) return null;
            byte first = data[offset];
            if (first < 0x80)
            {
                return new Length { length = 1, value = first, rawvalue = new byte[] { first }, typelength = EnuLengthType.direct };
            }
            int n = first & 0x7F;
            // Only one or two length bytes are accepted, and all of them must lie inside data;
            // otherwise the result is null.
            if (n < 1 || n > 2 || offset + n >= data.Length) return null;
            List<byte> raw = new List<byte> { first };
            int value = 0;
            for (int i = 1; i <= n; i++)
            {
                // The length bytes are big-endian: 0x82 0x01 0x2C reads as 300.
                value = (value << 8) | data[offset + i];
                raw.Add(data[offset + i]);
            }
            return new Length { length = n + 1, value = value, rawvalue = raw.ToArray(), typelength = EnuLengthType.extended };
        }
    }
}
