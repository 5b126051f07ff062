/*
 * Holds one display section's key, visibility, collapse and hexadecimal flags together with its
 * entries. It offers switches that set one display flag on every entry at once.
 */
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    public class SectionSettings
    {
        /// <summary>
        /// Key identifying the section
        /// </summary>
        public string SectionKey { get; set; }
        public string SectionDisplayUserValue { get; set; }
        public bool bIsSectionForcedHexadecimal { get; set; }
        public bool bDisplaySection { get; set; }
        public bool bSectionCollapsed { get; set; }

        /// <summary>
        /// Entries settings
        /// </summary>
        public List<EntrySettings> EntrySettings { get; set; }

        private void displayHexadecimal()
        {
            switchAllDiplayToHexadecimal(true);
        }

        private void displayDecimal()
        {
            switchAllDiplayToHexadecimal(false);
        }

        /// <summary>
        /// Sets the section's forced-hexadecimal flag and the same flag on each entry.
        /// EntrySettings must not be null, or the loop throws.
        /// </summary>
        public void switchAllDiplayToHexadecimal(bool bDisplayHexa)
        {
            bIsSectionForcedHexadecimal = bDisplayHexa;
            foreach (EntrySettings s in this.EntrySettings)
            {
                s.bEntryDisplayedHexadecimal = bDisplayHexa;
            }
        }

        /// <summary>
        /// Unlike the hexadecimal switch, this keeps no section-level flag for editability.
        /// </summary>
        public void switchAllDiplayEditable(bool bEditable)
        {
            foreach (EntrySettings s in this.EntrySettings)
            {
                s.bEntryEditable = bEditable;
            }
        }
    }
}
