/*
 * Entry point that either runs the Windows service or installs or removes it. With no arguments,
 * Main hands a new DeviceManagerService to the service control manager. With arguments, the first
 * recognised install or remove switch launches installutil.exe through ManageServiceInstallUtil
 * and returns. ManageService builds the equivalent sc.exe create or delete command. Both helpers
 * start the tool hidden and capture its standard output, printing it if the tool finishes within
 * ten seconds.
 */
using DeviceManagerService.Core.Configuration;

using SyvoMex.Log;

using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Windows;

namespace DeviceManagerService
{
    static class Program
    {
        public const string SERVICE_NAME = "DeviceManagerService";
        public const string SERVICE_EXECUTABLE = "DeviceManagerService.exe";
        public const string SERVICE_DISPLAY_NAME = "Device Manager low layer service for JALNOTOR solution.";
        public static string LOGGER_NAME = "deviceManagerServiceLogger.log";

        static void Main(string[] args)
        {
            try
            {
                // Switches are compared in lower case, so -I or -Install also match. Arguments
                // matching no case are skipped, and if none match, Main ends without running the
                // service.
                if (args != null && args.Length > 0)
                {
                    foreach (string candidate in args)
                    {
                        switch (candidate.ToLower())
                        {
                            case "-i":
                            case "-install":
                                ManageServiceInstallUtil(true);
                                return;
                            case "-u":
                            case "-unistall":
                            case "-r":
                            case "-remove":
                                ManageServiceInstallUtil(false);
                                return;
                        }
                    }
                }
                else
                {
                    // ServiceBase.Run blocks until the service stops.
                    ServiceBase.Run(new ServiceBase[] { new DeviceManagerService() });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("an exception occurs when starting Visubank service");
                Console.WriteLine(ex.Message);
            }
        }

        // Installs or removes the service with sc.exe
        private static void ManageService(bool bInstall)
        {
            string exepath;

            // sc.exe expects each option as name= value with a space after the equals sign. start=
            // demand registers manual start, and binPath is this executable's current location.
            if (bInstall)
                exepath = string.Format("Create {0} type= own start= demand binPath= \"{1}\" DisplayName= \"{2}\"", SERVICE_NAME, System.Reflection.Assembly.GetExecutingAssembly().Location, SERVICE_DISPLAY_NAME);
            else
                exepath = string.Format("Delete {0}", SERVICE_NAME);

            try
            {
                string result = string.Empty;
                Process p = new Process();
                ProcessStartInfo psi = new ProcessStartInfo("sc.exe", exepath);
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.CreateNoWindow = true;
                p.StartInfo = psi;
                p.Start();

                // ReadToEnd blocks until the tool closes its output, so this finishes before the
                // ten-second wait begins.
                result = p.StandardOutput.ReadToEnd();

                // Wait 10 seconds
                p.WaitForExit(10000);
                if (p.HasExited == true)
                {
                    Console.WriteLine(result);
                }
                else
                {
                    // Close only releases this Process object; the tool itself is not stopped.
                    p.Close();
                    Console.WriteLine("Timed out waiting to install service");
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Console.WriteLine("Unable to locate sc.exe");
                Console.WriteLine(ex.Message);
            }
        }

        // Manage install/unistall of service 
        // thank to installUtil.exe.
        // Create the service from CLI with specified command
        // installUtil.exe /i DeviceManagerService.exe
        private static void ManageServiceInstallUtil(bool bInstall)
        {
            // The exepath variable is passed along as an argument

            string exepath;

            // Install passes just the executable name and removal prefixes it with /u; neither
            // argument includes a directory.
            if (bInstall)
                exepath = string.Format(SERVICE_EXECUTABLE);
            else
                exepath = string.Format(@"/u DeviceManagerService.exe");

            try
            {
                string result = string.Empty;
                Process p = new Process();
                ProcessStartInfo psi = new ProcessStartInfo("installutil.exe", exepath);
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.CreateNoWindow = true;
                p.StartInfo = psi;
                p.Start();

                result = p.StandardOutput.ReadToEnd();

                // Wait 10 seconds
                p.WaitForExit(10000);
                if (p.HasExited == true)
                {
                    Console.WriteLine(result);
                }
                else
                {
                    p.Close();
                    Console.WriteLine("Timed out waiting to install service");
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Console.WriteLine("Unable to locate sc.exe");
                Console.WriteLine(ex.Message);
            }
        }
    }
}
