using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data
{
    /// <summary>
    /// One AD structure of a BLE advertisement: its type and data. An advertisement is a list of
    /// [length][type][data] structures, length counting the type byte and the data.
    /// </summary>
    public class AdvertisingSection
    {
        public const byte TYPE_FLAGS = 0x01;
        public const byte TYPE_SHORT_NAME = 0x08;
        public const byte TYPE_COMPLETE_NAME = 0x09;
        public const byte TYPE_SERVICE_DATA_16 = 0x16;
        public const byte TYPE_MANUFACTURER_DATA = 0xFF;

        public byte Type;
        public byte[] Data;

        /// <summary>
        /// The 16-bit UUID of a service data section (little-endian in the frame); -1 otherwise.
        /// </summary>
        public int ServiceUuid
        {
            get { return Type == TYPE_SERVICE_DATA_16 && Data.Length >= 2 ? Data[0] | (Data[1] << 8) : -1; }
        }

        /// <summary>
        /// The sections of an advertisement given in hexadecimal. Reading stops at a zero length
        /// (padding); a section running past the end is an error.
        /// </summary>
        public static List<AdvertisingSection> parse(string hexPayload)
        {
            return parse(fromHex(hexPayload));
        }

        public static List<AdvertisingSection> parse(byte[] payload)
        {
            List<AdvertisingSection> sections = new List<AdvertisingSection>();
            int offset = 0;
            while (offset < payload.Length)
            {
                int length = payload[offset];
                if (length == 0) break;
                if (offset + 1 + length > payload.Length)
                {
                    throw new FormatException("Advertising structure runs past the end of the payload");
                }
                byte[] data = new byte[length - 1];
                Array.Copy(payload, offset + 2, data, 0, length - 1);
                sections.Add(new AdvertisingSection { Type = payload[offset + 1], Data = data });
                offset += length + 1;
            }
            return sections;
        }

        public static byte[] fromHex(string hex)
        {
            if (hex == null) return new byte[0];
            string s = hex.Replace(" ", string.Empty).Replace("-", string.Empty);
            if (s.Length % 2 != 0) throw new FormatException("Odd number of hexadecimal digits");
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(s.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return bytes;
        }

        public static string toHex(byte[] data, int offset, int count)
        {
            return BitConverter.ToString(data, offset, count).Replace("-", string.Empty);
        }
    }
}
