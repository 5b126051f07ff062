using System;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason
{
    /// <summary>
    /// One identifier rule of an Elason configuration as it is shown and edited: its ID1 and
    /// description, the ID2 it sets, the bytes of that ID2 and the TLV block they make.
    /// </summary>
    public class ElasonDisplayItem
    {
        public uint ID1;
        public string ID1Displayed;
        public string Description;
        public string DescriptionDisplayed;
        public uint ID2;
        public string ID2Displayed;
        /// <summary>
        /// The kind of ID2 (value, minimum, maximum, items), from the caller's enumeration.
        /// </summary>
        public Enum ID2Type;
        public uint LengthID2Block;
        public byte[] Values;
        public string DisplayedValue;
        public ElasonTlv AssociatedElasonTvl;

        public ElasonDisplayItem()
        {
        }

        public ElasonDisplayItem(ElasonDisplayItem item)
        {
            if (item == null) return;
            ID1 = item.ID1;
            ID1Displayed = item.ID1Displayed;
            Description = item.Description;
            DescriptionDisplayed = item.DescriptionDisplayed;
            ID2 = item.ID2;
            ID2Displayed = item.ID2Displayed;
            ID2Type = item.ID2Type;
            LengthID2Block = item.LengthID2Block;
            Values = item.Values == null ? null : (byte[])item.Values.Clone();
            DisplayedValue = item.DisplayedValue;
            AssociatedElasonTvl = item.AssociatedElasonTvl;
        }
    }
}
