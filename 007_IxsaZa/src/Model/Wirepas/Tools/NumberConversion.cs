using System;

namespace IxsaZa.Model.Wirepas.Tools
{
    /// <summary>
    /// Numbers parsing tool
    /// </summary>
    public class NumberConversion
    {
        /// <summary>
        /// The given value is valid?
        /// </summary>
        /// <param name="value">Value to be tested</param>
        /// <returns>true of false</returns>
        public static bool IsNumber(object value)
        {
            // Only boxed built-in numeric types pass; a numeric string returns false.
            return value is sbyte
                    || value is byte
                    || value is short
                    || value is ushort
                    || value is int
                    || value is uint
                    || value is long
                    || value is ulong
                    || value is float
                    || value is double
                    || value is decimal;
        }

        /// <summary>
        /// Convert the given value to an integer
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>the integer value, 0 if it cannot be parsed</returns>
        public static int toInt(object value)
        {
            Int32 retVal = 0;
            // The value goes through its text form. Values outside Int32 range, or with a fraction
            // like 1.5, give 0, and a null value throws.
            if (Int32.TryParse(value.ToString(), out retVal))
            {
                return retVal;
            }
            return 0;
        }

        /// <summary>
        /// Read the given 16 bit value as a two's complement signed number
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>the signed value, 0 if it cannot be parsed</returns>
        public static short twosComplement(object value)
        {
            UInt16 retVal;
            // Anything outside 0..65535, including negatives, gives 0.
            if (UInt16.TryParse(value.ToString(), out retVal))
            {
                if (retVal > 32767)
                {
                    // This relies on an unchecked context. For 65534: ~65534 + 1 = -65534, times
                    // -1 = 65534, and truncating to short gives -2. In a checked context the cast
                    // throws.
                    return ((short)((~retVal + 1) * (-1)));
                }
                else
                {
                    return (short)retVal;
                }
            }
            return 0;
        }
    }
}
