using System.Collections.Generic;

namespace LanlaDor.Model.Production.ProductionLog
{
    /// <summary>
    /// One block of a production log read back: parse fills values, key by key, from the block's
    /// lines.
    /// </summary>
    public abstract class LogBase
    {
        public Dictionary<string, string> values = new Dictionary<string, string>();

        public abstract bool parse(string[] content);
    }
}
