/*
 * Builds the library version string; get() joins MAJOR, MINOR and RELEASE with dots, giving
 * "1.0.0" here.
 */
using System;

namespace IxsaZa
{
    /// <summary>
    /// Library version
    /// </summary>

    internal class Version
    {
        public static readonly int MAJOR = 1;
        public static readonly int MINOR = 0;
        public static readonly int RELEASE = 0;

        public static string get()
        {
            return $"{MAJOR}.{MINOR}.{RELEASE}";
        }
    }
}
