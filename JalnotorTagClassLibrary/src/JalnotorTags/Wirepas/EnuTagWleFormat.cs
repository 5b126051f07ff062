namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    /// <summary>
    /// The formats (sensor kinds and boards) of a Wirepas tag firmware.
    /// </summary>
    public enum EnuTagWleFormat
    {
        FUS_BASE,
        FUS_ADVANCED,
        FUS_LEA_1,
        I,
        T,
        Rht,
        Mag,
        Mov,
        Ang,
        AnalogIn,
        DigiIn,
        DigiOut,
        Pir,
        TriggerSensor,
        EnergyMeter,
        USBR
    }
}
