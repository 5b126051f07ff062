using System;
using System.Collections.Generic;
using System.IO;
using LanlaDor.Configuration;
using LanlaDor.Model;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    public class DashboardSettingsTests
    {
        [Fact]
        public void TheDashboardShowsTheConfiguredRowsInOrderWithTheirTiles()
        {
            // A unique temporary file keeps parallel runs apart.
            string strIni = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            // Rows are listed as section0 up to numsection-1. Items are listed as name0, with an
            // optional alias0.
            File.WriteAllText(strIni, "[dashboard]\nnumsection=2\nsection0=Tags\nsection1=Programmers\n" +
                "[tags]\nnumItems=1\ntags0=Blue Puck T\n[programmers]\nnumItems=1\nprogrammers0=nfc\nprogrammersalias0=NFC\n");

            ConfigurationDashboard dashboard = new ConfigurationDashboard(strIni);

            Assert.Equal(new List<EnuGuiAllowedFunction> { EnuGuiAllowedFunction.Tags, EnuGuiAllowedFunction.Programmers }, dashboard.LstrAvailableItems);
            // There is no Readers row, so the reader is unavailable.
            Assert.False(dashboard.isReaderAvailable());
            Assert.Equal(Tuple.Create("nfc", "NFC"), Assert.Single(dashboard.getItemsPrKey(ConfigurationKeys.KEY_PROGRAMMERS)));
            // An item without an alias still comes back as a pair.
            Assert.Equal("Blue Puck T", Assert.Single(dashboard.getItemsPrKey(ConfigurationKeys.KEY_TAGS)).Item1);
        }
    }
}
