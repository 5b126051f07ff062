using System.Collections.Generic;
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    public class ReadersTests
    {
        [Fact]
        public void TheMicroservicesFoundAreReadersOfTheirTechnology()
        {
            // The reader quick start opens the Readers page on the tab named as the microservice it offers
            List<ObjectMapItem> readers = DeviceController.getInstance().getReaders();
            // Each reader is named with the translated microservice name, so a lookup by tab name
            // finds it. It must also carry the matching technology.
            Assert.Contains(readers, r => r.StrObjectName == EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.BLUETOOTH) && r.EAssociatedtechno == EnuAvailableTechno.Bluetooth);
            Assert.Contains(readers, r => r.StrObjectName == EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.WIREPAS) && r.EAssociatedtechno == EnuAvailableTechno.Wirepas);
        }
    }
}
