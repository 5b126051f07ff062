using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame
{
    /// <summary>
    /// A custom frame field placed in the payload (offset) and, once read, its value.
    /// </summary>
    public class PayloadFrameCustomItem
    {
        public FrameCustomItem item;
        public int offset;
        public object value;
    }
}
