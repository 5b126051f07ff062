using System;
using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Configuration
{
    /// <summary>
    /// What the per-technology tag factories share: the firmware versions they know, the key
    /// that names a firmware in a configuration's "info", and the default configuration of each.
    /// </summary>
    public abstract class TagVersionFactory
    {
        /// <summary>
        /// Known firmware versions, oldest first.
        /// </summary>
        protected abstract List<string> Versions { get; }

        /// <summary>
        /// Prefix of the firmware keys of this technology (key = prefix + version).
        /// </summary>
        protected abstract string KeyPrefix { get; }

        /// <summary>
        /// A configuration for the version with its default values, or null when the version is
        /// not known.
        /// </summary>
        public abstract object createInstance(string version);

        public List<string> getVersions()
        {
            return new List<string>(Versions);
        }

        public string getLastFirmwareVersion()
        {
            return Versions[Versions.Count - 1];
        }

        public string getFirmwareKey(string version)
        {
            return KeyPrefix + version;
        }

        /// <summary>
        /// The version a firmware key names, or null when the key is not one of this technology.
        /// </summary>
        public string getVersionFromKey(string key)
        {
            if (key == null || !key.StartsWith(KeyPrefix)) return null;
            return key.Substring(KeyPrefix.Length);
        }

        /// <summary>
        /// The configuration types (firmware keys) available for a version.
        /// </summary>
        public List<string> getVersionsNames(string version)
        {
            List<string> names = new List<string>();
            if (version != null && Versions.Contains(version)) names.Add(getFirmwareKey(version));
            return names;
        }

        /// <summary>
        /// The default JSON configuration of a configuration type (firmware key, or version).
        /// </summary>
        public string getDefaultJsonConfig(string name)
        {
            object tag = createInstance(getVersionFromKey(name) ?? name);
            return tag == null ? string.Empty : TagFactory.getInstance().getJson(tag);
        }

        /// <summary>
        /// The default JSON values of a configuration type: these configurations hold their
        /// values in the configuration itself, so there are none apart.
        /// </summary>
        public string getDefaultJsonValues(string name)
        {
            return string.Empty;
        }

        /// <summary>
        /// "major.minor" of a "major.minor.patch" version, the part that firmware releases of a
        /// same version share.
        /// </summary>
        public string getShortVersionForDummyBussinesMagager(string version)
        {
            if (version == null) return string.Empty;
            string[] parts = version.Split('.');
            return parts.Length >= 2 ? parts[0] + "." + parts[1] : version;
        }

        /// <summary>
        /// Compares two "a.b.c" versions.
        /// </summary>
        public static int compareVersions(string v1, string v2)
        {
            System.Version a, b;
            if (!System.Version.TryParse(v1 ?? string.Empty, out a) || !System.Version.TryParse(v2 ?? string.Empty, out b))
            {
                return string.Compare(v1, v2, StringComparison.Ordinal);
            }
            return a.CompareTo(b);
        }
    }
}
