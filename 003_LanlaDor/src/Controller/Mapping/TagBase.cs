using JalnotorTagClassLibrary.JalnotorTags;

namespace LanlaDor.Controller.Mapping
{
    /// <summary>
    /// What the tags page knows of a tag added for monitoring (ExternTagMapItem.OTagInformation):
    /// its name, serial number and MAC address, the technology it emits with and the reader that
    /// heard it.
    /// </summary>
    public class TagBase
    {
        public string StrTagName { get; set; } = string.Empty;

        public string StrTagSerialNumber { get; set; } = string.Empty;

        public string StrTagMacAdress { get; set; } = string.Empty;

        public string StrAssociatedReaderName { get; set; } = string.Empty;

        public JalnotorTagTechno ETechnoEmission { get; set; }
    }
}
