using System;
using System.IO;
using SyvoMex.Crypto;
using SyvoMex.Model.Users;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    public class KeystoreTests
    {
        [Fact]
        public void KeystoreGivesBackStoredCredentialsOnly()
        {
            // The folder does not exist yet, so adding the first item has to create it.
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "users.keystore");
            // This is the second enum value, so the stored role differs from the default given to
            // "other".
            EnuUserType eRole = (EnuUserType)Enum.GetValues(typeof(EnuUserType)).GetValue(1);

            Assert.True(Keystore.addItem(strPath, "jdoe", "s3cret", eRole));
            Assert.True(Keystore.addItem(strPath, "other", "pw", default(EnuUserType)));

            Tuple<string, EnuUserType> credentials = Keystore.getUserCredentials(strPath, "jdoe");
            Assert.Equal("s3cret", credentials.Item1);
            Assert.Equal(eRole, credentials.Item2);
            Assert.Equal(string.Empty, Keystore.getPassword(strPath, "nobody"));
            // The file holds the password ciphered, never as plain text.
            Assert.DoesNotContain("s3cret", File.ReadAllText(strPath));

            Assert.True(Keystore.deleteItem(strPath, "jdoe"));
            Assert.Equal(string.Empty, Keystore.getPassword(strPath, "jdoe"));
            // Deleting one user leaves the other entries readable.
            Assert.Equal("pw", Keystore.getPassword(strPath, "other"));
        }

        [Fact]
        public void NfcSecureElementIsCipheredAndReadBack()
        {
            string strEntry = new NfcSecureElementItem("AABBCCDD", "EEFF").getCypheredEntry();
            // The ciphered entry carries neither field in clear, yet reads back to both.
            Assert.DoesNotContain("AABBCCDD", strEntry);

            NfcSecureElementItem item = new NfcSecureElementItem();
            item.updateFromCypheredItem(strEntry);
            Assert.Equal("AABBCCDD", item.Password);
            Assert.Equal("EEFF", item.Pack);
        }
    }
}
