namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger
{
    /// <summary>
    /// One temperature calibration point of a data logger: the value the reference gave
    /// (target) and the value the tag measured.
    /// </summary>
    public class CalibrationValues
    {
        public int calibrationId;
        public double targetValue;
        public double measuredValue;
    }
}
