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
            // This uses the shared configuration singleton, hence the common collection.
            ConfigurationProduction production = DmConfiguration.getInstance().CfgProduction;

            // Loading returns true only when the whole file has been read.
            Assert.True(production.loadProductionConfiguration(production.getProductionInifilePath()));
        }
    }
}
