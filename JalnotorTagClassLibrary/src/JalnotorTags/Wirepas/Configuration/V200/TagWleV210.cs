using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V200
{
    /// <summary>
    /// A Wirepas tag configuration of firmware 2.1.0 and later, whose BLE beacon takes a format
    /// (BleFormat).
    /// </summary>
    public class TagWleV210 : TagWle
    {
    }
}
