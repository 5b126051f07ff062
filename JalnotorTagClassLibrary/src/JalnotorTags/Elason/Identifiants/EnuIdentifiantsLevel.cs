namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants
{
    /// <summary>
    /// The level of an identifier in an Elason configuration: ID1 names a parameter (2 bytes),
    /// ID2 one property of it (1 byte: value, minimum, maximum, items).
    /// </summary>
    public enum EnuIdentifiantsLevel
    {
        ID1,
        ID2
    }
}
