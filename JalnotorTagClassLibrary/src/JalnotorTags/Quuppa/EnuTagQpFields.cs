namespace JalnotorTagClassLibrary.JalnotorTags.Quuppa
{
    /// <summary>
    /// The parameters the programs set by name on a Quuppa configuration.
    /// </summary>
    public enum EnuTagQpFields
    {
        ACC,
        ACCTH,
        Enable,
        MacAddr,
        MovLat,
        Name,
        Storage_LS
    }
}
