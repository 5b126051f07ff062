/*
 * Converts between EntrySettings, whose lists may be null, and UiDisplayEntrySettings, which holds
 * each list as one string for the GUI and json. A null list is written as "None", and any other
 * list as its items each followed by ";". Reading back splits on ";" and drops empty pieces, so
 * "a;b;" gives a and b. An empty list is written as "" and reads back as an empty list, not null.
 */
using System;
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    public class WrapperEntrySettings
    {

        public static readonly string KEY_NONE_ENTRY = "None";
        public static readonly string KEY_SETTINGS_SEPARATOR = ";";

        /// <summary>
        /// Get the standalone, native entry parameter object.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static EntrySettings get(UiDisplayEntrySettings settings)
        {
            // The parameterless constructor runs before the initializer, so these values replace
            // its defaults; each list stays null wherever its string is "None".
            EntrySettings nfcSettings = new EntrySettings
            {
                bEntryDisplayedHexadecimal = settings.CheckHexadecimal,
                bEntryEditable = settings.CheckEditable,
                bEntryVisible = settings.CheckVisibility,
                eKeyDisplayType = settings.DisplayType,
                sSoftwareCoreKey = settings.SoftwareKey
            };

            // Equals is called on each of the four strings, so none of them may be null.
            if (!settings.AvailableTechnos.Equals(KEY_NONE_ENTRY))
            {
                nfcSettings.lAvailableTechnologies = new List<string>();
                // An item that itself contains ";" comes back as several entries.
                foreach (string item in settings.AvailableTechnos.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
                {
                    if (!item.Equals(string.Empty))
                    {
                        nfcSettings.lAvailableTechnologies.Add(item);
                    }
                }
            }

            if (!settings.DisplayUserItems.Equals(KEY_NONE_ENTRY))
            {
                nfcSettings.lDisplayedUserValues = new List<string>();
                foreach (string item in settings.DisplayUserItems.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
                {
                    if(!item.Equals(string.Empty))
                    {
                        nfcSettings.lDisplayedUserValues.Add(item);
                    }
                }
            }

            if (!settings.OriginalItems.Equals(KEY_NONE_ENTRY))
            {
                nfcSettings.lOriginalItems = new List<int>();
                foreach (string item in settings.OriginalItems.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
                {
                    int iResult = 0;
                    if (!item.Equals(string.Empty))
                    {
                        // Pieces that are not valid integers are skipped, so "1;x;3;" yields 1 and
                        // 3.
                        if(int.TryParse(item, out iResult))
                        {
                            nfcSettings.lOriginalItems.Add(iResult);
                        }
                    }
                }
            }

            if (!settings.Translations.Equals(KEY_NONE_ENTRY))
            {
                nfcSettings.lUserTranslations = new List<string>();
                foreach (string item in settings.Translations.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
                {
                    if (!item.Equals(string.Empty))
                    {
                        nfcSettings.lUserTranslations.Add(item);
                    }
                }
            }
            return nfcSettings;
        }

        /// <summary>
        /// Returns a list of setup used for the gui.
        /// This is easier to convert them to json.
        /// </summary>
        /// <param name="es"></param>
        /// <returns></returns>
        public static UiDisplayEntrySettings get(EntrySettings es)
        {
            UiDisplayEntrySettings ret = new UiDisplayEntrySettings
            {
                CheckHexadecimal = es.bEntryDisplayedHexadecimal,
                CheckEditable = es.bEntryEditable,
                CheckVisibility = es.bEntryVisible,
                DisplayType = es.eKeyDisplayType,
                SoftwareKey = es.sSoftwareCoreKey
            };

            // Null and empty lists must stay apart: null becomes "None", while an empty list
            // becomes "".
            if (es.lAvailableTechnologies == null)
            {
                ret.AvailableTechnos = KEY_NONE_ENTRY;
            }
            else
            {
                ret.AvailableTechnos = string.Empty;
                foreach (string item in es.lAvailableTechnologies)
                {
                    // Every item is followed by the separator, so ["BLE", "NFC"] becomes
                    // "BLE;NFC;"; the reverse get skips the empty piece after the last ";".
                    ret.AvailableTechnos += item + KEY_SETTINGS_SEPARATOR;
                }
            }

            if (es.lDisplayedUserValues == null)
            {
                ret.DisplayUserItems = KEY_NONE_ENTRY;
            }
            else
            {
                ret.DisplayUserItems = string.Empty;
                foreach (string item in es.lDisplayedUserValues)
                {
                    ret.DisplayUserItems += item + KEY_SETTINGS_SEPARATOR;
                }
            }

            if (es.lOriginalItems == null)
            {
                ret.OriginalItems = KEY_NONE_ENTRY;
            }
            else
            {
                ret.OriginalItems = string.Empty;
                foreach (int item in es.lOriginalItems)
                {
                    // Numbers are written with int.ToString and read back with int.TryParse, so 5
                    // and -2 give "5;-2;".
                    ret.OriginalItems += item.ToString() + KEY_SETTINGS_SEPARATOR;
                }
            }

            if (es.lUserTranslations == null)
            {
                ret.Translations = KEY_NONE_ENTRY;
            }
            else
            {
                ret.Translations = string.Empty;
                foreach (string item in es.lUserTranslations)
                {
                    ret.Translations += item + KEY_SETTINGS_SEPARATOR;
                }
            }
            return ret;
        }

    }
}
