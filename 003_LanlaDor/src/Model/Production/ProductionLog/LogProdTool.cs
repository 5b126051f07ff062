/*
 * Finds a key in a log line and returns whether it was present, together with the text after its
 * last occurrence.
 */
using System;

namespace LanlaDor.Model.Production.ProductionLog
{
    public class LogProdTool
    {
        public static Tuple<bool, string> extract(string input, string key, string sep = ":")
        {
            bool found = false;
            string result = string.Empty;
            if (input.Contains(key))
            {
                // For "Login: bob" and key "Login" this takes ": bob" and removes every separator,
                // leaving " bob".
                result = input.Substring(input.LastIndexOf(key) + key.Length).Replace(sep, "");
                found = true;
            }
            return new Tuple<bool, string>(found, result);
        }
    }
}
