/*
 * Converts between four forms: the fixed key strings of the left-menu functions, their localized
 * button labels, the EnuGuiAllowedFunction values, and the EnuAvailableTechno values for reader,
 * programmer and tag names. Every converter is a chain of comparisons that starts from a fallback,
 * either KEY_UNKNOWN or an Unknown enum value, and keeps that fallback when nothing matches.
 * Function keys and labels are compared exactly, while technology and tag names are compared
 * ignoring case. Five functions are mapped in each direction; Tools has a key constant but no
 * branch, so it converts to the fallback.
 */
using System;

namespace LanlaDor.Configuration
{
    public class ConfigurationKeys
    {
        #region Constants
        /// <summary>
        /// Turns a function key into the button label from the resources; the match is
        /// case-sensitive, so "programmers" returns KEY_UNKNOWN, and a null key throws.
        /// </summary>
        public static string getTranslatedLabelFromKeyFunction(string key)
        {
            string trad = ConfigurationKeys.KEY_UNKNOWN;

            if (key.Equals(ConfigurationKeys.KEY_PROGRAMMERS))
            {
                // The label comes from the resources for the current UI culture, so the same key
                // can give different text in different languages.
                trad = Properties.Resources.MenuLeft_Button_Programmers;
            }
            else if (key.Equals(ConfigurationKeys.KEY_READERS))
            {
                trad = Properties.Resources.MenuLeft_Button_Readers;
            }
            else if (key.Equals(ConfigurationKeys.KEY_TAGS))
            {
                trad = Properties.Resources.MenuLeft_Button_Tags;
            }
            else if (key.Equals(ConfigurationKeys.KEY_APPLICATION))
            {
                trad = Properties.Resources.MenuLeft_Button_ConnectedApp;
            }
            else if (key.Equals(ConfigurationKeys.KEY_PRODUCTION))
            {
                trad = Properties.Resources.MenuLeft_Button_Production;
            }

            // Returns KEY_UNKNOWN rather than null for unmatched keys, so callers always get a
            // displayable string.
            return trad;
        }

