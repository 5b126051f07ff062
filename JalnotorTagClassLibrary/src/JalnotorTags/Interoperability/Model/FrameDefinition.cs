namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Which frame definition decodes an advertisement: the standard one of the technology.
    /// </summary>
    public enum FrameDefinition
    {
        Default
    }
}
