using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class TagValueCheckTests
    {
        [Fact]
        public void ValueIsCheckedAgainstItsBoundsAndItems()
        {
            TagFactory f = TagFactory.getInstance();
            Assert.True(f.matchValue("tx_emit_period_1_ms", 1000L, 100L, 60000L, null));
            // A string is compared with numeric items by value, so "4" matches 4L.
            Assert.True(f.matchValue("power", "4", null, null, new List<object> { 0L, 4L }));
            // Every element of a list value must be among the items.
            Assert.True(f.matchValue("ble_tx_channels", new List<object> { 37L, 39L }, null, null, new List<object> { 37L, 38L, 39L }));
        }

        [Theory]
        [InlineData(99L, 100L, 60000L)]     // below the minimum
        [InlineData("abcdef", 1L, 4L)]      // text longer than its bounds allow
        [InlineData(null, null, null)]      // no value
        public void ValueOutsideItsBoundsIsRejected(object value, object min, object max)
        {
            // For text the bounds apply to its length. A null value fails even when there are no
            // bounds.
            Assert.False(TagFactory.getInstance().matchValue("k", value, min, max, null));
        }

        [Fact]
        public void ValueOrListElementNotInItemsIsRejected()
        {
            TagFactory f = TagFactory.getInstance();
            Assert.False(f.matchValue("power", 3L, null, null, new List<object> { 0L, 4L }));
            // One element outside the items fails the whole list.
            Assert.False(f.matchValue("ch", new List<object> { 37L, 40L }, null, null, new List<object> { 37L, 38L, 39L }));
        }

        [Fact]
        public void WirepasNetworkValuesFollowTheirRanges()
        {
            // Address and class are hexadecimal strings. The channel is text here and an integer
            // in matchWirepasChannel110.
            Assert.True(TagWleRules.matchWirepasAddress("00ABCD") && TagWleRules.matchTagChannel("28") && TagWleRules.matchTagClass("F9"));
            Assert.False(TagWleRules.matchWirepasAddress("FFFFFF"));      // reserved
            Assert.False(TagWleRules.matchWirepasAddress("1000000"));     // more than 24 bits
            Assert.False(TagWleRules.matchWirepasChannel110(41));
            // 0xF8 fails while F9 passes.
            Assert.False(TagWleRules.matchTagClassInteger(0xF8));
        }
    }
}
