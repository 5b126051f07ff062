using System.Collections.Generic;

namespace LanlaDor.Model.Production.Quuppa
{
    /// <summary>
    /// The list of tags of a Quuppa tag file.
    /// </summary>
    public class TagEntries
    {
        public List<TagEntry> tags = new List<TagEntry>();
    }
}
