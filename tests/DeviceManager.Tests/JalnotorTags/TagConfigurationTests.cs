using System;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using Xunit;

namespace DeviceManager.Tests.JalnotorTags
{
    public class TagConfigurationTests
    {
        private const string ELASON_JSON =
            "{\"version_firm\":{\"value\":\"3.2.1\"},\"info_app\":{\"value\":\"Wirepas\"}," +
            "\"properties\":{\"name\":{\"value\":\"P1\"},\"enable\":{\"value\":0}," +
            "\"ble_tx_channels\":{\"value\":[37,38],\"items\":[37,38,39]}," +
            "\"tx_emit_period_1_ms\":{\"value\":1000,\"minimum\":100,\"maximum\":60000}}}";

        [Fact]
        public void ElasonConfigurationIsReadIntoItsModelAndWrittenBack()
        {
            // With a null values argument, the JSON alone gives the model.
            Tuple<object, object> pair = TagFactory.getInstance().getTagProperties(ELASON_JSON, null);

            TagElasonBase tag = Assert.IsType<TagElasonBase>(pair.Item1);
            Assert.Equal("3.2.1", TagFactory.getInstance().getTagVersion(tag));
            Assert.Equal(JalnotorTagTechno.Wirepas, TagFactory.getInstance().getTagTechno(tag));
            // Channel lists hold boxed int values, not longs.
            Assert.Equal(new List<object> { 37, 38 }, tag.properties.ble_tx_channels.value);
            Assert.Equal(1000, tag.getProperty(EnuElasonProperties.KEY_TAG_TX_EMIT_PERIOD).value);

            string json = TagFactory.getInstance().getJson(tag);
            Assert.True(TagFactory.getInstance().isElason(json));
            // Writing the parsed JSON again gives the same text, so the written form is stable.
            Assert.Equal(json, TagFactory.getInstance().getJson(TagFactory.getInstance().getTagProperties(json, null).Item1));
        }

        [Fact]
        public void TitledConfigurationsAreTypedByTheirFirmwareKey()
        {
            // The firmware key picks the class: 2.1.0 gives TagBle and 4.3.0 gives TagBleBase300.
            object v2 = TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_2_1_0);
            object v4 = TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            ((TagBle)v4).setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE, "B42");

            object read2 = TagFactory.getInstance().getTagProperties(TagFactory.getInstance().getJson(v2), string.Empty).Item1;
            object read4 = TagFactory.getInstance().getTagProperties(TagFactory.getInstance().getJson(v4), string.Empty).Item1;

            Assert.IsType<TagBle>(read2);
            TagBleBase300 tag300 = Assert.IsType<TagBleBase300>(read4);
            Assert.Equal("B42", tag300.properties.Name.value);
            Assert.Equal(TagBleFactory.KEY_VERSION_4_3_0, TagFactory.getInstance().getTagVersion(tag300));
            // A key with no known class gives null rather than a default tag.
            Assert.Null(TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, "9.9.9"));
            // JSON that matches no known layout gives a null model.
            Assert.Null(TagFactory.getInstance().getTagProperties("{\"foo\":1}", null).Item1);
        }

        [Fact]
        public void CommonParametersSetThroughTheBaseClassAreKeptInV300()
        {
            // The 4.3.0 instance is handled through its TagBleBase200 type, so its properties are
            // replaced by the common GenericProperties.
            TagBleBase200 tag = (TagBleBase200)TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            tag.properties = new JalnotorTagClassLibrary.JalnotorTags.Common.Configuration.GenericProperties { Name = new JsonField("G1") };

            TagBleBase300 read = (TagBleBase300)TagFactory.getInstance().getConfig(TagFactory.getInstance().getJson(tag));

            // The name set through the base type survives being written and read back as V300.
            Assert.Equal("G1", read.properties.Name.value);
        }

        [Fact]
        public void SchemaConfigurationTakesItsValuesApart()
        {
            string config = "{\"FirmwareVersion\":\"1.0.0\",\"properties\":{\"name\":{\"type\":\"str\",\"default_value\":\"T\"}," +
                            "\"power\":{\"type\":\"int\",\"default_value\":0,\"enumeration\":[0,4]}}}";
            // The first JSON is the schema and the second holds the values. They come back as
            // Item1 and Item2.
            Tuple<object, object> pair = TagFactory.getInstance().getTagProperties(config, "{\"name\":\"N1\",\"enable\":true,\"power\":4}");

            TagBleConfig schema = Assert.IsType<TagBleConfig>(pair.Item1);
            TagBleValues values = Assert.IsType<TagBleValues>(pair.Item2);
            Assert.Equal(new List<object> { 0, 4 }, schema.properties.power.enumeration);
            Assert.Equal("N1", values.name);
            // The enable state is read from the values, here true.
            Assert.True(TagFactory.getInstance().getEnableState(schema, values));

            string wle = "{\"Title\":\"2.0\",\"properties\":{\"networkID\":{\"type\":\"str\"}}}";
            // A Title of 2.0 selects the V006 values type.
            Assert.IsType<TagWleValuesV006>(TagFactory.getInstance().getTagProperties(wle, "{\"network_id\":\"12\"}").Item2);
        }

        [Fact]
        public void MergeTakesEachValueFromTheFirstSourceSettingIt()
        {
            TagQp read = new TagQp { properties = new TagQp.Properties { Name = new JsonField("READ") } };
            TagQp configured = (TagQp)TagFactory.getInstance().createInstance(JalnotorTagTechno.Quuppa, "1.1.0");
            // Only the configured tag carries the production date.
            configured.production.Date = "01022026";

            // For each value, the first argument wins where it sets one and the second fills the
            // rest.
            TagQp merged = TagQpTools.merge(read, configured);

            Assert.Equal("READ", merged.properties.Name.value);
            // MacAddr is unset on the read tag, so the configured default of twelve zeros is
            // taken.
            Assert.Equal("000000000000", merged.properties.MacAddr.value);
            Assert.Equal("01022026", merged.production.Date);
        }
    }
}
