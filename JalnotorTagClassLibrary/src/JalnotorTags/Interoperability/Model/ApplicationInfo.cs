namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Application (firmware family) that a production batch targets.
    /// </summary>
    public enum ApplicationInfo
    {
        IWMBT205QN,
        IBNRQN,
        IDESTMQN,
        IDESTM,
        EnOceanWSRBMDH,
        EnOceanBMC,
        EnOceanWSRBM,
        MainAppQppWipy,
    }
}
