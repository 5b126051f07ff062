using System;
using System.IO;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    /// <summary>
    /// The LanlaDor tests share the program's singletons (configuration, production, NFC reader
    /// stand-in), so they run one after the other, with the configuration root in a temporary
    /// folder set before the configuration is first read.
    /// </summary>
    [CollectionDefinition(NAME)]
    public class LanlaDorCollection : ICollectionFixture<LanlaDorRoot>
    {
        public const string NAME = "LanlaDor";
    }

    public class LanlaDorRoot
    {
        public string StrRoot { get; } = Path.Combine(Path.GetTempPath(), "lanlador-tests-" + Guid.NewGuid().ToString("N")) + "/";

        public LanlaDorRoot()
        {
            Directory.CreateDirectory(StrRoot);
            // The program's settings: the service application (LanlaDorClient tests give it the
            // test service's port).
            File.WriteAllText(StrRoot + "DeviceManager.ini", LanlaDorClient.ServiceClientTests.STR_SETTINGS);
            Environment.SetEnvironmentVariable("LANLADOR_ROOT_FOLDER", StrRoot);
        }
    }
}
