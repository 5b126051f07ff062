/*
 * Builds dictionaries of WPF UserControls, keyed by resource label strings, that form the rows of
 * a tag configuration screen: data logger, production and security sections, plus read-only views
 * of the init values of two tag configuration types. Each section method reuses one JsonField,
 * overwrites its value before each getComponent or getComponentDialog call, and adds the returned
 * control only when it is not null. The getComponentsInit overloads add one textbox per non-null
 * property, and getTextboxValue fills it from that property's init, minimum or maximum, leaving a
 * disabled placeholder when the value is missing. The getInitValues overloads look up a single
 * property by its label and return its init value as text, falling back to an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using LanlaDor.Views.Navigation.Components;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Builds the data logger section. Plain fields get a prefilled string control; the target
        /// values, measurement values and polynomial fields go through getComponentDialog with an
        /// empty value. The date and hour fields are seeded from the local clock when this method
        /// runs.
        /// </summary>
        public static Dictionary<string, UserControl> getDataLoggerComponents()
        {
            Dictionary <string, UserControl> components = new Dictionary<string, UserControl> ();
            // One JsonField serves every call below, so each call sees only the value assigned
            // just before it.
            JsonField field = new JsonField();
            field.value = STR_DEFAULT_REPORT_DATE;
            // A null return means no control is available for this label, and the row is left out
            // of the dictionary rather than stored as null.
            UserControl component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogreportDate, field);
            if (component != null)
            {
                // The resource string is both the dictionary key and the label passed to the
                // factory, so the two must match. Dictionary.Add throws ArgumentException if two
                // labels resolve to the same string.
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogreportDate, component);
            }
            // Reset to empty so the dialog-based component does not inherit the report date set
            // above.
            field.value = string.Empty;
            // The dialog variant takes no type key, unlike getComponent, and is used only for the
            // list-like logger fields.
            component = getComponentDialog(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogTargetValues, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogTargetValues, component);
            }
            field.value = string.Empty;
            component = getComponentDialog(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogMeasurementValues, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogMeasurementValues, component);
            }
            // Calibration result and enable use the same string control type as the other plain
            // fields, whatever type their default constants hold.
            field.value = I_DEFAULT_ETAL_RESULT;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogEtalResult, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogEtalResult, component);
            }
            field.value = I_DEFAULT_CALIB_EN;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogEtalEnable, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogEtalEnable, component);
            }
            field.value = string.Empty;
            component = getComponentDialog(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogPolynomialCoeff, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogPolynomialCoeff, component);
            }
            field.value = string.Empty;
            component = getComponentDialog(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogPolynomialExpo, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogPolynomialExpo, component);
            }
            // Formats the current local date as ddMMyyyy with no separators: two-digit day,
            // two-digit month, four-digit year.
            field.value = string.Format("{0}{1}{2}", 
                DateTime.Now.Day.ToString("00"), 
                DateTime.Now.Month.ToString("00"), 
                DateTime.Now.Year.ToString("0000"));
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogDate, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogDate, component);
            }
            // Formats the current local time as HH:mm:ss on a 24-hour clock, for example 9 h 5 min
            // 3 s gives "09:05:03".
            field.value = string.Format("{0}:{1}:{2}", 
                DateTime.Now.Hour.ToString("00"), 
                DateTime.Now.Minute.ToString("00"),
                DateTime.Now.Second.ToString("00"));
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogHour, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogHour, component);
            }
            // The time zone starts from a fixed default, not from the machine's zone.
            field.value = STR_DEFAULT_TZ;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbDataLogTimeZone, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbDataLogTimeZone, component);
            }
            return components; 
        }

        /// <summary>
        /// Uses TagBleFactory.KEY_VERSION_2_0_0 as the target version, which decides whether the
        /// EN12830 row appears.
        /// </summary>
        public static Dictionary<string, UserControl> getProductionComponents()
        {
            return getProductionComponents(TagBleFactory.KEY_VERSION_2_0_0);
        }

        /// <summary>
        /// Builds the production section. It has eight fixed rows (serial number, command number,
        /// date, LED, buzzer, hardware, product range and password), each prefilled with its
        /// default constant. An EN12830 row follows when the target version allows it.
        /// </summary>
        public static Dictionary<string, UserControl> getProductionComponents(string targetVersion)
        {
            Dictionary<string, UserControl> components = new Dictionary<string, UserControl>();
            JsonField field = new JsonField();
            field.value = I_DEFAULT_SN;
            UserControl component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdSerialNumber, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdSerialNumber, component);
            }
            field.value = I_DEFAULT_CMD_N;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdCommandNumber, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdCommandNumber, component);
            }
            field.value = STR_DEFAULT_DATE;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdDate, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdDate, component);
            }
            field.value = I_DEFAULT_LED;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdLedConfig, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdLedConfig, component);
            }
            field.value = I_DEFAULT_BUZZ;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdBuzzConfig, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdBuzzConfig, component);
            }
            field.value = I_DEFAULT_HWD;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdHardware, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdHardware, component);
            }
            field.value = I_DEFAULT_PR;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdProductRange, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdProductRange, component);
            }
            field.value = I_DEFAULT_PWD;
            component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdPassword, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdPassword, component);
            }
            // The EN12830 row depends only on the factory singleton's answer for targetVersion.
            // Every other row is added regardless of version.
            if (TagBleFactory.getInstance().isProductionEN12830OptionAllowed(targetVersion))
            {
                field.value = I_DEFAULT_EN12830;
                component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdEn12830, field);
                if (component != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareProdEn12830, component);
                }
            }
            return components; 
        }

        /// <summary>
        /// Builds the security section, which has a single BLE password row prefilled with
        /// STR_DEFAULT_BLE_PWD.
        /// </summary>
        public static Dictionary<string, UserControl> getSecurityComponents()
        {
            Dictionary<string, UserControl> components = new Dictionary<string, UserControl>();
            JsonField field = new JsonField();
            field.value = STR_DEFAULT_BLE_PWD;
            UserControl component = getComponent(KEY_TYPE_STRING, Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareSecurityBlePassword, field);
            if (component != null)
            {
                components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareSecurityBlePassword, component);
            }
            return components;
        }

        /// <summary>
        /// Returns the init value of the V200 BLE tag property that matches the target label.
        /// target must not be null, because target.Equals is called on it. The checks are
        /// independent ifs rather than else-ifs, so if two labels resolved to the same string, the
        /// last match would win. An unmatched label returns an empty string.
        /// </summary>
        private static string getInitValues(string target, JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200.TagBle tag)
        {
            // The empty string is the result for any label that matches none of the checks below.
            string value = string.Empty;
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbName))
            {
                // A null properties object, a null property or a null init each yield an empty
                // string. Because "as string" is used, an init that is not a string yields null
                // instead.
                value = tag.properties != null ? tag.properties.Name != null ? tag.properties.Name.init != null ? tag.properties.Name.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbEnable))
            {
                // Concatenating with "" turns any init type, such as a number or a bool, into its
                // ToString text. That differs from the "as string" lookups for Name and the fields
                // from AccThresh onward.
                value = tag.properties != null ? tag.properties.EN != null ? tag.properties.EN.init != null ? "" + tag.properties.EN.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbPower))
            {
                value = tag.properties != null ? tag.properties.Power != null ? tag.properties.Power.init != null ? "" + tag.properties.Power.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbFormat))
            {
                value = tag.properties != null ? tag.properties.Format != null ? tag.properties.Format.init != null ? "" + tag.properties.Format.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbAdInterval))
            {
                value = tag.properties != null ? tag.properties.AdvRec != null ? tag.properties.AdvRec.init != null ? "" + tag.properties.AdvRec.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbLogInterval))
            {
                value = tag.properties != null ? tag.properties.LogRec != null ? tag.properties.LogRec.init != null ? "" + tag.properties.LogRec.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbUUID))
            {
                value = tag.properties != null ? tag.properties.UUID != null ? tag.properties.UUID.init != null ? "" + tag.properties.UUID.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbMajor))
            {
                value = tag.properties != null ? tag.properties.Major != null ? tag.properties.Major.init != null ? "" + tag.properties.Major.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbMinor))
            {
                value = tag.properties != null ? tag.properties.Minor != null ? tag.properties.Minor.init != null ? "" + tag.properties.Minor.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbNid))
            {
                value = tag.properties != null ? tag.properties.NID != null ? tag.properties.NID.init != null ? "" + tag.properties.NID.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbBid))
            {
                value = tag.properties != null ? tag.properties.BID != null ? tag.properties.BID.init != null ? "" + tag.properties.BID.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbLoggerEnable))
            {
                value = tag.properties != null ? tag.properties.LogEN != null ? tag.properties.LogEN.init != null ? "" + tag.properties.LogEN.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold))
            {
                // AccThresh, MfrData, MfrID, MovLat and MagLat use "as string" here, so a numeric
                // init for any of them returns null rather than text.
                value = tag.properties != null ? tag.properties.AccThresh != null ? tag.properties.AccThresh.init != null ? tag.properties.AccThresh.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbManufacturerData))
            {
                value = tag.properties != null ? tag.properties.MfrData != null ? tag.properties.MfrData.init != null ? tag.properties.MfrData.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbManufacturerId))
            {
                value = tag.properties != null ? tag.properties.MfrID != null ? tag.properties.MfrID.init != null ? tag.properties.MfrID.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbMovLat))
            {
                value = tag.properties != null ? tag.properties.MovLat != null ? tag.properties.MovLat.init != null ? tag.properties.MovLat.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbMagLat))
            {
                value = tag.properties != null ? tag.properties.MagLat != null ? tag.properties.MagLat.init != null ? tag.properties.MagLat.init as string : string.Empty : string.Empty : string.Empty;
            }
            // The result can be empty when nothing matched or a value is missing, and null when an
            // "as string" cast fails.
            return value;
        }

        /// <summary>
        /// The same lookup for a Quuppa TagQp, over five properties: Name, EN, AccEN, AccThresh and
        /// StorageLS. Only Name uses "as string". The others are converted to text with ""
        /// concatenation, so a numeric AccThresh gives text here, whereas the BLE overload returns
        /// null for it.
        /// </summary>
        private static string getInitValues(string target, JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp tag)
        {
            string value = string.Empty;
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbName))
            {
                value = tag.properties != null ? tag.properties.Name != null ? tag.properties.Name.init != null ? tag.properties.Name.init as string : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbEnable))
            {
                value = tag.properties != null ? tag.properties.EN != null ? tag.properties.EN.init != null ? "" + tag.properties.EN.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbAccEN))
            {
                value = tag.properties != null ? tag.properties.AccEN != null ? tag.properties.AccEN.init != null ? "" + tag.properties.AccEN.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold))
            {
                value = tag.properties != null ? tag.properties.AccThresh != null ? tag.properties.AccThresh.init != null ? "" + tag.properties.AccThresh.init : string.Empty : string.Empty : string.Empty;
            }
            if (target.Equals(Properties.Resources.UcTagBleConfigureNfc_ltbStorageLS))
            {
                value = tag.properties != null ? tag.properties.StorageLS != null ? tag.properties.StorageLS.init != null ? "" + tag.properties.StorageLS.init : string.Empty : string.Empty : string.Empty;
            }
            return value;
        }

        /// <summary>
        /// The init, minimum and maximum helpers differ only in the key they pass, and the key
        /// selects which JsonField value fills the box.
        /// </summary>
        private static UcGridTextbox getTextboxInitValue(JsonField field)
        {
            return getTextboxValue(KEY_INIT, field); 
        }

        private static UcGridTextbox getTextboxMinimumValue(JsonField field)
        {
            return getTextboxValue(KEY_MIN, field);
        }

        private static UcGridTextbox getTextboxMaximumValue(JsonField field)
        {
            return getTextboxValue(KEY_MAX, field);
        }

        /// <summary>
        /// Builds a styled textbox that starts disabled and shows KEY_NOT_A_NUMBER. It is enabled
        /// and filled only when field is non-null and the value selected by key is non-null. For
        /// example, KEY_MAX with maximum = 50 gives an enabled box reading "50", while maximum =
        /// null leaves the disabled placeholder.
        /// </summary>
        private static UcGridTextbox getTextboxValue(string key, JsonField field)
        {
            UcGridTextbox body = new UcGridTextbox();
            // The placeholder text and disabled state are the fallback for a null field, a missing
            // value, or a key other than the three handled below.
            body.box.Text = KEY_NOT_A_NUMBER;
            body.box.IsEnabled = false;
            // The key is stored in the control's Tag so that code holding only the textbox can
            // tell whether it shows the init, minimum or maximum value.
            body.box.Tag = key;
            body.box.Margin = new System.Windows.Thickness(5, 0, 10, 0);
            body.box.Padding = new System.Windows.Thickness(5);
            body.box.FontFamily = new System.Windows.Media.FontFamily("Roboto Light");
            body.box.FontSize = 16;
            // A null field is allowed; the firmware version row passes null on purpose to get the
            // disabled placeholder.
            if (field != null)
            {
                // Keys are compared with string Equals, so a key that is not KEY_INIT, KEY_MAX or
                // KEY_MIN matches no branch.
                if (key.Equals(KEY_INIT))
                {
                    if (field.init != null)
                    {
                        // The value is turned into text with "" concatenation, so numbers and
                        // bools show their ToString form.
                        body.box.Text = "" + field.init;
                        body.box.IsEnabled = true;
                    }
                }
                else if (key.Equals(KEY_MAX))
                {
                    if (field.maximum != null)
                    {
                        body.box.Text = "" + field.maximum;
                        body.box.IsEnabled = true;
                    }
                }
                else if (key.Equals(KEY_MIN))
                {
                    if (field.minimum != null)
                    {
                        body.box.Text = "" + field.minimum;
                        body.box.IsEnabled = true;
                    }
                }
            }
            return body;
        }

        /// <summary>
        /// Builds read-only init-value rows for a V200 BLE tag, adding one row for each property
        /// that exists. A null tag returns an empty dictionary. A non-null tag must have non-null
        /// properties, since tag.properties is dereferenced without a check.
        /// </summary>
        public static Dictionary<string, UserControl> getComponentsInit(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200.TagBle tag)
        {
            Dictionary<string, UserControl> components = new Dictionary<string, UserControl>();
            if (tag != null)
            {
                // A non-empty title adds a firmware version row that is always the disabled
                // placeholder, because no field is passed for it.
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxInitValue(null));
                }
                // A property that is null is left out entirely. A property whose init is null
                // still gets a row, showing the disabled placeholder.
                if (tag.properties.Name != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbName, getTextboxInitValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxInitValue(tag.properties.EN));
                }
                if (tag.properties.Power != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbPower, getTextboxInitValue(tag.properties.Power));
                }
                if (tag.properties.Format != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFormat, getTextboxInitValue(tag.properties.Format));
                }
                if (tag.properties.AdvRec != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbAdInterval, getTextboxInitValue(tag.properties.AdvRec));
                }
                if (tag.properties.LogRec != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbLogInterval, getTextboxInitValue(tag.properties.LogRec));
                }
                if (tag.properties.UUID != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbUUID, getTextboxInitValue(tag.properties.UUID));
                }
                if (tag.properties.Major != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMajor, getTextboxInitValue(tag.properties.Major));
                }
                if (tag.properties.Minor != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMinor, getTextboxInitValue(tag.properties.Minor));
                }
                if (tag.properties.NID != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbNid, getTextboxInitValue(tag.properties.NID));
                }
                if (tag.properties.BID != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbBid, getTextboxInitValue(tag.properties.BID));
                }
                if (tag.properties.LogEN != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbLoggerEnable, getTextboxInitValue(tag.properties.LogEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxInitValue(tag.properties.AccThresh));
                }
                if (tag.properties.MfrData != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbManufacturerData, getTextboxInitValue(tag.properties.MfrData));
                }
                if (tag.properties.MfrID != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbManufacturerId, getTextboxInitValue(tag.properties.MfrID));
                }
                if (tag.properties.MagLat != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMagLat, getTextboxInitValue(tag.properties.MagLat));
                }
                if (tag.properties.MovLat != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxInitValue(tag.properties.MovLat));
                }
            }
            return components;
        }

        /// <summary>
        /// Builds the same kind of init-value rows for a Quuppa TagQp. Null tag handling, the
        /// non-null properties requirement and the title rule match the BLE overload.
        /// </summary>
        public static Dictionary<string, UserControl> getComponentsInit(JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp tag)
        {
            Dictionary<string, UserControl> components = new Dictionary<string, UserControl>();
            if (tag != null)
            {
                if (tag.title != null && !tag.title.Equals(string.Empty))
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion, getTextboxInitValue(null));
                }
                if (tag.properties.Name != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbName, getTextboxInitValue(tag.properties.Name));
                }
                if (tag.properties.EN != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbEnable, getTextboxInitValue(tag.properties.EN));
                }
                // MacAddr gets a row here, but the TagQp overload of getInitValues has no case for
                // it, so a lookup of this label returns an empty string.
                if (tag.properties.MacAddr != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMacAddr, getTextboxInitValue(tag.properties.MacAddr));
                }
                if (tag.properties.AccEN != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbAccEN, getTextboxInitValue(tag.properties.AccEN));
                }
                if (tag.properties.AccThresh != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, getTextboxInitValue(tag.properties.AccThresh));
                }
                if (tag.properties.MovLat != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbMovLat, getTextboxInitValue(tag.properties.MovLat));
                }
                if (tag.properties.StorageLS != null)
                {
                    components.Add(Properties.Resources.UcTagBleConfigureNfc_ltbStorageLS, getTextboxInitValue(tag.properties.StorageLS));
                }
            }
            // A tag whose properties are all null and whose title is empty gives an empty
            // dictionary, the same result as a null tag.
            return components;
        }
    }
}
