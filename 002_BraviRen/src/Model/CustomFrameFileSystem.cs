using System.Collections.Generic;
using Newtonsoft.Json;

namespace BraviRen.Model
{
    /// <summary>
    /// List of the custom frame definition files the user registered, each under a name, as
    /// kept in the file FileConfiguration.getCustomFramePath() names.
    /// </summary>
    public class CustomFrameFileSystem
    {
        /// <summary>
        /// One registered custom frame definition file.
        /// </summary>
        public class CustomFrameFileSystemFiles
        {
            public string UserName { get; set; } = string.Empty;

            public string FilePath { get; set; } = string.Empty;

            /// <summary>
            /// Only active entries are shown and written back; not part of the file.
            /// </summary>
            [JsonIgnore]
            public bool IsActive { get; set; } = true;
        }

        public List<CustomFrameFileSystemFiles> Files { get; set; } = new List<CustomFrameFileSystemFiles>();

        /// <summary>
        /// Replaces the list with the one in the JSON text. Text that does not parse, or holds
        /// no list, leaves an empty list and returns false.
        /// </summary>
        public bool fromJson(string json)
        {
            try
            {
                CustomFrameFileSystem read = JsonConvert.DeserializeObject<CustomFrameFileSystem>(json);
                Files = read?.Files ?? new List<CustomFrameFileSystemFiles>();
                return read?.Files != null;
            }
            catch (JsonException)
            {
                Files = new List<CustomFrameFileSystemFiles>();
                return false;
            }
        }

        public string toJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
