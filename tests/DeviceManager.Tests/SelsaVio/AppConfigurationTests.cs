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
        /// At start SelsaVio makes the user signed in last current when sign-in knows it (the user
        /// keystore beside the program); a login sign-in does not know leaves the default user.
        /// </summary>
        [Fact]
        public void StartRestoresTheLastUserSignInKnowsElseKeepsTheDefaultUser()
        {
            string strKeystore = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.keystore");
            AppConfiguration configuration = AppConfiguration.getInstance();
            try
            {
                Keystore.addItem(strKeystore, "alice", "pw", EnuUserType.Superuser);
                configuration.saveLastUser("bob");
                Assert.False(configuration.loadUser());
                Assert.Equal(AppConfiguration.DEFAULT_USER_LOGIN, configuration.CurrentUser.StrLogin);

                configuration.saveLastUser("alice");
                Assert.True(configuration.loadUser());
                Assert.Equal("alice", configuration.CurrentUser.StrLogin);
                Assert.Equal(EnuUserType.Superuser, configuration.CurrentUser.ERole);
            }
            finally
            {
                File.Delete(strKeystore);
                configuration.saveLastUser(string.Empty);
            }
        }
    }
}
