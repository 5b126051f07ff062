using System;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame
{
    public static class CustomFrameParser
    {
        /// <summary>
        /// The advertisements that carry the custom frame, as (length of the raw payload in
        /// hexadecimal characters, its leading hexadecimal text): the manufacturer data section
        /// (length, type 0xFF, company identifier, then the frame) after the flags section
        /// "020106", or alone. E.g. a 6-byte frame gives (26, "02010609ff") and (20, "09ff").
        /// </summary>
        public static List<Tuple<int, string>> GetCustomFrameLength(List<PayloadFrameCustomItem> items)
        {
            int frame = frameLength(items);
            string flags = AdvertisingSection.toHex(new byte[] { 2, AdvertisingSection.TYPE_FLAGS, 0x06 }, 0, 3).ToLower();
            string manufacturer = AdvertisingSection.toHex(new byte[] { (byte)(frame + 3), AdvertisingSection.TYPE_MANUFACTURER_DATA }, 0, 2).ToLower();
            return new List<Tuple<int, string>>
            {
                new Tuple<int, string>(flags.Length + (frame + 4) * 2, flags + manufacturer),
                new Tuple<int, string>((frame + 4) * 2, manufacturer)
            };
        }

        /// <summary>
        /// Reads the value of each field from the payload: numbers times the field's scale,
        /// hexN fields as hexadecimal text. Throws FormatException when the payload is shorter
        /// than the frame.
        /// </summary>
        public static List<PayloadFrameCustomItem> parse(byte[] payload, List<PayloadFrameCustomItem> items)
        {
            if (payload.Length < frameLength(items)) throw new FormatException("Payload shorter than its custom frame");
            foreach (PayloadFrameCustomItem i in items)
            {
                i.value = read(payload, i.offset, i.item.format, i.item.length, i.item.scale);
            }
            return items;
        }

        /// <summary>
        /// The number of payload bytes a custom frame takes.
        /// </summary>
        private static int frameLength(List<PayloadFrameCustomItem> items)
        {
            int length = 0;
            foreach (PayloadFrameCustomItem i in items)
            {
                length = Math.Max(length, i.offset + i.item.length);
            }
            return length;
        }

        private static object read(byte[] data, int offset, string format, int length, double scale)
        {
            long raw = 0;
            for (int k = 0; k < length && !format.StartsWith("hex"); k++) raw = (raw << 8) | data[offset + k];
            switch (format)
            {
                case "u8":
                case "u16":
                case "u32":
                    return raw * scale;
                case "i8":
                    return (sbyte)raw * scale;
                case "i16":
                    return (short)raw * scale;
                case "i32":
                    return (int)raw * scale;
                default:
                    return BitConverter.ToString(data, offset, length).Replace("-", string.Empty);
            }
        }
    }
}
