using System;
using System.Collections.Generic;
using System.Linq;

namespace LanlaDor.Tools
{
    /// <summary>
    /// Builds JSON text by string concatenation and reads values back by splitting on separators;
    /// it is not a full parser, so nested sections, arrays and values containing ':' or ',' are not
    /// handled.
    /// </summary>
    public class JalnotorJsonFormatParser
    {
        private const string FORMAT_DOUBLE = "0.0";

        private static string JSON_QUOTATION = "\"";
        private static string JSON_SEP_ATTRIBUTE = ":";
        public static string JSON_SEP_INTER_ATTRIBUTE = ",";
        private static string JSON_SECTION_OPEN = "{";
        private static string JSON_SECTION_CLOSE = "}";
        private static string JSON_ENUM_OPEN = "[";
        private static string JSON_ENUM_CLOSE = "]";
        private static string JSON_SEP_ENUM = ",";

        /// <summary>
        /// Remove JSON delimiters and transform {attribute} into attribute
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        private static string cleanJsonString(string _value)
        {
            // Removes quotes, braces, commas, colons and line breaks, so "\"name\":" becomes name.
            string strReturn = _value;
            string[] strClean = new string[] { JSON_QUOTATION, JSON_SECTION_OPEN, JSON_SECTION_CLOSE, ",", ":","\r","\n","\t" };
            foreach (var element in strClean)
            {
                strReturn = strReturn.Replace(element, string.Empty);
            }
            return strReturn;
        }

        /// <summary>
        /// Splits the whole text on ':'; the key is the chunk whose comma-separated piece cleans to
        /// exactly the key, and the value is the first comma piece of the next chunk. Returns an
        /// empty string when the key is absent or is the last chunk.
        /// </summary>
        public static string getValueFromKey(string _strKey, string _json)
        {
            string strReturn = ""; //=> return empty string if not found

            // Counts the ':' chunks before the one holding the key; if no chunk matches, it ends
            // equal to the chunk count and the range check below returns an empty string.
            int iIndex = 0;
            if (_json.Contains(_strKey))
            {
                bool bFound = false;
                //ok we can search the key
                foreach (string buffer in _json.Split(':'))
                {
                    if (buffer.Contains(_strKey))
                    {
                        foreach (string interBuffer in buffer.Split(','))
                        {
                            // Exact match after cleaning, so a key that is only a substring of
                            // another key does not match.
                            if (cleanJsonString(interBuffer).Equals(_strKey))
                            {
                                bFound = true;
                                break;
                            }
                        }
                    }
                    if (bFound == true)
                    {
                        break;
                    }
                    iIndex++;
                }

                // A key in the last chunk has no following value.
                if (iIndex + 1 >= _json.Split(':').Length)
                {
                    /* Out of range*/
                    return "";
                }
                //extracting value
                string data = _json.Split(':')[iIndex + 1];
                // Example: for {"a":1,"b":2} and key a, the next chunk is 1,"b" and the first
                // piece 1 is returned.
                string[] splittedData = data.Split(',');
                if (splittedData.Length > 0)
                {
                    strReturn = splittedData[0];
                    strReturn = cleanJsonString(strReturn);
                }
            }

            return strReturn;
        }

