/*
 * Builds the set of input controls for configuring a tag from its configuration descriptor and its
 * current values. A read-only firmware-version field comes first. Each configurable property then
 * follows in a fixed sequence and gets a control only if its descriptor carries a default value.
 * Each control is made by the shared getComponent helper from the property's type, a label
 * resource, the descriptor and the matching current value. The caller receives the controls keyed
 * by that same label text.
 */
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using JalnotorTagClassLibrary;
using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Returns label-to-control pairs for every field that passed its check and for which
        /// getComponent produced a control. tag.properties is dereferenced without a check, so it
        /// must be set whenever tag is non-null. values must be non-null as soon as any property
        /// other than the firmware version qualifies, because its members are read unguarded.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(TagWleConfig tag, TagWleValues values)
        {
            // A new dictionary is created on each call, so every caller owns its own set of
            // controls and nothing is shared between calls.
            Dictionary<string, UserControl> rtnComponents = new Dictionary<string, UserControl>();

            // A null tag skips every block and yields an empty dictionary. values gets no matching
            // check.
            if (tag != null)
            {
                //Firmware version
                if (tag.FirmwareVersion != null && !tag.FirmwareVersion.Equals(string.Empty))
                {
                    // The firmware version has no property descriptor, so the KEY_TYPE_STRING
                    // constant and a null descriptor are passed. The shown value comes from the
                    // tag itself rather than from values.
                    UserControl component = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.FirmwareVersion);
                    // Skipping a null result keeps a missing control out of the dictionary instead
                    // of storing a null entry. Every block below repeats this guard.
                    if (component != null)
                    {
                        (component as LabelizedTextbox).setEnable(false);
                        // The label resource doubles as the dictionary key. Dictionary.Add throws
                        // ArgumentException on a repeated key, so two fields whose label resources
                        // had the same text would abort the whole build.
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, component);
                    }
                }
                //Name
                if (tag.properties.name.default_value != null)
                {
                    // Here the pattern for descriptor-driven fields begins. The descriptor's type
                    // picks the control kind, the descriptor itself is passed along, and values
                    // supplies the current setting. Only a null default_value excludes the field,
                    // so an empty-string default still gets a control.
                    UserControl component = getComponent(tag.properties.name.type, Resources.UcTagBleConfigureNfc_ltbName, tag.properties.name, values.name);
                    if (component != null)
                    {
                        // The key is the same label resource passed to getComponent two lines
                        // earlier. Keeping these two in step matters to anyone who looks a control
                        // up by its label.
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbName, component);
                    }
                }
                //v100_id
                if (tag.properties.v100_id.default_value != null)
                {
                    // The key comes from the ltbV100WleId resource while the value comes from
                    // values.v100_id. Descriptor members and values members are paired by hand in
                    // each block.
                    UserControl component = getComponent(tag.properties.v100_id.type, Resources.UcTagBleConfigureNfc_ltbV100WleId, tag.properties.v100_id, values.v100_id);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleId, component);
                    }
                }
                //Enable
                if (tag.properties.enable.default_value?.Equals(string.Empty) == false)
                {
                    // Unlike the other blocks, the guard here also excludes an empty default. A
                    // null default_value makes the ?. expression null, which is not equal to
                    // false. A default of "" gives true, and any other string gives false, so the
                    // enable control is built only for a non-null, non-empty default.
                    UserControl component = getComponent(tag.properties.enable.type, Resources.UcTagBleConfigureNfc_ltbEnable, tag.properties.enable, values.enable);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbEnable, component);
                    }
                }
                //Node Role
                if (tag.properties.noderole.default_value != null)
                {
                    // The descriptor member is noderole but the value member is node_role. A name
                    // change on either side must be mirrored here by hand.
                    UserControl component = getComponent(tag.properties.noderole.type, Resources.UcTagBleConfigureNfc_ltbNodeRole, tag.properties.noderole, values.node_role);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbNodeRole, component);
                    }
                }
                //Node Role Flag
                if (tag.properties.nodeRoleFlag.default_value != null)
                {
                    // nodeRoleFlag pairs with values.node_role_flag, in the same camel-case to
                    // underscore pattern as the node role above.
                    UserControl component = getComponent(tag.properties.nodeRoleFlag.type, Resources.UcTagBleConfigureNfc_ltbNodeRoleFlag, tag.properties.nodeRoleFlag, values.node_role_flag);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbNodeRoleFlag, component);
                    }
                }
                //Network Channel
                if (tag.properties.networkChannel.default_value != null)
                {
                    // networkChannel pairs with values.network_channel.
                    UserControl component = getComponent(tag.properties.networkChannel.type, Resources.UcTagBleConfigureNfc_ltbNetworkChannel, tag.properties.networkChannel, values.network_channel);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbNetworkChannel, component);
                    }
                }
                //Network ID
                if (tag.properties.networkID.default_value != null)
                {
                    // networkID pairs with values.network_id. The descriptor and values members
                    // differ in both case and separator.
                    UserControl component = getComponent(tag.properties.networkID.type, Resources.UcTagBleConfigureNfc_ltbNetworkID, tag.properties.networkID, values.network_id);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbNetworkID, component);
                    }
                }
                //RTLS
                if (tag.properties.rtls.default_value != null)
                {
                    // rtls keeps the same name on both sides. Its key is the ltbRtls resource,
                    // which is separate from the ltb101EnableRtls key used at the end.
                    UserControl component = getComponent(tag.properties.rtls.type, Resources.UcTagBleConfigureNfc_ltbRtls, tag.properties.rtls, values.rtls);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbRtls, component);
                    }
                }
                //Mode
                if (tag.properties.mode.default_value != null)
                {
                    // The mode descriptor and values.mode share a name, so only the label resource
                    // has to be chosen here.
                    UserControl component = getComponent(tag.properties.mode.type, Resources.UcTagBleConfigureNfc_ltbMode, tag.properties.mode, values.mode);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbMode, component);
                    }
                }
                //Period
                if (tag.properties.period.default_value != null)
                {
                    // period pairs with values.period, keyed by the ltbPeriod resource.
                    UserControl component = getComponent(tag.properties.period.type, Resources.UcTagBleConfigureNfc_ltbPeriod, tag.properties.period, values.period);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbPeriod, component);
                    }
                }
                //Lond sleep enable
                if (tag.properties.longSleepEN.default_value != null)
                {
                    // longSleepEN keeps identical names in the descriptor and in values. This
                    // block and the next one are independent, so either can appear without the
                    // other.
                    UserControl component = getComponent(tag.properties.longSleepEN.type, Resources.UcTagBleConfigureNfc_ltbLongSleepEN, tag.properties.longSleepEN, values.longSleepEN);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbLongSleepEN, component);
                    }
                }
                //Lond sleep period
                if (tag.properties.longSleepPeriod.default_value != null)
                {
                    // longSleepPeriod is built whenever its own default exists, whether or not the
                    // longSleepEN control above was added.
                    UserControl component = getComponent(tag.properties.longSleepPeriod.type, Resources.UcTagBleConfigureNfc_ltbLongSleepPeriod, tag.properties.longSleepPeriod, values.longSleepPeriod);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbLongSleepPeriod, component);
                    }
                }

                // The blocks from here on carry no heading comment but follow the same
                // null-default rule. bleAdv pairs with values.bleAdv under the ltbBleAdv key.
                if (tag.properties.bleAdv.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.bleAdv.type, Resources.UcTagBleConfigureNfc_ltbBleAdv, tag.properties.bleAdv, values.bleAdv);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbBleAdv, component);
                    }
                }
                // bleName pairs with values.bleName.
                if (tag.properties.bleName.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.bleName.type, Resources.UcTagBleConfigureNfc_ltbBleName, tag.properties.bleName, values.bleName);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbBleName, component);
                    }
                }
                // power pairs with values.power under the ltbPower key. The v100 power field
                // further down uses a different key.
                if (tag.properties.power.default_value != null)
                {
                    UserControl component = getComponent(tag.properties.power.type, Resources.UcTagBleConfigureNfc_ltbPower, tag.properties.power, values.power);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbPower, component);
                    }
                }
                if (tag.properties.advRec.default_value != null)
                {
                    // advRec is labelled and keyed with the ltbAdInterval resource rather than a
                    // resource named after advRec. A lookup by key must therefore use that
                    // resource.
                    UserControl component = getComponent(tag.properties.advRec.type, Resources.UcTagBleConfigureNfc_ltbAdInterval, tag.properties.advRec, values.advRec);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, component);
                    }
                }
                if (tag.properties.format.default_value != null)
                {
                    // format pairs with values.format.
                    UserControl component = getComponent(tag.properties.format.type, Resources.UcTagBleConfigureNfc_ltbFormat, tag.properties.format, values.format);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbFormat, component);
                    }
                }
                if (tag.properties.accThres.default_value != null)
                {
                    // accThres is keyed by the ltbAccelerationThreshold resource.
                    UserControl component = getComponent(tag.properties.accThres.type, Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, tag.properties.accThres, values.accThres);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, component);
                    }
                }
                if (tag.properties.v100_class.default_value != null)
                {
                    // The v100_class and v101_class blocks use separate descriptors, values and
                    // keys, so both controls can appear together.
                    UserControl component = getComponent(tag.properties.v100_class.type, Resources.UcTagBleConfigureNfc_ltbV100WleClass, tag.properties.v100_class, values.v100_class);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleClass, component);
                    }
                }
                if (tag.properties.v101_class.default_value != null)
                {
                    // v101_class pairs with values.v101_class under the ltbV101WleClass key.
                    UserControl component = getComponent(tag.properties.v101_class.type, Resources.UcTagBleConfigureNfc_ltbV101WleClass, tag.properties.v101_class, values.v101_class);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV101WleClass, component);
                    }
                }
                if (tag.properties.v100_role.default_value != null)
                {
                    // v100_role pairs with values.v100_role.
                    UserControl component = getComponent(tag.properties.v100_role.type, Resources.UcTagBleConfigureNfc_ltbV100WleRole, tag.properties.v100_role, values.v100_role);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleRole, component);
                    }
                }
                if (tag.properties.v100_chan.default_value != null)
                {
                    // v100_chan pairs with values.v100_chan.
                    UserControl component = getComponent(tag.properties.v100_chan.type, Resources.UcTagBleConfigureNfc_ltbV100WleChan, tag.properties.v100_chan, values.v100_chan);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleChan, component);
                    }
                }
                if (tag.properties.v100_add.default_value != null)
                {
                    // v100_add pairs with values.v100_add.
                    UserControl component = getComponent(tag.properties.v100_add.type, Resources.UcTagBleConfigureNfc_ltbV100WleAdd, tag.properties.v100_add, values.v100_add);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleAdd, component);
                    }
                }
                if (tag.properties.v100_pmin.default_value != null)
                {
                    // v100_pmin and v100_pmax are built independently. No ordering between the two
                    // values is enforced here.
                    UserControl component = getComponent(tag.properties.v100_pmin.type, Resources.UcTagBleConfigureNfc_ltbV100WlePmin, tag.properties.v100_pmin, values.v100_pmin);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WlePmin, component);
                    }
                }
                if (tag.properties.v100_pmax.default_value != null)
                {
                    // v100_pmax pairs with values.v100_pmax.
                    UserControl component = getComponent(tag.properties.v100_pmax.type, Resources.UcTagBleConfigureNfc_ltbV100WlePmax, tag.properties.v100_pmax, values.v100_pmax);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WlePmax, component);
                    }
                }
                if (tag.properties.v100_threshold.default_value != null)
                {
                    // v100_threshold pairs with values.v100_threshold.
                    UserControl component = getComponent(tag.properties.v100_threshold.type, Resources.UcTagBleConfigureNfc_ltbV100WleThreshold, tag.properties.v100_threshold, values.v100_threshold);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleThreshold, component);
                    }
                }
                if (tag.properties.v100_ble_enabe.default_value != null)
                {
                    // The descriptor member v100_ble_enabe and the values member share the same
                    // spelling and must keep matching.
                    UserControl component = getComponent(tag.properties.v100_ble_enabe.type, Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, tag.properties.v100_ble_enabe, values.v100_ble_enabe);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, component);
                    }
                }
                if (tag.properties.v100_ble_adverting_interval.default_value != null)
                {
                    // Here and in the next two blocks, the key resources are the ltb100Wle names
                    // rather than ltbV100Wle ones. Code that looks up these controls must use
                    // these exact resources.
                    UserControl component = getComponent(tag.properties.v100_ble_adverting_interval.type, Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, tag.properties.v100_ble_adverting_interval, values.v100_ble_adverting_interval);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, component);
                    }
                }
                if (tag.properties.v100_ble_name.default_value != null)
                {
                    // v100_ble_name pairs with values.v100_ble_name under the ltb100WleBleName
                    // key.
                    UserControl component = getComponent(tag.properties.v100_ble_name.type, Resources.UcTagBleConfigureNfc_ltb100WleBleName, tag.properties.v100_ble_name, values.v100_ble_name);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltb100WleBleName, component);
                    }
                }
                if (tag.properties.v100_ble_power.default_value != null)
                {
                    // v100_ble_power is keyed by ltb100WlePower, which is distinct from the
                    // ltbPower key used for the power field above.
                    UserControl component = getComponent(tag.properties.v100_ble_power.type, Resources.UcTagBleConfigureNfc_ltb100WlePower, tag.properties.v100_ble_power, values.v100_ble_power);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltb100WlePower, component);
                    }
                }
                if (tag.properties.v101_en_rtls.default_value != null)
                {
                    // The v101_en_rtls descriptor is paired with values.enableRtls, not a
                    // v101-named member. This is the only block whose value name does not follow
                    // the descriptor's.
                    UserControl component = getComponent(tag.properties.v101_en_rtls.type, Resources.UcTagBleConfigureNfc_ltb101EnableRtls, tag.properties.v101_en_rtls, values.enableRtls);
                    if (component != null)
                    {
                        rtnComponents.Add(Resources.UcTagBleConfigureNfc_ltb101EnableRtls, component);
                    }
                }
            }
            // The result is empty when tag is null or when no field qualified. Otherwise it holds
            // one entry per field that passed its check and produced a control.
            return rtnComponents;
        }
    }
}
