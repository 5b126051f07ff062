namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class JalnotorProvider
    {
    }
}
