namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Sections of a Wirepas tag's configuration.
    /// </summary>
    public class TagFactoryWirepasWrapper
    {
        public const string KEY_SECTION_WIREPAS_NETWORK = "Wirepas network";
    }
}
