/*
 * Builds three parallel sets of per-field UI controls for a BLE tag configuration (TagBle) or a
 * Quuppa one (TagQp): a maximum-value control, a menu button and a minimum-value control. Each set
 * is collected in a dictionary keyed by a localized resource string. A field gets an entry only
 * when the tag carries it: the property is non-null, or, for the firmware-version row, the title
 * is non-empty. All three builders for one tag type use the same conditions and keys, so for a
 * given tag the three dictionaries hold identical key sets, and a caller can pair the maximum,
 * button and minimum for one field by that key. The private getters at the end read entries back
 * out of such a dictionary and cast them to a concrete labelled-control type, returning null
 * instead of throwing.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using LanlaDor.Views.Icons;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /*
         *   Maximum Value
         */
        public static Dictionary<string, UserControl> getComponentsMaximum(TagBle tag)
        {
            // Collects one maximum-value control per present field of a BLE tag; each control
            // comes from getTextboxMaximumValue, given the property value. An empty dictionary,
            // not null, is returned when tag is null, so callers can iterate the result without a
            // null check.
            Dictionary<string, UserControl> components = [];
            // Once tag is non-null, tag.properties is dereferenced without a check below, so it
            // must be non-null whenever tag is.
            if (tag != null)
            {
                // The firmware-version row depends on title rather than on a property: a null or
                // "" title skips it, while a whitespace-only title such as " " still adds it.
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    // This row passes null as the value because it is not backed by any member of
                    // tag.properties; what a null value produces is left to
                    // getTextboxMaximumValue.
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxMaximumValue(null));
                }
                // Every check below follows one pattern: a null property means the tag lacks that
                // field and no row is made. Dictionary.Add throws ArgumentException on a duplicate
                // key, so each resource string used here must have distinct text.
                if (tag.properties.Name != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbName, getTextboxMaximumValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxMaximumValue(tag.properties.EN));
                }
                if (tag.properties.Power != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbPower, getTextboxMaximumValue(tag.properties.Power));
                }
                if (tag.properties.Format != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFormat, getTextboxMaximumValue(tag.properties.Format));
                }
                if (tag.properties.AdvRec != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, getTextboxMaximumValue(tag.properties.AdvRec));
                }
                if (tag.properties.LogRec != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbLogInterval, getTextboxMaximumValue(tag.properties.LogRec));
                }
                if (tag.properties.UUID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbUUID, getTextboxMaximumValue(tag.properties.UUID));
                }
                if (tag.properties.Major != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMajor, getTextboxMaximumValue(tag.properties.Major));
                }
                if (tag.properties.Minor != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMinor, getTextboxMaximumValue(tag.properties.Minor));
                }
                if (tag.properties.NID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbNid, getTextboxMaximumValue(tag.properties.NID));
                }
                if (tag.properties.BID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbBid, getTextboxMaximumValue(tag.properties.BID));
                }
                if (tag.properties.LogEN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbLoggerEnable, getTextboxMaximumValue(tag.properties.LogEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxMaximumValue(tag.properties.AccThresh));
                }
                if (tag.properties.MfrData != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerData, getTextboxMaximumValue(tag.properties.MfrData));
                }
                if (tag.properties.MfrID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerId, getTextboxMaximumValue(tag.properties.MfrID));
                }
                // Here MovLat is added before MagLat, whereas the BLE enum and minimum builders
                // add MagLat first; the key sets still match, so pair entries across the
                // dictionaries by key, not by enumeration position.
                if (tag.properties.MovLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxMaximumValue(tag.properties.MovLat));
                }
                if (tag.properties.MagLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMagLat, getTextboxMaximumValue(tag.properties.MagLat));
                }
            }
            // An empty result means either tag was null, or it had an empty title and no non-null
            // property.
            return components;
        }

        public static Dictionary<string, UserControl> getComponentsMaximum(TagQp tag)
        {
            // Same scheme for a Quuppa tag, whose field set swaps the BLE-only rows for MacAddr,
            // AccEN and StorageLS. Example: a TagQp with title "x", Name and MacAddr set and every
            // other property null yields three entries, keyed by the firmware-version, name and
            // MAC-address labels.
            Dictionary<string, UserControl> components = [];
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxMaximumValue(null));
                }
                if (tag.properties.Name != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbName, getTextboxMaximumValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxMaximumValue(tag.properties.EN));
                }
                if (tag.properties.MacAddr != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMacAddr, getTextboxMaximumValue(tag.properties.MacAddr));
                }
                if (tag.properties.AccEN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccEN, getTextboxMaximumValue(tag.properties.AccEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxMaximumValue(tag.properties.AccThresh));
                }
                if (tag.properties.MovLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxMaximumValue(tag.properties.MovLat));
                }
                if (tag.properties.StorageLS != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbStorageLS, getTextboxMaximumValue(tag.properties.StorageLS));
                }
            }
            return components;
        }

        public static Button getEnuButton(bool enable, string tag)
        {
            // Builds the menu button for one field; enable decides both whether it can be clicked
            // and whether it is shown.
            Button button = new Button();
            // The content is a glyph string from EnuAvailablePictogram; it renders as the intended
            // icon only in the Segoe MDL2 Assets symbol font set next.
            button.Content = EnuAvailablePictogram.ButtonMenu.StrValue;
            button.FontFamily = new FontFamily("Segoe MDL2 Assets");
            button.FontSize = 16;
            // Margin is left 5, top 1, right 10, bottom 1; padding is 7 on every side.
            button.Margin = new Thickness(5, 1, 10, 1);
            button.Padding = new Thickness(7);
            // Colours are read from the current user theme through the DmConfiguration singleton
            // at creation time. They are assigned as brushes, not bound, so a later theme change
            // does not recolour an existing button. The border reuses the text colour.
            button.Foreground = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.component.text_main);
            button.Background = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.component.background);
            button.BorderBrush = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.component.text_main);
            button.IsEnabled = enable;
            // A disabled button is Hidden rather than Collapsed, so WPF still reserves its layout
            // space and rows with and without a usable button keep the same width and alignment.
            if (enable)
            {
                button.Visibility = Visibility.Visible;
            }
            else
            {
                button.Visibility = Visibility.Hidden;
            }
            // The field key goes into Button.Tag, so code holding only the button can recover
            // which field it belongs to.
            button.Tag = tag;
            return button;
        }

        /*
        *   Enum Value
        */
        public static Dictionary<string, Button> getComponentsEnum(TagBle tag)
        {
            // Builds one menu button per present BLE field, under the same conditions and keys as
            // the maximum and minimum builders. Only Power, Format and MagLat get an enabled,
            // visible button; every other present field gets a hidden, disabled placeholder.
            Dictionary<string, Button> components = [];
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbFirmwareVersion;
                    // The placeholder is still added so that the enum dictionary keeps the same
                    // key set as the maximum and minimum dictionaries.
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.Name != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbName;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.EN != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbEnable;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.Power != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbPower;
                    // Power is the first of the three BLE rows with an active button.
                    components.Add(key, getEnuButton(true, key));
                }
                if (tag.properties.Format != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbFormat;
                    // Format is the second active BLE button.
                    components.Add(key, getEnuButton(true, key));
                }
                if (tag.properties.AdvRec != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbAdInterval;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.LogRec != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbLogInterval;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.UUID != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbUUID;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.Major != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMajor;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.Minor != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMinor;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.NID != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbNid;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.BID != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbBid;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.LogEN != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbLoggerEnable;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.AccThresh != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.MfrData != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbManufacturerData;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.MfrID != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbManufacturerId;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.MagLat != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMagLat;
                    // MagLat is the third active BLE button; the MovLat row that follows gets a
                    // hidden one.
                    components.Add(key, getEnuButton(true, key));
                }
                if (tag.properties.MovLat != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMovLat;
                    components.Add(key, getEnuButton(false, key));
                }
            }

            // As with the other builders, a null tag gives an empty dictionary.
            return components;
        }

        public static Dictionary<string, Button> getComponentsEnum(TagQp tag)
        {
            // For a Quuppa tag only MacAddr and AccEN get active buttons; the firmware-version,
            // name, enable, threshold, MovLat and StorageLS rows get hidden placeholders. Example:
            // a TagQp with only AccEN and StorageLS set returns two buttons, the AccEN one visible
            // and enabled and the StorageLS one hidden.
            Dictionary<string, Button> components = [];
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbFirmwareVersion;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.Name != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbName;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.EN != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbEnable;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.MacAddr != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMacAddr;
                    components.Add(key, getEnuButton(true, key));
                }
                if (tag.properties.AccEN != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbAccEN;
                    components.Add(key, getEnuButton(true, key));
                }
                if (tag.properties.AccThresh != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.MovLat != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbMovLat;
                    components.Add(key, getEnuButton(false, key));
                }
                if (tag.properties.StorageLS != null)
                {
                    string key = Resources.UcTagBleConfigureNfc_ltbStorageLS;
                    components.Add(key, getEnuButton(false, key));
                }
            }

            return components;
        }

        /*
        *   Minimum Value
        */
        public static Dictionary<string, UserControl> getComponentsMinimum(TagBle tag)
        {
            // Mirrors getComponentsMaximum(TagBle) field for field but builds each control with
            // getTextboxMinimumValue. For the same tag, the minimum and maximum dictionaries
            // therefore have the same keys.
            Dictionary<string, UserControl> components = [];
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    // As in the maximum builder, the firmware-version row receives null because it
                    // has no backing property.
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxMinimumValue(null));
                }
                if (tag.properties.Name != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbName, getTextboxMinimumValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxMinimumValue(tag.properties.EN));
                }
                if (tag.properties.Power != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbPower, getTextboxMinimumValue(tag.properties.Power));
                }
                if (tag.properties.Format != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFormat, getTextboxMinimumValue(tag.properties.Format));
                }
                if (tag.properties.AdvRec != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAdInterval, getTextboxMinimumValue(tag.properties.AdvRec));
                }
                if (tag.properties.LogRec != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbLogInterval, getTextboxMinimumValue(tag.properties.LogRec));
                }
                if (tag.properties.UUID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbUUID, getTextboxMinimumValue(tag.properties.UUID));
                }
                if (tag.properties.Major != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMajor, getTextboxMinimumValue(tag.properties.Major));
                }
                if (tag.properties.Minor != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMinor, getTextboxMinimumValue(tag.properties.Minor));
                }
                if (tag.properties.NID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbNid, getTextboxMinimumValue(tag.properties.NID));
                }
                if (tag.properties.BID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbBid, getTextboxMinimumValue(tag.properties.BID));
                }
                if (tag.properties.LogEN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbLoggerEnable, getTextboxMinimumValue(tag.properties.LogEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxMinimumValue(tag.properties.AccThresh));
                }
                if (tag.properties.MfrData != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerData, getTextboxMinimumValue(tag.properties.MfrData));
                }
                if (tag.properties.MfrID != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbManufacturerId, getTextboxMinimumValue(tag.properties.MfrID));
                }
                if (tag.properties.MagLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMagLat, getTextboxMinimumValue(tag.properties.MagLat));
                }
                if (tag.properties.MovLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxMinimumValue(tag.properties.MovLat));
                }
            }
            return components;
        }

        public static Dictionary<string, UserControl> getComponentsMinimum(TagQp tag)
        {
            // Quuppa counterpart of the minimum builder. Example: a TagQp whose title is "" and
            // whose properties are all null except EN gives a one-entry dictionary keyed by the
            // enable label.
            Dictionary<string, UserControl> components = [];
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxMinimumValue(null));
                }
                if (tag.properties.Name != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbName, getTextboxMinimumValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxMinimumValue(tag.properties.EN));
                }
                if (tag.properties.MacAddr != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMacAddr, getTextboxMinimumValue(tag.properties.MacAddr));
                }
                if (tag.properties.AccEN != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccEN, getTextboxMinimumValue(tag.properties.AccEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxMinimumValue(tag.properties.AccThresh));
                }
                if (tag.properties.MovLat != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxMinimumValue(tag.properties.MovLat));
                }
                if (tag.properties.StorageLS != null)
                {
                    components.Add(Resources.UcTagBleConfigureNfc_ltbStorageLS, getTextboxMinimumValue(tag.properties.StorageLS));
                }
            }
            // The dictionary is returned even when empty, matching the maximum and enum builders.
            return components;
        }

        /*
         * Getter
         */
        private static LabelizedTextbox getVersionComponent(Dictionary<string, UserControl> components)
        {
            // Reads the firmware-version row directly through the indexer. A missing key raises
            // KeyNotFoundException and a null dictionary a NullReferenceException; both are caught
            // and turned into null.
            try
            {
                // The as-cast yields null when the stored control exists but is not a
                // LabelizedTextbox, so a null result can mean either an absent row or a control of
                // another type.
                return components[Resources.UcTagBleConfigureNfc_ltbFirmwareVersion] as LabelizedTextbox;
            }
            catch
            {
                // The parameterless catch swallows every exception, so callers only ever see null
                // and must check for it before use.
                return null;
            }
        }

        private static LabelizedTextbox getLabelizedTextbox(string key, Dictionary<string, UserControl> components)
        {
            // Unlike getVersionComponent, this checks ContainsKey first, so a missing key returns
            // null without an exception. The try still covers a null dictionary or a null key, for
            // which ContainsKey throws.
            try
            {
                if (components.ContainsKey(key))
                {
                    // Yields null when the control under key is some other UserControl type, such
                    // as a LabelizedCombobox.
                    return components[key] as LabelizedTextbox;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        private static LabelizedTextboxInput getLabelizedTextboxInput(string key, Dictionary<string, UserControl> components)
        {
            // Same lookup as getLabelizedTextbox but casting to LabelizedTextboxInput; the caller
            // picks the getter that matches the control type it expects under that key.
            try
            {
                if (components.ContainsKey(key))
                {
                    return components[key] as LabelizedTextboxInput;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        private static LabelizedCombobox getLabelizedCombobox(string key, Dictionary<string, UserControl> components)
        {
            // Combobox variant of the same lookup; a key holding a textbox control yields null
            // here rather than an InvalidCastException, because the cast uses as.
            try
            {
                if (components.ContainsKey(key))
                {
                    return components[key] as LabelizedCombobox;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
