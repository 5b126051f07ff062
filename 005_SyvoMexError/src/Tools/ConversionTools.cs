using System;
using System.Text;

namespace SyvoMex.Tools
{
    /// <summary>
    /// Conversions between byte arrays and hexadecimal strings
    /// </summary>
    public static class ConversionTools
    {
        /// <summary>
        /// Hexadecimal string of bytes, two upper case digits per byte, e.g. { 0x00, 0x11, 0xFE } gives "0011FE"
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Bytes of a hexadecimal string of two digits per byte, e.g. "0011fe" gives { 0x00, 0x11, 0xFE }
        /// </summary>
        public static byte[] ToByteArray(string strHex)
        {
            byte[] bytes = new byte[strHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
