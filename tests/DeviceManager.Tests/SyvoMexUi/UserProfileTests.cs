using System;
using System.IO;
using SyvoMex.Model.Users;
using Xunit;

namespace DeviceManager.Tests.SyvoMexUiTests
{
    public class UserProfileTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own instance and folder. Dispose removes the folder with everything
        /// in it.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "syvomex-ui-" + Guid.NewGuid().ToString("N"));

        public UserProfileTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        [Fact]
        public void SettingsFileKeepsDashboardAndSeparatorButNotTheIniResolution_UnreadableResolutionGivesDefault()
        {
            string strPath = Path.Combine(m_strFolder, "user_settings.xml");
            // The resolution set here is not written to the file.
            UserSettings saved = new UserSettings() { StrCsvSeparator = "|", StrUserResolution = "800x600" };
            saved.MapDashboard.Add("Tags", new UserSettingItem() { PropertyName = "Tags", BVisibleState = true, IndexDisplay = 2 });
            Assert.True(saved.serialize(strPath));

            // The file carries no resolution, so the value set before deserializing stays. Spaces
            // around the x are accepted.
            UserSettings read = new UserSettings() { StrUserResolution = "1920 x 1080" };
            Assert.True(read.deserialize(strPath));

            Assert.Equal("|", read.getCsvSeparator());
            Assert.True(read.MapDashboard["Tags"].BVisibleState);
            Assert.Equal(2, read.MapDashboard["Tags"].IndexDisplay);
            Assert.Equal(1920, read.getStartuptResolutionWidth());
            Assert.Equal(1080, read.getStartuptResolutionHeight());
            // A missing file makes deserialize return false.
            Assert.False(read.deserialize(Path.Combine(m_strFolder, "missing.xml")));

            // an unreadable resolution gives the default size
            read.StrUserResolution = "fullscreen";
            // The default is 1280 by 720.
            Assert.Equal(1280, read.getStartuptResolutionWidth());
            Assert.Equal(720, read.getStartuptResolutionHeight());
        }

        [Fact]
        public void ProfileFileKeepsTheProfileButNeverThePasswordNorTheRole()
        {
            string strPath = Path.Combine(m_strFolder, "user_profile.xml");
            // The password and the role must never reach the profile file.
            ExtendedUser saved = new ExtendedUser() { StrLogin = "jdoe", StrUserPassword = "secret", StrCity = "Lyon", ERole = EnuUserType.Developer };
            Assert.True(saved.serialize(strPath));
            Assert.DoesNotContain("secret", File.ReadAllText(strPath));
            Assert.DoesNotContain("Developer", File.ReadAllText(strPath));

            // Deserializing leaves the password as it was, because the password lives in the
            // keystore.
            ExtendedUser read = new ExtendedUser() { StrUserPassword = "from keystore" };
            Assert.True(read.deserialize(strPath));
            Assert.Equal("jdoe", read.StrLogin);
            Assert.Equal("Lyon", read.StrCity);
            Assert.Equal("from keystore", read.StrUserPassword);
        }

        [Fact]
        public void RoleNamesMapBackAndOnlyAdministratorsGiveOtherRoles()
        {
            // Every role's translated name maps back to the same role.
            foreach (EnuUserType eRole in Enum.GetValues(typeof(EnuUserType)))
                Assert.Equal(eRole, UserRoles.getRole(UserRoles.getTranslatedString(eRole)));
            // An unknown name maps to None.
            Assert.Equal(EnuUserType.None, UserRoles.getRole("unknown"));

            // An operator can assign only the operator role.
            Assert.Equal(new[] { UserRoles.getTranslatedString(EnuUserType.OPERATOR) }, UserRoles.getTranslatedRoles(EnuUserType.OPERATOR));
            // Administrators cannot hand out the superuser role.
            Assert.DoesNotContain(UserRoles.getTranslatedString(EnuUserType.Superuser), UserRoles.getTranslatedRoles(EnuUserType.Administrator));
            Assert.Contains(UserRoles.getTranslatedString(EnuUserType.Superuser), UserRoles.getTranslatedRoles(EnuUserType.Superuser));
            // A superuser can assign every role but one, its own included.
            Assert.Equal(Enum.GetValues(typeof(EnuUserType)).Length - 1, UserRoles.getTranslatedRoles(EnuUserType.Superuser).Count);
        }
    }
}
