using System;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames.Wrapper;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class CustomFrameTests
    {
        /// <summary>
        /// Each field is name:type with an optional scale and unit, and fields are separated by
        /// semicolons.
        /// </summary>
        private const string BUFFER = "temperature:i16:0.01:°C;humidity:u8;serial:hex3";

        [Fact]
        public void CustomFrameIsSavedReadAndDecodesAnAdvertisement()
        {
            FrameCustomConfiguration saved = new FrameCustomConfiguration { version = "1", format = 2L, type = 1L, buffer = BUFFER, infos = FramecustomWrapper.unwrap(BUFFER) };
            FrameCustomConfiguration read = new FrameCustomConfiguration();
            // The JSON round trip must keep both the buffer and its parsed fields.
            Assert.True(read.fromJson(saved.toJson()));
            Assert.Contains(new Tuple<int, string>(20, "09ff"), CustomFrameParser.GetCustomFrameLength(OutputPayloadWrapper.wrap(read.infos)));

            // manufacturer data: company 0x0A0B, then temperature -12.34 (0xFB2E), humidity 55, serial ABCDEF
            string payload = "02010609FF0B0AFB2E37ABCDEF";
            JalnotorBaseData data = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, payload, read.buffer);

            // The 0.01 scale yields a double, so the value is compared to six decimals.
            Assert.Equal(-12.34, data.sensor.temperature.value, 6);
            Assert.Equal("°C", data.sensor.temperature.unit);
            Assert.Equal(55, data.sensor.humidity.value);
        }

        [Fact]
        public void WrongDefinitionsAndShortPayloadsAreRejected()
        {
            // An unknown type and an empty name both make the definition invalid.
            Assert.Throws<FormatException>(() => FramecustomWrapper.unwrap("temperature:f64"));
            Assert.Throws<FormatException>(() => FramecustomWrapper.unwrap(":u8"));
            // One more 4-byte field than the advertisement holds yields no record.
            Assert.Null(InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, "02010609FF0B0AFB2E37ABCDEF", BUFFER + ";extra:u32"));
            // JSON without the frame fields is refused.
            Assert.False(new FrameCustomConfiguration().fromJson("{\"version\":\"1\"}"));
        }
    }
}
