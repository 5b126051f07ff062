using System.Globalization;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    /// <summary>
    /// The values a Wirepas network takes: network address on 24 bits (0 and 0xFFFFFF are
    /// reserved), channel 1 to 40, node class 0xF9 to 0xFF. The hexadecimal forms are written on
    /// I_LENGTH_* digits.
    /// </summary>
    public static class TagWleRules
    {
        public const int I_LENGTH_NETWORK_ID = 6;
        public const int I_LENGTH_NETWORK_CHANNEL = 2;
        public const int I_LENGTH_CLASS = 2;

        public const int I_NETWORK_ADDRESS_MIN = 0x000001;
        public const int I_NETWORK_ADDRESS_MAX = 0xFFFFFE;
        public const int I_CHANNEL_MIN = 1;
        public const int I_CHANNEL_MAX = 40;
        public const int I_CLASS_MIN = 0xF9;
        public const int I_CLASS_MAX = 0xFF;

        public static bool matchWirepasAddress(string hex)
        {
            return parseHex(hex, I_LENGTH_NETWORK_ID, out int v) && matchWirepasAddress110(v);
        }

        public static bool matchWirepasAddress110(int address)
        {
            return address >= I_NETWORK_ADDRESS_MIN && address <= I_NETWORK_ADDRESS_MAX;
        }

        public static bool matchTagChannel(string hex)
        {
            return parseHex(hex, I_LENGTH_NETWORK_CHANNEL, out int v) && matchWirepasChannel110(v);
        }

        public static bool matchWirepasChannel110(int channel)
        {
            return channel >= I_CHANNEL_MIN && channel <= I_CHANNEL_MAX;
        }

        public static bool matchTagClass(string hex)
        {
            return parseHex(hex, I_LENGTH_CLASS, out int v) && matchTagClassInteger(v);
        }

        public static bool matchTagClassInteger(int nodeClass)
        {
            return nodeClass >= I_CLASS_MIN && nodeClass <= I_CLASS_MAX;
        }

        /// <summary>
        /// A hexadecimal value of at most maxDigits digits.
        /// </summary>
        private static bool parseHex(string hex, int maxDigits, out int value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(hex) || hex.Trim().Length > maxDigits) return false;
            return int.TryParse(hex.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }
    }
}