        /// <summary>
        /// Covers the same five functions as the key version, starting from the enum value; any
        /// other value, including Tools, yields KEY_UNKNOWN.
        /// </summary>
        public static string getTranslatedLabelEnu(Model.EnuGuiAllowedFunction e)
        {
            string trad = ConfigurationKeys.KEY_UNKNOWN;

            if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Programmers))
            {
                trad = Properties.Resources.MenuLeft_Button_Programmers;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Readers))
            {
                trad = Properties.Resources.MenuLeft_Button_Readers;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Tags))
            {
                trad = Properties.Resources.MenuLeft_Button_Tags;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Applications))
            {
                trad = Properties.Resources.MenuLeft_Button_ConnectedApp;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Production))
            {
                trad = Properties.Resources.MenuLeft_Button_Production;
            }

            return trad;
        }

        /// <summary>
        /// Return key based on translated word
        /// </summary>
        public static string getKeyFromTranslatedLabel(string translated)
        {
            // Labels are compared with the resource strings as they resolve at call time, so a
            // label produced under another UI language returns KEY_UNKNOWN. If two resources hold
            // the same text, the earlier branch decides the result.
            string trad = ConfigurationKeys.KEY_UNKNOWN;

            if (translated.Equals(Properties.Resources.MenuLeft_Button_Programmers))
            {
                trad = ConfigurationKeys.KEY_PROGRAMMERS;
            }
            else if (translated.Equals(Properties.Resources.MenuLeft_Button_Readers))
            {
                trad = ConfigurationKeys.KEY_READERS;
            }
            else if (translated.Equals(Properties.Resources.MenuLeft_Button_Tags))
            {
                trad = ConfigurationKeys.KEY_TAGS;
            }
            else if (translated.Equals(Properties.Resources.MenuLeft_Button_ConnectedApp))
            {
                trad = ConfigurationKeys.KEY_APPLICATION;
            }
            else if (translated.Equals(Properties.Resources.MenuLeft_Button_Production))
            {
                trad = ConfigurationKeys.KEY_PRODUCTION;
            }
            return trad;
        }

        public static LanlaDor.Model.EnuGuiAllowedFunction getEnuFromKey(string key)
        {
            // Feeding in KEY_UNKNOWN, as returned by the label converters, gives the Unknwon
            // value, so the two steps chain without a special case. Unlike the technology
            // converters, this match is case-sensitive.
            Model.EnuGuiAllowedFunction e = LanlaDor.Model.EnuGuiAllowedFunction.Unknwon;

            // Change language tag into key supported corresponding tag
            if (key.Equals(ConfigurationKeys.KEY_PROGRAMMERS))
            {
                e = Model.EnuGuiAllowedFunction.Programmers;
            }
            else if (key.Equals(ConfigurationKeys.KEY_READERS))
            {
                e = Model.EnuGuiAllowedFunction.Readers;
            }
            else if (key.Equals(ConfigurationKeys.KEY_TAGS))
            {
                e = Model.EnuGuiAllowedFunction.Tags;
            }
            else if (key.Equals(ConfigurationKeys.KEY_APPLICATION))
            {
                e = LanlaDor.Model.EnuGuiAllowedFunction.Applications;
            }
            else if (key.Equals(ConfigurationKeys.KEY_PRODUCTION))
            {
                e = LanlaDor.Model.EnuGuiAllowedFunction.Production;
            }

            return e;
        }

        /// <summary>
        /// The inverse of getEnuFromKey for the same five values; for those, converting a key to
        /// the enum and back returns the same key.
        /// </summary>
        public static string getKeyFromEnu(LanlaDor.Model.EnuGuiAllowedFunction e)
        {
            string strKey = ConfigurationKeys.KEY_UNKNOWN;

            // Change language tag into key supported corresponding tag
            if (e.Equals(Model.EnuGuiAllowedFunction.Programmers))
            {
                strKey = ConfigurationKeys.KEY_PROGRAMMERS;
            }
            else if (e.Equals(Model.EnuGuiAllowedFunction.Readers))
            {
                strKey = ConfigurationKeys.KEY_READERS;
            }
            else if (e.Equals(Model.EnuGuiAllowedFunction.Tags))
            {
                strKey = ConfigurationKeys.KEY_TAGS;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Applications))
            {
                strKey = ConfigurationKeys.KEY_APPLICATION;
            }
            else if (e.Equals(LanlaDor.Model.EnuGuiAllowedFunction.Production))
            {
                strKey = ConfigurationKeys.KEY_PRODUCTION;
            }

            return strKey;
        }

        /// <summary>
        /// Return enu corresponding to techno corresponding to the key
        /// </summary>
        public static LanlaDor.Model.EnuAvailableTechno getEnuFromName(string key)
        {
            // Both sides are lower-cased, so "NFC", "nfc" and "Nfc" all give Nfc; a null key
            // throws before any comparison.
            Model.EnuAvailableTechno techno = LanlaDor.Model.EnuAvailableTechno.Unknown;

            // Change language tag into key supported corresponding tag
            if ((key.Equals(ConfigurationKeys.KEY_PROGRAMMERS_NFC)) || (key.ToLower().Equals(ConfigurationKeys.KEY_PROGRAMMERS_NFC.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Nfc;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_PROGRAMMERS_MCHD)) || (key.ToLower().Equals(ConfigurationKeys.KEY_PROGRAMMERS_MCHD.ToLower())))
            {
                // The mchd name maps to the Radio value, whose enum name differs from the key.
                techno = LanlaDor.Model.EnuAvailableTechno.Radio;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_READERS_BLUETOOTH)) || (key.ToLower().Equals(ConfigurationKeys.KEY_READERS_BLUETOOTH.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_READERS_WIREPAS)) || (key.ToLower().Equals(ConfigurationKeys.KEY_READERS_WIREPAS.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Wirepas;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_READERS_MQTT)) || (key.ToLower().Equals(ConfigurationKeys.KEY_READERS_MQTT.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Mqtt;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_READERS_LORA)) || (key.ToLower().Equals(ConfigurationKeys.KEY_READERS_LORA.ToLower())))
            {
                // Lora is the last check; any other name, including tag names, stays Unknown.
                techno = LanlaDor.Model.EnuAvailableTechno.Lora;
            }

            return techno;
        }

        /// <summary>
        /// Return enu corresponding to techno corresponding to the key for specific tag
        /// </summary>
        public static LanlaDor.Model.EnuAvailableTechno getEnuFromTagName(string key)
        {
            // Every listed tag name maps to Bluetooth, so the method only separates known tag
            // names, which give Bluetooth, from all others, which give Unknown. Matching ignores
            // case, so "blue puck rht" gives Bluetooth.
            Model.EnuAvailableTechno techno = LanlaDor.Model.EnuAvailableTechno.Unknown;

            // Change language tag into key supported corresponding tag
            if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_ID)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_ID.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_T)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_T.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_RHT)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_RHT.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_MAG)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_MAG.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_MOV)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_MOV.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;

            }
            else if ((key.Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_ANG)) || (key.ToLower().Equals(ConfigurationKeys.KEY_TAG_BLUE_PUCK_ANG.ToLower())))
            {
                techno = LanlaDor.Model.EnuAvailableTechno.Bluetooth;
            }

            return techno;
        }

        /// <summary>
        /// Keys of the menu functions; these exact, case-sensitive strings are what the function
        /// converters match and return.
        /// </summary>
        public static readonly string KEY_PROGRAMMERS = "Programmers";
        public static readonly string KEY_READERS = "Readers";
        public static readonly string KEY_TAGS = "Tags";
        public static readonly string KEY_APPLICATION = "Applications";
        public static readonly string KEY_PRODUCTION = "Production";
        public static readonly string KEY_TOOLS = "Tools";
        /// <summary>
        /// Fallback returned by every string converter here when nothing matches; it is itself a
        /// key string, not a localized label.
        /// </summary>
        public static readonly string KEY_UNKNOWN = "Unknown function";


        /// <summary>
        /// Programmer technology names, matched ignoring case by getEnuFromName; nfc gives Nfc and
        /// mchd gives Radio.
        /// </summary>
        public static readonly string KEY_PROGRAMMERS_NFC = "nfc";
        public static readonly string KEY_PROGRAMMERS_MCHD = "mchd";

        /// <summary>
        /// Reader technology names, each mapped by getEnuFromName to the enum value of the same
        /// name.
        /// </summary>
        public static readonly string KEY_READERS_BLUETOOTH = "Bluetooth";
        public static readonly string KEY_READERS_WIREPAS = "Wirepas";
        public static readonly string KEY_READERS_MQTT = "Mqtt";
        public static readonly string KEY_READERS_LORA = "Lora";


        /// <summary>
        /// Tag model names recognized by getEnuFromTagName.
        /// </summary>
        public static readonly string KEY_TAG_BLUE_PUCK_ID = "Blue Puck ID";
        public static readonly string KEY_TAG_BLUE_PUCK_T = "Blue Puck T";
        public static readonly string KEY_TAG_BLUE_PUCK_RHT = "Blue Puck RHT";
        public static readonly string KEY_TAG_BLUE_PUCK_MAG = "Blue Puck MAG";
        public static readonly string KEY_TAG_BLUE_PUCK_MOV = "Blue Puck MOV";
        public static readonly string KEY_TAG_BLUE_PUCK_ANG = "Blue Puck ANG";

        /// <summary>
        /// Tool and production item names; none of the converters in this class match them.
        /// </summary>
        public static readonly string KEY_TOOLS_CONFIGURATION_DISPLAY = "Tools Map Display";
        public static readonly string KEY_TOOLS_FRAME_CUSTOM = "Tools Frame Custom";
        public static readonly string KEY_TOOLS_TAGSET_INC = "Tools Tagset Inc.";

        public static readonly string KEY_TOOLS_ELASON_BUILDER = "ELASON Builder";
        public static readonly string KEY_MASS_PRODUCE = "Mass Production";

        #endregion
    }
}
