using System.Globalization;

namespace SyvoMex.Tools
{
    /// <summary>
    /// Reading numbers typed with the decimal separator of any culture
    /// </summary>
    public static class CultureToolbox
    {
        /// <summary>
        /// Number written with either "," or "." as decimal separator, read with the separator of the current culture
        /// </summary>
        /// <returns>the number, or 0 when the text is not a number</returns>
        public static double getDouble(string strValue)
        {
            string strSeparator = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            if (!strValue.Contains(strSeparator))
            {
                // only one foreign mark is swapped, "," first
                if (strValue.Contains(","))
                {
                    strValue = strValue.Replace(",", strSeparator);
                }
                else if (strValue.Contains("."))
                {
                    strValue = strValue.Replace(".", strSeparator);
                }
            }
            double dResult;
            double.TryParse(strValue, out dResult);
            return dResult;
        }
    }
}
