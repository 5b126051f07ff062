using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame
{
    public static class OutputPayloadWrapper
    {
        /// <summary>
        /// Places the fields of a custom frame one after the other in the payload.
        /// </summary>
        public static List<PayloadFrameCustomItem> wrap(List<FrameCustomItem> items)
        {
            List<PayloadFrameCustomItem> output = new List<PayloadFrameCustomItem>();
            int offset = 0;
            foreach (FrameCustomItem item in items)
            {
                output.Add(new PayloadFrameCustomItem { item = item, offset = offset });
                offset += item.length;
            }
            return output;
        }
    }
}
