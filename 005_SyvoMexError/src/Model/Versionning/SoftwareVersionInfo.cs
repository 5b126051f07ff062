namespace SyvoMex.Model.Versionning
{
    /// <summary>
    /// Latest version published for one software
    /// </summary>
    public class SoftwareVersionInfo
    {
        /// <summary>
        /// Name of the software
        /// </summary>
        public string softName { get; set; }

        /// <summary>
        /// Published version, e.g. "2.4.1"
        /// </summary>
        public string version { get; set; }
    }
}
