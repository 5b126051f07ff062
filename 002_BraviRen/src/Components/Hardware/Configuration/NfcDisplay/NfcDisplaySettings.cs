using SyvoMex.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// Root of the display settings JSON, with one optional block per technology; a block left null
    /// is omitted when serialized.
    /// </summary>
    public class NfcDisplaySettings : IJson
    {
        /// <summary>
        /// Json version of this file.
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// Technologies settings
        /// </summary>
        public TechnologySettings bluetooth { get; set; }
        public TechnologySettings wirepas { get; set; }
        public TechnologySettings quuppa { get; set; }
        public TechnologySettings lora { get; set; }
        public TechnologySettings elason { get; set; }

        public NfcDisplaySettings()
        {
            
        }

        /// <summary>
        /// Version is always overwritten, but a technology block is replaced only when the source
        /// has one, so a partial JSON keeps the existing blocks for the missing technologies.
        /// Blocks are assigned by reference, not cloned.
        /// </summary>
        public void copy(NfcDisplaySettings settings)
        {
            version = settings.version;
            if (settings.bluetooth != null)
            {
                bluetooth = settings.bluetooth;
            }
            if (settings.wirepas != null)
            {
                wirepas = settings.wirepas;
            }
            if (settings.quuppa != null)
            {
                quuppa = settings.quuppa;
            }
            if (settings.lora != null)
            {
                lora = settings.lora;
            }
            if (settings.elason != null)
            {
                elason = settings.elason;
            }
        }

        /// <summary>
        /// Provide the local <see cref="TechnologySettings"/> corresponding to a specified technology.
        /// </summary>
        /// <param name="key">Corresponding to a technology</param>
        /// <returns>A <see cref="TechnologySettings"/> object containing all settings related to a specified technology</returns>
        public TechnologySettings getSettings(string key)
        {
            // Matching is on each block's technology value, not on the property name, and the
            // first match in this fixed order wins. A null key throws.
            if (bluetooth != null && key.Equals(bluetooth.technology))
            {
                return bluetooth;
            }
            if (wirepas != null && key.Equals(wirepas.technology))
            {
                return wirepas;
            }
            if (quuppa != null && key.Equals(quuppa.technology))
            {
                return quuppa;
            }
            if (lora != null && key.Equals(lora.technology))
            {
                return lora;
            }
            if (elason != null && key.Equals(elason.technology))
            {
                return elason;
            }
            return null;
        }

        /// <summary>
        /// Provide the local <see cref="SectionSettings"/> corresponding to specified key.
        /// </summary>
        /// <param name="key">Corresponding to a technology</param>
        /// <returns>The list of <see cref="SectionSettings"/> related to a specified technology</returns>
        public List<SectionSettings> getSections(string key)
        {
            TechnologySettings local = getSettings(key);
            if (local != null)
            {
                // This is the live list, so changes made through it change these settings.
                return local.settings;
            }
            return null;
        }

        /// <summary>
        /// Provide the local <see cref="SectionSettings"/> corresponding to specified key.
        /// <br>Both specified key and section must match.</br>
        /// </summary>
        /// <param name="key">Corresponding to a technology</param>
        /// <param name="section">Corresponding to a section</param>
        /// <returns>A <see cref="SectionSettings"/> object containing all settings related to a specified key and section</returns>
        public SectionSettings getSection(string key, string section)
        {
            TechnologySettings local = getSettings(key);
            if (local != null)
            {
                // A technology block with a null settings list throws here, unlike
                // TechnologySettings.getSection, which tolerates it.
                foreach (SectionSettings s in local.settings)
                {
                    // A section with a null SectionKey throws here.
                    if (s.SectionKey.Equals(section))
                    {
                        return s;
                    }
                }

                return null;
            }
            return null;
        }

        /// <summary>
        /// Provide the local <see cref="EntrySettings"/> corresponding to specified key, section and entry. All must match.
        /// </summary>
        /// <param name="key">Corresponding to a technology</param>
        /// <param name="section">Corresponding to a section</param>
        /// <param name="entry">Corresponding to an entry</param>
        public EntrySettings getEntry(string key, string section, string entry)
        {
            SectionSettings sectionSettings = getSection(key, section);
            if (sectionSettings != null)
            {
                foreach (EntrySettings s in sectionSettings.EntrySettings)
                {
                    // An entry with a null sSoftwareCoreKey throws here.
                    if (s.sSoftwareCoreKey.Equals(entry))
                    {
                        return s;
                    }
                }

                return null;
            }
            return null;
        }

        /// <summary>
        /// Provide the local <see cref="EntrySettings"/> corresponding to specified key and entry, searched in all sections.
        /// </summary>
        /// <param name="key">Corresponding to a technology</param>
        /// <param name="entry">Corresponding to an entry</param>
        public EntrySettings getEntry(string key, string entry)
        {
            // Sections are searched in list order, so when two sections share an entry key the
            // first one wins.
            List<SectionSettings> lSectionSettings = getSections(key);
            if (lSectionSettings != null)
            {
                foreach (var sectionSettings in lSectionSettings)
                {
                    foreach (var s in sectionSettings.EntrySettings)
                    {
                        if (s.sSoftwareCoreKey.Equals(entry))
                        {
                            return s;
                        }
                    }
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Load this instance from a serialized NFC display settings.
        /// </summary>
        /// <param name="json">The string instance to deserialize.</param>
        /// <returns>True if the deserialization succeeded</returns>
        public bool fromJson(string json)
        {
            try
            {
                // Deserializing "null" or an empty string yields null, so copy throws and this
                // returns false. Any parse error also returns false, and the instance is left
                // unchanged.
                this.copy(JsonConvert.DeserializeObject<NfcDisplaySettings>(json));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Provide the serialized version of a NFC display settings.
        /// </summary>
        /// <returns>Serialized file</returns>
        public string toJson()
        {
            // Nulls are skipped, so absent technology blocks do not show up as explicit null
            // fields.
            return JsonConvert.SerializeObject(this, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
