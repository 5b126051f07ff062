namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Sections of the additional panels of a tag's configuration (security, production
    /// parameters, data logger, calibration), each opened by its own button.
    /// </summary>
    public class TagFactoryBluetoothWrapper
    {
        public const string KEY_SECTION_SECURITY = "Security";
        public const string KEY_SECTION_PRODUCTION = "Production parameters";
        public const string KEY_SECTION_DATA_LOGGER = "Data logger parameters";
        public const string KEY_SECTION_CALIBRATION = "Calibration";
    }
}
