using System.Reflection;
using System.Runtime.Versioning;

namespace SyvoMex
{
    /// <summary>
    /// Version of the SyvoMex library and framework it is built on
    /// </summary>
    public static class Version
    {
        /// <summary>
        /// Version of the SyvoMex assembly
        /// </summary>
        public static string getVersion()
        {
            return typeof(Version).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Framework the SyvoMex assembly targets, e.g. ".NETFramework,Version=v4.8"
        /// </summary>
        public static string getFramework()
        {
            return typeof(Version).Assembly.GetCustomAttribute<TargetFrameworkAttribute>().FrameworkName;
        }
    }
}
