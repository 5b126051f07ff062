namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// A measured value and its unit.
    /// </summary>
    public class JalnotorValueObject
    {
        public double value;
        public string unit;
    }
}
