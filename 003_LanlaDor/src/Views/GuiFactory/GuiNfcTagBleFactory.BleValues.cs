/*
 * Copies what the user entered in the BLE tag configuration controls into a newly created tag
 * object and returns it. The firmware title comes from the version control when the form has one,
 * and otherwise from the factory's last known firmware version. That title picks the tag class the
 * tag factory builds and the firmware key stored in info. Each setting is then looked up in the
 * components dictionary by its resource key and written with setProperty only when that control is
 * present, so a form that shows only some settings fills only those fields. The two-argument
 * overload hands the work to the one-argument form.
 */
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using LanlaDor.Tools;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using SelsaVio.Views;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Builds the tag from the given controls and returns it typed as object, because the
        /// factory may produce something other than a TagBle. In that case no field is set and the
        /// object is returned exactly as the factory made it.
        /// </summary>
        public static object getTagValues(Dictionary<string, UserControl> components)
        {
            // Starts empty, but both branches below overwrite it before it is used, so the factory
            // never sees this initial value.
            string firmwareTitle = "";
            // When the version control is found, the user's choice wins over the factory's
            // remembered version. For example, a form with the version combo set to some title
            // builds a tag of that title even if a different firmware was used last.
            var firmwareVersionLtbVersion = getVersionComponent(components);
            if (firmwareVersionLtbVersion != null) firmwareTitle = firmwareVersionLtbVersion.getValue();
            else firmwareTitle = TagBleFactory.getInstance().getLastFirmwareVersion();
            // The concrete class depends on both the technology and the firmware title. The `is
            // TagBle` test below is false for null as well, so a null result from the factory
            // skips the whole block and null is returned.
            object vTag = TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, firmwareTitle);
            if (vTag is TagBle)
            {
                // This line has to be first !
                // Creating a new version erase the properties that were
                // configured
                TagBle vNfcTag = vTag as TagBle;
                // Title and info both come from the same firmware title, so the tag's stored
                // version and key match the class the factory just chose.
                vNfcTag.title = firmwareTitle;
                vNfcTag.info = TagBleFactory.getInstance()
                                .getFirmwareKey(firmwareTitle);
                // Every lookup below follows this pattern: the helper is asked for the control by
                // its resource key, and a null result means the form has no such control, so that
                // field keeps whatever the freshly created tag holds.
                LabelizedTextbox? ltbAdInterval = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbAdInterval, components);
                if (ltbAdInterval != null)
                {
                    // The advertisement interval goes through CultureToolbox.getDouble and is
                    // stored as a double, unlike the integer fields below that use int.TryParse.
                    double intAdInterval = CultureToolbox.getDouble(ltbAdInterval.getValue());
                    vNfcTag.setProperty(EnuTagFields.BLE_ADVERTISEMENT_INTERVAL,
                        EnuJsonProperty.VALUE, intAdInterval);
                }

                var ltbLogInterval = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLogInterval, components);
                if (ltbLogInterval != null)
                {
                    var intLogInterval = 0;
                    // The TryParse result is ignored, so empty or non-numeric text such as "abc"
                    // leaves the value at 0, and so does an overflow such as "2147483648". The tag
                    // receives 0 rather than the call failing.
                    int.TryParse(ltbLogInterval.getValue(), out intLogInterval);
                    vNfcTag.setProperty(EnuTagFields.BLE_MEASURE_PERIODICITY,
                        EnuJsonProperty.VALUE, intLogInterval);
                }
                var ltbTagName = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbTagName != null)
                {
                    // The name is stored as the raw text from the box with no parsing or trimming
                    // here.
                    vNfcTag.setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE,
                        ltbTagName.getValue());
                }
                var ltbPower = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbPower, components);
                if (ltbPower != null)
                {
                    var intPow = 0;
                    // The combo's selected value is parsed as an integer. "-4" becomes -4, while a
                    // selection whose value is not a number becomes 0.
                    int.TryParse(ltbPower.getSelectedValue(), out intPow);
                    vNfcTag.setProperty(EnuTagFields.BLE_TRANSMISSION_POWER,
                        EnuJsonProperty.VALUE, intPow);
                }
                var ltbFormat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbFormat, components);
                if (ltbFormat != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_FORMAT, EnuJsonProperty.VALUE,
                        ltbFormat.getSelectedValue());
                }
                var ltbEnable = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    var bolEnable = false;
                    // bool.TryParse accepts "True" or "false" in any letter case. Anything else,
                    // including an empty selection, leaves false. The flag is then stored as 1 or
                    // 0 rather than as a bool.
                    bool.TryParse(ltbEnable.getSelectedValue(), out bolEnable);
                    vNfcTag.setProperty(EnuTagFields.BLE_ENABLE_BEACON,
                        EnuJsonProperty.VALUE, bolEnable ? 1 : 0);

                }
                var ltbUuid = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbUUID, components);
                if (ltbUuid != null)
                {
                    // The beacon UUID, major and minor are passed through as text, so no number
                    // conversion happens at this step for any of the three.
                    vNfcTag.setProperty(EnuTagFields.BLE_UUID_BEACON,
                        EnuJsonProperty.VALUE, ltbUuid.getValue());
                }
                var ltbMajor = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbMajor, components);
                if (ltbMajor != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_MAJOR_BEACON,
                        EnuJsonProperty.VALUE, ltbMajor.getValue());
                }
                var ltbMinor = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbMinor, components);
                if (ltbMinor != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_MINOR_BEACON,
                        EnuJsonProperty.VALUE, ltbMinor.getValue());
                }
                // Eddystone
                var ltbNid = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbNid, components);
                if (ltbNid != null)
                {
                    // The Eddystone namespace and instance identifiers are likewise stored as the
                    // exact text typed.
                    vNfcTag.setProperty(EnuTagFields.BLE_NID_EDDYSTONE,
                        EnuJsonProperty.VALUE, ltbNid.getValue());
                }
                var ltbBid = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbBid, components);

                if (ltbBid != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_BID_EDDYSTONE,
                        EnuJsonProperty.VALUE, ltbBid.getValue());
                }
                // NFC
                var ltbLoggerEnable = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbLoggerEnable, components);
                if (ltbLoggerEnable != null)
                {
                    bool boolLoggerEnable = false;
                    // Same pattern as the beacon enable: a selected value of "True" stores 1, and
                    // anything not parseable as a bool stores 0.
                    bool.TryParse(ltbLoggerEnable.getSelectedValue(), out boolLoggerEnable);
                    vNfcTag.setProperty(EnuTagFields.BLE_ENABLE_LOG, EnuJsonProperty.VALUE,
                        boolLoggerEnable ? 1 : 0);
                }
                var ltbAccelerationThreshold = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbAccelerationThreshold, components);
                if (ltbAccelerationThreshold != null)
                {
                    // The acceleration threshold is written as a string, not parsed, unlike the
                    // neighbouring numeric settings.
                    vNfcTag.setProperty(EnuTagFields.BLE_ACCELERATION_THRESHOLD,
                        EnuJsonProperty.VALUE, ltbAccelerationThreshold.getValue());
                }
                // Manufacturer
                var ltbManufacturerData = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbManufacturerData, components);
                if (ltbManufacturerData != null)
                {
                    bool boolManufacturerData = false;
                    // The manufacturer-data switch follows the bool-to-1/0 pattern, and the
                    // identifier below is stored as text.
                    bool.TryParse(ltbManufacturerData.getSelectedValue(), out boolManufacturerData);
                    vNfcTag.setProperty(EnuTagFields.BLE_ENABLE_MANUFACTOR_DATA,
                        EnuJsonProperty.VALUE, boolManufacturerData ? 1 : 0);
                }
                var ltbManufacturerId = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbManufacturerId, components);
                if (ltbManufacturerId != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_ID_MANUFACTURER_DATA,
                        EnuJsonProperty.VALUE, ltbManufacturerId.getValue());
                }
                // Magnetic Lattency
                var ltbMagLat = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbMagLat, components);
                if (ltbMagLat != null)
                {
                    var intMagLat = 0;
                    // The magnetic and movement latencies come from combos whose selected values
                    // are parsed as integers. A non-numeric selection falls back to 0 for each.
                    int.TryParse(ltbMagLat.getSelectedValue(), out intMagLat);
                    vNfcTag.setProperty(EnuTagFields.BLE_LATENCY_BEFORE_END_ALERT,
                        EnuJsonProperty.VALUE, intMagLat);
                }
                // Movement Lattency
                var ltbMovLat = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbMovLat, components);
                if (ltbMovLat != null)
                {
                    var intMovLat = 0;
                    int.TryParse(ltbMovLat.getSelectedValue(), out intMovLat);
                    vNfcTag.setProperty(EnuTagFields.BLE_LATENCY_BEFORE_START_ALERT,
                        EnuJsonProperty.VALUE, intMovLat);
                }
                // Event recurrence
                var ltbEvtRec = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbEvtRec, components);
                if (ltbEvtRec != null)
                {
                    // The event recurrence is read through CultureToolbox.getDouble and stored as
                    // a double, the same way as the advertisement interval.
                    double intEvtRec = CultureToolbox.getDouble(ltbEvtRec.getValue());
                    vNfcTag.setProperty(EnuTagFields.BLE_FIGURES_OF_MERIT_INTERVAL,
                        EnuJsonProperty.VALUE, intEvtRec);
                }
                // NbITFrames
                var ltbNbITFrames = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbNbITFrames, components);
                if (ltbNbITFrames != null)
                {
                    var intNbITFrames = 0;
                    // The number of frames is typed in a textbox rather than chosen in a combo, so
                    // free text that is not an integer stores 0.
                    int.TryParse(ltbNbITFrames.getValue(), out intNbITFrames);
                    vNfcTag.setProperty(EnuTagFields.BLE_FIGURES_OF_MERITS_SENT_BY_IT_FRAME,
                        EnuJsonProperty.VALUE, intNbITFrames);
                }
                // Pir Sense Level
                var ltbPirSenseLvl = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbPirSenseLvl, components);
                if (ltbPirSenseLvl != null)
                {
                    var intPirSenseLvl = 0;
                    // The PIR sensitivity and the battery sampling rate use the same combo-to-int
                    // conversion, with 0 as the fallback.
                    int.TryParse(ltbPirSenseLvl.getSelectedValue(), out intPirSenseLvl);
                    vNfcTag.setProperty(EnuTagFields.BLE_PIR_SENSITIVITY,
                        EnuJsonProperty.VALUE, intPirSenseLvl);
                }
                // Tag Battery Sampling rate
                var ltbBattVolageSr = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbBattVolageSr, components);
                if (ltbBattVolageSr != null)
                {
                    var intBattVolageSr = 0;
                    int.TryParse(ltbBattVolageSr.getSelectedValue(), out intBattVolageSr);
                    vNfcTag.setProperty(EnuTagFields.BLE_BATTERY_VOLTAGE_SAMPLING_RATE,
                        EnuJsonProperty.VALUE, intBattVolageSr);
                }
                var ltbNfcFastConnectTime = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbNfcFastConnectTime, components);
                if (ltbNfcFastConnectTime != null)
                {
                    var intNfcFastConnectTime = 0;
                    // The connect-window delay is parsed from the combo's selected value. For
                    // example, "30" stores 30.
                    int.TryParse(ltbNfcFastConnectTime.getSelectedValue(), out intNfcFastConnectTime);
                    vNfcTag.setProperty(EnuTagFields.BLE_CONNECT_WINDOW_DELAY_SINCE_RF_FIELD,
                        EnuJsonProperty.VALUE, intNfcFastConnectTime);
                }
                var ltbNfcFastConnectEnable = getLabelizedCombobox(Resources
                       .UcTagBleConfigureNfc_ltbNfcFastConnectEnable, components);
                if (ltbNfcFastConnectEnable != null)
                {
                    var intNfcFastConnectEnable = 0;
                    // This enable combo goes through int.TryParse, not bool.TryParse like the
                    // other enable combos. A selected value of "1" stores 1, while a value such as
                    // "True" stores 0.
                    int.TryParse(ltbNfcFastConnectEnable.getSelectedValue(), out intNfcFastConnectEnable);
                    vNfcTag.setProperty(EnuTagFields.BLE_ENABLE_RAPID_PAIRING_DURING_N_SECOND,
                        EnuJsonProperty.VALUE, intNfcFastConnectEnable);
                }
                // Firmware Parameter
                // Production Information
                var ltbFirmwareProdSerialNumber = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdSerialNumber, components);
                if (ltbFirmwareProdSerialNumber != null)
                {
                    // Each production-information textbox from here on is parsed as an int with 0
                    // as the fallback. Leading zeros do not survive, so "0042" stores 42.
                    var intFirmwareProdSerialNumber = 0;
                    int.TryParse(ltbFirmwareProdSerialNumber.getValue(),
                        out intFirmwareProdSerialNumber);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_SERIAL_NUMBER,
                        EnuJsonProperty.VALUE, intFirmwareProdSerialNumber);
                }
                var ltbFirmwareProdCommandNumber = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdCommandNumber, components);
                if (ltbFirmwareProdCommandNumber != null)
                {
                    var intFirmwareProdCommandNumber = 0;
                    int.TryParse(ltbFirmwareProdCommandNumber.getValue(),
                        out intFirmwareProdCommandNumber);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_COMMAND_NUMBER,
                        EnuJsonProperty.VALUE, intFirmwareProdCommandNumber);
                }
                var ltbFirmwareProdDate = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdDate, components);
                if (ltbFirmwareProdDate != null)
                {
                    // The production date is kept as the text typed, with no date parsing at this
                    // step.
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_DATE,
                        EnuJsonProperty.VALUE, ltbFirmwareProdDate.getValue());
                }
                var ltbFirmwareProdLedConfig = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdLedConfig, components);
                if (ltbFirmwareProdLedConfig != null)
                {
                    var intFirmwareProdLedConfig = 0;
                    int.TryParse(ltbFirmwareProdLedConfig.getValue(),
                        out intFirmwareProdLedConfig);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_MATERIAL_CONFIG,
                        EnuJsonProperty.VALUE, intFirmwareProdLedConfig);
                }
                var ltbFirmwareProdBuzzConfig = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdBuzzConfig, components);
                if (ltbFirmwareProdBuzzConfig != null)
                {
                    var intFirmwareProdBuzzConfig = 0;
                    int.TryParse(ltbFirmwareProdBuzzConfig.getValue(),
                        out intFirmwareProdBuzzConfig);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_SPECIAL_MATERIAL_CONFIG,
                        EnuJsonProperty.VALUE, intFirmwareProdBuzzConfig);
                }
                var ltbFirmwareProdHardware = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdHardware,
                    components);
                if (ltbFirmwareProdHardware != null)
                {
                    var intFirmwareProdHardware = 0;
                    int.TryParse(ltbFirmwareProdHardware.getValue(),
                        out intFirmwareProdHardware);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_HARDWARE_VERSION,
                        EnuJsonProperty.VALUE, intFirmwareProdHardware);
                }
                var ltbFirmwareProdProductRange = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdProductRange,
                    components);
                if (ltbFirmwareProdProductRange != null)
                {
                    var intFirmwareProdProductRange = 0;
                    int.TryParse(ltbFirmwareProdProductRange.getValue(),
                        out intFirmwareProdProductRange);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_PRODUCT_RANGE,
                        EnuJsonProperty.VALUE, intFirmwareProdProductRange);
                }
                var ltbFirmwareProdPassword = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdPassword, components);
                if (ltbFirmwareProdPassword != null)
                {
                    // The production password also goes through int.TryParse, so it keeps only its
                    // numeric value. "0123" stores 123, and text containing letters stores 0.
                    var intFirmwareProdPassword = 0;
                    int.TryParse(ltbFirmwareProdPassword.getValue(),
                        out intFirmwareProdPassword);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_PASSWORD,
                        EnuJsonProperty.VALUE, intFirmwareProdPassword);
                }
                var ltbFirmwareProdEn12830 = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareProdEn12830, components);
                if (ltbFirmwareProdEn12830 != null)
                {
                    var intFirmwareProdEn12830 = 0;
                    // The wait timeout follows the same integer pattern as the other production
                    // fields.
                    int.TryParse(ltbFirmwareProdEn12830.getValue(), out intFirmwareProdEn12830);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_INFORMATION_EN12830_WAIT_TIMEOUT,
                        EnuJsonProperty.VALUE, intFirmwareProdEn12830);
                }
                // Data Log Report
                var ltbDataLogreportDate = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogreportDate, components);
                if (ltbDataLogreportDate != null)
                {
                    // The file creation date and time is written as the raw text of its box.
                    vNfcTag.setProperty(EnuTagFields.BLE_DATALOG_FILE_CREATION_DATETIME,
                        EnuJsonProperty.VALUE, ltbDataLogreportDate.getValue());
                }
                // These list inputs use getLabelizedTextboxInput, a different lookup helper from
                // the single-value boxes. Both the count and the parsed calibration values are
                // derived from the same text, so the two stay in step.
                var ltbDataLogTargetValues = getLabelizedTextboxInput(Resources
                       .UcTagBleConfigureNfc_ltbDataLogTargetValues, components);
                if (ltbDataLogTargetValues != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TEMPERATURE_CAL_NB,
                        EnuJsonProperty.VALUE,
                        CalibrationValuesTools.count(ltbDataLogTargetValues.getValue()));
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TEMPERATURE_CAL_AB,
                        EnuJsonProperty.VALUE, CalibrationValuesTools
                        .getCalibrations(ltbDataLogTargetValues.getValue()));
                }
                var ltbDataLogMeasurementValues = getLabelizedTextboxInput(Resources
                       .UcTagBleConfigureNfc_ltbDataLogMeasurementValues, components);
                if (ltbDataLogMeasurementValues != null)
                {
                    // This writes the same count field as the target-values block. When both list
                    // inputs are present, this later write replaces the earlier one, so the stored
                    // count is the measurement list's count.
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TEMPERATURE_CAL_NB,
                        EnuJsonProperty.VALUE,
                        CalibrationValuesTools.count(ltbDataLogMeasurementValues.getValue()));
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TEMPERATURE_CAL_MEASUREMENTS,
                        EnuJsonProperty.VALUE, CalibrationValuesTools
                        .getCalibrations(ltbDataLogMeasurementValues.getValue()));
                }
                var ltbDataLogEtalResult = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogEtalResult, components);
                if (ltbDataLogEtalResult != null)
                {
                    var intDataLogEtalResult = 0;
                    // The calibration scale result is parsed as an int, with 0 for text that is
                    // not an integer.
                    int.TryParse(ltbDataLogEtalResult.getValue(), out intDataLogEtalResult);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_CALIBRATION_SCALE,
                        EnuJsonProperty.VALUE, intDataLogEtalResult);
                }
                var ltbDataLogPolynomialCoeff = getLabelizedTextboxInput(Resources
                       .UcTagBleConfigureNfc_ltbDataLogPolynomialCoeff, components);
                if (ltbDataLogPolynomialCoeff != null)
                {
                    // The polynomial coefficient count and the coefficient values are both taken
                    // from one reading of this input through PolynomialValuesTools.
                    vNfcTag.setProperty(EnuTagFields.BLE_POLYNOMIAL_COEFF_NB,
                        EnuJsonProperty.VALUE,
                        PolynomialValuesTools.count(ltbDataLogPolynomialCoeff.getValue()));
                    vNfcTag.setProperty(EnuTagFields.BLE_POLYNOMIAL_COEFF,
                        EnuJsonProperty.VALUE, PolynomialValuesTools
                        .getPolynomial(ltbDataLogPolynomialCoeff.getValue()));
                }
                var ltbDataLogPolynomialExpo = getLabelizedTextboxInput(Resources
                       .UcTagBleConfigureNfc_ltbDataLogPolynomialExpo, components);
                if (ltbDataLogPolynomialExpo != null)
                {
                    // The exponent block writes the same count field as the coefficient block.
                    // When both inputs exist, the count from the exponent text is the one that
                    // remains.
                    vNfcTag.setProperty(EnuTagFields.BLE_POLYNOMIAL_COEFF_NB,
                        EnuJsonProperty.VALUE,
                        PolynomialValuesTools.count(ltbDataLogPolynomialExpo.getValue()));
                    vNfcTag.setProperty(EnuTagFields.BLE_POLYNOMIAL_EXPO,
                        EnuJsonProperty.VALUE, PolynomialValuesTools
                        .getPolynomial(ltbDataLogPolynomialExpo.getValue()));
                }
                var ltbDataLogEtalEnable = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogEtalEnable, components);
                if (ltbDataLogEtalEnable != null)
                {
                    int intDataLogEtalEnable = 0;
                    // The external-calibration flag is typed as a number, so "1" stores 1 and any
                    // non-integer text stores 0.
                    int.TryParse(ltbDataLogEtalEnable.getValue(), out intDataLogEtalEnable);
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_EXTERNAL_CALIBRATION_EXPECTED,
                        EnuJsonProperty.VALUE, intDataLogEtalEnable);
                }
                var ltbDataLogEtalEnable2 = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogEtalEnable, components);
                if (ltbDataLogEtalEnable2 != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_DATE,
                        EnuJsonProperty.VALUE, ltbDataLogEtalEnable2.getValue());
                }
                var ltbDataLogDatetime = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogHour, components);
                if (ltbDataLogDatetime != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_DATETIME,
                        EnuJsonProperty.VALUE, ltbDataLogDatetime.getValue());
                }
                var ltbDataLogTimeZone = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogTimeZone, components);
                if (ltbDataLogTimeZone != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TIMEZONE,
                        EnuJsonProperty.VALUE, ltbDataLogTimeZone.getValue());
                }
                // The BLE security password is stored as the raw string, unlike the production
                // password above, which is converted to an int.
                var ltbFirmwareSecurityBlePassword = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbFirmwareSecurityBlePassword,
                    components);
                if (ltbFirmwareSecurityBlePassword != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PASSWORD,
                        EnuJsonProperty.VALUE, ltbFirmwareSecurityBlePassword.getValue());
                }
                var ltbDataLogDate = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogDate, components);
                if (ltbDataLogDate != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_DATE,
                        EnuJsonProperty.VALUE, ltbDataLogDate.getValue());
                }
                var ltbDataLogHour = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogHour, components);
                if (ltbDataLogHour != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_DATETIME,
                        EnuJsonProperty.VALUE, ltbDataLogHour.getValue());
                }
                var ltbDataLogTimeZone2 = getLabelizedTextbox(Resources
                       .UcTagBleConfigureNfc_ltbDataLogTimeZone, components);
                if (ltbDataLogTimeZone2 != null)
                {
                    vNfcTag.setProperty(EnuTagFields.BLE_PROD_TIMEZONE,
                        EnuJsonProperty.VALUE, ltbDataLogTimeZone2.getValue());
                }
            }
            // The same object the factory created is returned, whether or not the block above
            // filled it.
            return vTag;
        }

        public static object getTagValues(Dictionary<string, UserControl> components,
            TagBle currentTag)
        {
            // The result is built only from the controls, through the one-argument overload.
            return getTagValues(components);
        }
    }
}
