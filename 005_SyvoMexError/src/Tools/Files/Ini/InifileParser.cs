using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SyvoMex.Tools.Files.Ini
{
    /// <summary>
    /// Reads and writes the values of an ini file ([section] then key=value lines).
    /// Section and key names are compared without case, as Windows profile files do.
    /// Every call works on the file itself, so a written value is read back by any other parser of the same file.
    /// </summary>
    public class InifileParser
    {
        private readonly string m_strPath;

        /// <summary>
        /// Parser of the given ini file; the file is created by the first write if it does not exist
        /// </summary>
        /// <param name="strPath">path of the ini file</param>
        public InifileParser(string strPath)
        {
            m_strPath = strPath;
        }

        /// <summary>
        /// Value of a key
        /// </summary>
        /// <returns>the value, or an empty string when the section or the key is missing</returns>
        public string get(string strSection, string strKey)
        {
            List<string> lines = readLines();
            int iLine = findKey(lines, strSection, strKey);
            if (iLine < 0)
            {
                return string.Empty;
            }
            string strLine = lines[iLine];
            return strLine.Substring(strLine.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Integer value of a key
        /// </summary>
        /// <returns>the value, or null when the key is missing or is not an integer</returns>
        public int? getInteger(string strSection, string strKey)
        {
            int iValue;
            if (int.TryParse(get(strSection, strKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
            {
                return iValue;
            }
            return null;
        }

        /// <summary>
        /// Integer value of a key
        /// </summary>
        /// <returns>the value, or iDefault when the key is missing or is not an integer</returns>
        public int getInteger(string strSection, string strKey, int iDefault)
        {
            return getInteger(strSection, strKey) ?? iDefault;
        }

        /// <summary>
        /// Write the value of a key, creating the section and the key when they are missing
        /// </summary>
        public void write(string strSection, string strKey, object value)
        {
            string strValue = Convert.ToString(value, CultureInfo.InvariantCulture);
            string strNewLine = strKey + "=" + strValue;

            List<string> lines = readLines();
            int iLine = findKey(lines, strSection, strKey);
            if (iLine >= 0)
            {
                lines[iLine] = strNewLine;
            }
            else
            {
                int iSection = findSection(lines, strSection);
                if (iSection < 0)
                {
                    lines.Add("[" + strSection + "]");
                    lines.Add(strNewLine);
                }
                else
                {
                    // insert after the last non empty line of the section
                    int iInsert = iSection + 1;
                    for (int i = iSection + 1; i < lines.Count && !isSection(lines[i]); i++)
                    {
                        if (lines[i].Trim().Length > 0)
                        {
                            iInsert = i + 1;
                        }
                    }
                    lines.Insert(iInsert, strNewLine);
                }
            }
            writeLines(lines);
        }

        /// <summary>
        /// Remove a section and all its keys
        /// </summary>
        public void RemoveSection(string strSection)
        {
            List<string> lines = readLines();
            int iSection = findSection(lines, strSection);
            if (iSection < 0)
            {
                return;
            }
            int iEnd = iSection + 1;
            while (iEnd < lines.Count && !isSection(lines[iEnd]))
            {
                iEnd++;
            }
            lines.RemoveRange(iSection, iEnd - iSection);
            writeLines(lines);
        }

        private List<string> readLines()
        {
            if (!File.Exists(m_strPath))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(m_strPath));
        }

        private void writeLines(List<string> lines)
        {
            File.WriteAllLines(m_strPath, lines, new UTF8Encoding(false));
        }

        private static bool isSection(string strLine)
        {
            string strTrim = strLine.Trim();
            return strTrim.StartsWith("[") && strTrim.EndsWith("]");
        }

        private static int findSection(List<string> lines, string strSection)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (isSection(lines[i]))
                {
                    string strTrim = lines[i].Trim();
                    string strName = strTrim.Substring(1, strTrim.Length - 2).Trim();
                    if (string.Equals(strName, strSection, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private static int findKey(List<string> lines, string strSection, string strKey)
        {
            int iSection = findSection(lines, strSection);
            if (iSection < 0)
            {
                return -1;
            }
            for (int i = iSection + 1; i < lines.Count && !isSection(lines[i]); i++)
            {
                string strTrim = lines[i].Trim();
                if (strTrim.StartsWith(";") || strTrim.StartsWith("#"))
                {
                    continue;
                }
                int iEqual = strTrim.IndexOf('=');
                if (iEqual > 0 && string.Equals(strTrim.Substring(0, iEqual).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
