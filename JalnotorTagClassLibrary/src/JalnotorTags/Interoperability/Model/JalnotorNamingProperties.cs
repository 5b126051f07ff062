namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// How an interoperable tag is named: its name, its Wirepas identifier and its virtual MAC
    /// address.
    /// </summary>
    public class JalnotorNamingProperties
    {
        public JalnotorPropertyObject name;
        public JalnotorPropertyObject wirepasIdentifiant;
        public JalnotorPropertyObject virtualMacAddress;
    }
}
