/*
 * Collects the per-tag production settings and writes them into the MassProduction that this
 * wizard page returns. These settings are the allowed tag firmware types, the LED, buzzer and
 * EN12830 switches, and a hardware descriptor. The wizard calls start with the previous step's
 * MassProduction. start clones it, takes the target technology from ProductionController, fills
 * the tag-type list and, for non-Wirepas technologies, the hardware combobox, and hides options
 * that do not apply. The user edits the tag-type list through selector and confirmation dialogs,
 * and can open the intelligent-mode and custom-frame dialogs once their switches are on. Continue
 * needs at least one tag type; it then builds a HardwareInformations from the controls, matching
 * the selected combobox text back to m_lDescriptors, and raises evNextStep.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model.Production;
using LanlaDor.Views.Dialog.DialogSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static BraviRen.Tools.ColorAdapter;
using static LanlaDor.Configuration.ProductionHardwareType;
using static JalnotorTagClassLibrary.JalnotorTags.Bluetooth.TagBleFactory;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaction logic for UcWsProductionCycleSpecific.xaml
    /// </summary>
    public partial class UcWsProductionCycleSpecific : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        #region Variables

        /// <summary>
        /// The object this page edits and returns from getResult; start copies into it through
        /// clone instead of replacing it, so getResult always hands back this same instance.
        /// </summary>
        private Model.Production.MassProduction production = new Model.Production.MassProduction();
        /// <summary>
        /// Window passed as owner to the intelligent-mode and custom-frame dialogs; it is null when
        /// the control is built without a parent.
        /// </summary>
        private Window m_owner;
        /// <summary>
        /// Descriptors that passed the hardware constraints, in the same order as the combobox
        /// values; it stays empty until updateHardwareConfiguration runs, which start does not call
        /// for Wirepas.
        /// </summary>
        private List<ProductDescriptor> m_lDescriptors = new List<ProductDescriptor>();
        /// <summary>
        /// Last applied theme, handed to the custom frame dialog when it is opened.
        /// </summary>
        private SyvoMex.Model.Themes.UITheme m_uitheme = new SyvoMex.Model.Themes.UITheme();

        #endregion

        #region Wizard Base

        /// <summary>
        /// Of these four events, only evNextStep is raised in this class, from the continue button.
        /// </summary>
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        #endregion

        #region Constructor

        public UcWsProductionCycleSpecific(Window? parent = null)
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            this.m_owner = parent;
        }

        #endregion

        #region IUserControlBase implementation

        public void initializeInternalComponents()
        {
            // LED starts switched on; the buzzer and EN12830 switches keep their control defaults.
            this.swTagLed.setSwitchState(true);

            this.llvTagTypes.HideButtons(true);
            this.llvTagTypes.evAdd += LlvTagTypes_evAdd;
            this.llvTagTypes.evRemove += LlvTagTypes_evRemove;
            this.llvTagTypes.evClear += LlvTagTypes_evClear;

            // The combobox stays disabled until updateHardwareConfiguration finds a configured
            // hardware entry for the target technology, so on the Wirepas path it is never
            // enabled.
            this.cbbHardwareSelect.setEnable(false);

            this.swIntelligentMode.evSwitchChanged += swIntelligentMode_evSwitchChanged;
            // Both feature buttons start disabled and are enabled only while their matching switch
            // is on.
            this.btnIntelligentMode.IsEnabled = false;
            this.btnIntelligentMode.evClick += BtnIntelligentMode_evClick;

            this.swCustomFrame.evSwitchChanged += swCustomFrame_evSwitchChanged;
            this.btnCustomFrame.IsEnabled = false;
            this.btnCustomFrame.evClick += BtnCustomFrame_evClick;

            this.btnStartProduction.evClick += BtnStartProduction_evClick;

            // Applies the user's configured theme at construction, which also initialises
            // m_uitheme before any dialog can use it.
            this.updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblCycleSpecific.Content = Properties.Resources.UcWsProductionCycleSpecific_lblCycleSpecific;

            this.tbTagConfigInput.Text = Properties.Resources.UcWsProductionCycleSpecific_tbTagConfigInput;
            this.tbTagOptions.Text = Properties.Resources.UcWsProductionCycleSpecific_tbTagOptions;
            this.tbTagAdditionnalInformations.Text = Properties.Resources.UcWsProductionCycleSpecific_tbTagAdditionnalInformations;

            this.llvTagTypes.setDisplayLabel(Properties.Resources.UcWsProductionCycleSpecific_llvTagTypes);

            this.swTagLed.setDisplayLabel(Properties.Resources.UcWsProductionCycleSpecific_swTagLed);
            this.swTagBuzzer.setDisplayLabel(Properties.Resources.UcWsProductionCycleSpecific_swTagBuzzer);
            this.swTagEN12830.setDisplayLabel(Properties.Resources.UcWsProductionCycleSpecific_swTagEN12830);

            this.cbbHardwareSelect.setDisplayLabel(Properties.Resources.UcWsProductionCycleSpecific_cbbHardwareSelect);

            // The switch and its button share the same resource text, taken from the read/write
            // screen's feature labels.
            this.swIntelligentMode.setDisplayLabel(Properties.Resources.UcReadWriteMain_btnFeatureIntelligentMode);
            this.btnIntelligentMode.setButtonText(Properties.Resources.UcReadWriteMain_btnFeatureIntelligentMode);

            this.swCustomFrame.setDisplayLabel(Properties.Resources.UcReadWriteMain_btnFeatureCustomFrame);
            this.btnCustomFrame.setButtonText(Properties.Resources.UcReadWriteMain_btnFeatureCustomFrame);

            this.btnStartProduction.setButtonText(Properties.Resources.Generic_Continue);
        }
        #endregion

        #region IUserTheme implementation

        /// <summary>
        /// Only the main palette of the user theme is used for this page.
        /// </summary>
        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            this.llvTagTypes.updateUserTheme(uitheme);

            this.swTagLed.updateUserTheme(uitheme);
            this.swTagBuzzer.updateUserTheme(uitheme);
            this.swTagEN12830.updateUserTheme(uitheme);

            this.cbbHardwareSelect.updateUserTheme(uitheme);

            this.btnIntelligentMode.updateUserTheme(uitheme);

            this.btnCustomFrame.updateUserTheme(uitheme);

            this.btnStartProduction.updateUserTheme(uitheme);

            this.lblCycleSpecific.Foreground = getBrush(uitheme.text_main);

            this.rectSepTagInputs.Fill = getBrush(uitheme.text_main);
            this.tbTagConfigInput.Foreground = getBrush(uitheme.text_main);

            this.rectSepTagOptions.Fill = getBrush(uitheme.text_main);
            this.tbTagOptions.Foreground = getBrush(uitheme.text_main);

            this.rectSepTagAdditionnalInfos.Fill = getBrush(uitheme.text_main);
            this.tbTagAdditionnalInformations.Foreground = getBrush(uitheme.text_main);

            this.btnIntelligentMode.Foreground = getBrush(uitheme.level_error);
            this.btnCustomFrame.Foreground = getBrush(uitheme.level_error);
            this.btnStartProduction.Foreground = getBrush(uitheme.level_error);

            // Keeps a new UITheme built from the applied one, so the custom frame dialog opens
            // with the current colours.
            this.m_uitheme = new SyvoMex.Model.Themes.UITheme(uitheme);
        }

        #endregion

        #region IWizardBase implementation

        /// <summary>
        /// HardwareInformations on the returned object is only filled after continue succeeds;
        /// before that it holds whatever was cloned in start.
        /// </summary>
        public object? getResult()
        {
            return this.production;
        }

        public void release()
        {

        }

        public void start(object? o)
        {
            // A null argument or one that is not a MassProduction leaves the page and production
            // unchanged.
            if (o == null) return;

            if (o is Model.Production.MassProduction)
            {
                this.production.clone(o as Model.Production.MassProduction);

                // The technology is always taken from the controller, overriding the value that
                // came with the cloned production.
                this.production.Informations.ETargetTechno = ProductionController.getInstance().ETechno;

                string strHardwareVersion = string.Empty;

                if (this.production.Informations.ETargetTechno == JalnotorTagTechno.Wirepas)
                {
                    this.swTagEN12830.Visibility = Visibility.Collapsed;

                    this.stackedElasonSpecificity.Visibility = Visibility.Collapsed;

                    // Requires the controller's Wirepas entry to be non-null; the hardware key
                    // comes from the controller's CurrentInfo, while the tag types below come from
                    // the cloned production's own Wirepas entry.
                    strHardwareVersion = TagHardwareAllowedTypeTranslate.getHardwareKey(ProductionController.getInstance().CurrentInfo.Informations.TagWirepasEntry!.EHardwareType);

                    // The list is filled with the Wirepas family from getTypes, for example
                    // FUS_LEA_1 gives FUS_ADVANCED, FUS_LEA_1 and FUS_BASE.
                    this.updateTagTypesConfiguration(this.production.Informations.TagWirepasEntry!.ETagTargetType);
                }
                else
                {
                    // For a technology that is neither Wirepas nor Bluetooth, the hardware key
                    // stays empty and the format stays UNDEFINED. The empty key is still a
                    // constraint, and every string contains it.
                    EnuTagBleFormat typeTarget = EnuTagBleFormat.UNDEFINED;

                    if (this.production.Informations.ETargetTechno == JalnotorTagTechno.Ble)
                    {
                        // For Bluetooth both the hardware key and the target format come from the
                        // controller's Bluetooth entry, which must be non-null here.
                        strHardwareVersion = TagHardwareAllowedTypeTranslate.getHardwareKey(ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry!.EHardwareType);

                        typeTarget = ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry!.ETagTargetType;
                    }

                    // Runs for every technology other than Wirepas, so it fills m_lDescriptors and
                    // the combobox only on this path.
                    this.updateHardwareConfiguration(this.production.Informations.ETargetTechno, strHardwareVersion, typeTarget);

                    // Without a Bluetooth entry the list stays empty, and checkEntries then blocks
                    // continue until the user adds a type.
                    if (null != this.production.Informations.TagBluetoothEntry)
                    {
                        this.updateTagTypesConfiguration(this.production.Informations.TagBluetoothEntry.ETagTargetType);
                    }

                    // EN12830 is hidden when the controller's current configuration is a V300
                    // Bluetooth tag or an Elason tag.
                    if ((ProductionController.getInstance().getTagConfiguration().Item1 as TagBleBase300 != null) ||
                         ProductionController.getInstance().getTagConfiguration().Item1 as TagElasonBase != null)
                    {
                        this.swTagEN12830.Visibility = Visibility.Collapsed;
                    }

                    // The Elason-specific section stays visible only when the configuration is an
                    // Elason tag.
                    if ((ProductionController.getInstance().getTagConfiguration().Item1 as TagElasonBase) == null)
                    {
                        this.stackedElasonSpecificity.Visibility = Visibility.Collapsed;
                    }
                }


            }
        }

        public bool checkEntries()
        {
            // At least one allowed tag type is the only condition for leaving this page.
            if (this.llvTagTypes.Count <= 0) return false;
            return true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Expands a Bluetooth format into the family of formats to allow. DUAL_2_0 gives FUS_2_0,
        /// DUAL_FUS_1_1, DUAL_2_0; eDualWithSecondSubTag gives eDualWithFirstSubTag,
        /// eDualWithSecondSubTag, FUS_2_0; any other X gives X then FUS_2_0.
        /// </summary>
        private List<EnuTagBleFormat> getTypes(EnuTagBleFormat tagType)
        {
            List<EnuTagBleFormat> lTypes = new List<EnuTagBleFormat>();

            if (tagType == EnuTagBleFormat.FUS_2_0 ||
                tagType == EnuTagBleFormat.DUAL_FUS_1_1 ||
                tagType == EnuTagBleFormat.DUAL_2_0)
            {
                lTypes.Add(EnuTagBleFormat.FUS_2_0);
                lTypes.Add(EnuTagBleFormat.DUAL_FUS_1_1);
                lTypes.Add(EnuTagBleFormat.DUAL_2_0);
            }
            else if (tagType == EnuTagBleFormat.eDualWithFirstSubTag ||
                     tagType == EnuTagBleFormat.eDualWithSecondSubTag)
            {
                lTypes.Add(EnuTagBleFormat.eDualWithFirstSubTag);
                lTypes.Add(EnuTagBleFormat.eDualWithSecondSubTag);
                lTypes.Add(EnuTagBleFormat.FUS_2_0);

            }
            else
            {
                /** default **/
                lTypes.Add(tagType);
                lTypes.Add(EnuTagBleFormat.FUS_2_0);
            }

            return lTypes;
        }

        /// <summary>
        /// Wirepas counterpart of the Bluetooth expansion: FUS_BASE gives only FUS_BASE;
        /// FUS_ADVANCED or FUS_LEA_1 give FUS_ADVANCED, FUS_LEA_1, FUS_BASE; any other X gives X
        /// then FUS_BASE.
        /// </summary>
        private List<EnuTagWleFormat> getTypes(EnuTagWleFormat tagType)
        {
            List<EnuTagWleFormat> lTypes = new List<EnuTagWleFormat>();

            if (tagType == EnuTagWleFormat.FUS_BASE)
            {
                lTypes.Add(EnuTagWleFormat.FUS_BASE);
            }
            else if (tagType == EnuTagWleFormat.FUS_ADVANCED ||
                     tagType == EnuTagWleFormat.FUS_LEA_1)
            {
                lTypes.Add(EnuTagWleFormat.FUS_ADVANCED);
                lTypes.Add(EnuTagWleFormat.FUS_LEA_1);
                lTypes.Add(EnuTagWleFormat.FUS_BASE);

            }
            else
            {
                /** default **/
                lTypes.Add(tagType);
                lTypes.Add(EnuTagWleFormat.FUS_BASE);
            }

            return lTypes;
        }

        /// <summary>
        /// Replaces the list with firmware key strings; getHardwareInformations parses them back
        /// through getEnuFromKey, so each key must translate back to the same format.
        /// </summary>
        private void updateTagTypesConfiguration(EnuTagBleFormat tagType)
        {
            this.llvTagTypes.clearItems();

            foreach (EnuTagBleFormat tagT in getTypes(tagType))
            {
                this.llvTagTypes.addItem(TagBleFormatTranslate.getFirmwareKey(tagT));
            }
        }

        private void updateTagTypesConfiguration(EnuTagWleFormat tagType)
        {
            this.llvTagTypes.clearItems();

            foreach (EnuTagWleFormat tagT in getTypes(tagType))
            {
                this.llvTagTypes.addItem(TagWleFormatTranslate.getFirmwareKey(tagT));
            }
        }

        /// <summary>
        /// A descriptor is kept only if its formatted text contains every constraint as a
        /// substring. For example, Ble with firmware equal to KEY_VERSION_3_0_3 and a format with
        /// DUAL_SUB_BOARD gives the constraints hardwareType, KEY_NRG and KEY_SECONDARY_BOARD, and
        /// all three must appear.
        /// </summary>
        private void updateHardwareConfiguration(JalnotorTagTechno techno, string hardwareType, EnuTagBleFormat format)
        {
            List<string> lConstraints = new List<string>();

            lConstraints.Add(hardwareType);

            if (techno.Equals(JalnotorTagTechno.Ble) &&
                ProductionController.getInstance().StrVersionFirmware.Equals(KEY_VERSION_3_0_3))
            {
                lConstraints.Add(KEY_NRG);
            }

            // The secondary-board group is tested first, so a format with flags from both groups
            // adds only KEY_SECONDARY_BOARD; a format matching neither group adds no board
            // constraint.
            if (format.HasFlag(EnuTagBleFormat.DUAL_SUB_BOARD) ||
                format.HasFlag(EnuTagBleFormat.FUS_EEPROM) ||
                format.HasFlag(EnuTagBleFormat.DUAL_FUS_EEPROM) ||
                format.HasFlag(EnuTagBleFormat.eSubBoardWithFirstSubTag) ||
                format.HasFlag(EnuTagBleFormat.eDualWithSubBoardSubTag) ||
                format.HasFlag(EnuTagBleFormat.eSubBoardWithSecondSubTag))
            {
                lConstraints.Add(KEY_SECONDARY_BOARD);
            }
            else if (format.HasFlag(EnuTagBleFormat.FUS_1_2) ||
                     format.HasFlag(EnuTagBleFormat.PULL) ||
                     format.HasFlag(EnuTagBleFormat.eDualWithSecondSubTag) ||
                     format.HasFlag(EnuTagBleFormat.eDualWithFirstSubTag))
            {
                lConstraints.Add(KEY_MAIN_BOARD);
            }

            // The descriptors of every entry of the technology are gathered, so the combobox and
            // m_lDescriptors hold the same entries.
            this.m_lDescriptors.Clear();
            List<string> strDescriptors = new List<string>();
            foreach (ProductionHardwareType productionVersion in DmConfiguration.getInstance().CfgProduction.LAvailableHardware)
            {
                if (techno.Equals(productionVersion.ETechno))
                {
                    // Enabled as soon as an entry for the technology exists, even when none of its
                    // descriptors passes the constraints.
                    this.cbbHardwareSelect.setEnable(true);

                    foreach (ProductDescriptor descriptor in productionVersion.LHardwareAvailable)
                    {
                        // getFormatted is both the filter text and the displayed value, and
                        // getHardwareInformations later matches the selection by this same string.
                        if (lConstraints.All(x => descriptor.getFormatted().Contains(x)))
                        {
                            strDescriptors.Add(descriptor.getFormatted());
                            this.m_lDescriptors.Add(descriptor);
                        }
                    }

                    this.cbbHardwareSelect.addValues(strDescriptors);
                }
            }
        }

        private HardwareInformations getHardwareInformations()
        {
            HardwareInformations hardwareInfos = new HardwareInformations();

            /** get info from hardware version **/
            hardwareInfos.EProductRange = this.m_lDescriptors.Count > 0 ? this.m_lDescriptors.FirstOrDefault(x => x.getFormatted() == this.cbbHardwareSelect.getSelectedValue())!.type : JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.EnuTagHardwareType.eReserved;
            hardwareInfos.StrHardwareVersion = this.m_lDescriptors.Count > 0 ? this.m_lDescriptors.FirstOrDefault(x => x.getFormatted() == this.cbbHardwareSelect.getSelectedValue())!.version : string.Empty;

            /** get all switches state **/
            hardwareInfos.BLedEnable = this.swTagLed.getSwitchState();
            hardwareInfos.BBuzzerEnable = this.swTagBuzzer.getSwitchState();
            hardwareInfos.BEn12830Enable = this.swTagEN12830.getSwitchState();

            /** get values from listview **/
            foreach (object o in this.llvTagTypes.getItems())
            {
                if (o is string)
                {
                    // Each string is parsed with the key table of the target technology, Wirepas
                    // or Bluetooth; items that are not strings are skipped.
                    if (this.production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Wirepas))
                    {
                        EnuTagWleFormat format = TagWleFormatTranslate.getEnuFromKey((o as string)!);
                        hardwareInfos.LAllowedWirepasTagsType.Add(format);
                    }
                    else
                    {
                        EnuTagBleFormat format = TagBleFormatTranslate.getEnuFromKey((o as string)!);
                        hardwareInfos.LAllowedTagsType.Add(format);
                    }
                }
            }

            return hardwareInfos;
        }

        #endregion

        #region Events

        private void LlvTagTypes_evAdd(object sender)
        {
            List<object> lValues = new List<object>();

            // The selector receives the current list items and every Bluetooth firmware key as
            // choices.
            foreach (string str in TagBleFormatTranslate.getFirmwareKey())
            {
                lValues.Add(str);
            }

            DialogFactory.getInstance().getItemsListSelector(DialogAddTagType_NotifyObjectUpdated, this.llvTagTypes.getItems(), lValues).ShowDialog();
        }

        private void LlvTagTypes_evRemove(object sender, object displayLabel)
        {
            // Without a selection nothing happens; an item is removed only when the confirmation
            // dialog returns true, so false or null keep it.
            if (this.llvTagTypes.getSelected() != null)
            {
                object o = this.llvTagTypes.getSelected();

                if (o is string)
                {
                    List<string> str = new List<string>();
                    str.Add(String.Format(Properties.Resources.UcWsProductionCycleSpecific_Delete_TagType_Text, o as string));
                    str.Add(Properties.Resources.Generic_Question_ToContinue);

                    if (DialogFactory.getInstance().getDisplayTextLines(str).ShowDialog() == true)
                    {
                        this.llvTagTypes.removeItem(o);
                    }
                }

            }
        }

        private void LlvTagTypes_evClear(object sender)
        {
            List<string> str = new List<string>();
            str.Add(Properties.Resources.UcWsProductionCycleSpecific_DeleteAll_TagType_Text);
            str.Add(Properties.Resources.Generic_Question_ToContinue);

            // The list is emptied only on an explicit true from the confirmation dialog.
            if (DialogFactory.getInstance().getDisplayTextLines(str).ShowDialog() == true)
            {
                this.llvTagTypes.clearItems();
            }
        }

        /// <summary>
        /// The selector's result replaces the whole list; entries that are not strings are dropped,
        /// and a target that is not a List&lt;object&gt; leaves the list as it was.
        /// </summary>
        private void DialogAddTagType_NotifyObjectUpdated(object? sender, object? target)
        {
            if (target is List<object>)
            {
                List<object> lObjects = target as List<object>;
                this.llvTagTypes.clearItems();
                foreach (object o in lObjects)
                {
                    if (o is string)
                    {
                        this.llvTagTypes.addItem(o);
                    }
                }
            }
        }

        private void swIntelligentMode_evSwitchChanged(object sender, bool bCheckValue)
        {
            // The button follows the switch only when the event comes from a SwitchButton.
            if (sender as BraviRen.Components.Basics.SwitchButton != null)
            {
                this.btnIntelligentMode.IsEnabled = bCheckValue;
            }
        }

        private void BtnIntelligentMode_evClick(object sender)
        {
            var config = ProductionController.getInstance().getTagConfiguration().Item1;

            // The dialog opens only for an Elason configuration with a Bluetooth entry, and it
            // gets the same expanded family that getTypes produces for the tag list; otherwise the
            // click does nothing.
            if (config is TagElasonBase && this.production.Informations.TagBluetoothEntry != null)
            {
                DialogFactory.getInstance().getIntelligentModeDisplay(config as TagElasonBase, getTypes(this.production.Informations.TagBluetoothEntry.ETagTargetType), this.m_owner).ShowDialog();
            }
        }

        private void swCustomFrame_evSwitchChanged(object sender, bool bCheckValue)
        {
            if (sender as BraviRen.Components.Basics.SwitchButton != null)
            {
                this.btnCustomFrame.IsEnabled = bCheckValue;
            }
        }

        private void BtnCustomFrame_evClick(object sender)
        {
            // The frame selector opens with the current theme and owner, as a Developer user type.
            BraviRen.Dialog.DialogFactory.getFrameCustomSelect(CustomFrame_evObjectUpdated, this.m_uitheme, this.m_owner, EnuUserType.Developer).ShowDialog();
        }

        private void BtnStartProduction_evClick(object sender)
        {
            if (this.checkEntries())
            {
                // Hardware settings are written into production only here, just before the wizard
                // is asked to move to the output information step.
                this.production.Informations.HardwareInformations = new HardwareInformations(this.getHardwareInformations());
                this.evNextStep?.Invoke(this, typeof(UcWsProductionOutputInformation));
            }
        }

        private void CustomFrame_evObjectUpdated(object? sender, object? target)
        {
            // The chosen frame goes to ProductionController and is not stored in production; other
            // target types are ignored.
            if (target is FrameCustomConfiguration)
            {
                ProductionController.getInstance().setCustomFrame(target as FrameCustomConfiguration);
            }
        }

        #endregion
    }
}
