/*
 * Builds a tag configuration object for one of three radio technologies (Wirepas, LoRa, Quuppa)
 * from a dictionary of labelled WPF input controls. Each method first picks a firmware version: it
 * uses the version control's text if that control is found, and otherwise the technology factory's
 * last firmware version. It then asks TagFactory for an instance for that technology and version.
 * If the result has the expected type, it copies each control that is found into one tag property
 * through setProperty. Controls that are not found are skipped, so those properties keep whatever
 * createInstance gave them. The created object is returned in every case, even when it is not the
 * expected type.
 */
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.GuiFactory
{
    public partial class GuiNfcTagBleFactory
    {
        /// <summary>
        /// Returns the Wirepas tag object filled from the controls. Numeric fields go through
        /// int.TryParse, so empty, non-numeric or out-of-range text becomes 0 rather than throwing.
        /// For example, "12a" gives 0, and "3000000000" overflows int and also gives 0. Text fields
        /// and some combobox values are stored as the raw strings that getValue or getSelectedValue
        /// return.
        /// </summary>
        public static object getTagWleValues(Dictionary<string, UserControl> components)
        {
            string firmwareVersion = "";
            // A found version control takes priority over the factory default, so the user's typed
            // version decides which tag layout createInstance builds. Empty text here is passed on
            // unchanged.
            LabelizedTextbox? ltbVersion = getVersionComponent(components);
            if(ltbVersion != null)
            {
                firmwareVersion = ltbVersion.getValue();
            } else
            {
                firmwareVersion = TagWleFactory.getInstance().getLastFirmwareVersion();
            }
            
            // The instance depends on both the technology and the version string. When it is not a
            // TagWle, none of the fields below are set, and the object is returned as it came from
            // the factory.
            object tagObj = TagFactory.getInstance().createInstance(JalnotorTagTechno.Wirepas, firmwareVersion);

            if (tagObj is TagWle)
            {
                // The is check above guarantees that this as cast is not null.
                TagWle tagWle = tagObj as TagWle;
                // title and info both come from the same firmwareVersion string used to create the
                // instance. This keeps the displayed title and the firmware key consistent with
                // the built layout.
                tagWle.title = firmwareVersion;
                tagWle.info = TagWleFactory.getInstance().getFirmwareKey(firmwareVersion);
                // FW_RS is set to an empty string, not left at the instance's default.
                tagWle.FW_RS = string.Empty;

                LabelizedTextbox? ltbNetAddress = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WleId, components);
                if (ltbNetAddress != null)
                {
                    int netAddr = 0;
                    // The preset 0 is also what TryParse writes on failure, so an unparsable
                    // address is sent as network address 0.
                    int.TryParse(ltbNetAddress.getValue(), out netAddr);
                    tagWle.setProperty(EnuTagFields.Netaddress, EnuJsonProperty.VALUE, netAddr);
                }

                // The Add control feeds Ch1 and the Chan control below feeds Ch0. This pairing
                // must be kept if either control or field is renamed.
                LabelizedTextbox? ltbV100WleAdd = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WleAdd, components);
                if (ltbV100WleAdd != null)
                {
                    int ch1 = 0;
                    int.TryParse(ltbV100WleAdd.getValue(), out ch1);
                    tagWle.setProperty(EnuTagFields.Ch1, EnuJsonProperty.VALUE, ch1);
                }

                LabelizedTextbox? ltbV100WleChan = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WleChan, components);
                if (ltbV100WleChan != null)
                {
                    int ch0 = 0;
                    int.TryParse(ltbV100WleChan.getValue(), out ch0);
                    tagWle.setProperty(EnuTagFields.Ch0, EnuJsonProperty.VALUE, ch0);
                }

                LabelizedTextbox? ltbV101WleClass = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV101WleClass, components);
                if (ltbV101WleClass != null)
                {
                    int networkClass = 0;
                    int.TryParse(ltbV101WleClass.getValue(), out networkClass);
                    tagWle.setProperty(EnuTagFields.Networkclass, EnuJsonProperty.VALUE, networkClass);
                }

                // This method looks up the Enable resource key as a textbox. getTagLoRaValues and
                // getTagQpValues look up the same key as a combobox, so which lookup succeeds
                // depends on the control type registered under that key.
                LabelizedTextbox? ltbEnable = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    int power = 0;
                    int.TryParse(ltbEnable.getValue(), out power);
                    // The Enable textbox's number is written to the Power field, not to an enable
                    // flag.
                    tagWle.setProperty(EnuTagFields.Power, EnuJsonProperty.VALUE, power);
                }

                LabelizedCombobox? cbxV100WleRole = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbV100WleRole, components);
                if (cbxV100WleRole != null)
                {
                    // The Role combobox's selected value is stored unparsed as DiagSend.
                    tagWle.setProperty(EnuTagFields.DiagSend, EnuJsonProperty.VALUE, cbxV100WleRole.getSelectedValue());
                }

                LabelizedTextbox? ltbV100WlePmin = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WlePmin, components);
                if (ltbV100WlePmin != null)
                {
                    int pmin = 0;
                    int.TryParse(ltbV100WlePmin.getValue(), out pmin);
                    tagWle.setProperty(EnuTagFields.Pmin, EnuJsonProperty.VALUE, pmin);
                }

                LabelizedTextbox? ltbV100WlePmax = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WlePmax, components);
                if (ltbV100WlePmax != null)
                {
                    int pmax = 0;
                    int.TryParse(ltbV100WlePmax.getValue(), out pmax);
                    tagWle.setProperty(EnuTagFields.Pmax, EnuJsonProperty.VALUE, pmax);
                }

                LabelizedCombobox? ltbFormat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbFormat, components);
                if (ltbFormat != null)
                {
                    // Format is stored as the combobox's selected string, with no numeric
                    // conversion.
                    tagWle.setProperty(EnuTagFields.Format, EnuJsonProperty.VALUE, ltbFormat.getSelectedValue());
                }

                // Both threshold blocks write ThresholdAcceleration. The V100 control stores the
                // raw string, and the V200 control further down stores a parsed int. If both
                // controls are present, the V200 value wins because it is written later, so
                // swapping these blocks changes the result.
                LabelizedTextbox? ltbV100WleThreshold = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV100WleThreshold, components);
                if (ltbV100WleThreshold != null)
                {
                    tagWle.setProperty(EnuTagFields.ThresholdAcceleration, EnuJsonProperty.VALUE, ltbV100WleThreshold.getValue());
                }

                LabelizedTextbox? ltbV200WleThreshold = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbV200WleThreshold, components);
                if (ltbV200WleThreshold != null)
                {
                    int threshold = 0;
                    int.TryParse(ltbV200WleThreshold.getValue(), out threshold);
                    // A non-numeric V200 threshold overwrites any V100 value with 0.
                    tagWle.setProperty(EnuTagFields.ThresholdAcceleration, EnuJsonProperty.VALUE, threshold);
                }

                LabelizedCombobox? ltbV100WleMovLat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbV100WleMovLat, components);
                if (ltbV100WleMovLat != null)
                {
                    int moveLatency = 0;
                    // The latency comboboxes are parsed to int from their selected value. A
                    // selection whose value is not an integer, or no selection text at all,
                    // becomes 0.
                    int.TryParse(ltbV100WleMovLat.getSelectedValue(), out moveLatency);
                    tagWle.setProperty(EnuTagFields.MoveLatency, EnuJsonProperty.VALUE, moveLatency);
                }

                LabelizedCombobox? ltbV100WleMagLat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbV100WleMagLat, components);
                if (ltbV100WleMagLat != null)
                {
                    int magnetLatency = 0;
                    int.TryParse(ltbV100WleMagLat.getSelectedValue(), out magnetLatency);
                    tagWle.setProperty(EnuTagFields.MagnetLatency, EnuJsonProperty.VALUE, magnetLatency);
                }

                LabelizedCombobox? ltbV100WleBleEn = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbV100WleBleEn, components);
                if (ltbV100WleBleEn != null)
                {
                    int bleEn = 0;
                    int.TryParse(ltbV100WleBleEn.getSelectedValue(), out bleEn);
                    // BleEn is sent as an int parsed from the combobox rather than as a bool. Only
                    // integer texts such as "0" or "1" survive; "True" would become 0.
                    tagWle.setProperty(EnuTagFields.BleEn, EnuJsonProperty.VALUE, bleEn);
                }

                LabelizedTextbox? ltb100WleBleAdv = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltb100WleBleAdv, components);
                if (ltb100WleBleAdv != null)
                {
                    int bleAdv = 0;
                    int.TryParse(ltb100WleBleAdv.getValue(), out bleAdv);
                    tagWle.setProperty(EnuTagFields.BleAdv, EnuJsonProperty.VALUE, bleAdv);
                }

                LabelizedTextbox? ltb100WleBleName = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltb100WleBleName, components);
                if (ltb100WleBleName != null)
                {
                    // The BLE name is passed through as typed, with no length or character check
                    // in this method.
                    tagWle.setProperty(EnuTagFields.BleName, EnuJsonProperty.VALUE, ltb100WleBleName.getValue());
                }

                LabelizedCombobox? ltb100WlePower = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltb100WlePower, components);
                if (ltb100WlePower != null)
                {
                    int blePower = 0;
                    int.TryParse(ltb100WlePower.getSelectedValue(), out blePower);
                    tagWle.setProperty(EnuTagFields.BlePower, EnuJsonProperty.VALUE, blePower);
                }

                LabelizedCombobox? ltbLevel = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbLevel, components);
                if (ltbLevel != null)
                {
                    int newLevel = 0;
                    int.TryParse(ltbLevel.getSelectedValue(), out newLevel);
                    // The Level combobox feeds the LogLevelLed field as an int.
                    tagWle.setProperty(EnuTagFields.LogLevelLed, EnuJsonProperty.VALUE, newLevel);
                }

                LabelizedCombobox? ltbBleFormat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbBleFormat, components);
                if (ltbBleFormat != null)
                {
                    // The beacon format, UUID, Major and Minor are all stored as raw strings. Any
                    // range or format validation must happen elsewhere, because nothing here
                    // parses them.
                    tagWle.setProperty(EnuTagFields.BeaconFormat, EnuJsonProperty.VALUE, ltbBleFormat.getSelectedValue());
                }

                LabelizedTextbox? ltbUUID = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbUUID, components);
                if (ltbUUID != null)
                {
                    tagWle.setProperty(EnuTagFields.LogUuid, EnuJsonProperty.VALUE, ltbUUID.getValue());
                }

                LabelizedTextbox? ltbMajor = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbMajor, components);
                if (ltbMajor != null)
                {
                    tagWle.setProperty(EnuTagFields.Major, EnuJsonProperty.VALUE, ltbMajor.getValue());
                }

                LabelizedTextbox? ltbMinor = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbMinor, components);
                if (ltbMinor != null)
                {
                    tagWle.setProperty(EnuTagFields.Minor, EnuJsonProperty.VALUE, ltbMinor.getValue());
                }
            }

            // The object is returned whether or not it was a TagWle, so callers must check its
            // type themselves.
            return tagObj;
        }

        /// <summary>
        /// Returns the LoRa tag object filled from the controls. It follows the same
        /// version-selection and skip-if-missing pattern as the Wirepas method. Some controls are
        /// converted to booleans, then to 1 or 0.
        /// </summary>
        public static object getTagLoRaValues(Dictionary<string, UserControl> components)
        {
            string firmwareVersion = "";
            LabelizedTextbox? ltbVersion = getVersionComponent(components);
            if (ltbVersion != null)
            {
                firmwareVersion = ltbVersion.getValue();
            }
            else
            {
                // This fallback uses the LoRa factory's last firmware version, not the Wirepas
                // factory's.
                firmwareVersion = TagLoraFactory.getInstance().getLastFirmwareVersion();
            }

            object tagObj = TagFactory.getInstance().createInstance(JalnotorTagTechno.LORA, firmwareVersion);

            if (tagObj is TagLora)
            {
                TagLora tagLora = tagObj as TagLora;
                tagLora.title = firmwareVersion;
                // info is derived from the chosen version through the LoRa factory. A version the
                // factory does not know still reaches getFirmwareKey unchanged.
                tagLora.info = TagLoraFactory.getInstance().getFirmwareKey(firmwareVersion);

                LabelizedTextbox? ltbName = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbName != null)
                {
                    // The LoRa name is taken from the shared Name control and stored as the raw
                    // string.
                    tagLora.setProperty(EnuTagFields.Name, EnuJsonProperty.VALUE, ltbName.getValue());
                }

                LabelizedCombobox? ltbEnable = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    bool enable = false;
                    // bool.TryParse accepts only "True" or "False" (any letter case, with
                    // surrounding spaces allowed). A combobox value such as "1" or "on" parses as
                    // false and is stored as 0, while "true" is stored as 1.
                    bool.TryParse(ltbEnable.getSelectedValue(), out enable);
                    tagLora.setProperty(EnuTagFields.Enable, EnuJsonProperty.VALUE, enable ? 1 : 0);
                }

                LabelizedCombobox? ltbPowerLora = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbPowerLora, components);
                if (ltbPowerLora != null)
                {
                    int powerLora = 0;
                    int.TryParse(ltbPowerLora.getSelectedValue(), out powerLora);
                    // PowerLora is parsed to int from the combobox, and falls back to 0 when the
                    // value is not an integer.
                    tagLora.setProperty(EnuTagFields.PowerLora, EnuJsonProperty.VALUE, powerLora);
                }
                LabelizedCombobox? ltbPowerClass = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbPowerClass, components);
                if (ltbPowerClass != null)
                {
                    // The PowerClass combobox's selected string is written to the Servicemode
                    // field without conversion.
                    tagLora.setProperty(EnuTagFields.Servicemode, EnuJsonProperty.VALUE, ltbPowerClass.getSelectedValue());
                }

                LabelizedCombobox? ltbLoraDrMode = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbLoraDrMode, components);
                if (ltbLoraDrMode != null)
                {
                    int loraDrMode = 0;
                    int.TryParse(ltbLoraDrMode.getSelectedValue(), out loraDrMode);
                    tagLora.setProperty(EnuTagFields.LoraDrMode, EnuJsonProperty.VALUE, loraDrMode);
                }

                LabelizedTextbox? ltbLoraAck = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoraAck, components);
                if (ltbLoraAck != null)
                {
                    int loraAck = 0;
                    int.TryParse(ltbLoraAck.getValue(), out loraAck);
                    // The acknowledge mode comes from a textbox, not a combobox, and is parsed to
                    // int with 0 as the fallback.
                    tagLora.setProperty(EnuTagFields.LoraAckMode, EnuJsonProperty.VALUE, loraAck);
                }

                LabelizedTextbox? ltbLoRaDEVEUI = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoRaDEVEUI, components);
                if (ltbLoRaDEVEUI != null)
                {
                    // DevEui, AppEui and AppKey are copied as raw strings. This method does not
                    // check their hex format or length before they are placed on the tag.
                    tagLora.setProperty(EnuTagFields.DevEui, EnuJsonProperty.VALUE, ltbLoRaDEVEUI.getValue());
                }

                LabelizedTextbox? ltbLoRaAppEUI = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoRaAppEUI, components);
                if (ltbLoRaAppEUI != null)
                {
                    tagLora.setProperty(EnuTagFields.AppEui, EnuJsonProperty.VALUE, ltbLoRaAppEUI.getValue());
                }

                LabelizedTextbox? ltbLoRaAppKey = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoRaAppKey, components);
                if (ltbLoRaAppKey != null)
                {
                    tagLora.setProperty(EnuTagFields.AppKey, EnuJsonProperty.VALUE, ltbLoRaAppKey.getValue());
                }

                LabelizedCombobox? ltbLoRaNumSensor = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbLoRaNumSensor, components);
                if (ltbLoRaNumSensor != null)
                {
                    int numSensor = 0;
                    int.TryParse(ltbLoRaNumSensor.getSelectedValue(), out numSensor);
                    // The sensor count is parsed from the combobox's selected value, and an
                    // unparsable value gives 0.
                    tagLora.setProperty(EnuTagFields.NumSensor, EnuJsonProperty.VALUE, numSensor);
                }

                LabelizedTextbox? ltbLoRaStandardPeriod = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoRaStandardPeriod, components);
                if (ltbLoRaStandardPeriod != null)
                {
                    int standardPeriod = 0;
                    int.TryParse(ltbLoRaStandardPeriod.getValue(), out standardPeriod);
                    // The standard and motion periods are parsed as int from textboxes. For
                    // example, "60" gives 60, while "60s" gives 0.
                    tagLora.setProperty(EnuTagFields.PeriodStandard, EnuJsonProperty.VALUE, standardPeriod);
                }

                LabelizedTextbox? ltbLoRaMotionPeriod = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbLoRaMotionPeriod, components);
                if (ltbLoRaMotionPeriod != null)
                {
                    int motionPeriod = 0;
                    int.TryParse(ltbLoRaMotionPeriod.getValue(), out motionPeriod);
                    tagLora.setProperty(EnuTagFields.PeriodMotion, EnuJsonProperty.VALUE, motionPeriod);
                }


                LabelizedTextbox? ltbAccelerationThreshold = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, components);
                if (ltbAccelerationThreshold != null)
                {
                    // The LoRa acceleration threshold is stored as the raw text. The Wirepas V200
                    // threshold, by contrast, is parsed to int.
                    tagLora.setProperty(EnuTagFields.Accelthreshold, EnuJsonProperty.VALUE, ltbAccelerationThreshold.getValue());
                }

            }
            // As with the other builders, the object is returned even when it is not a TagLora and
            // so was left unfilled.
            return tagObj;
        }

        /// <summary>
        /// Returns the Quuppa tag object filled from the controls. It uses the EnuTagQpFields field
        /// set instead of EnuTagFields. Three of its combobox inputs are booleans mapped to 1 or 0.
        /// </summary>
        public static object getTagQpValues(Dictionary<string, UserControl> components)
        {
            string firmwareVersion = "";
            LabelizedTextbox? ltbVersion = getVersionComponent(components);
            if (ltbVersion != null)
            {
                firmwareVersion = ltbVersion.getValue();
            }
            else
            {
                // When no version control is found, the Quuppa factory's last firmware version
                // selects the instance layout.
                firmwareVersion = TagQpFactory.getInstance().getLastFirmwareVersion();
            }

            object tagObj = TagFactory.getInstance().createInstance(JalnotorTagTechno.Quuppa, firmwareVersion);

            if (tagObj is TagQp)
            {
                TagQp tagQp = tagObj as TagQp;
                tagQp.title = firmwareVersion;
                // Unlike the Wirepas and LoRa builders, info here is the factory's fixed
                // KEY_TARGET_FIRMWARE value, whatever version was chosen; only title follows the
                // chosen version.
                tagQp.info = TagQpFactory.KEY_TARGET_FIRMWARE;

                LabelizedTextbox? ltbName = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbName, components);
                if (ltbName != null)
                {
                    tagQp.setProperty(EnuTagQpFields.Name, EnuJsonProperty.VALUE, ltbName.getValue());
                }

                LabelizedCombobox? ltbEnable = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbEnable, components);
                if (ltbEnable != null)
                {
                    bool enable = false;
                    bool.TryParse(ltbEnable.getSelectedValue(), out enable);
                    // The same bool-to-int mapping as in the LoRa builder applies: "True" in any
                    // letter case gives 1, and anything else, including "1", gives 0.
                    tagQp.setProperty(EnuTagQpFields.Enable, EnuJsonProperty.VALUE, enable ? 1 : 0);
                }

                LabelizedTextbox? ltbMacAddr = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbMacAddr, components);
                if (ltbMacAddr != null)
                {
                    // The MAC address is stored exactly as typed, with no format normalisation
                    // here.
                    tagQp.setProperty(EnuTagQpFields.MacAddr, EnuJsonProperty.VALUE, ltbMacAddr.getValue());
                }

                LabelizedCombobox? ltbACC = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbAccEN, components);
                if (ltbACC != null)
                {
                    bool accEn = false;
                    bool.TryParse(ltbACC.getSelectedValue(), out accEn);
                    // The acceleration-enable combobox is mapped to ACC as 1 or 0 through
                    // bool.TryParse.
                    tagQp.setProperty(EnuTagQpFields.ACC, EnuJsonProperty.VALUE, accEn ? 1 : 0);
                }

                LabelizedTextbox? ltbAccelerationThreshold = getLabelizedTextbox(Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold, components);
                if (ltbAccelerationThreshold != null)
                {
                    // ACCTH takes the shared acceleration threshold control's raw text, the same
                    // control the LoRa builder reads.
                    tagQp.setProperty(EnuTagQpFields.ACCTH, EnuJsonProperty.VALUE, ltbAccelerationThreshold.getValue());
                }

                LabelizedCombobox? ltbMovLat = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbMovLat, components);
                if (ltbMovLat != null)
                {
                    int movLat = 0;
                    int.TryParse(ltbMovLat.getSelectedValue(), out movLat);
                    // The movement latency is parsed from this builder's own MovLat control, not
                    // from the Wirepas V100 one, with 0 as the fallback.
                    tagQp.setProperty(EnuTagQpFields.MovLat, EnuJsonProperty.VALUE, movLat);
                }

                LabelizedCombobox? ltbLowStorage = getLabelizedCombobox(Resources.UcTagBleConfigureNfc_ltbStorageLS, components);
                if (ltbLowStorage != null)
                {
                    bool lowStorage = false;
                    bool.TryParse(ltbLowStorage.getSelectedValue(), out lowStorage);
                    // Storage_LS is filled from the StorageLS combobox as 1 for a value that
                    // parses to true and 0 otherwise.
                    tagQp.setProperty(EnuTagQpFields.Storage_LS, EnuJsonProperty.VALUE, lowStorage ? 1 : 0);
                }

            }
            // The object is returned unchanged when createInstance did not produce a TagQp.
            return tagObj;
        }
    }
}
