/*
 * Builds the editing controls for a tag's configuration screen, with one overload each for BLE,
 * LoRa and Quuppa tags, and returns them in a dictionary keyed by localized label text. Each
 * overload checks the tag's properties field by field. For each field present, getType chooses a
 * control kind from the runtime type of its value, getComponent builds the control around the
 * JsonField, and a null control is skipped. Flag fields are rewrapped as new boolean JsonFields,
 * true only when the value prints as "1", and the tag's title appears as a disabled text box. A
 * null tag or null properties yields an empty dictionary.
 */
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    /// <summary>
    /// Generate GUI components
    /// </summary>
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Return a map for UI component of a BLE tag.
        /// </summary>
        /// <param name="tag">Ble tag to generate component</param>
        /// <returns>Map by title - Component</returns>
        public static Dictionary<string, UserControl> getComponents(TagBle tag)
        {
            // Controls are added in the order the fields are checked below. If the guard fails,
            // the dictionary is returned empty rather than null, so callers can iterate it without
            // a null check.
            Dictionary<string, UserControl> map = new();
            // Accepts a tag whose base properties are set, or a TagBleBase300 whose properties,
            // read through the TagBleBase300 type, are set. Any other tag produces an empty map.
            if (tag != null && (tag.properties != null || (tag is TagBleBase300 && ((TagBleBase300)tag).properties != null)))
            {
                if (tag is TagBleBase300)
                {
                    // Writes the 300-level properties into tag.properties, so every shared block
                    // below that reads tag.properties works on the 300-level configuration. This
                    // changes the caller's tag object itself.
                    tag.properties = ((TagBleBase300)tag).properties;
                }

                // A null or empty title adds no firmware row. Any other text, including
                // whitespace, is shown.
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    // Built with the fixed string control kind and a null JsonField, with the
                    // title itself passed as the displayed value, so this row is not tied to any
                    // configuration field.
                    UserControl displayFirmware = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.title);
                    // The Tag holds TagBle.TAG_TITLE instead of field data, so code reading the
                    // controls' Tag values can tell this row apart from the field-backed rows.
                    displayFirmware.Tag = TagBle.TAG_TITLE;
                    // The row is added only when getComponent returned a LabelizedTextbox, which
                    // is then disabled so the title is read-only. Any other control type is
                    // dropped from the map.
                    if (displayFirmware is LabelizedTextbox tbFW)
                    {
                        tbFW.setEnable(false);
                        map.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, displayFirmware);
                    }
                }

                // Every field block follows this pattern: a null field adds nothing, getType picks
                // the control kind from the value's runtime type, and a null control from
                // getComponent is skipped. Here the tag's own JsonField object is handed to
                // getComponent.
                if (tag.properties.Name != null)
                {
                    UserControl name = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Name.value), Resources.UcTagBleConfigureNfc_ltbName, tag.properties.Name);
                    // Keys are the text of the resource strings, and Dictionary.Add throws
                    // ArgumentException on a repeated key. Each label resource used in one map
                    // must therefore have distinct text.
                    if (name != null) map.Add(Resources.UcTagBleConfigureNfc_ltbName, name);
                }

                if (tag.properties.EN != null)
                {
                    // EN is rewrapped as a boolean: a value that prints as "1" gives true, and
                    // anything else gives false. For example, an int 1 or the string "1" gives
                    // true, while 0, "0" or "01" give false.
                    JsonField EN = new JsonField
                    {
                        value = tag.properties.EN.value.ToString().Equals("1")
                    };
                    // The two choices the control offers for this field, true first and then
                    // false.
                    EN.items =
                    [
                        true,
                        false
                    ];
                    // getType receives the converted bool rather than the raw value, so the
                    // control kind is chosen for a boolean. getComponent is handed the new
                    // JsonField, not tag.properties.EN.
                    UserControl enable = getComponent(GuiNfcTagBleFactory.getType(EN.value), Resources.UcTagBleConfigureNfc_ltbEnable, EN);
                    if (enable != null) map.Add(Resources.UcTagBleConfigureNfc_ltbEnable, enable);
                }

                if (tag.properties.Power != null)
                {
                    UserControl power = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Power.value), Resources.UcTagBleConfigureNfc_ltbPower, tag.properties.Power);
                    if (power != null) map.Add(Resources.UcTagBleConfigureNfc_ltbPower, power);
                }

                if (tag.properties.Format != null)
                {
                    UserControl format = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Format.value), Resources.UcTagBleConfigureNfc_ltbFormat, tag.properties.Format);
                    if (format != null) map.Add(Resources.UcTagBleConfigureNfc_ltbFormat, format);
                }

                if (tag.properties.AdvRec != null)
                {
                    UserControl adInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.AdvRec.value), Resources.UcTagBleConfigureNfc_ltbAdInterval, tag.properties.AdvRec);
                    if (adInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, adInterval);
                }
                // LogRec has its own label and check, so a log interval row can appear whether or
                // not a LogEN switch is present.
                if (tag.properties.LogRec != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.LogRec.value), Resources.UcTagBleConfigureNfc_ltbLogInterval, tag.properties.LogRec);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLogInterval, logInterval);
                }
                // The UUID, Major, Minor, NID and BID blocks reuse one local name. Each use is
                // scoped to its own block, so the blocks can be reordered without clashing.
                if (tag.properties.UUID != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.UUID.value), Resources.UcTagBleConfigureNfc_ltbUUID, tag.properties.UUID);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbUUID, logInterval);
                }
                if (tag.properties.Major != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Major.value), Resources.UcTagBleConfigureNfc_ltbMajor, tag.properties.Major);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbMajor, logInterval);
                }
                if (tag.properties.Minor != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Minor.value), Resources.UcTagBleConfigureNfc_ltbMinor, tag.properties.Minor);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbMinor, logInterval);
                }
                if (tag.properties.NID != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.NID.value), Resources.UcTagBleConfigureNfc_ltbNid, tag.properties.NID);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbNid, logInterval);
                }
                if (tag.properties.BID != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.BID.value), Resources.UcTagBleConfigureNfc_ltbBid, tag.properties.BID);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbBid, logInterval);
                }

                // LogEN gets the same "1"-means-true conversion as EN, into its own new JsonField
                // with true and false as its choices.
                if (tag.properties.LogEN != null)
                {
                    JsonField EN = new JsonField
                    {
                        value = tag.properties.LogEN.value.ToString().Equals("1")
                    };
                    EN.items =
                    [
                        true,
                        false
                    ];
                    UserControl logEnable = getComponent(GuiNfcTagBleFactory.getType(EN.value), Resources.UcTagBleConfigureNfc_ltbLoggerEnable, EN);
                    if (logEnable != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoggerEnable, logEnable);
                }
                // The acceleration threshold label resource is also used by the LoRa and Quuppa
                // overloads, each of which builds its own map.
                if (tag.properties.AccThresh != null)
                {
                    UserControl acceleration = getComponent(GuiNfcTagBleFactory.getType(tag.properties.AccThresh.value), Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, tag.properties.AccThresh);
                    if (acceleration != null) map.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, acceleration);
                }
                if (tag.properties.MovLat != null)
                {
                    UserControl movLat = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MovLat.value), Resources.UcTagBleConfigureNfc_ltbMovLat, tag.properties.MovLat);
                    if (movLat != null) map.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, movLat);
                }
                if (tag.properties.MagLat != null)
                {
                    UserControl magLat = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MagLat.value), Resources.UcTagBleConfigureNfc_ltbMagLat, tag.properties.MagLat);
                    if (magLat != null) map.Add(Resources.UcTagBleConfigureNfc_ltbMagLat, magLat);
                }
                if (tag.properties.EvtRec != null)
                {
                    UserControl evtRec = getComponent(GuiNfcTagBleFactory.getType(tag.properties.EvtRec.value), Resources.UcTagBleConfigureNfc_ltbEvtRec, tag.properties.EvtRec);
                    if (evtRec != null) map.Add(Resources.UcTagBleConfigureNfc_ltbEvtRec, evtRec);
                }
                if (tag.properties.NbITFrames != null)
                {
                    UserControl nbItFrames = getComponent(GuiNfcTagBleFactory.getType(tag.properties.NbITFrames.value), Resources.UcTagBleConfigureNfc_ltbNbITFrames, tag.properties.NbITFrames);
                    if (nbItFrames != null) map.Add(Resources.UcTagBleConfigureNfc_ltbNbITFrames, nbItFrames);
                }
                if (tag.properties.PirSenseLvl != null)
                {
                    UserControl pirSenseLvl = getComponent(GuiNfcTagBleFactory.getType(tag.properties.PirSenseLvl.value), Resources.UcTagBleConfigureNfc_ltbPirSenseLvl, tag.properties.PirSenseLvl);
                    if (pirSenseLvl != null) map.Add(Resources.UcTagBleConfigureNfc_ltbPirSenseLvl, pirSenseLvl);
                }
                // MfrData is converted the same way: a value that prints as "1" becomes true, and
                // anything else becomes false.
                if (tag.properties.MfrData != null)
                {
                    JsonField MfrData = new JsonField
                    {
                        value = tag.properties.MfrData.value.ToString().Equals("1")
                    };
                    MfrData.items =
                    [
                        true,
                        false
                    ];
                    UserControl mfrData = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MfrData.value), Resources.UcTagBleConfigureNfc_ltbManufacturerData, MfrData);
                    if (mfrData != null) map.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerData, mfrData);
                }
                if (tag.properties.MfrID != null)
                {
                    UserControl mfrID = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MfrID.value), Resources.UcTagBleConfigureNfc_ltbManufacturerId, tag.properties.MfrID);
                    if (mfrID != null) map.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerId, mfrID);
                }
                // The last three fields exist only on the 300-level properties, so each block
                // tests the type first. The && short-circuits, so tags of other types never reach
                // the cast.
                if (tag is TagBleBase300 && ((TagBleBase300)tag).properties.BattVoltSR != null)
                {
                    UserControl battVolageSR = getComponent(GuiNfcTagBleFactory.getType(((TagBleBase300)tag).properties.BattVoltSR.value), Resources.UcTagBleConfigureNfc_ltbBattVolageSr, ((TagBleBase300)tag).properties.BattVoltSR);
                    if (battVolageSR != null) map.Add(Resources.UcTagBleConfigureNfc_ltbBattVolageSr, battVolageSR);
                }
                if (tag is TagBleBase300 && ((TagBleBase300)tag).properties.NfcFastConnectEnable != null)
                {
                    UserControl fastConnect = getComponent(GuiNfcTagBleFactory.getType(((TagBleBase300)tag).properties.NfcFastConnectEnable.value), Resources.UcTagBleConfigureNfc_ltbNfcFastConnectEnable, ((TagBleBase300)tag).properties.NfcFastConnectEnable);
                    if (fastConnect != null) map.Add(Resources.UcTagBleConfigureNfc_ltbNfcFastConnectEnable, fastConnect);
                }
                if (tag is TagBleBase300 && ((TagBleBase300)tag).properties.NfcFastConnectTime != null)
                {
                    UserControl fastConnectTime = getComponent(GuiNfcTagBleFactory.getType(((TagBleBase300)tag).properties.NfcFastConnectTime.value), Resources.UcTagBleConfigureNfc_ltbNfcFastConnectTime, ((TagBleBase300)tag).properties.NfcFastConnectTime);
                    if (fastConnectTime != null) map.Add(Resources.UcTagBleConfigureNfc_ltbNfcFastConnectTime, fastConnectTime);
                }

            }
            // Returned as filled. When the guard failed, this is the empty dictionary created at
            // the top.
            return map;
        }

        /// <summary>
        /// Return a map for UI component of a Lora tag.
        /// </summary>
        /// <param name="tag">Lora tag to generate component</param>
        /// <returns>Map by title - Component</returns>
        public static Dictionary<string, UserControl> getComponents(TagLora tag)
        {
            // Returned empty when the tag or its properties are null. Unlike the BLE overload,
            // there is no variant type whose properties are folded in.
            Dictionary<string, UserControl> map = [];
            if (tag != null && tag.properties != null)
            {
                // As in the BLE overload, a null or empty title skips the firmware row, and only a
                // LabelizedTextbox result is kept and disabled.
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    UserControl displayFirmware = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.title);
                    // The LoRa title row uses TagBle.TAG_TITLE as its Tag, the same value the BLE
                    // overload sets.
                    displayFirmware.Tag = TagBle.TAG_TITLE;
                    if (displayFirmware is LabelizedTextbox tbFW)
                    {
                        tbFW.setEnable(false);
                        map.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, displayFirmware);
                    }

                }

                if (tag.properties.Name != null)
                {
                    UserControl name = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Name.value), Resources.UcTagBleConfigureNfc_ltbName, tag.properties.Name);
                    if (name != null) map.Add(Resources.UcTagBleConfigureNfc_ltbName, name);
                }

                if (tag.properties.EN != null)
                {
                    // Same "1"-means-true conversion as the BLE overload, with the true and false
                    // choices set in the initializer.
                    JsonField EN = new JsonField
                    {
                        value = tag.properties.EN.value.ToString().Equals("1"),
                        items =
                        [
                        true,
                        false
                        ]
                    };
                    UserControl enable = getComponent(GuiNfcTagBleFactory.getType(EN.value), Resources.UcTagBleConfigureNfc_ltbEnable, EN);
                    if (enable != null) map.Add(Resources.UcTagBleConfigureNfc_ltbEnable, enable);
                }

                // The LoRa power field is tagPower and has its own label resource, so its key
                // differs from the BLE power key.
                if (tag.properties.tagPower != null)
                {
                    UserControl power = getComponent(GuiNfcTagBleFactory.getType(tag.properties.tagPower.value), Resources.UcTagBleConfigureNfc_ltbPowerLora, tag.properties.tagPower);
                    if (power != null) map.Add(Resources.UcTagBleConfigureNfc_ltbPowerLora, power);
                }

                if (tag.properties.LoRaClass != null)
                {
                    UserControl format = getComponent(GuiNfcTagBleFactory.getType(tag.properties.LoRaClass.value), Resources.UcTagBleConfigureNfc_ltbPowerClass, tag.properties.LoRaClass);
                    if (format != null) map.Add(Resources.UcTagBleConfigureNfc_ltbPowerClass, format);
                }

                if (tag.properties.tagDRMode != null)
                {
                    UserControl adInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.tagDRMode.value), Resources.UcTagBleConfigureNfc_ltbLoraDrMode, tag.properties.tagDRMode);
                    if (adInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoraDrMode, adInterval);
                }
                if (tag.properties.tagLoRaAck != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.tagLoRaAck.value), Resources.UcTagBleConfigureNfc_ltbLoraAck, tag.properties.tagLoRaAck);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoraAck, logInterval);
                }
                // The DEVEUI row is added whatever control comes back, but only a LabelizedTextbox
                // is disabled. Any other control type stays editable.
                if (tag.properties.LoRaDEVEUI != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.LoRaDEVEUI.value), Resources.UcTagBleConfigureNfc_ltbLoRaDEVEUI, tag.properties.LoRaDEVEUI);
                    if (logInterval != null)
                    {
                        if (logInterval is LabelizedTextbox tbDEVEUI)
                        {
                            tbDEVEUI.setEnable(false);
                        }
                        map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaDEVEUI, logInterval);
                    }
                }
                if (tag.properties.LoRaAppEUI != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.LoRaAppEUI.value), Resources.UcTagBleConfigureNfc_ltbLoRaAppEUI, tag.properties.LoRaAppEUI);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaAppEUI, logInterval);
                }
                if (tag.properties.LoRaAppKEY != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.LoRaAppKEY.value), Resources.UcTagBleConfigureNfc_ltbLoRaAppKey, tag.properties.LoRaAppKEY);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaAppKey, logInterval);
                }
                if (tag.properties.NbSensors != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.NbSensors.value), Resources.UcTagBleConfigureNfc_ltbLoRaNumSensor, tag.properties.NbSensors);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaNumSensor, logInterval);
                }
                // The sensor fields get no field controls of their own. A single button stands for
                // all of them.
                if (tag.properties.Sensors != null)
                {
                    // The button appears when at least one of Sensor1 through Sensor7 is set. If
                    // Sensors is present but all seven are null, nothing is added.
                    if (tag.properties.Sensors.Sensor1 != null || tag.properties.Sensors.Sensor2 != null || tag.properties.Sensors.Sensor3 != null || tag.properties.Sensors.Sensor4 != null
                             || tag.properties.Sensors.Sensor5 != null || tag.properties.Sensors.Sensor6 != null || tag.properties.Sensors.Sensor7 != null)
                    {
                        // The FlatButton is stored in the map as a UserControl alongside the field
                        // controls, with a fixed width and right alignment.
                        FlatButton btnLoraManage = new();
                        btnLoraManage.setButtonText(Resources.UcTagBleConfigureNfc_ltbLoRaBtnManageSensors);
                        btnLoraManage.Margin = new Thickness(1);
                        btnLoraManage.Width = 335;
                        btnLoraManage.HorizontalAlignment = HorizontalAlignment.Right;
                        // The whole LoRa tag is stored in Tag, so whatever handles the button can
                        // reach the tag and its Sensors from the control itself.
                        btnLoraManage.Tag = tag;
                        map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaBtnManageSensors, btnLoraManage);
                    }
                }
                if (tag.properties.StandardPeriod != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.StandardPeriod.value), Resources.UcTagBleConfigureNfc_ltbLoRaStandardPeriod, tag.properties.StandardPeriod);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaStandardPeriod, logInterval);
                }
                if (tag.properties.MotionPeriod != null)
                {
                    UserControl logInterval = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MotionPeriod.value), Resources.UcTagBleConfigureNfc_ltbLoRaMotionPeriod, tag.properties.MotionPeriod);
                    if (logInterval != null) map.Add(Resources.UcTagBleConfigureNfc_ltbLoRaMotionPeriod, logInterval);
                }
                // AccThresh uses the same label resource as the acceleration threshold in the BLE
                // and Quuppa overloads.
                if (tag.properties.AccThresh != null)
                {
                    UserControl accThresh = getComponent(GuiNfcTagBleFactory.getType(tag.properties.AccThresh.value), Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, tag.properties.AccThresh);
                    if (accThresh != null) map.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, accThresh);
                }
            }
                // Returned as filled, or empty when the guard failed.
                return map;
        }

        /// <summary>
           /// Return a map for UI component of a Quuppa tag.
           /// </summary>
           /// <param name="tag">Quuppa tag to generate component</param>
           /// <returns>Map by title - Component</returns>
        public static Dictionary<string, UserControl> getComponents(TagQp tag)
        {
            // Returned empty when the tag or its properties are null.
            Dictionary<string, UserControl> map = [];

            if (tag != null && tag.properties != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    UserControl displayFirmware = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.title);
                    // Unlike the BLE and LoRa overloads, this title row's Tag holds
                    // TagQp.TAG_TITLE.
                    displayFirmware.Tag = TagQp.TAG_TITLE;
                    if (displayFirmware is LabelizedTextbox tbFW)
                    {
                        tbFW.setEnable(false);
                        map.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, displayFirmware);
                    }

                }

                if (tag.properties.Name != null)
                {
                    UserControl name = getComponent(GuiNfcTagBleFactory.getType(tag.properties.Name.value), Resources.UcTagBleConfigureNfc_ltbName, tag.properties.Name);
                    if (name != null) map.Add(Resources.UcTagBleConfigureNfc_ltbName, name);
                }

                if (tag.properties.EN != null)
                {
                    // Same "1"-means-true conversion as the other EN blocks, with true and false
                    // as the choices.
                    JsonField EN = new JsonField
                    {
                        value = tag.properties.EN.value.ToString().Equals("1")
                    };
                    EN.items =
                    [
                        true,
                        false
                    ];
                    UserControl enable = getComponent(GuiNfcTagBleFactory.getType(EN.value), Resources.UcTagBleConfigureNfc_ltbEnable, EN);
                    if (enable != null) map.Add(Resources.UcTagBleConfigureNfc_ltbEnable, enable);
                }

                if (tag.properties.MacAddr != null)
                {
                    UserControl power = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MacAddr.value), Resources.UcTagBleConfigureNfc_ltbMacAddr, tag.properties.MacAddr);
                    if (power != null)
                    {
                        // The MAC address row is disabled only when it is a LabelizedTextbox, so
                        // the address is shown read-only. The row is added to the map in either
                        // case.
                        if (power is LabelizedTextbox tbMacAddr)
                        {
                            tbMacAddr.setEnable(false);
                        }
                        map.Add(Resources.UcTagBleConfigureNfc_ltbMacAddr, power);
                    }
                        
                }

                // AccEN becomes a boolean in its own JsonField: a value that prints as "1" gives
                // true, and anything else gives false, with true and false as the choices.
                if (tag.properties.AccEN != null)
                {
                    JsonField AccEN = new JsonField
                    {
                        value = tag.properties.AccEN.value.ToString().Equals("1")
                    };
                    AccEN.items =
                    [
                        true,
                        false
                    ];
                    UserControl accEnable = getComponent(GuiNfcTagBleFactory.getType(AccEN.value), Resources.UcTagBleConfigureNfc_ltbAccEN, AccEN);
                    if (accEnable != null) map.Add(Resources.UcTagBleConfigureNfc_ltbAccEN, accEnable);
                }
                if (tag.properties.AccThresh != null)
                {
                    UserControl acceleration = getComponent(GuiNfcTagBleFactory.getType(tag.properties.AccThresh.value), Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, tag.properties.AccThresh);
                    if (acceleration != null) map.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, acceleration);
                }
                if (tag.properties.MovLat != null)
                {
                    UserControl movLat = getComponent(GuiNfcTagBleFactory.getType(tag.properties.MovLat.value), Resources.UcTagBleConfigureNfc_ltbMovLat, tag.properties.MovLat);
                    if (movLat != null) map.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, movLat);
                }

                // StorageLS is converted like AccEN, and getType is given the converted bool so a
                // boolean control kind is chosen.
                if (tag.properties.StorageLS != null)
                {
                    JsonField StorageLS = new JsonField
                    {
                        value = tag.properties.StorageLS.value.ToString().Equals("1")
                    };
                    StorageLS.items =
                    [
                        true,
                        false
                    ];
                    UserControl storageLs = getComponent(GuiNfcTagBleFactory.getType(StorageLS.value), Resources.UcTagBleConfigureNfc_ltbStorageLS, StorageLS);
                    if (storageLs != null) map.Add(Resources.UcTagBleConfigureNfc_ltbStorageLS, storageLs);
                }

            }
            // Holds only the rows whose fields were present. A tag with no title and none of these
            // fields set gives an empty map even after passing the guard.
            return map;
        }
    }
}
