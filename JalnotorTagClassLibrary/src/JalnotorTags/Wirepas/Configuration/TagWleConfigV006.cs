namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The schema of a Wirepas tag of the firmware family that holds the node settings (node
    /// role, network ID and channel), whose values are TagWleValuesV006.
    /// </summary>
    public class TagWleConfigV006 : TagWleConfig
    {
    }
}
