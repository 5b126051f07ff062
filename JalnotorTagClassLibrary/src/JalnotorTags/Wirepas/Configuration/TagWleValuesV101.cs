namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration
{
    public class TagWleValuesV101
    {
    }
}
