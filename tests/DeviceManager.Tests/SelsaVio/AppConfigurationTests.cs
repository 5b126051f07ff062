using System;
using System.IO;
using SelsaVio.Configuration;
using SyvoMex.Crypto;
using SyvoMex.Model.Users;
using Xunit;

namespace DeviceManager.Tests.SelsaVioTests
{
    public class AppConfigurationTests
    {
        /// <summary>
        /// At start SelsaVio makes the user signed in last current when the user keystore beside
        /// the program holds it; a login it does not hold, the administrator login among them,
        /// leaves the default user.
        /// </summary>
        [Fact]
        public void StartRestoresTheLastUserSignInKnowsElseKeepsTheDefaultUser()
        {
            SelsaVioFolder.run(startRestoresTheLastUser);
        }

        private static void startRestoresTheLastUser()
        {
            File.WriteAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                "<configuration><appSettings><add key=\"AdministratorUserLogin\" value=\"admin\" /></appSettings></configuration>");
            AppConfiguration configuration = AppConfiguration.getInstance();
            Keystore.addItem(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.keystore"), "alice", "pw", EnuUserType.Superuser);
            foreach (string strLogin in new[] { "bob", "admin" })
            {
                configuration.saveLastUser(strLogin);
                Assert.False(configuration.loadUser());
                Assert.Equal(AppConfiguration.DEFAULT_USER_LOGIN, configuration.CurrentUser.StrLogin);
            }

            configuration.saveLastUser("alice");
            Assert.True(configuration.loadUser());
            Assert.Equal("alice", configuration.CurrentUser.StrLogin);
            Assert.Equal(EnuUserType.Superuser, configuration.CurrentUser.ERole);
        }
    }
}
