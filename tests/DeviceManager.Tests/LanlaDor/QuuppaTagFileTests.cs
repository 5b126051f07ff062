using LanlaDor.Model.Production.Quuppa;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    public class QuuppaTagFileTests
    {
        [Fact]
        public void ATagFileIsWrittenAsRead_ATagWithoutFirmwareVersionStaysWithout()
        {
            string json = "{\"tagEntries\":{\"tags\":[{\"id\":\"0123456789ab\",\"fwVersion\":1.2,\"name\":\"T1\"},{\"id\":\"0123456789ac\",\"name\":\"T2\"}]}}";
            TagQpEntry file = new TagQpEntry();
            Assert.True(file.fromJson(json));
            // Equality with the input means the tag without fwVersion gets no fwVersion back on
            // output and the field order is kept.
            Assert.Equal(json, file.toJson());
            // the merge view's search reads the firmware version of each tag
            Assert.DoesNotContain("1", file.tagEntries.tags[1].fwVersion.ToString());
        }
    }
}
