using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class JalnotorBaseTagSensor
    {
        /// <summary>
        /// Order matters: the first entry read from a configuration is active.
        /// </summary>
        public List<JalnotorSimultSensor> SimultSensorConfig = new List<JalnotorSimultSensor>();
    }
}
