namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// A binary sensor: its current level (0 or 1) and the number of changes it counted.
    /// </summary>
    public class JalnotorCounterObject
    {
        public int level;
        public int counter;
    }
}
