namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    /// <summary>
    /// The values of a Wirepas tag of the V1.00 firmware family (v100_* fields, class in v100_class).
    /// </summary>
    public class TagWleValuesV100 : TagWleValues
    {
    }
}
