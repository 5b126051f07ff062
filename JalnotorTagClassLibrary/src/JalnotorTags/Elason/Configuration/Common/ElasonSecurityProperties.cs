using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common
{
    /// <summary>
    /// The security data of an Elason configuration (JSON "security" object).
    /// </summary>
    public class ElasonSecurityProperties
    {
        public JsonField password_authenticate_ro;
        public JsonField pack_authenticate_ro;
    }
}