        /// <summary>
        /// Get int value from specified section for specified key
        /// </summary>
        /// <param name="_strSectionName"></param>
        /// <param name="_strKey"></param>
        /// <param name="_json"></param>
        /// <returns></returns>
        public static List<int> getIntValuesFromKey(string _strSectionName, string _strKey, string _json)
        {
            // Values that do not parse as int are dropped, so the result can be shorter than the
            // source list.
            List<string> lStringReturn = getStringValuesFromKey(_strSectionName, _strKey, _json);
            List<int> lReturn = new List<int>();
            foreach (string value in lStringReturn)
            {
                int iValue = 0;
                // Uses the current culture's number format.
                bool bParse = int.TryParse(value, out iValue);
                if (bParse == true)
                {
                    //can manage this value
                    lReturn.Add(iValue);
                }
            }
            return lReturn;
        }
        /// <summary>
        /// Get list of value as string from specified section for key
        /// </summary>
        /// <param name="_strSectionName"></param>
        /// <param name="_strKey"></param>
        /// <param name="_json"></param>
        /// <returns></returns>
        public static List<string> getStringValuesFromKey(string _strSectionName, string _strKey, string _json)
        {
            // The key is searched from the first occurrence of the section name onwards.
            List<string> lReturn = new List<string>();

            /*Ok we try to get data*/
            if (_json.Contains(_strSectionName) && _json.Contains(_strKey))
            {
                /*Section start*/
                int iIndex = _json.IndexOf(_strSectionName);

                /*Key start*/
                iIndex = _json.IndexOf(_strKey, iIndex);
                if (iIndex < 0)
                {
                    return lReturn;
                }

                /*Key end*/
                int iEnd = _json.IndexOf('}', iIndex);

                /*Extract data*/
                string strData = _json.Substring(iIndex, (Math.Abs((iEnd - iIndex))) + 1);

                /* data value*/
                iIndex = strData.IndexOf('[');
                // If there is no '[' after the key, the value is not an array.
                if (iIndex < 0)
                {
                    return lReturn;
                }
                iEnd = strData.IndexOf(']', iIndex);

                // The length excludes the closing ']' and keeps the opening '[', which is removed
                // below.
                strData = strData.Substring(iIndex, (Math.Abs((iEnd - iIndex))));

                /*Cleaning value string*/
                strData = strData.Replace("[", string.Empty).Replace("]", string.Empty).Replace("\"", string.Empty);

                // Values keep any surrounding spaces; an empty array gives one empty string.
                foreach (string strValue in strData.Split(','))
                {
                    lReturn.Add(strValue);
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Extract a section from a key
        /// </summary>
        /// <param name="_strKey"></param>
        /// <param name="_json"></param>
        /// <returns></returns>
        public static string extractSectionFromKey(string _strKey, string _json)
        {
            // Returns the text from the key up to and including the next '}', or an empty string
            // if the key is absent.
            string strReturn = "";
            if (_json.Contains(_strKey))
            {
                int iIndex = _json.IndexOf(_strKey);
                int iEnd = _json.IndexOf('}', iIndex);
                // Math.Abs keeps the length positive when no '}' follows (iEnd is -1), but the
                // substring then spans from the key back toward the start by the key's index plus
                // one characters and can throw.
                strReturn = _json.Substring(iIndex, (Math.Abs((iEnd - iIndex))) + 1);
            }
            return strReturn;
        }

        /// <summary>
        /// Transform _strKey:_strValue attribute into string
        /// </summary>
        /// <param name="_strKey">Attribute</param>
        /// <param name="_strValue"></param>
        /// <returns></returns>
        public static string concatAsSection(string _strKey, string _strValue)
        {
            string strReturn = "";
            // An empty key yields a bare {value} section with no name.
            if (!_strKey.Equals(string.Empty))
            {
                strReturn += JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;
            }
            strReturn += JSON_SECTION_OPEN + _strValue + JSON_SECTION_CLOSE;
            return strReturn;
        }

        public static string concatAsAttribute(string _strKey, object _o)
        {
            string strReturn = JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;
            // Checks the exact runtime type; other objects fall through to ToString below.
            if (_o.GetType().Equals(typeof(string)))
            {
                strReturn += JSON_QUOTATION + _o.ToString() + JSON_QUOTATION;
            }
            else if (_o is Boolean || _o is bool)
            {
                strReturn += _o.ToString().ToLower();
            }
            else if (_o is Double || _o is double)
            {
                double dValue;
                // Round-trips through text in the current culture, which is where a ',' decimal
                // separator could appear; as in the double overload, ',' is replaced by '.'.
                double.TryParse(_o.ToString(), out dValue);
                strReturn += dValue.ToString(FORMAT_DOUBLE).Replace(',', '.');
            }
            else
            {
                strReturn += _o.ToString();
            }
            return strReturn;
        }

        /// <summary>
        /// Strings are quoted, other items written with ToString.
        /// </summary>
        public static string concatAsAttribute(string _strKey, IList<object> _o)
        {
            string strReturn = JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;
            strReturn += JSON_ENUM_OPEN;
            int iItem = 0;
            foreach (object oItem in _o)
            {
                if (oItem.GetType().Equals(typeof(string)))
                {
                    strReturn += JSON_QUOTATION + oItem.ToString() + JSON_QUOTATION;
                }
                else
                {
                    strReturn += oItem.ToString();
                }

                // The separator is written after every item except the last one.
                if(++iItem < _o.Count)
                {
                    strReturn += JSON_SEP_ENUM;
                }
            }
            strReturn += JSON_ENUM_CLOSE;
            return strReturn;
        }
        /// <summary>
        /// _strKey:_strValue
        /// </summary>
        /// <param name="_strKey"></param>
        /// <param name="_strValue"></param>
        /// <returns></returns>
        public static string concatAsAttribute(string _strKey, string _strValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + JSON_QUOTATION + _strValue + JSON_QUOTATION;
        }

        public static string concatAsAttribute(string _strKey, int _iValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + _iValue.ToString();
        }

        public static string concatAsAttribute(string _strKey, double _dValue)
        {
            // The format gives one decimal, e.g. 3.14 gives 3.1; the replace keeps '.' in cultures
            // that use ',' as the decimal separator.
            string strFormatedDouble = _dValue.ToString(FORMAT_DOUBLE).Replace(',', '.');
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + strFormatedDouble;
        }

        public static string concatAsAttribute(string _strKey, bool _bValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + _bValue.ToString().ToLower();
        }
    }
}
