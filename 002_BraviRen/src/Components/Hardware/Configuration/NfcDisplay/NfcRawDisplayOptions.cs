/*
 * Turns a hex string read from a tag into display text, choosing the form from display_type
 * through the single entry point update. Sector mode cuts the hex into 8-digit rows and labels the
 * first four. Elason mode slices the region between byte-aligned markers, parses it and prints the
 * TLV tree one tab-separated line per node. Any other value falls through to raw mode, which puts
 * User_Separator after each byte. An exception in any mode comes back as an error message string
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using SyvoMex.Tools;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    public class NfcRawDisplayOptions
    {
        public enum NfcDisplayType
        {
            raw,
            sector,
            elason
        }

        public static readonly string DEFAULT_USER_SEP = "-";
       
        public NfcDisplayType display_type = NfcDisplayType.raw;
        public string User_Separator = DEFAULT_USER_SEP;

        public NfcRawDisplayOptions(){}

        public NfcRawDisplayOptions(NfcRawDisplayOptions options)
        {
            User_Separator = options.User_Separator;
            display_type = options.display_type;
        }




        /// <summary>
        /// Yields only whole chunks, length / chunkSize of them, so a 20-digit string with chunk
        /// size 8 gives two rows and the last 4 digits are not returned.
        /// </summary>
        static IEnumerable<string> Split(string str, int chunkSize)
        {
            return Enumerable.Range(0, str.Length / chunkSize)
                .Select(i => str.Substring(i * chunkSize, chunkSize));
        }

        /// <summary>
        /// Reads two hex digits from each even offset, so "4142" gives {0x41, 0x42}; the input
        /// needs an even length, because an odd one leaves a final one-digit Substring that throws.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Finds the first (or last) occurrence of pattern that starts on a byte boundary (even offset).
        /// </summary>
        private static int AlignedIndexOf(string hex, string pattern, bool last)
        {
            int i = last ? hex.LastIndexOf(pattern) : hex.IndexOf(pattern);
            // An odd index would start in the middle of a byte, so the search moves on until it
            // finds an even index; 0 (aligned) and -1 (not found) both end the loop. Example:
            // "F0011A0011" with "0011" first hits 1, then the search from 2 hits 6, which is
            // returned.
            while (i > 0 && i % 2 != 0)
            {
                // The forward search restarts one past the odd hit; the backward search starts at
                // i + pattern.Length - 2, so the match at the odd hit no longer fits and only
                // earlier matches are found.
                i = last ? hex.LastIndexOf(pattern, i + pattern.Length - 2) : hex.IndexOf(pattern, i + 1);
            }
            return i;
        }

        public string update(string config)
        {
            string result = string.Empty;
            try
            {
                if (display_type.Equals(NfcDisplayType.sector))
                {
                    //The config string is 
                    //UID0 - UID2
                    //UID3 - UID6
                    //CFG0 - 1, LOCK0 - 1
                    //CC0   - CC3
                    //rest until the end
                    //a string of 16x8.
                    int index = 0;
                    // Each 8-digit item is one 4-byte row; rows 0 to 3 get fixed labels, and later
                    // rows show their bytes as ASCII between bars, so "41424344" becomes "|ABCD|".
                    foreach (string item in Split(config, 8))
                    {
                        // Puts a space after every two digits: "04A1B2C3" becomes "04 A1 B2 C3 ".
                        string valMasked = Regex.Replace(item, @".{2}", "$0 ");
                        string fin = string.Empty;
                        
                        if (index == 0)
                        {
                            fin = "(UID0 - UID2)";
                        }
                        else if (1 == index)
                        {
                            fin = ("(UID3 - UID6)");
                        }
                        else if (2 == index)
                        {
                            fin = ("(CFG0 - CFG1, LOCK0 - LOCK1)");
                        }
                        else if (3 == index)
                        {
                            fin = ("(CC0 - CC3)");
                        }
                        else
                        {
                            fin = valMasked.Replace(" ", "");
                            byte[] valArray = StringToByteArray(fin);
                            fin = $"|{Encoding.ASCII.GetString(valArray)}|";
                        }
                        result += $"[{index.ToString("000")}] * {valMasked} {fin} " + "\r\n";
                        index++;
                    }
                    return result;
                }

                if(display_type.Equals(NfcDisplayType.elason))
                {

                    //config must contain a FE tag
                    int indexOf0011 = AlignedIndexOf(config, "0011", false);
                    int indexOfFE = AlignedIndexOf(config, "FE", true);

                    // Parses from the first aligned "0011" up to, but not including, the last
                    // aligned "FE". If either marker is missing, or FE comes first, Substring gets
                    // a negative argument and throws, which the catch below reports.
                    ElasonTlv readData = ElasonParser.get(ConversionTools.ToByteArray(config.Substring(indexOf0011, indexOfFE - indexOf0011)), JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.EnuIdentifiantsLevel.ID2);

                    result = StringifyElasonRecurse(readData);
                    return result;
                }
                
                 
                // Each pair of characters is replaced by itself plus the separator, so "A1B2" with
                // "-" gives "A1-B2-", trailing separator included; a lone last digit stays as it
                // is.
                string replacer = string.Format("$0{0}", User_Separator);
                result = Regex.Replace(config, @".{2}", replacer);

            }
            catch (Exception e)
            {
                result = "Oups, your configuration generate the following exception ;( : " + e.Message + " ";
            }

            return result;
        }

        string StringifyElasonItem(ElasonTlv startTlv)
        {
            string lengthAsHexa = ConversionTools.ByteArrayToString(startTlv.length.rawvalue);
            string valueAsHexa = string.Empty;
            
            // The CRC text is set first, but when the tag's type id prints as "id2" the value's
            // hex replaces it; fields are type id, friendly name, length bytes and value, split by
            // tabs.
            if(startTlv.crc != 0)
            {
                valueAsHexa = startTlv.crc.ToString("X2") + " (CRC)";
            }

            if(startTlv.tag.typeid.ToString().ToLower().Equals("id2"))
            {
                valueAsHexa = ConversionTools.ByteArrayToString(startTlv.value);
            }

            return $"{startTlv.tag.typeid}\t{startTlv.tag.friendlyname}\t{lengthAsHexa}\t{valueAsHexa}\r\n";
        }

        string StringifyElasonRecurse(ElasonTlv startTlv, string fromString = "")
        {
            string ss = fromString;

            // Builds the text depth first: a node's line comes before its children's, and each
            // child receives the text so far and returns it extended. A root with children A and B
            // yields root, then A and its subtree, then B.
            if (startTlv.content.Count <= 0)
            {
                fromString += StringifyElasonItem(startTlv);
                return fromString;
            }
            
            ss += StringifyElasonItem(startTlv);

            foreach (var item in startTlv.content)
            {
                ss = StringifyElasonRecurse(item, ss);
            }
            return ss;
        }
        
    }
}
