using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// The names of the tag roles shown to the user and written in configurations.
    /// </summary>
    public static class TagRoleTranslate
    {
        private static readonly EnumKeyTranslator<EnuTagRole> m_oTranslator =
            new EnumKeyTranslator<EnuTagRole>(new Dictionary<EnuTagRole, string>(), EnuTagRole.Unknown);

        public static string getTranslated(EnuTagRole role)
        {
            return role.ToString();
        }

        public static EnuTagRole getEnumeration(string translation)
        {
            return m_oTranslator.getValue(translation);
        }

        /// <summary>
        /// The role a configuration value stands for (its name or its number).
        /// </summary>
        public static EnuTagRole getTagRole(object value)
        {
            if (value is string s && int.TryParse(s, out int i)) return m_oTranslator.fromObject(i);
            return m_oTranslator.fromObject(value);
        }
    }
}
