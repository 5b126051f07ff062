using System;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// This class is used through the GUI.
    /// This is handy as working later with json rather than native c# object.
    /// </summary>
    public class UiDisplayEntrySettings
    {
        /// <summary>
        /// Flat, string-based copy of EntrySettings; WrapperEntrySettings converts between the two.
        /// </summary>
        public bool CheckVisibility { get; set; }

        public bool CheckEditable { get; set; }

        public bool CheckHexadecimal { get; set; }

        public string SoftwareKey { get; set; }

        public string Translations { get; set; }

        public string DisplayType { get; set; }

        public string OriginalItems { get; set; }

        public string DisplayUserItems { get; set; }

        public string AvailableTechnos { get; set; }

    }

    /// <summary>
    /// This class is used through the gui.
    /// </summary>
    public class UiDisplayFcItem
    {
        /// <summary>
        /// Plain row for the UI: position, name and value.
        /// </summary>
        public int Index { get; set; }

        public string Name { get; set; }


        public string Value { get; set; }
    }
}
