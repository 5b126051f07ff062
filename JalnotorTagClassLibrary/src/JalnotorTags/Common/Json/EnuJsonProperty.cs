namespace JalnotorTagClassLibrary.JalnotorTags.Common.Json
{
    /// <summary>
    /// The properties of a JsonField that callers set or read by name.
    /// </summary>
    public enum EnuJsonProperty
    {
        VALUE,
        init,
        minimum,
        maximum
    }
}
