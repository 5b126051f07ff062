/*
 * Builds a local-time text prefix in the form yyyyMMdd_HHmmss_.
 */
namespace LanlaDor.Tools
{
    using System;

    public class DateTools
    {
        public static string getFormattedDatePrefix()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss_");
        }
    }
}
