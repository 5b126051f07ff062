using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DeviceManager.Tests.SelsaVioTests
{
    /// <summary>
    /// Runs a test of SelsaVio's classes as SelsaVio runs: in an application domain of its own whose
    /// base directory, where SelsaVio keeps SelsaVio.ini, users.keystore and SelsaVio.exe.config, is a
    /// new folder; the singletons (settings, NFC reader stand-in) start afresh there.
    /// </summary>
    public class SelsaVioFolder : MarshalByRefObject
    {
        private const string STR_BIN = "tests";

        /// <summary>
        /// Runs the test there, SelsaVio.ini holding strIni when it is given.
        /// </summary>
        public static void run(CrossAppDomainDelegate test, string strIni = null)
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "selsavio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            if (strIni != null) File.WriteAllText(Path.Combine(strFolder, "SelsaVio.ini"), strIni);
            AppDomain domain = AppDomain.CreateDomain("SelsaVio", null, new AppDomainSetup { ApplicationBase = strFolder, ConfigurationFile = Path.Combine(strFolder, "SelsaVio.exe.config") });
            domain.SetData(STR_BIN, AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                SelsaVioFolder runner = (SelsaVioFolder)domain.CreateInstanceFromAndUnwrap(typeof(SelsaVioFolder).Assembly.Location, typeof(SelsaVioFolder).FullName);
                string strFailure = runner.call(test);
                Assert.True(strFailure == null, strFailure);
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(strFolder, true);
            }
        }

        /// <summary>
        /// In the new domain: the assemblies are those beside the tests.
        /// </summary>
        public SelsaVioFolder()
        {
            string strBin = (string)AppDomain.CurrentDomain.GetData(STR_BIN);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new[] { ".dll", ".exe" }
                .Select(strExtension => Path.Combine(strBin, new AssemblyName(e.Name).Name + strExtension))
                .Where(File.Exists).Select(Assembly.LoadFrom).FirstOrDefault();
        }

        /// <summary>
        /// The failure of the test, as text (assertion exceptions do not cross domains); null when it passes.
        /// </summary>
        public string call(CrossAppDomainDelegate test)
        {
            try
            {
                test();
                return null;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
    }
}
