using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger
{
    /// <summary>
    /// Reads the value lists of the data logger forms: "[v1,v2,...]" (brackets optional, '.' as
    /// decimal separator). A blank entry or one that is not a number is left out.
    /// </summary>
    internal static class DataLoggerValuesParser
    {
        public static List<double> parse(string text)
        {
            List<double> values = new List<double>();
            if (string.IsNullOrWhiteSpace(text)) return values;
            string s = text.Trim().TrimStart('[').TrimEnd(']');
            foreach (string part in s.Split(','))
            {
                if (double.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) values.Add(d);
            }
            return values;
        }

        /// <summary>
        /// The values of two lists paired by position, one item a position; a value missing from
        /// the shorter list is 0.
        /// </summary>
        public static List<T> pair<T>(string first, string second, Func<int, double, double, T> make)
        {
            List<double> a = parse(first);
            List<double> b = parse(second);
            List<T> result = new List<T>();
            for (int i = 0; i < Math.Max(a.Count, b.Count); i++)
            {
                result.Add(make(i, i < a.Count ? a[i] : 0, i < b.Count ? b[i] : 0));
            }
            return result;
        }
    }
}
