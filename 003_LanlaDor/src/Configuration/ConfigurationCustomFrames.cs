/*
 * Names the ini section for custom frames; the constructor is empty and nothing here reads that
 * section.
 */
using LanlaDor.Model;
using LanlaDor.Model.Settings;
using SyvoMex.Log;
using SyvoMex.Tools.Files.Ini;

namespace LanlaDor.Configuration
{
    public class ConfigurationCustomFrames
    {
        private const string SECTION_CUSTOMFRAMES = "customframes";

        public ConfigurationCustomFrames()
        {

        }
    }
}
