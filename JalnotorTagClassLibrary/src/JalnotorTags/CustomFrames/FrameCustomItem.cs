namespace JalnotorTagClassLibrary.JalnotorTags.CustomFrames
{
    /// <summary>
    /// One field of a custom frame: its name, binary format (u8, i8, u16, i16, u32, i32 big-endian,
    /// or hexN for N raw bytes), length in bytes, and the scale and unit of its value.
    /// </summary>
    public class FrameCustomItem
    {
        public int index;
        public string name;
        public string format;
        public int length;
        public double scale = 1;
        public string unit;
    }
}
