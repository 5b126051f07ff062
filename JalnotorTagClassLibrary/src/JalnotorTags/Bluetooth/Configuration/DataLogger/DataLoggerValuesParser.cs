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
    }
}
