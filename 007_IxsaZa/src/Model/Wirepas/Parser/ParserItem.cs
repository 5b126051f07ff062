/*
 * Describes one named field of a byte block, with its expected size and target type, and decodes
 * raw bytes into the boxed result. updateData handles int fields in the host's BitConverter byte
 * order and copies byte-array fields. updateDataBigEndian decodes only two-byte int fields, most
 * significant byte first.
 */
using System;

namespace IxsaZa.Model.Wirepas.Parser
{
    public class ParserItem
    {
        public string blockName { get; set; }

        public int blockSize { get; set; }

        public Type dataType { get; set; }

        public object result { get; set; }

        public ParserItem(string name, int size, Type t)
        {
            blockName = name;
            blockSize = size;
            dataType = t;
        }

        public bool updateData(byte[] b)
        {
            // Null yields false and leaves result untouched. Every non-null input returns true,
            // even when dataType matches no branch and result keeps its old value.
            if (b == null)
            {
                return false;
            }
            if (dataType == typeof(int))
            {
                // Over 4 bytes it reads 8 via ToInt64, storing a long; inputs of 5 to 7 bytes are
                // zero-padded to 8 first.
                if (b.Length > 4)
                {
                    // Math.Max keeps every byte when more than eight arrive, but ToInt64 reads
                    // only the first eight.
                    byte[] extended64 = new byte[Math.Max(8, b.Length)];
                    Buffer.BlockCopy(b, 0, extended64, 0, b.Length);
                    result = BitConverter.ToInt64(extended64, 0);
                }
                else if (b.Length <= 4 && b.Length >= 2)
                {
                    // Two or three bytes are zero-padded to four. On a little-endian host, {0x34,
                    // 0x12} becomes 0x1234 = 4660.
                    byte[] extended = new byte[4];
                    Buffer.BlockCopy(b, 0, extended, 0, b.Length);
                    result = BitConverter.ToInt32(extended, 0);
                }
                else if (1 == b.Length)
                {
                    // A single byte is stored as a boxed byte rather than an int, so callers must
                    // unbox it as a byte.
                    result = b[0];
                }
                else
                {
                    result = BitConverter.ToInt16(b, 0);
                }
            }
            else if (dataType == typeof(byte[]))
            {
                // Copying into a new array keeps result independent of later changes to the
                // caller's buffer.
                byte[] bTemp = new byte[b.Length];
                Buffer.BlockCopy(b, 0, bTemp, 0, b.Length);
                result = bTemp;
            }
            return true;
        }

        public bool updateDataBigEndian(byte[] b)
        {
            if (b == null)
            {
                return false;
            }
            // Only two-byte int fields are decoded here; any other case returns true without
            // touching result.
            if (dataType == typeof(int) && b.Length == 2)
            {
                string[] mynum = new string[b.Length];

                for (int i = 0; i < b.Length; i++)
                {
                    mynum[i] = b[i].ToString("X");
                }
                // Formatting each byte as hex and parsing it back gives its unsigned value. So
                // {0x12, 0x34} gives a = 0x12, c = 0x34 and result 0x1234 = 4660 as a boxed int,
                // whatever the host byte order.
                short a = Convert.ToInt16(mynum[0], 16);

                short c = Convert.ToInt16(mynum[1], 16);
                result = c + (a << 8) ;
            }
            return true;
        }
    }
}
