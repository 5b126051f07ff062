using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviRen.Model.Elason
{
    /// <summary>
    /// Text forms of EnuID2Format for the user's choice.
    /// </summary>
    public class EnuID2FormatHelper
    {
        /// <summary>
        /// Names of every ID2 data format, in declaration order.
        /// </summary>
        public static List<string> GetFormatAsListString()
        {
            return Enum.GetValues(typeof(EnuID2Format)).Cast<EnuID2Format>().Select(format => format.ToString()).ToList();
        }
    }
}
