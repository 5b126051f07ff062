namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// The radio technology of a tag.
    /// </summary>
    public enum JalnotorTagTechno
    {
        UNKNOW = 0,
        Ble,
        Wirepas,
        Quuppa,
        LORA,
        Elason
    }
}
