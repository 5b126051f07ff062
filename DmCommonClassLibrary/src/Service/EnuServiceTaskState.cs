namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// Run state of a service task. STOPPED is 0, the default of an unset value.
    /// </summary>
    public enum EnuServiceTaskState
    {
        STOPPED,
        RUNNING
    }
}
