using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    /// <summary>
    /// The firmware keys of the Wirepas formats (the value of a configuration's Format).
    /// </summary>
    public static class TagWleFormatTranslate
    {
        private static readonly EnumKeyTranslator<EnuTagWleFormat> m_oTranslator =
            new EnumKeyTranslator<EnuTagWleFormat>(new Dictionary<EnuTagWleFormat, string>(), EnuTagWleFormat.FUS_BASE);

        public static string getFirmwareKey(EnuTagWleFormat format)
        {
            return m_oTranslator.getKey(format);
        }

        public static EnuTagWleFormat getEnuFromKey(string key)
        {
            return m_oTranslator.getValue(key);
        }

        public static EnuTagWleFormat getFromObject(object o)
        {
            return m_oTranslator.fromObject(o);
        }

        /// <summary>
        /// Every Wirepas format.
        /// </summary>
        public static List<EnuTagWleFormat> getAvailableWleTags()
        {
            List<EnuTagWleFormat> all = m_oTranslator.getValues();
            // FUS_BASE, the fallback given to the translator, is put at the head, so the list
            // always starts with it.
            all.Insert(0, EnuTagWleFormat.FUS_BASE);
            return all;
        }
    }
}
