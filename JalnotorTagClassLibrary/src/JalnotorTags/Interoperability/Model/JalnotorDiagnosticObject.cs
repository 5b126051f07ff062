namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Diagnostic data of a tag as the interoperable view carries it.
    /// </summary>
    public class JalnotorDiagnosticObject
    {
        public JalnotorValueObject batteryVoltage;
    }
}
