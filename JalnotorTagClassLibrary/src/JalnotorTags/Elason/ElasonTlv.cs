using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason
{
    /// <summary>
    /// One tag-length-value block of an Elason binary configuration. An ID1 block holds the ID2
    /// blocks of its parameter in content; the root block holds the ID1 blocks and the CRC.
    /// </summary>
    public class ElasonTlv
    {
        public Tag tag;
        public Length length;
        public byte[] value;
        public List<ElasonTlv> content = new List<ElasonTlv>();
        public byte crc;
    }
}
