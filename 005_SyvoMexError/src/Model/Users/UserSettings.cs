using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace SyvoMex.Model.Users
{
    /// <summary>
    /// Settings of a user: dashboard items, CSV separator and startup resolution
    /// </summary>
    public class UserSettings
    {
        /// <summary>
        /// Startup size used when the resolution is missing or unreadable
        /// </summary>
        private const int I_DEFAULT_WIDTH = 1280;
        private const int I_DEFAULT_HEIGHT = 720;

        /// <summary>
        /// Dashboard items by name
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, UserSettingItem> MapDashboard { get; set; } = new Dictionary<string, UserSettingItem>();

        /// <summary>
        /// Dashboard items as written to the settings file
        /// </summary>
        [XmlArray("Dashboard")]
        public UserSettingItem[] ArrDashboard
        {
            get { return new List<UserSettingItem>(MapDashboard.Values).ToArray(); }
            set
            {
                MapDashboard.Clear();
                foreach (UserSettingItem item in value)
                    MapDashboard[item.PropertyName] = item;
            }
        }

        /// <summary>
        /// Separator of the CSV exports; empty means the exporter's own
        /// </summary>
        public string StrCsvSeparator { get; set; } = string.Empty;

        /// <summary>
        /// Startup resolution, as "width x height" (e.g. 1920x1080); the application ini holds it
        /// </summary>
        [XmlIgnore]
        public string StrUserResolution { get; set; } = string.Empty;

        public string getCsvSeparator()
        {
            return StrCsvSeparator ?? string.Empty;
        }

        public int getStartuptResolutionWidth()
        {
            return getResolution(0, I_DEFAULT_WIDTH);
        }

        public int getStartuptResolutionHeight()
        {
            return getResolution(1, I_DEFAULT_HEIGHT);
        }

        /// <summary>
        /// One of the two numbers of the resolution, or the default when it has not two numbers
        /// </summary>
        private int getResolution(int iIndex, int iDefault)
        {
            if (string.IsNullOrEmpty(StrUserResolution))
                return iDefault;
            MatchCollection numbers = Regex.Matches(StrUserResolution, "[0-9]+");
            if (numbers.Count != 2)
                return iDefault;
            return int.Parse(numbers[iIndex].Value);
        }

        /// <summary>
        /// Writes the settings to the given XML file
        /// </summary>
        /// <returns>true when written</returns>
        public bool serialize(string strFilePath)
        {
            return XmlFileTools.write(this, strFilePath);
        }

        /// <summary>
        /// Fills the settings from the given XML file; the resolution is left as it is
        /// </summary>
        /// <returns>true when read</returns>
        public bool deserialize(string strFilePath)
        {
            UserSettings read = XmlFileTools.read<UserSettings>(typeof(UserSettings), strFilePath);
            if (read == null)
                return false;
            MapDashboard = read.MapDashboard;
            StrCsvSeparator = read.StrCsvSeparator;
            return true;
        }
    }
}
