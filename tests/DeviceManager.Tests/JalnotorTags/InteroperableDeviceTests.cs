using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class InteroperableDeviceTests
    {
        // flags, name "P T1", temperature 21.50 °C (0x0866), battery 3000 mV (0x0BB8), movement level 1 counter 513
        private const string PAYLOAD = "020106" + "05095020543" + "1" + "05166E2A6608" + "0516192AB80B" + "0616062A010102";

        [Fact]
        public void AdvertisementBecomesItsInteroperableJsonRecord()
        {
            JalnotorBaseData record = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, PAYLOAD);
            // The MAC, RSSI and provider are not in the advertisement, so they are set here before
            // the JSON round trip.
            record.identification.macaddress = "C0FFEE000001";
            record.rssi = -60;
            record.provider = new JalnotorProvider { baseServiceInfos = new MicroserviceInfos { hostname = "localhost" } };

            JalnotorBaseData read = new JalnotorBaseData();
            Assert.True(read.fromJson(record.toJson()));

            Assert.Equal("P T1", read.identification.localname);
            Assert.Equal(JalnotorTagTechno.Ble, read.techno);
            Assert.Equal(21.5, read.sensor.temperature.value);
            Assert.Equal(3000, read.diagnostic.batteryVoltage.value);
            Assert.Equal(513, read.sensor.movement.counter);
            // The raw hex payload is kept unchanged in the record.
            Assert.Equal(PAYLOAD, read.payload);
            // Classification follows the service data present: temperature is there, humidity is
            // not.
            Assert.True(AdvertisingTools.isThermometer(PAYLOAD));
            Assert.False(AdvertisingTools.isHumidity(PAYLOAD));
        }

        [Fact]
        public void BeaconIdentifiersAreRead()
        {
            // iBeacon layout: company 004C, type 02 with length 15, a 16-byte UUID, major, minor,
            // then the measured power byte.
            string ibeacon = "1AFF4C000215" + "0102030405060708090A0B0C0D0E0F10" + "0007" + "0009" + "C5";
            // Eddystone-UID layout: service AAFE, frame type 00, a ranging byte, a 10-byte
            // namespace, a 6-byte instance and two reserved bytes.
            string eddystone = "1516AAFE00EE" + "00112233445566778899" + "AABBCCDDEEFF" + "0000";
            JalnotorBaseData b = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, ibeacon + eddystone);

            Assert.Equal("0102030405060708090A0B0C0D0E0F10", b.identification.uuid);
            // Major and minor come back as decimal text, so 0x0007 reads "7".
            Assert.Equal("7", b.identification.major);
            Assert.Equal("9", b.identification.minor);
            Assert.Equal("00112233445566778899", b.identification.nid);
            Assert.Equal("AABBCCDDEEFF", b.identification.bid);
        }

        [Fact]
        public void TruncatedAdvertisementGivesNoRecord()
        {
            // The last structure announces 5 bytes but only 2 follow, so no record is made.
            Assert.Null(InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, "020106051650"));
            // An odd number of hex digits is rejected too.
            Assert.Null(InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, "02010"));
            Assert.False(new JalnotorBaseData().fromJson("not json"));
        }
    }
}
