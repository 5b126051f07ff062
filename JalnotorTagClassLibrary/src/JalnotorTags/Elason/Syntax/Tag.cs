using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax
{
    /// <summary>
    /// The tag (identifier) part of an Elason TLV.
    /// </summary>
    public class Tag
    {
        public string friendlyname;
        public int value;
        public int length;
        public EnuIdentifiantsLevel typeid;
        public byte[] rawvalue;
    }
}
