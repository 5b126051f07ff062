/*
 * Groups an ordered list of ParserItem fields under a parser name.
 */
using System.Collections.Generic;

namespace IxsaZa.Model.Wirepas.Parser
{
    public class ParserBlock
    {
        public List<ParserItem> Items { get; set; } = new List<ParserItem>();

        public string parserName = string.Empty;
    }
}
