using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common
{
    /// <summary>
    /// The production data of an Elason configuration (JSON "production" object).
    /// </summary>
    public class ElasonProductionProperties
    {
        public JsonField production_cold_chain_mode;
        public JsonField production_manufacturing_date;
        public JsonField production_password;
    }
}
