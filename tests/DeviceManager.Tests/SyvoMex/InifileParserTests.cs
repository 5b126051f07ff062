using System;
using System.IO;
using SyvoMex.Tools.Files.Ini;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    public class InifileParserTests
    {
        [Fact]
        public void WrittenValuesAreReadBackAndOtherLinesKept()
        {
            // A fresh file per run keeps tests from reading each other's values.
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllLines(strPath, new[] { "; service settings", "[ServerConfiguration]", "ServerIpAdress = 127.0.0.1", "", "[Other]", "Key=1" });

            InifileParser writer = new InifileParser(strPath);
            writer.write("ServerConfiguration", "EnrollmentPort", 31001);
            writer.write("Users", "lastUser", "jdoe");

            // A second parser reads the file anew, so the values must have reached the disk.
            InifileParser reader = new InifileParser(strPath);
            Assert.Equal(31001, reader.getInteger("ServerConfiguration", "EnrollmentPort"));
            // Section and key names match without regard to case.
            Assert.Equal("127.0.0.1", reader.get("serverconfiguration", "serveripadress"));
            Assert.Equal("jdoe", reader.get("Users", "lastUser"));
            Assert.Equal(1, reader.getInteger("Other", "Key"));
            // Comment lines before the first section survive the rewrite.
            Assert.StartsWith("; service settings", File.ReadAllText(strPath));
        }

        [Fact]
        public void MissingOrNonIntegerValuesAndRemovedSections()
        {
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            // The file does not exist yet. Reads give an empty string or null instead of failing.
            InifileParser parser = new InifileParser(strPath);
            Assert.Equal(string.Empty, parser.get("User", "lastUser"));
            Assert.Null(parser.getInteger("User", "count"));

            parser.write("StateMachines", "count", 2);
            parser.write("StateMachines", "name0", "abc");
            parser.write("User", "lastUser", "x");
            // A value that is not a number gives null rather than throwing.
            Assert.Null(parser.getInteger("StateMachines", "name0"));
            Assert.Equal(5, parser.getInteger("User", "missing", 5));

            // Removing one section leaves the others in the file.
            parser.RemoveSection("StateMachines");
            Assert.Null(parser.getInteger("StateMachines", "count"));
            Assert.Equal("x", parser.get("User", "lastUser"));
        }
    }
}
