using System.Collections.Generic;

using LanlaDor.Configuration;

namespace LanlaDor.Model
{
    /// <summary>
    /// Functions the dashboard and the menu can offer. Value is the function's key in the
    /// configuration file (ConfigurationKeys), whose lower case also names its section. Two
    /// instances with the same Value are equal, so a function read back from a saved mapping
    /// (XML) equals the static one.
    /// </summary>
    public sealed class EnuGuiAllowedFunction
    {
        public static readonly EnuGuiAllowedFunction Programmers  = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_PROGRAMMERS);
        public static readonly EnuGuiAllowedFunction Readers      = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_READERS);
        public static readonly EnuGuiAllowedFunction Tags         = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_TAGS);
        public static readonly EnuGuiAllowedFunction Applications = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_APPLICATION);
        public static readonly EnuGuiAllowedFunction Production   = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_PRODUCTION);
        public static readonly EnuGuiAllowedFunction Tools        = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_TOOLS);
        public static readonly EnuGuiAllowedFunction Unknwon      = new EnuGuiAllowedFunction(ConfigurationKeys.KEY_UNKNOWN);

        private static readonly List<EnuGuiAllowedFunction> m_lKnown = new List<EnuGuiAllowedFunction>
        {
            Programmers, Readers, Tags, Applications, Production, Tools
        };

        public string Value { get; set; }

        public EnuGuiAllowedFunction()
        {
            Value = ConfigurationKeys.KEY_UNKNOWN;
        }

        private EnuGuiAllowedFunction(string value)
        {
            Value = value;
        }

        /// <summary>
        /// The function whose key is the given one (case ignored), else Unknwon.
        /// </summary>
        public static EnuGuiAllowedFunction getFromKey(string key)
        {
            if (key != null)
            {
                foreach (EnuGuiAllowedFunction e in m_lKnown)
                {
                    if (e.Value.Equals(key, System.StringComparison.OrdinalIgnoreCase))
                        return e;
                }
            }
            return Unknwon;
        }

        public override bool Equals(object obj)
        {
            return obj is EnuGuiAllowedFunction other && string.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
