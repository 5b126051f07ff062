using System.Collections.Generic;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Model.JalnotorTags.Bluetooth;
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
            Assert.Contains(readers, r => r.StrObjectName == EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.BLUETOOTH) && r.EAssociatedtechno == EnuAvailableTechno.Bluetooth);
            Assert.Contains(readers, r => r.StrObjectName == EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.WIREPAS) && r.EAssociatedtechno == EnuAvailableTechno.Wirepas);
        }

        [Fact]
        public void TheBleStatisticsGiveTheAddressOfTheDeviceHeard()
        {
            BleStatisticsData stats = new BleStatisticsData(new BleDevice { MacAdress = "01:23:45:67:89:AB", jalnotor_base_object_json = "{\"rssi\":-60}" });
            Assert.Equal("01:23:45:67:89:AB", stats.BleAdress);

            stats.update(new BleDevice { MacAdress = "01:23:45:67:89:AC", jalnotor_base_object_json = "{\"rssi\":-61}" });
            Assert.Equal("01:23:45:67:89:AC", stats.BleAdress);
        }

        [Fact]
        public void AnMqttServiceTakesASubscriptionRightAfterItsOpen()
        {
            // as the screens subscribe to a service the initialisation has just opened
            MqttService service = new MqttService { StrIpAdress = "127.0.0.1", ICommunicationPort = 0 };
            Assert.True(service.asyncOpen());
            try
            {
                service.asyncSubscribe();
                Assert.Equal(1, service.UiCounterCommunicationSubscribed);
            }
            finally
            {
                service.asyncClose();
            }
        }
    }
}
