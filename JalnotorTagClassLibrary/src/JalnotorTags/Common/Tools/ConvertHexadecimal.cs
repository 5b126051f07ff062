namespace JalnotorTagClassLibrary.JalnotorTags.Common.Tools
{
    /// <summary>
    /// Integer to byte conversions of the tag binary formats (big-endian).
    /// </summary>
    public static class ConvertHexadecimal
    {
        public static byte[] getInterger16ToByteArray(short value)
        {
            return new byte[] { (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
        }
    }
}
