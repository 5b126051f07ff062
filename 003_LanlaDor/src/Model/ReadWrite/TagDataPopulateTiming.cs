using System;
using System.Collections.Generic;

namespace LanlaDor.Model.ReadWrite
{
    /// <summary>
    /// Advertising timing of one tag: when it was first and last seen (the tag's own timestamps)
    /// and the seconds elapsed between successive advertisements.
    /// </summary>
    public class TagDataPopulateTiming
    {
        public string name { get; set; }
        public bool bVisible { get; set; }

        public DateTime start { get; set; }
        public DateTime lasttimespamp { get; set; }

        public List<double> yEllapsed { get; set; }
    }
}
