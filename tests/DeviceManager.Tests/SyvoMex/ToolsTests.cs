using System.Globalization;
using System.Threading;
using SyvoMex.Model.Versionning;
using SyvoMex.Tools;
using SyvoMex.Tools.Network;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    public class ToolsTests
    {
        [Fact]
        public void DecimalsAreReadWithEitherSeparator()
        {
            // Culture is per thread. It is restored so later tests on this thread are unaffected.
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            try
            {
                foreach (string strCulture in new[] { "fr-FR", "en-US" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(strCulture);
                    // Comma and dot both parse as the decimal separator, whether the culture is
                    // fr-FR or en-US.
                    Assert.Equal(1.5, CultureToolbox.getDouble("1,5"));
                    Assert.Equal(1.5, CultureToolbox.getDouble("1.5"));
                    // Text that cannot be parsed gives 0.
                    Assert.Equal(0, CultureToolbox.getDouble("abc"));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void VersionsCompareFromMajorToRevision()
        {
            JALNOTORVersion local = new JALNOTORVersion() { major = 2, minor = 4, release = 1 };
            // Parts compare as numbers, not text: minor 10 is above 4.
            Assert.Equal(-1, local.compare(new JALNOTORVersion() { major = 2, minor = 10, release = 0 }));
            // Release decides before revision, so 1 beats 0 even against revision 9.
            Assert.Equal(1, local.compare(new JALNOTORVersion() { major = 2, minor = 4, release = 0, revision = 9 }));
            Assert.Equal(0, local.compare(new JALNOTORVersion() { major = 2, minor = 4, release = 1 }));
        }

        [Fact]
        public void OnlyFullIpAddressesPassTheNetworkRule()
        {
            Assert.True(NetworkRules.checkIpAddress("192.168.1.10"));
            // Only full dotted addresses pass. Short forms, host names and null give false.
            Assert.False(NetworkRules.checkIpAddress("10.1"));
            Assert.False(NetworkRules.checkIpAddress("localhost"));
            Assert.False(NetworkRules.checkIpAddress(null));
        }
    }
}
