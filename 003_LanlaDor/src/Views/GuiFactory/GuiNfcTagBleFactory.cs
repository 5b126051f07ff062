/*
 * Builds the WPF input controls for a tag configuration screen: each public getComponents returns
 * a dictionary from a localized label text to a themed LabelizedTextbox or LabelizedCombobox. The
 * dispatcher getComponents(object, object) picks an overload from the runtime types of the tag and
 * its values. The BLE overload walks the tag definition's properties and asks getComponent for one
 * control per property that has a default value. getComponent decides between a drop-down, when
 * allowed values are listed, and a free-text box. Every control gets the configured user theme
 * first and the static CurrentTheme last, so updateUserTheme should run before the controls are
 * built.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Items;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        #region -- Constants --

        /// <summary>
        /// Type names as they appear in tag definitions. getComponent compares them with ToLower()
        /// of the incoming type, so "STR" or "Bool" also match, next to the longer spellings it
        /// checks inline.
        /// </summary>
        private const string KEY_TYPE_STRING = "str";
        private const string KEY_TYPE_BOOL = "bool";
        private const string KEY_TYPE_INT = "int";
        private const string KEY_TYPE_FLOAT = "float";

        private const int I_DEFAULT_SN = 102030405;
        private const int I_DEFAULT_CMD_N = 102030405;

        private const string STR_DEFAULT_DATE = "01122018";

        private const int I_DEFAULT_LED = 0;
        private const int I_DEFAULT_BUZZ = 0;
        private const int I_DEFAULT_EN12830 = 0;

        private const int I_DEFAULT_HWD = 19;
        private const int I_DEFAULT_PR = 0;

        private const int I_DEFAULT_PWD = 14101990;
        private const string STR_DEFAULT_BLE_PWD = "123456789A";

        private const string STR_DEFAULT_REPORT_DATE = "01072019";
        private const int I_DEFAULT_ETAL_RESULT = 0;
        private const int I_DEFAULT_CALIB_EN = 0;

        private const string STR_DEFAULT_TZ = "+00:00";

        #endregion

        /// <summary>
        /// Updates the User Theme.
        /// </summary>
        public static void updateUserTheme(UITheme theme)
        {
            // Replaces the shared theme with a new UITheme built from the given one. It affects
            // only controls built after this call, because each factory method reads CurrentTheme
            // once, as its last styling step.
            CurrentTheme = new UITheme(theme);
        }

        /// <summary>
        /// Gets a Generic Labelized Component.
        /// </summary>
        private static UserControl getComponent(string targetType, string labelTextDisplay, ObjectValue o, object value)
        {
            // Only these ten lower-cased spellings produce a control. Any other type, such as
            // "date", falls through to null, and callers then leave that property out of the
            // dictionary. For example "Integer" lowers to "integer" and passes.
            if (targetType.ToLower().Equals(KEY_TYPE_STRING)
                || targetType.ToLower().Equals(KEY_TYPE_INT)
                || targetType.ToLower().Equals("num")
                || targetType.ToLower().Equals(KEY_TYPE_BOOL)
                || targetType.ToLower().Equals(KEY_TYPE_FLOAT)
                
                || targetType.ToLower().Equals("string")
                || targetType.ToLower().Equals("integer")
                || targetType.ToLower().Equals("number")
                || targetType.ToLower().Equals("boolean"))
            {
                // A non-empty enumeration means the definition restricts the property to fixed
                // choices, so a combobox preselected with the current value is built. A null o, as
                // for the firmware version, always takes the textbox branch.
                if (o != null && o.enumeration.Count > 0)
                {
                    LabelizedCombobox cmb = new LabelizedCombobox();
                    // The user theme from configuration is applied first and CurrentTheme again at
                    // the end, so CurrentTheme is the last styling the control receives.
                    cmb.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                    cmb.addValues(o.enumeration);
                    cmb.setSelectedValue(value);
                    cmb.setDisplayLabel(labelTextDisplay);
                    cmb.setFontSize(16);
                    cmb.Margin = new Thickness(2);
                    cmb.updateUserTheme(CurrentTheme);
                    return cmb;
                }
                else
                {
                    LabelizedTextbox ltb = new LabelizedTextbox();
                    ltb.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                    // The value is shown as its ToString() text whatever the declared type, so an
                    // int 5 or a bool true becomes "5" or "True" in the box.
                    ltb.setValue(value.ToString());
                    ltb.setDisplayLabel(labelTextDisplay);
                    ltb.setFontSize(16);
                    ltb.Margin = new Thickness(2);
                    ltb.updateUserTheme(CurrentTheme);
                    return ltb;
                }
            }
            // Null tells the caller that no control exists for this type.
            return null;
        }

        /// <summary>
        /// Gets a Generic Labelized Component.
        /// </summary>
        private static UserControl getComponent(string targetType, string labelTextDisplay, JsonField field)
        {
            // Same type filter as the ObjectValue overload, but the choices and the value both
            // come from the JsonField itself.
            if (targetType.ToLower().Equals(KEY_TYPE_STRING)
                || targetType.ToLower().Equals(KEY_TYPE_INT)
                || targetType.ToLower().Equals("num")
                || targetType.ToLower().Equals(KEY_TYPE_BOOL)
                || targetType.ToLower().Equals(KEY_TYPE_FLOAT)

                || targetType.ToLower().Equals("string")
                || targetType.ToLower().Equals("integer")
                || targetType.ToLower().Equals("number")
                || targetType.ToLower().Equals("boolean"))
            {
                // items must be non-null and non-empty before the combobox is used. Any other
                // case, including a null items list, gives a plain textbox.
                if (field != null && field.items != null && field.items.Count > 0)
                {
                    LabelizedCombobox cmb = new LabelizedCombobox();
                    cmb.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                    cmb.addValues(field.items);
                    cmb.setSelectedValue(field.value);
                    cmb.setDisplayLabel(labelTextDisplay);
                    cmb.setFontSize(16);
                    cmb.Margin = new Thickness(2);
                    cmb.updateUserTheme(CurrentTheme);
                    return cmb;
                }
                else
                {
                    // A field without a value shows an empty box instead of text.
                    string stringValue = string.Empty;
                    if (field.value != null)
                    {
                        stringValue = field.value.ToString();
                    }

                    LabelizedTextbox ltb = new LabelizedTextbox();
                    ltb.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                    ltb.setValue(stringValue);
                    ltb.setDisplayLabel(labelTextDisplay);
                    ltb.setFontSize(16);
                    ltb.Margin = new Thickness(2);
                    ltb.updateUserTheme(CurrentTheme);
                    return ltb;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets a List of Components depending on the type. Each key matches tag definition attributes.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(object tag, object values)
        {
            // With no values object, the tag alone decides the controls, through the
            // single-argument overloads. The switch tests the cases in order and the first type
            // pattern that matches wins.
            if(values == null)
            {
                switch(tag)
                {
                    case TagBle t:
                        return getComponents(t);
                    case TagLora t:
                        return getComponents(t);
                    case TagQp t:
                        return getComponents(t);
                    case TagWle t:
                        return getComponents(t);
                    case TagElasonBase t:
                        return getComponents(t);
                    default:
                        return null;
                }
            }
            // With values present, the tag and its values must form a matching pair (BLE, Wirepas
            // or LoRa config with the same family's values). For example a TagBleConfig with
            // TagWleValues matches no branch.
            if (tag is TagBleConfig && values is TagBleValues)
            {
                return getComponents(tag as TagBleConfig, values as TagBleValues);
            }
            else if (tag is TagWleConfig && values is TagWleValues)
            {
                return getComponents(tag as TagWleConfig, values as TagWleValues);
            }
            else if (tag is TagLoraConfig && values is TagLoraValues)
            {
                return getComponents(tag as TagLoraConfig, values as TagLoraValues);
            }
            else
            {
                // Unmatched or mismatched tag/value types yield null, not an empty dictionary, so
                // callers must check for it.
                return null;
            }
        }

        /// <summary>
        /// Builds a LabelizedTextboxInput from a JsonField, themed the same way as the other
        /// controls, showing field.value as text with no empty-string fallback.
        /// </summary>
        private static UserControl getComponentDialog(string labelTextDisplay, JsonField field)
        {
            LabelizedTextboxInput ltb = new LabelizedTextboxInput();
            ltb.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            ltb.setValue(field.value.ToString());
            ltb.setDisplayLabel(labelTextDisplay);
            ltb.setFontSize(16);
            // Left, top and bottom margins are 2 as elsewhere; the right margin is 10.
            ltb.Margin = new Thickness(2, 2, 10, 2);
            ltb.updateUserTheme(CurrentTheme);
            return ltb;
        }

        /// <summary>
        /// Gets a List of Components depending on the type. Each key matches tag definition attributes.
        /// </summary>
        public static Dictionary<string, UserControl> getComponents(TagBleConfig tag, TagBleValues values)
        {
            // Keys are the localized label strings from Resources, so each label text can appear
            // only once: Dictionary.Add throws on a duplicate key.
            Dictionary<string, UserControl> myChildren = new Dictionary<string, UserControl>();

            // A null tag returns the empty dictionary; values is read only inside this block.
            if (tag != null)
            {
                UserControl component;

                // The firmware version is read from the tag, not from values, and only shown when
                // it is a non-empty string.
                if(tag.FirmwareVersion != null && !tag.FirmwareVersion.Equals(string.Empty))
                {
                    component = getComponent(KEY_TYPE_STRING, Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, null, tag.FirmwareVersion);
                    // Passing KEY_TYPE_STRING with a null ObjectValue always reaches the textbox
                    // branch, which is why the cast to LabelizedTextbox holds. The box is
                    // disabled, so the version is displayed but cannot be edited.
                    if (component != null)
                    {
                        (component as LabelizedTextbox).setEnable(false);
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, component);
                    }
                }

                // Each property below follows the same rule: a control exists only if the
                // definition gives it a default_value. The property's own type string picks the
                // control kind, and the current value comes from values.
                if (tag.properties.name.default_value != null)
                {
                    component = getComponent(tag.properties.name.type, Resources.UcTagBleConfigureNfc_ltbName, tag.properties.name, values.name);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbName, component);
                    }
                }

                // enable and format also skip an empty-string default, while the other properties
                // check only for null.
                if (tag.properties.enable.default_value != null && !tag.properties.enable.default_value.Equals(string.Empty))
                {
                    component = getComponent(tag.properties.enable.type, Resources.UcTagBleConfigureNfc_ltbEnable, tag.properties.enable, values.enable);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbEnable, component);
                    }
                }

                if (tag.properties.power.default_value != null)
                {
                    component = getComponent(tag.properties.power.type, Resources.UcTagBleConfigureNfc_ltbPower, tag.properties.power, values.power);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbPower, component);
                    }
                }

                if (tag.properties.format.default_value != null && !tag.properties.format.default_value.Equals(string.Empty))
                {
                    component = getComponent(tag.properties.format.type, Resources.UcTagBleConfigureNfc_ltbFormat, tag.properties.format, values.format);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbFormat, component);
                    }
                }

                // The integer interval takes precedence. The double variant is consulted only when
                // the integer one has no default, so both share the same label key and at most one
                // row is ever added.
                if (tag.properties.advertising_interval.default_value != null)
                {
                    component = getComponent(tag.properties.advertising_interval.type, Resources.UcTagBleConfigureNfc_ltbAdInterval, tag.properties.advertising_interval, values.advertising_interval);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, component);
                    }
                }
                else if (tag.properties.d_advertising_value.default_value != null)
                {
                    // The double form of the same interval: one "Ad interval" row, read back into both fields.
                    component = getComponent(tag.properties.d_advertising_value.type, Resources.UcTagBleConfigureNfc_ltbAdInterval, tag.properties.d_advertising_value, values.d_advertising_interval);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, component);
                    }
                }

                // Shown only when the definition gives log_interval a default; its type string and
                // values.log_interval set the row like the properties above.
                if (tag.properties.log_interval.default_value != null)
                {
                    component = getComponent(tag.properties.log_interval.type, Resources.UcTagBleConfigureNfc_ltbLogInterval, tag.properties.log_interval, values.log_interval);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbLogInterval, component);
                    }
                }

                // uuid, major, minor, nid and bid each add a row only when their definition has a
                // default, so a tag definition lists just the identifiers it uses.
                if (tag.properties.uuid.default_value != null)
                {
                    component = getComponent(tag.properties.uuid.type, Resources.UcTagBleConfigureNfc_ltbUUID, tag.properties.uuid, values.uuid);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbUUID, component);
                    }
                }

                if (tag.properties.major.default_value != null)
                {
                    component = getComponent(tag.properties.major.type, Resources.UcTagBleConfigureNfc_ltbMajor, tag.properties.major, values.major);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbMajor, component);
                    }
                }

                if (tag.properties.minor.default_value != null)
                {
                    component = getComponent(tag.properties.minor.type, Resources.UcTagBleConfigureNfc_ltbMinor, tag.properties.minor, values.minor);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbMinor, component);
                    }
                }

                if (tag.properties.nid.default_value != null)
                {
                    component = getComponent(tag.properties.nid.type, Resources.UcTagBleConfigureNfc_ltbNid, tag.properties.nid, values.nid);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbNid, component);
                    }
                }

                if (tag.properties.bid.default_value != null)
                {
                    component = getComponent(tag.properties.bid.type, Resources.UcTagBleConfigureNfc_ltbBid, tag.properties.bid, values.bid);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbBid, component);
                    }
                }

                // The logger switch uses the same rule; a "bool" type with an enumeration becomes
                // a drop-down, otherwise the text "True"/"False" is edited in a textbox.
                if (tag.properties.log_enable.default_value != null)
                {
                    component = getComponent(tag.properties.log_enable.type, Resources.UcTagBleConfigureNfc_ltbLoggerEnable, tag.properties.log_enable, values.log_enable);
                    if (component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbLoggerEnable, component);
                    }
                }

                // Last property. The definition's field is acceleration_threshold and its value is
                // read from values.acceleartionThreshold.
                if(tag.properties.acceleration_threshold.default_value != null)
                {
                    component = getComponent(tag.properties.acceleration_threshold.type, Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, tag.properties.acceleration_threshold, values.acceleartionThreshold);
                    if(component != null)
                    {
                        myChildren.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, component);
                    }
                }
            }

            // May be empty when no property has a default value or every type was unsupported.
            return myChildren;
        }
    }
}
