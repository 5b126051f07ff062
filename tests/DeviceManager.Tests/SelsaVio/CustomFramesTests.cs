using DeviceManager.Tests.LanlaDor;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DeviceManager.Tests.SelsaVioTests
{
    /// <summary>
    /// Shares the NFC reader stand-in with the LanlaDor tests, so it runs in their collection.
    /// </summary>
    [Collection(LanlaDorCollection.NAME)]
    public class CustomFramesTests
    {
        /// <summary>
        /// A custom frame written as SelsaVio's custom frames page writes it (the Elason
        /// configuration of the frame, unwrapped and written raw) keeps the other fields of the
        /// tag's configuration.
        /// </summary>
        [Fact]
        public void ACustomFrameKeepsTheOtherFieldsOfTheTag()
        {
            NFCReaderController reader = NFCReaderController.getInstance();
            Assert.True(reader.setCurrentReader(NFCReaderController.STR_READER_NAME));
            ElasonWrapper wrapper = ElasonWrapper.getInstance();
            Assert.True(reader.writeRawConfiguration(wrapper.unwrap("{\"properties\":{\"name\":{\"value\":\"E0001\"},\"ble_frame_type\":{\"value\":0}},\"version_elason\":{\"value\":\"1.0.0\"}}")).Item1);

            FrameCustomConfiguration frame = new FrameCustomConfiguration { type = 1L, buffer = "0201060303AAFE" };
            Assert.True(reader.writeRawConfiguration(wrapper.unwrap(TagFactory.getInstance().getJson(TagElasonFactory.getInstance().getTagFromCustomFrame(frame)))).Item1);

            JObject config = JObject.Parse(reader.readJson().Item1);
            Assert.Equal("E0001", (string)config["properties"]["name"]["value"]);
            Assert.Equal("1.0.0", (string)config["version_elason"]["value"]);
            Assert.Equal(1L, (long)config["properties"]["ble_frame_type"]["value"]);
            Assert.Equal("0201060303AAFE", (string)config["custom_frame"]["value"]);
        }
    }
}
