namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// One sensor format a tag can run, and whether it runs it.
    /// </summary>
    public class JalnotorSimultSensor
    {
        public SensorFormats sensor;
        public bool isActive;
    }
}
