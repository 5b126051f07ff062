using LanlaDor.Configuration;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionConfigurationTests
    {
        [Fact]
        public void TheShippedProductionIniIsReadToItsEnd()
        {
            ConfigurationProduction production = DmConfiguration.getInstance().CfgProduction;

            Assert.True(production.loadProductionConfiguration(production.getProductionInifilePath()));
            Assert.Equal("127.0.0.1", production.getHardwareConfiguration(ConfigurationProduction.KEY_HARDWARE_MS_BROKER_IP, null));
            Assert.Equal("80", production.getHardwareConfiguration(ConfigurationProduction.KEY_PRODUCTION_SERVER_PORT, null));
        }
    }
}
