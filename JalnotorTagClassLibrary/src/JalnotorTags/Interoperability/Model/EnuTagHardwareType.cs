namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Hardware range of a tag, which lets the tester tell the tag's modes apart.
    /// </summary>
    public enum EnuTagHardwareType
    {
        eReserved,
    }
}
