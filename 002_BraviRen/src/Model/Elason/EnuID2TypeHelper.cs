using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviRen.Model.Elason
{
    /// <summary>
    /// Text forms of EnuID2Type for the user's choice.
    /// </summary>
    public class EnuID2TypeHelper
    {
        /// <summary>
        /// Names of the ID2 types a user can pick, in declaration order; unknown is left out.
        /// </summary>
        public static List<string> GetEnumAsString()
        {
            return Enum.GetValues(typeof(EnuID2Type)).Cast<EnuID2Type>()
                .Where(type => !type.Equals(EnuID2Type.unknown))
                .Select(type => type.ToString())
                .ToList();
        }
    }
}
