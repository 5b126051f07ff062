namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// The sensor values a device reports; a sensor it does not have stays null.
    /// </summary>
    public class JalnotorSensorObject
    {
        public string format;
        public JalnotorValueObject temperature;
        public JalnotorValueObject humidity;
        public JalnotorValueObject analoginput;
        public JalnotorValueObject lux;
        public JalnotorValueObject[] angular;
        public JalnotorCounterObject movement;
        public JalnotorCounterObject magnetic;
        public JalnotorCounterObject pir;
        public JalnotorCounterObject digitalinput;
        public JalnotorCounterObject digitaloutput;
        public JalnotorProxirObject proxir;
        public JalnotorGpsObject gps;
    }
}
