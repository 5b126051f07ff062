using System.Collections.Generic;

namespace SyvoMex.Model.Versionning
{
    /// <summary>
    /// Latest versions published for the softwares
    /// </summary>
    public class SoftwareVersionsInfos
    {
        public List<SoftwareVersionInfo> softwareInfos { get; set; } = new List<SoftwareVersionInfo>();
    }
}
