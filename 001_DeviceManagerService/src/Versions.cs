/*
 * Static helpers report this process's friendly name and the file version of the running assembly.
 * updateServiceVersion stores the combined "name version : x" text in the service configuration
 * and turns any exception into false.
 */
using DeviceManagerService.Core.Configuration;

using System;
using System.Diagnostics;
using System.Reflection;

namespace DeviceManagerService
{
    public class Versions
    {
        public Versions()
        {

        }

        public static string getSoftwareName()
        {
            return AppDomain.CurrentDomain.FriendlyName;
        }

        /// <summary>
        /// Supplies the version used for the client information in the Bluetooth client-list
        /// refresh request.
        /// </summary>
        public static string getVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        public static string getFormattedSoftwareVersion()
        {
            string softwareName = AppDomain.CurrentDomain.FriendlyName;
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return string.Format("{0} version : {1}", softwareName, versionInfo.FileVersion);
        }

        public static bool updateServiceVersion()
        {
            try
            {
                string version = getFormattedSoftwareVersion();
                DmServiceConfiguration.getInstance().updateVersion(version);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
