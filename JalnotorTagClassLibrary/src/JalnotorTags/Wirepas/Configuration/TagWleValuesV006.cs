namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The values of a Wirepas tag of the firmware family that holds the node settings (name, node_role, network_id, network_channel).
    /// </summary>
    public class TagWleValuesV006 : TagWleValues
    {
    }
}
