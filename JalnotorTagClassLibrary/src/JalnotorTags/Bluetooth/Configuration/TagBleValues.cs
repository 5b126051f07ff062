using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration
{
    /// <summary>
    /// The parameter values a tag holds, described by its configuration schema.
    /// </summary>
    public class TagBleValues
    {
        public string name;
        public bool enable;
        public int power;
        public string format;
        /// <summary>
        /// The interval has an int member and a double member. Setting one does not update the
        /// other.
        /// </summary>
        public int advertising_interval;
        public double d_advertising_interval;
        public int log_interval;
        public string uuid;
        public string major;
        public string minor;
        public string nid;
        public string bid;
        public bool log_enable;
        public string acceleartionThreshold;

        public string toJson()
        {
            return JsonTools.toJson(this);
        }
    }
}
