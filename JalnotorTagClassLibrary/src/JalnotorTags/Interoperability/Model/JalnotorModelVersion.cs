namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// The version of the interoperable record format (JalnotorBaseData).
    /// </summary>
    public static class JalnotorModelVersion
    {
        public const string VERSION = "1.0";

        public static string get()
        {
            return VERSION;
        }
    }
}
