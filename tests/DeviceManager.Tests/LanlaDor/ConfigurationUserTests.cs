using System.IO;
using LanlaDor.Configuration;
using SyvoMex.Crypto;
using SyvoMex.Model.Users;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    [Collection(LanlaDorCollection.NAME)]
    public class ConfigurationUserTests
    {
        private readonly string m_strRoot;

        public ConfigurationUserTests(LanlaDorRoot root)
        {
            m_strRoot = root.StrRoot + "cfguser/";
            Directory.CreateDirectory(m_strRoot + "Users/alice");
        }

        [Fact]
        public void ProfileAndSettingsSavedAreReadBackForTheLastUser()
        {
            string strIni = m_strRoot + "DeviceManager.ini";
            string strKeystore = m_strRoot + "users.ks";
            File.WriteAllText(strIni, "[user]\r\nlastusername=alice\r\n");
            Assert.True(Keystore.addItem(strKeystore, "alice", "secret", EnuUserType.User));

            // Saved as the profile and settings pages save them: into the current user's folder.
            ConfigurationUser cfg = new ConfigurationUser(strIni, strKeystore, m_strRoot + "Users/");
            cfg.CurrentUser.StrFirstName = "Alice";
            cfg.CurrentUser.StrCity = "Lyon";
            Assert.True(cfg.CurrentUser.serialize(cfg.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG));
            cfg.CurrentSettings.StrCsvSeparator = ";";
            Assert.True(cfg.CurrentSettings.serialize(cfg.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_SETTINGS_CONFIGURATION));

            ConfigurationUser read = new ConfigurationUser(strIni, strKeystore, m_strRoot + "Users/");
            Assert.Equal("alice", read.getCurrentUserLogin());
            Assert.Equal("Alice", read.CurrentUser.StrFirstName);
            Assert.Equal("Lyon", read.CurrentUser.StrCity);
            Assert.Equal("secret", read.CurrentUser.StrUserPassword);
            Assert.Equal(EnuUserType.User, read.CurrentUser.ERole);
            Assert.Equal(";", read.CurrentSettings.StrCsvSeparator);
        }

        [Fact]
        public void AMissingLastUserFallsBackToTheDefaultUser()
        {
            string strIni = m_strRoot + "fallback.ini";
            Directory.CreateDirectory(m_strRoot + "Users/" + DmConfiguration.KEY_DEFAULT_USER);
            File.WriteAllText(strIni, "[user]\r\nlastusername=bob\r\n");

            ConfigurationUser cfg = new ConfigurationUser(strIni, m_strRoot + "users.ks", m_strRoot + "Users/");

            Assert.Equal(DmConfiguration.KEY_DEFAULT_USER, cfg.getCurrentUserLogin());
        }
    }
}
