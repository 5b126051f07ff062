using System.IO;
using LanlaDor.Configuration;
using LanlaDor.Tools;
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
        }

        [Fact]
        public void ProfileAndSettingsSavedAreReadBackForTheLastUser()
        {
            // A first start on a fresh root takes the default user
            DmConfiguration dm = DmConfiguration.getInstance();
            ConfigurationUser cfg = dm.CfgUser;
            Assert.Equal(DmConfiguration.KEY_DEFAULT_USER, cfg.getCurrentUserLogin());

            // Enrolled as the enrolment wizard saves a user, then signed in as the login page does
            ExtendedUser carol = new ExtendedUser() { StrLogin = "carol", StrUserPassword = "old", ERole = EnuUserType.Developer };
            Assert.True(UsersToolbox.updateUser(carol));
            Assert.True(carol.serialize(dm.StrUsersFolder + "carol/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG));
            Assert.True(dm.isValidUser("carol", "old"));
            Assert.True(cfg.loadCurrentUser("carol"));

            // Saved as the profile page saves it (a new user of the page's fields, without role)
            // and as the settings page does: into the current user's folder
            ExtendedUser profile = new ExtendedUser() { StrLogin = "carol", StrCity = "Lyon", StrUserPassword = "new" };
            Assert.True(profile.serialize(cfg.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG));
            cfg.CurrentSettings.StrCsvSeparator = ";";
            Assert.True(cfg.CurrentSettings.serialize(cfg.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_SETTINGS_CONFIGURATION));

            // The next sign-in takes the new password only and keeps the role
            Assert.False(dm.isValidUser("carol", "old"));
            Assert.True(dm.isValidUser("carol", "new"));
            Assert.True(cfg.loadCurrentUser("carol"));
            Assert.Equal(EnuUserType.Developer, cfg.CurrentUser.ERole);

            // The next start reads the last user back
            ConfigurationUser read = new ConfigurationUser(dm.StrRootFolder + DmConfiguration.FILE_MAIN_CONFIGURATION, dm.getUserKeystore(), dm.StrUsersFolder);
            Assert.Equal("carol", read.getCurrentUserLogin());
            Assert.Equal("Lyon", read.CurrentUser.StrCity);
            Assert.Equal("new", read.CurrentUser.StrUserPassword);
            Assert.Equal(EnuUserType.Developer, read.CurrentUser.ERole);
            Assert.Equal(";", read.CurrentSettings.StrCsvSeparator);

            // Sign-out goes back to the default user
            Assert.True(cfg.loadDefaultUser());
            Assert.Equal(DmConfiguration.KEY_DEFAULT_USER, cfg.getCurrentUserLogin());
            Assert.Equal(EnuUserType.None, cfg.CurrentUser.ERole);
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
