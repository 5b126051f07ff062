namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The values of a Wirepas tag of the V1.01 firmware family (v100_* fields, class in v101_class).
    /// </summary>
    public class TagWleValuesV101 : TagWleValues
    {
    }
}
