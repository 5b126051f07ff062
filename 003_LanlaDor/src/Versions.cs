/*
 * Builds version text for display and logs. The application name and file version are combined
 * with a build time read from the informational version. The library version and the service
 * version reported by the configuration are formatted as well.
 */
using LanlaDor.Properties;
using SyvoMex.Log;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace LanlaDor
{
    public class Versions
    {
        #region Version Name

        public static string getSoftwareVersion()
        {
            String strApplication = AppDomain.CurrentDomain.FriendlyName;
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            String versionDm = string.Format("{0} version : {1}", strApplication, fileVersionInfo.FileVersion);

            // A DateTime concatenated to a string uses its current-culture ToString(). When no
            // build stamp is found, default(DateTime) is appended.
            string revision = "." + Versions.GetLinkerTime(Assembly.GetExecutingAssembly());

            return versionDm + revision;
        }

        public static string getSoftwareVersionOnly()
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string revision = "." + Versions.GetLinkerTime(Assembly.GetExecutingAssembly());

            String version = fileVersionInfo.FileVersion;
            return version + revision;
        }

        /// <summary>
        /// Takes the text after "+build" in AssemblyInformationalVersion and parses it exactly as
        /// yyyyMMddHHmmss in the invariant culture. The prefix must not sit at index 0, and any
        /// text after the fourteen digits makes the parse fail. A missing attribute, a missing
        /// prefix or a failed parse all return default(DateTime).
        /// </summary>
        public static DateTime GetLinkerTime(Assembly assembly, TimeZoneInfo? target = null)
        {
            var attribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();

            if (attribute?.InformationalVersion != null)
            {
                const string BuildVersionMetadataPrefix = "+build";

                var value = attribute.InformationalVersion;
                var index = value.IndexOf(BuildVersionMetadataPrefix);
                if (index > 0)
                {
                    value = value.Substring(index + BuildVersionMetadataPrefix.Length);

                    DateTime result;
                    if (DateTime.TryParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    {
                        return result;
                    }
                }
            }
            return default;
        }

        public static String getCSharpLibraryVersion()
        {
            return string.Format("SyvoMex library version : {0}", SyvoMex.Version.getVersion());
        }


        /// <summary>
        /// Holds the last value passed to updateDmServiceVersion, starting as "Not Connected".
        /// </summary>
        private static string DeviceManagerVersion = "Not Connected";

        public static void updateDmServiceVersion(String version)
        {
            DeviceManagerVersion = version;
        }

        /// <summary>
        /// Asks the configuration for the service version. Any exception yields the N/A text
        /// instead of propagating.
        /// </summary>
        public static string getDmServiceVersion()
        {
            try
            {
                String versionDms = LanlaDor.Configuration.DmConfiguration.getInstance().getServiceVersion();
                return "Device Manager Service version : " + versionDms;
            }
            catch
            {
                return "Device Manager Service version : N/A";
            }
        }

        #endregion

    }
}
