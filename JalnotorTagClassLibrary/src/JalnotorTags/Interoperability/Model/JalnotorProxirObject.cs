namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// A proximity sensor: distance to the nearest object (mm) and whether the sensor is intact.
    /// </summary>
    public class JalnotorProxirObject
    {
        public double distance;
        public bool integrity;
    }
}
