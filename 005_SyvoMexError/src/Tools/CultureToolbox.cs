/*
 * Converts number text to double across cultures that use "." or "," as the decimal mark. Each
 * method compares the current culture's currency decimal separator with the separator found in the
 * input, swaps one for the other where they differ, and then parses with the current culture. A
 * failed parse yields 0 and does not throw.
 */
namespace SyvoMex.Tools
{
    using SyvoMex.Log;
    using System;
    using System.Globalization;

    public class CultureToolbox
    {
        public static string getCultureSeparator()
        {
            // Returns the currency decimal separator, not the number separator, of the current
            // culture.
            return NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
        }

        public static double getDoubleInvariantCulture(string strValue)
        {
            double dValue = 0;
            // Formatting this value with the invariant culture always gives "1.2345", which
            // reveals whether the current separator is ".".
            var test = 1.2345;
            var ls = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            //Detect separator
            bool decimalSeparatorNotFound = false;
            // The flag becomes true when the current separator already appears in the invariant
            // text, e.g. "." under en-US, so the input is parsed as is.
            if (test.ToString(CultureInfo.InvariantCulture).Contains(ls))
            {
                decimalSeparatorNotFound = true;
            }

            if (!decimalSeparatorNotFound)
            {
                // Under a "," culture such as fr-FR, "3.5" becomes "3,5" and parses to 3.5. A
                // failed TryParse leaves dValue at 0.
                strValue = strValue.Replace(CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator, ls);
                double.TryParse(strValue, out dValue);
            }
            else
            {
                double.TryParse(strValue, out dValue);
            }
            return dValue;
        }

        public static double getDouble(string strValue)
        {
            var ls = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            // Logging runs before any check, so a null input is logged and then throws at
            // Contains.
            LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("getDouble strValue Input {0}", strValue)));
            LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("getDouble decimal separator {0}", ls)));

            double result = 0D;
            // Input that already uses the current separator is parsed directly, and a failure
            // returns 0.
            if (strValue.Contains(ls))
            {
                //Detect the seperator on why return double
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("String contain the deimal separator {0} = direct convert", ls)));
                // The current culture also allows thousands separators, so under en-US "1,234.5"
                // reaches this branch and parses to 1234.5.
                if (Double.TryParse(strValue, out result))
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(">Try parse success with OS decimal separator."));

                    return result;
                }
                else
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("XXCannot tryparse with point, replaced with ."));
                    return result;
                }
            }
            else if (strValue.Contains(",") || strValue.Contains("."))
            {
                if (strValue.Contains(","))
                {
                    // The comma is replaced with the current separator: under en-US "3,5" becomes
                    // "3.5", which parses to 3.5.
                    if (Double.TryParse(strValue.Replace(",", ls), out result))
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem(">Try parse success with OS decimal separator ."));
                        return result;
                    }
                    else
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("XXCannot tryparse with point, replaced with ."));
                        return result;
                    }
                }
                else if (strValue.Contains("."))
                {
                    // The point is replaced with the current separator: under fr-FR "3.5" becomes
                    // "3,5", which parses to 3.5.
                    if (Double.TryParse(strValue.Replace(".", ls), out result))
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem(">Try parse success with OS decimal separator ,"));
                        return result;
                    }
                    else
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("XXCannot tryparse with point, replaced with ."));
                        return result;
                    }
                }
                else
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("XXCannot found a decimal separator"));
                    return result;
                }
            }
            else if (Double.TryParse(strValue, out result))
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("tryparse success without char"));
                return result;
            }
            else
            {
                return result;
            }
        }
    }
}
