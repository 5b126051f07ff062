using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalnotorTagClassLibrary.JalnotorTags.CustomFrames.Wrapper
{
    /// <summary>
    /// Reads the definition of a custom frame: fields separated by ';', each
    /// "name:format[:scale[:unit]]", in the order they follow each other in the frame.
    /// </summary>
    public static class FramecustomWrapper
    {
        public const char ITEM_SEPARATOR = ';';
        public const char PART_SEPARATOR = ':';

        /// <summary>
        /// The fields of a custom frame definition. Throws FormatException on a field whose format
        /// is not known or that has no name.
        /// </summary>
        public static List<FrameCustomItem> unwrap(string buffer)
        {
            List<FrameCustomItem> items = new List<FrameCustomItem>();
            if (string.IsNullOrWhiteSpace(buffer)) return items;
            foreach (string raw in buffer.Split(ITEM_SEPARATOR))
            {
                string entry = raw.Trim();
                if (entry.Length == 0) continue;
                string[] parts = entry.Split(PART_SEPARATOR);
                if (parts.Length < 2 || parts[0].Trim().Length == 0) throw new FormatException("Custom frame field without name or format: " + entry);

                FrameCustomItem item = new FrameCustomItem
                {
                    index = items.Count,
                    name = parts[0].Trim(),
                    format = parts[1].Trim().ToLower(),
                    length = getLength(parts[1].Trim().ToLower())
                };
                if (parts.Length > 2 && parts[2].Trim().Length > 0)
                {
                    if (!double.TryParse(parts[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out item.scale))
                    {
                        throw new FormatException("Custom frame field with a wrong scale: " + entry);
                    }
                }
                if (parts.Length > 3) item.unit = parts[3].Trim();
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// The length in bytes of a field format.
        /// </summary>
        public static int getLength(string format)
        {
            switch (format)
            {
                case "u8":
                case "i8":
                    return 1;
                case "u16":
                case "i16":
                    return 2;
                case "u32":
                case "i32":
                    return 4;
            }
            if (format != null && format.StartsWith("hex") && int.TryParse(format.Substring(3), out int n) && n > 0) return n;
            throw new FormatException("Unknown custom frame format: " + format);
        }
    }
}
