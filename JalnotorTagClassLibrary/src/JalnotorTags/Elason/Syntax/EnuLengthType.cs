namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax
{
    /// <summary>
    /// How a TLV length is written: direct (one byte below 0x80) or extended (0x81 or 0x82
    /// followed by one or two length bytes).
    /// </summary>
    public enum EnuLengthType
    {
        direct,
        extended
    }
}
