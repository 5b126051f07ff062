using System;
using System.Linq;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class ElasonWrapperTests
    {
        private const string CONFIG =
            "{\"version_firm\":{\"value\":\"3.2.1\"},\"properties\":{\"name\":{\"value\":\"P1\"}," +
            "\"tx_emit_period_1_ms\":{\"value\":1000,\"minimum\":100,\"maximum\":60000}," +
            "\"ble_tx_channels\":{\"value\":[37,38]}},\"security\":{\"password_authenticate_ro\":{\"value\":\"11223345\"}}}";

        [Fact]
        public void ConfigurationIsUnwrappedParsedAndWrappedBack()
        {
            // rawOutput gives the frame without a leading command byte, and the frame ends with
            // END_OF_FRAME.
            byte[] frame = ElasonWrapper.getInstance().unwrap(CONFIG, ElasonWrapper.EnuCommandMode.rawOutput);

            Assert.Equal(ElasonWrapper.END_OF_FRAME, frame.Last());
            // The parser takes the body without the terminator.
            ElasonTlv root = ElasonParser.get(frame.Take(frame.Length - 1).ToArray(), EnuIdentifiantsLevel.ID2);
            // Nested JSON keys come out as dotted names.
            ElasonTlv period = root.content.Single(t => t.tag.friendlyname == "properties.tx_emit_period_1_ms");
            // Children keep the order they have in the JSON.
            Assert.Equal(new[] { "value", "minimum", "maximum" }, period.content.Select(t => t.tag.friendlyname).ToArray());
            Assert.Equal(EnuIdentifiantsLevel.ID2, period.content[0].tag.typeid);

            TagElasonBase expected = (TagElasonBase)TagFactory.getInstance().getConfig(CONFIG);
            TagElasonBase back = (TagElasonBase)TagFactory.getInstance().getConfig(ElasonWrapper.getInstance().wrap(frame));
            // Both objects are rebuilt from JSON, so they are compared through their JSON.
            Assert.Equal(TagFactory.getInstance().getJson(expected), TagFactory.getInstance().getJson(back));
        }

        [Fact]
        public void CommandModeIsTheFirstByteAndIsSkippedWhenWrapping()
        {
            byte[] raw = ElasonWrapper.getInstance().unwrap(CONFIG, ElasonWrapper.EnuCommandMode.rawOutput);
            byte[] command = ElasonWrapper.getInstance().unwrap(CONFIG, ElasonWrapper.EnuCommandMode.diagService);

            // diagService only adds one byte in front of the rawOutput frame.
            Assert.Equal(raw, command.Skip(1).ToArray());
            Assert.Equal(ElasonWrapper.getInstance().wrap(raw), ElasonWrapper.getInstance().wrap(command));
        }

        [Fact]
        public void DamagedBlockIsRejected()
        {
            byte[] frame = ElasonWrapper.getInstance().unwrap(CONFIG, ElasonWrapper.EnuCommandMode.rawOutput);
            byte[] body = frame.Take(frame.Length - 1).ToArray();
            byte[] corrupted = (byte[])body.Clone();
            // Flipping one byte inside the body must make the block unreadable.
            corrupted[6] ^= 0xFF;

            Assert.Throws<FormatException>(() => ElasonParser.get(corrupted, EnuIdentifiantsLevel.ID2));
            // A body cut three bytes short is rejected as well.
            Assert.Throws<FormatException>(() => ElasonParser.get(body.Take(body.Length - 3).ToArray(), EnuIdentifiantsLevel.ID1));
        }
    }
}
