/*
 * Groups one technology's sections and lets callers look one up by key to set its collapsed or
 * visible flag.
 */
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    public class TechnologySettings
    {
        public string technology { get; set; }
        public List<SectionSettings> settings { get; set; }
        public bool bOverrideJalnotorSection { get; set; }

        /// <summary>
        /// An unknown key leaves everything unchanged, and the same holds for visibleState.
        /// </summary>
        public void collapsedState(string sectionKey, bool state)
        {
            SectionSettings s = getSection(sectionKey);
            if (s != null)
            {
                s.bSectionCollapsed = state;
            }
        }

        public void visibleState(string sectionKey, bool visible)
        {
            SectionSettings s = getSection(sectionKey);
            if (s != null)
            {
                s.bDisplaySection = visible;
            }
        }

        /// <summary>
        /// A linear search that returns the first section whose SectionKey equals the key exactly.
        /// It returns null when settings is null or nothing matches.
        /// </summary>
        public SectionSettings getSection(string key)
        {
            if (settings != null)
            {
                foreach (SectionSettings s in settings)
                {
                    if (s.SectionKey.Equals(key))
                    {
                        return s;
                    }
                }
            }
            return null;
        }
    }
}
