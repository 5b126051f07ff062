using System;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class TagEnableAndPasswordTests
    {
        [Fact]
        public void EnableStateIsSetAndReadThroughTheJson()
        {
            TagFactory f = TagFactory.getInstance();
            object tag = f.createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            // A new 4.3.0 tag starts disabled. The null means there are no separate values.
            Assert.False(f.getEnableState(tag, null));

            // The state is set on the JSON, and the model comes back as Item1.
            Tuple<object, object> written = f.setTagEnableState(f.getJson(tag), null, true);
            Tuple<object, object> read = f.getTagProperties(f.getJson(written.Item1), null);

            Assert.True(f.getEnableState(read.Item1, read.Item2));
            // Enabled is stored as 1 in the EN field.
            Assert.Equal(1, ((TagBleBase300)read.Item1).properties.EN.value);
        }

        [Fact]
        public void EnableStateIsSetThroughTheInteroperableView()
        {
            TagFactory f = TagFactory.getInstance();
            object wle = f.createInstance(JalnotorTagTechno.Wirepas, TagWleFactory.KEY_VERSION_3_1_0);

            // The interoperable view hides the Wirepas field layout, and GetFromBaseTag writes
            // isEnable back into a tag.
            JalnotorBaseTag view = InteroperableTagFactory.GetBaseTag(f.getJson(wle));
            view.properties.isEnable = true;
            object written = InteroperableTagFactory.GetFromBaseTag(view);

            // On this Wirepas tag, the view shows the enabled state as 1 in the network address
            // property.
            Assert.Equal(1, ((JalnotorPropertyObject)view.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value)).value);
            Assert.True(f.getEnableState(f.getConfig(f.getJson(written)), null));
        }

        [Fact]
        public void ElasonEnableStateTakesOneAsEnabledAndNoFieldAsUnknown()
        {
            TagFactory f = TagFactory.getInstance();
            TagElasonBase elason = (TagElasonBase)f.getConfig("{\"version_firm\":{\"value\":\"1\"},\"properties\":{\"enable\":{\"value\":\"1\"}}}");
            // The text "1" counts as enabled.
            Assert.True(f.getEnableState(elason, null));
            // The result is null, not false, when the tag has no enable field.
            Assert.Null(f.getEnableState(new TagElasonBase(), null));
        }

        [Fact]
        public void ProductionPasswordIsHashedOnceBeforeWriting()
        {
            TagFactory f = TagFactory.getInstance();
            TagBleBase300 tag = (TagBleBase300)f.createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            tag.setProperty(EnuTagFields.BLE_PASSWORD, EnuJsonProperty.VALUE, 14101990);

            // The first call replaces the password with its hash in production.PWD.
            Tuple<object, object> pair = f.manageProductionPassword(new Tuple<object, object>(tag, null));
            string hash = ((TagBleBase300)pair.Item1).production.PWD.ToString();
            // A second call on the result must not hash the hash.
            f.manageProductionPassword(pair);

            Assert.Equal(TagFactory.hashPassword("14101990"), hash);
            // The tag passed in is the one changed, and its PWD holds the single hash.
            Assert.Equal(hash, tag.production.PWD);
        }

        [Fact]
        public void NfcPasswordAndPackFollowTheirForms()
        {
            // The password takes eight characters and the pack four hexadecimal digits. Seven
            // characters, a non-hex digit or null all fail.
            Assert.True(NfcSecureElementRules.matchRulesPassword("11223345"));
            Assert.True(NfcSecureElementRules.matchRulesPack("FAFB"));
            Assert.False(NfcSecureElementRules.matchRulesPassword("1122334"));
            Assert.False(NfcSecureElementRules.matchRulesPack("FAFG"));
            Assert.False(NfcSecureElementRules.matchRulesPack(null));
        }
    }
}
