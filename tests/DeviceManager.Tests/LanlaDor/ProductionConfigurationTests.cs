using System;
using System.IO;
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
        }

        [Fact]
        public void EachHardwareVariantIsListedOnceWhateverItsVersionCount()
        {
            string strIni = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(strIni, "[state machines]\nnumTrustedStateMachines=0\n[automation]\nautomaticSelfTesting=0\n" +
                "[hardware]\nhardwareType=2\n" +
                "hardwareType0.Name=Bluetooth\nhardwareType0.Number=2\n" +
                "hardwareType0.Version0=1\nhardwareType0.ProductName0=Main Board\n" +
                "hardwareType0.Version1=2\nhardwareType0.ProductName1=Main Board\n" +
                "hardwareType1.Name=Wirepas\nhardwareType1.Number=0\n");
            ConfigurationProduction production = new ConfigurationProduction();

            Assert.True(production.loadProductionConfiguration(strIni));
            Assert.Equal(2, production.LAvailableHardware.Count);
            Assert.Equal(2, production.LAvailableHardware[0].LHardwareAvailable.Count);
            Assert.Empty(production.LAvailableHardware[1].LHardwareAvailable);
        }
    }
}
