using System;
using System.IO;
using LanlaDor.Configuration;
using LanlaDor.Model;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    public class DashboardSettingsTests
    {
        [Fact]
        public void TheShippedSettingsGiveEachDashboardRowItsTilesAndTheServiceAnAddress()
        {
            // The DeviceManager.ini shipped next to the program, which a new root folder receives
            string strIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DmConfiguration.FILE_MAIN_CONFIGURATION);

            ConfigurationDashboard dashboard = new ConfigurationDashboard(strIni);
            Assert.Equal(5, dashboard.LstrAvailableItems.Count);
            foreach (EnuGuiAllowedFunction row in dashboard.LstrAvailableItems)
            {
                Assert.NotEmpty(dashboard.getItemsPrKey(row.Value));
            }
            Assert.Equal(EnuAvailableTechno.Nfc, ConfigurationKeys.getEnuFromName(dashboard.getItemsPrKey(ConfigurationKeys.KEY_PROGRAMMERS)[0].Item1));

            // The start step connects to the service at this address when it runs
            global::LanlaDor.Model.Settings.ApplicationSettingItem service = new ConfigurationApplications(strIni).getSettings(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
            Assert.Equal("127.0.0.1", service.StrApplicationIpAdress);
            Assert.True(service.BDebugConnect);
        }
    }
}
