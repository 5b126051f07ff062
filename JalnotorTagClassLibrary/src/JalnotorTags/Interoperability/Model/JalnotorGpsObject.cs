namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class JalnotorGpsObject
    {
        public bool fix;
        /// <summary>
        /// The coordinates have no unset state and read 0 until they are assigned.
        /// </summary>
        public double latitude;
        public double longitude;
    }
}
