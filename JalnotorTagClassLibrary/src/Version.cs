using System.Reflection;

namespace JalnotorTagClassLibrary
{
    /// <summary>
    /// The name and version of this library, as its assembly gives them.
    /// </summary>
    public static class Version
    {
        public static string getSoftwareName()
        {
            return typeof(Version).Assembly.GetName().Name;
        }

        public static string getVersion()
        {
            return typeof(Version).Assembly.GetName().Version.ToString();
        }
    }
}
