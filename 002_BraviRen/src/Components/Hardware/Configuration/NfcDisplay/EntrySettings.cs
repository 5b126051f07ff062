using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// The class will contain the settings for each entry directly linked to the software.
    /// </summary>
    public class EntrySettings
    {
        /// <summary>
        /// The key of the entry, must be unique, correspond to the values in json settings file.
        /// Example TagBleConstants.BLE_SERVICE_GENERIC_NAME_GAP_SERVICE_PROPERTIES_CONNECTIONSTATUS_KEY
        /// </summary>
        public string sSoftwareCoreKey { get; set; }

        /// <summary>
        /// Holds the user-facing names of the entry; the key-based constructors fill it with one
        /// localized name from the key.
        /// </summary>
        public List<string> lUserTranslations { get; set; }

        /// <summary>
        /// For each entry a given value is translated to something else.
        /// The list contains numerals values to display when the entry is a combobox display mode.
        /// </summary>
        public List<int> lOriginalItems { get; set; }

        /// <summary>
        /// Similar to the lOriginalItems, but contains custom string setup by the customer.
        /// </summary>
        public List<string> lDisplayedUserValues { get; set; }


        /// <summary>
        /// Can contain a subset or all of the available technologies for the given entry.
        /// </summary>
        public List<string> lAvailableTechnologies { get; set; }

        /// <summary>
        /// Indicate whether the entry will be displayed in hexadecimal or decimal mode.
        /// </summary>
        public bool bEntryDisplayedHexadecimal { get; set; }

        /// <summary>
        /// Indicate whether the entry will be editable or not.
        /// </summary>
        public bool bEntryEditable { get; set; }

        /// <summary>
        /// Indicate whether the entry will be displayed or not.
        /// </summary>
        public bool bEntryVisible { get; set; }

        /// <summary>
        /// Wether it is a checkbox, combobox or numeric value linked to the entry.
        /// </summary>
        public string eKeyDisplayType { get; set; }

        /// <summary>
        /// Initialize settings to default.
        /// </summary>
        public EntrySettings()
        {
            // Defaults are a visible, editable entry shown in decimal; every list stays null until
            // assigned.
            bEntryDisplayedHexadecimal = false;
            bEntryEditable = true;
            bEntryVisible = true;
        }

        /// <summary>
        /// Copy of an entry.
        /// </summary>
        /// <param name="entry"></param>
        public EntrySettings(EntrySettings entry)
        {
            bEntryVisible = entry.bEntryVisible;
            bEntryEditable = entry.bEntryEditable;
            bEntryDisplayedHexadecimal = entry.bEntryDisplayedHexadecimal;
            sSoftwareCoreKey = entry.sSoftwareCoreKey;
            eKeyDisplayType = entry.eKeyDisplayType;

            if(entry.lOriginalItems != null)
            {
                lOriginalItems = new List<int>();
                foreach (int item in entry.lOriginalItems)
                {
                    lOriginalItems.Add(item);
                }
            }

            if(entry.lDisplayedUserValues != null)
            {
                lDisplayedUserValues = new List<string>();
                foreach (string item in entry.lDisplayedUserValues)
                {
                    lDisplayedUserValues.Add(item);
                }
            }
            
            if(entry.lUserTranslations != null)
            {
                lUserTranslations = new List<string>();
                foreach (string item in entry.lUserTranslations)
                {
                    lUserTranslations.Add(item);
                }
            }

            if(entry.lAvailableTechnologies != null)
            {
                lAvailableTechnologies = new List<string>();
                foreach (string item in entry.lAvailableTechnologies)
                {
                    lAvailableTechnologies.Add(item);
                }
            }
        }

        /// <summary>
        /// The key is localized once at construction, so a later locale change does not update
        /// lUserTranslations.
        /// </summary>
        public EntrySettings(string key) : this()
        {
            sSoftwareCoreKey = key;
            lUserTranslations = new List<string>();
            lUserTranslations.Add(TagBleConstants.getLocalizedParameterName(sSoftwareCoreKey));
        }

        /// <summary>
        /// An empty technologies array leaves lAvailableTechnologies null rather than empty; a null
        /// array throws on Length.
        /// </summary>
        public EntrySettings(string key, string[] technologies):this()
        {
            sSoftwareCoreKey = key;
            lUserTranslations = new List<string>();
            lUserTranslations.Add(TagBleConstants.getLocalizedParameterName(sSoftwareCoreKey));

            if(technologies.Length > 0)
            {
                lAvailableTechnologies = new List<string>();
                foreach (string item in technologies)
                {
                    lAvailableTechnologies.Add(item);
                }
            }
        }

        /// <summary>
        /// this(key) already sets the key and its translation; this body sets them again and then
        /// sets visibility.
        /// </summary>
        public EntrySettings(string key, bool bVisible):this(key)
        {
            sSoftwareCoreKey = key;
            lUserTranslations = new List<string>();
            lUserTranslations.Add(TagBleConstants.getLocalizedParameterName(sSoftwareCoreKey));
            bEntryVisible = bVisible;
        }
    }

}
