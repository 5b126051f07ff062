using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200
{
    /// <summary>
    /// A Bluetooth tag configuration of firmware 2.x and later: title, firmware key and the
    /// common Bluetooth parameters.
    /// </summary>
    public class TagBleBase200 : TagJsonBase
    {
        public GenericProperties properties;
    }
}
