using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaction logic for UcWsProductionTagInformations.xaml
    /// </summary>
    public partial class UcWsProductionTagInformations : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IWizardBase
    {
        /// <summary>
        /// Techno whose inputs are shown. It is set at the end of feedGuiWithAssociatedUserEntries
        /// and read by getInformations, getInformationsFromProductionFile, the validators and the
        /// start button to choose which entry to build, which checks to run and which wizard step
        /// follows.
        /// </summary>
        JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno m_currentTechnoDisplayed;
        /// <summary>
        /// Class limits quoted in the Wirepas class error when the decimal switch is on.
        /// LI_WIREPAS_CLASS_LIMITS holds the limits quoted when the switch is off and the class is
        /// typed as an integer.
        /// </summary>
        private List<string> LSTR_WIREPAS_CLASS_LIMITS = new List<string> { "F9", "FF" };
        private List<int> LI_WIREPAS_CLASS_LIMITS = new List<int> { 249, 256 };
        /// <summary>
        /// Fixed minimum and maximum width given to the labels and buttons created in code, so that
        /// the tag information labels and edit buttons share one width.
        /// </summary>
        private const int I_TAG_INFO_MAX_WIDTH = 450;
        /// <summary>
        /// Wizard events. The manual flow raises evNextStep and the file flow raises evFinish; both
        /// carry a WizardStepByStepMapping whose target is Production.
        /// </summary>
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;
        /// <summary>
        /// Values written into the lock password and pack boxes each time those boxes are added to
        /// the panel, which happens only when the loaded steps contain a CommonLockTag step.
        /// </summary>
        private const string STR_DEFAULT_PASSWORD = "11223345";
        private const string STR_DEFAULT_PACK = "FAFB";
        /// <summary>
        /// Anchored patterns for the lock password (exactly eight characters of the class) and pack
        /// (exactly four), so a longer or shorter value fails checkInformationsValidity.
        /// </summary>
        private const string STR_CHECK_PASSWORD = "^[0-9a-f-A-F]{8}$";
        private const string STR_CHECK_PACK = "^[0-9a-f-A-F]{4}$";
        /// <summary>
        /// Group display names in French and English. Groups are matched by display name, so either
        /// language triggers the same enable, disable, lock or customization handling here and in
        /// getGroupStepsFromProductionFile.
        /// </summary>
        private const string STR_ENABLE_GROUP_FR = "Activation des Tags";
        private const string STR_DISABLE_GROUP_FR = "Désactivation des Tags";
        private const string STR_LOCK_GROUP_FR = "Verrouillage des Tags";
        private const string STR_CUSTOMIZE_GROUP_FR = "Personnalisation";
        private const string STR_ENABLE_GROUP_EN = "Enable Tags";
        private const string STR_DISABLE_GROUP_EN = "Disable Tags";
        private const string STR_LOCK_GROUP_EN = "Lock Tag";
        private const string STR_CUSTOMIZE_GROUP_EN = "Customization";
        /// <summary>
        /// Start ID patterns. The one used is chosen by whether the first incremental variable of
        /// the selected entry is shown in hexadecimal; both require at least one character.
        /// </summary>
        private const string STR_DECIMAL = "^[0-9]+$";
        private const string STR_HEXADECIMAL = "^[0-9a-fA-F]+$";
        /// <summary>
        /// Virtual MAC address value treated like a blank one when getGroupStepsFromProductionFile
        /// decides whether the customization group applies through cold chain mode.
        /// </summary>
        private const string STR_DEFAULT_VIRTUAL_MAC_ADDRESS = "000000000000";

        /// <summary>
        /// Hardware selectors, one per techno. They are created in initializeInternalComponents
        /// with the owner window, added at most once each by updateHardwareSelection, and read back
        /// and validated by getHardwareSelected.
        /// </summary>
        LanlaDor.Views.Navigation.Components.UcProdHardSelection phsNfcSelect;
        LanlaDor.Views.Navigation.Components.UcProdHardSelection phsBluetoothSelect;
        LanlaDor.Views.Navigation.Components.UcProdHardSelection phsUrlSelect;
        LanlaDor.Views.Navigation.Components.UcProdHardSelection phsWirepasSelect;
        LanlaDor.Views.Navigation.Components.UcProdHardSelection phsLoraSelect;

        /// <summary>
        /// Production file from the last selection, or null when parsing failed.
        /// m_bProductionFileDoable is true only when the last parse succeeded and at least one
        /// state machine matched it.
        /// </summary>
        private LanlaTor.ProductionFile.JalnotorFileProduction m_efp = null;
        bool m_bProductionFileDoable = false;
        /// <summary>
        /// Owner window handed to dialogs and hardware selectors; it is null when the constructor
        /// gets no parent.
        /// </summary>
        Window m_owner;

        // Production details and incremental variables
        LanlaDor.Model.Production.MassProduction production = new LanlaDor.Model.Production.MassProduction();
        /// <summary>
        /// Incremental entries of the opened state machine. updateUserInputComponents replaces
        /// them, the edit dialog callback swaps single entries, and the entry builders and
        /// validators look entries up by display name.
        /// </summary>
        LanlaDor.Model.Production.TagIncrementalEntries internalValues = new LanlaDor.Model.Production.TagIncrementalEntries();
        /// <summary>
        /// Firmware version of the state machine last opened by updateUserInputComponents.
        /// </summary>
        private string m_strTargetFirmwareVersion = string.Empty;

        // Dictionary with production machines labels and technos
        Dictionary<string, string> m_dicProductionSM = new Dictionary<string, string>();
        /// <summary>
        /// Copy of the last applied theme. Controls created later in code (edit buttons, group
        /// switches and tag labels) take it so that they match the rest of the view.
        /// </summary>
        private SyvoMex.Model.Themes.UITheme m_currentTheme = new SyvoMex.Model.Themes.UITheme();
        #region Mise en page
        /// <summary>
        /// Controls built in code rather than in XAML. Each is created once here and moved in and
        /// out of stackedTechnoComponents, stackedHardwareSelectionComponents or gridLoraAppEui as
        /// the techno and machine change, so values typed into them persist unless code sets them.
        /// </summary>
        BraviRen.Components.Basics.LabelizedSwitch switchVirtualMacAddress = new BraviRen.Components.Basics.LabelizedSwitch();
        BraviRen.Components.Basics.LabelizedFileInput ltbVirtualMacAddressFile =  new BraviRen.Components.Basics.LabelizedFileInput();
        BraviRen.Components.Basics.LabelizedSwitch switchWirepasDecimal = new BraviRen.Components.Basics.LabelizedSwitch();
        BraviRen.Components.Basics.LabelizedCombobox cbbWirepasTagRole = new BraviRen.Components.Basics.LabelizedCombobox();
        BraviRen.Components.Basics.LabelizedSwitch switchWirepasEnableRtls = new BraviRen.Components.Basics.LabelizedSwitch();
        BraviRen.Components.Basics.LabelizedTextbox ltbWirepasNetworkChannel = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbWirepasNetworkId = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbWirepasClass = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedFileInput ltbQuuppaQspEntryFile = new BraviRen.Components.Basics.LabelizedFileInput();
        BraviRen.Components.Basics.LabelizedTextbox ltbQuuppaQspOutputFile = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedFileInput ltbLoraAppKeyFile = new BraviRen.Components.Basics.LabelizedFileInput();
        BraviRen.Components.Basics.LabelizedSwitch switchLoraAppKeyInput = new BraviRen.Components.Basics.LabelizedSwitch();
        BraviRen.Components.Basics.LabelizedTextbox ltbLoraAppEui = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.CircleButton btnLoraAppEuiRandom = new BraviRen.Components.Basics.CircleButton();
        BraviRen.Components.Basics.LabelizedTextbox ltbLoraClass = new BraviRen.Components.Basics.LabelizedTextbox();
        /// <summary>
        /// Two-column grid holding the LoRa AppEUI box and its random button; its columns are
        /// defined in initializeInternalComponents.
        /// </summary>
        System.Windows.Controls.Grid gridLoraAppEui = new Grid();
        BraviRen.Components.Basics.LabelizedCombobox cbbExistingConfigurationEntries = new BraviRen.Components.Basics.LabelizedCombobox();
        BraviRen.Components.Basics.LabelizedTextbox ltbStartId = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedSwitch swCustomEntries = new BraviRen.Components.Basics.LabelizedSwitch();
        BraviRen.Components.Basics.LabelizedTextbox ltbLockPassword = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbLockPack = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbOrder = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbCustomer = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbBrokerIp = new BraviRen.Components.Basics.LabelizedTextbox();
        BraviRen.Components.Basics.LabelizedTextbox ltbBrokerPort = new BraviRen.Components.Basics.LabelizedTextbox();
        #endregion
        #region IWizardBase implémentation
        /// <summary>
        /// Returns the same MassProduction field that start and the start button fill.
        /// </summary>
        public object getResult() { return production; }

        public void start(object o)
        {
            // The logged user is stored before initialState. In the file flow it is later written
            // to the production log and passed to ProductionController.User.
            production.User = Configuration.DmConfiguration.getInstance().CfgUser.CurrentUser;
            initialState();
        }

        public void release() { }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UcWsProductionTagInformations(Window parent = null)
        {
            // InitializeComponent must run first, because it creates the XAML controls that
            // initializeInternalComponents wires and localizeComponents labels.
            InitializeComponent();
            // The owner is stored before initializeInternalComponents because the hardware
            // selectors receive it when they are created there.
            m_owner = parent;
            initializeInternalComponents();
            // Runs after initializeInternalComponents, since it sets pictograms on the hardware
            // selectors created there.
            localizeComponents();
        }
        /// <summary>
        /// Resets the manual flow. It lists each production state machine whose key plus .xml is in
        /// the trusted folder list, warns once about those whose shared copy is newer, shows the
        /// BLE inputs, and then rebuilds everything from the selected machine.
        /// </summary>
        private void initialState()
        {
            cbbExistingStatesMachinesEntries.clearValues();
            // Cleared together with the combo box so that keys and displayed names stay in step.
            // Dictionary.Add throws if the controller yields the same key twice.
            m_dicProductionSM.Clear();
            bool enable = false;

            List<string> lstrhardwares = new List<string>();
            List<string> lstrUpToDateMachine = new List<string>();
            // Headers whose file is not in the trusted folder list are skipped entirely, so they
            // are neither shown nor checked for updates.
            foreach (Controller.StateMachine.StateMachineHeader header in Controller.StateMachineController.getInstance().getHeadersProduction())
            {
                if (Configuration.DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesFolder.Contains(header.StrStateMachineKey + ".xml"))
                {
                    m_dicProductionSM.Add(header.StrStateMachineKey, header.StrStateMachineName);
                    lstrhardwares.Add(header.StrStateMachineName);
                    // checkUpToDateMachine returns false when the shared copy has a higher
                    // version, so this list gathers the machines whose shared copy is newer.
                    if(!checkUpToDateMachine(header.StrStateMachineKey))
                    {
                        lstrUpToDateMachine.Add(header.StrStateMachineName);
                    }
                    enable = true;
                }
            }

            cbbExistingStatesMachinesEntries.addValues(lstrhardwares);
            // The combo box stays disabled when no trusted machine was found.
            cbbExistingStatesMachinesEntries.setEnable(enable);

            // All machines found behind their shared copy are reported in one modal error dialog,
            // one name per line after the resource message.
            if (lstrUpToDateMachine.Count() > 0){
                Error.BaseError error = new Error.BaseError();
                error.StrErrorMessage = string.Format(LanlaDor.Properties.Resources.UcWsProductionTagInformations_NotUpToDateMachines + "\n{0}", 
                       string.Join("\n", lstrUpToDateMachine));
                WizardFactory.getInstance().getErrorDisplay(error, m_owner).ShowDialog();
            }

            // BLE inputs are shown first; updateUserInputComponents then rebuilds the panel for
            // the techno of the selected machine.
            feedGuiWithAssociatedUserEntries(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble);
            updateUserInputComponents();
        }

        /// <summary>
        /// Update the GUI with the fields suggested by the selected techno.
        /// </summary>
        /// <param name="targetTechno">The target techno</param>
        private void feedGuiWithAssociatedUserEntries(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno targetTechno)
        {
            // The panel is rebuilt from scratch. The controls are fields, so a control that comes
            // back keeps what was typed into it, except the lock fields, which are reset below.
            stackedTechnoComponents.Children.Clear();

            // Each techno adds its own inputs first, and the common entry inputs follow. A techno
            // other than the four handled here gets only the common inputs.
            if (targetTechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
            {
                // The virtual MAC address inputs appear only for Elason configurations; the browse
                // state of the file box follows the switch.
                if (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
                {

                    stackedTechnoComponents.Children.Add(switchVirtualMacAddress);
                    ltbVirtualMacAddressFile.setEnableBrowse(switchVirtualMacAddress.getSwitchState());
                    stackedTechnoComponents.Children.Add(ltbVirtualMacAddressFile);
                }
            }
            else if (targetTechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
            {
                stackedTechnoComponents.Children.Add(switchWirepasDecimal);
                // Sets the default notation: off for TagWle and Elason configurations, on for the
                // others. ConvertForVersion and checkInformationsValidity read this switch to
                // decide how the network values are parsed and converted.
                if (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle ||
                    Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
                {
                    switchWirepasDecimal.setSwitchState(false);
                }
                else
                {
                    switchWirepasDecimal.setSwitchState(true);
                }
                stackedTechnoComponents.Children.Add(cbbWirepasTagRole);

                // The RTLS switch is shown only for TagWleConfig configurations. getWirepasEntry
                // reads it in every case, so a hidden switch contributes its last state, which
                // starts on.
                if (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfig)
                {
                    stackedTechnoComponents.Children.Add(switchWirepasEnableRtls);
                }
                stackedTechnoComponents.Children.Add(ltbWirepasNetworkChannel);
                stackedTechnoComponents.Children.Add(ltbWirepasNetworkId);
                // The class is not asked for V006 configurations; the class checks in
                // checkInformationsValidity skip V006 in the same way.
                if (!(Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfigV006))
                {
                    stackedTechnoComponents.Children.Add(ltbWirepasClass);
                }
            }
            else if (targetTechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa))
            {
                // Quuppa needs the QSP entry file and the output path derived from it in
                // ltbQuuppaQspEntryFile_evInputChange.
                stackedTechnoComponents.Children.Add(ltbQuuppaQspEntryFile);
                stackedTechnoComponents.Children.Add(ltbQuuppaQspOutputFile);
            }
            else if (targetTechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.LORA))
            {
                // The grid is emptied before the same two controls are added again, because WPF
                // throws when an element that already has a parent panel is added again.
                gridLoraAppEui.Children.Clear();
                stackedTechnoComponents.Children.Add(switchLoraAppKeyInput);
                stackedTechnoComponents.Children.Add(ltbLoraAppKeyFile);
                stackedTechnoComponents.Children.Add(gridLoraAppEui);
                Grid.SetColumn(ltbLoraAppEui, 0);
                Grid.SetColumn(btnLoraAppEuiRandom, 1);
                gridLoraAppEui.Children.Add(ltbLoraAppEui);
                gridLoraAppEui.Children.Add(btnLoraAppEuiRandom);
                stackedTechnoComponents.Children.Add(ltbLoraClass);
            }

            // Common inputs for every techno: configuration entry, custom entries switch and start
            // ID, followed by a new edit button.
            stackedTechnoComponents.Children.Add(cbbExistingConfigurationEntries);
            stackedTechnoComponents.Children.Add(swCustomEntries);
            stackedTechnoComponents.Children.Add(ltbStartId);
            // Add button to edit the incremental variables
            BraviRen.Components.Basics.FlatButton btnEdit = new BraviRen.Components.Basics.FlatButton();
            btnEdit.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
            btnEdit.HorizontalAlignment = HorizontalAlignment.Center;
            btnEdit.setButtonText(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_UpdateIncrementalVariable);
            btnEdit.MaxWidth = btnEdit.MinWidth = I_TAG_INFO_MAX_WIDTH;
            // A new button is bound on every rebuild; buttons from earlier rebuilds leave with the
            // cleared panel.
            btnEdit.evClick += BtnEditIncrementVariable_evClick;
            btnEdit.updateUserTheme(m_currentTheme);
            stackedTechnoComponents.Children.Add(btnEdit);

            // The lock fields appear only when ProductionController holds a CommonLockTag step.
            // They are reset to the defaults on every rebuild, and the loop stops at the first
            // such step, so the fields are added once.
            foreach (Controller.StateMachineUpdate.StateMachineStep step in Controller.ProductionController.getInstance().States)
            {
                if (step.ETypeStep.Equals(Controller.StateMachine.EnuStateMachineStepsAvailable.CommonLockTag))
                {
                    ltbLockPassword.setValue(STR_DEFAULT_PASSWORD);
                    ltbLockPack.setValue(STR_DEFAULT_PACK);
                    stackedTechnoComponents.Children.Add(ltbLockPassword);
                    stackedTechnoComponents.Children.Add(ltbLockPack);
                    break;
                }
            }

            m_currentTechnoDisplayed = targetTechno;
        }

        /// <summary>
        /// Opens the incremental entry editor for the entry whose display name equals the selected
        /// configuration entry. The editor reports changes through
        /// EditIncrementalEntry_NotifyObjectUpdated, and afterwards the start ID label and custom
        /// switch are refreshed. Exceptions are logged, not shown.
        /// </summary>
        private void BtnEditIncrementVariable_evClick(object sender)
        {
            try
            {
                foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
                {
                    if ((cbbExistingConfigurationEntries.getSelectedValue()).Equals(entry.StrUserDisplayName))
                    {
                        LanlaDor.Views.Dialog.DialogSheet.DialogFactory.getInstance().getEditIncrementalEntry(entry,
                            EditIncrementalEntry_NotifyObjectUpdated, null).ShowDialog();

                        updateCustomEntries();
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem($@"Exception Occurs : {ex.Message}", SyvoMex.Log.EnuLogLevel.Error));
            }
        }

        /// <summary>
        /// Replaces the selected entry in internalValues with the edited object. The index comes
        /// from the name selected when the callback runs; FindIndex gives -1 when no name matches,
        /// and indexing with -1 throws.
        /// </summary>
        private void EditIncrementalEntry_NotifyObjectUpdated(object sender, object target)
        {
            if (target is Model.Production.TagIncrementalEntryBase)
            {
                // Find the matching item in the target list.
                int index = internalValues.Entries.FindIndex(a => (a.StrUserDisplayName == (cbbExistingConfigurationEntries.getSelectedValue())));
                internalValues.Entries[index] = (target as Model.Production.TagIncrementalEntryBase);
            }
        }
        private void updateProductionFileInputComponents()
        {

        }

        /// <summary>
        /// Update the component regarding to the state machine files available in the production folder, and internal user entries (ID / name etc.)
        /// </summary>
        private void updateUserInputComponents()
        {
            bool enableStates = false;
            // Reset first so that nothing from the previous machine survives if the new one cannot
            // be found.
            internalValues = new LanlaDor.Model.Production.TagIncrementalEntries();

            // The combo box shows names, so the key is found by value. The first key with that
            // name wins, and a missing name gives a null key, which leaves the machine unopened.
            string strkeyMachine = m_dicProductionSM.FirstOrDefault(x => x.Value == cbbExistingStatesMachinesEntries.getSelectedValue()).Key;
            Controller.StateMachine.StateMachine smMachine = new Controller.StateMachine.StateMachine();
            if (!string.IsNullOrEmpty(strkeyMachine))
                smMachine.open(Configuration.DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder + strkeyMachine + ".xml");

            if (smMachine != null)
            {
                m_strTargetFirmwareVersion = smMachine.StrVersionFirmware;
                // Rebuilds the techno inputs for the machine's techno, which also sets
                // m_currentTechnoDisplayed.
                feedGuiWithAssociatedUserEntries(smMachine.ETechno);
                if (smMachine.ETechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
                {
                    // Tag roles of a Wirepas machine are listed by translated name and the first
                    // is selected, so getWirepasEntry has a role to translate back when the list
                    // is not empty.
                    cbbWirepasTagRole.clearValues();
                    List<string> lstrWirepasTagRoles = new List<string>();
                    foreach (JalnotorTagClassLibrary.JalnotorTags.EnuTagRole wirepasTagRole in smMachine.TagRoles)
                    {
                        lstrWirepasTagRoles.Add(JalnotorTagClassLibrary.JalnotorTags.TagRoleTranslate.getTranslated(wirepasTagRole));
                    }
                    cbbWirepasTagRole.addValues(lstrWirepasTagRoles);
                    // Other technos keep the role list from earlier; it is only read when a
                    // Wirepas entry is built.
                    cbbWirepasTagRole.setSelectedIndex(0);
                }

                List<string> entriesName = new List<string>();
                cbbExistingConfigurationEntries.clearValues();
                foreach (Model.Production.TagIncrementalEntryBase entry in smMachine.TagIncrementalEntries.Entries)
                {
                    entriesName.Add(entry.StrUserDisplayName);
                    enableStates = true;
                }
                // internalValues takes the machine's entries, which the edit dialog and the entry
                // builders later change.
                internalValues = smMachine.TagIncrementalEntries;
                cbbExistingConfigurationEntries.addValues(entriesName);
                // The entry combo box is enabled only if the machine has at least one entry.
                cbbExistingConfigurationEntries.setEnable(enableStates);
                // Tag information comes from the machine's record files, while the hardware
                // selectors come from the steps held by ProductionController.
                updateTagInformations(smMachine);
                updateHardwareSelection();
            }

            // Group switches are rebuilt for each step group that has a matching GroupInfo. Each
            // switch starts off, and its GroupInfo status is reset to false to match.
            stackedGroupsTrigger.Children.Clear();
            List<string> lstrGroups = Controller.ProductionController.getInstance().getStepsGroups();
            foreach (string strGroup in lstrGroups)
            {
                // We handle only one enable / disable group => otherwise litterally not understandable
                if ((strGroup.Equals(STR_ENABLE_GROUP_FR) || strGroup.Equals(STR_ENABLE_GROUP_EN)) &&
                    (lstrGroups.Contains(STR_DISABLE_GROUP_FR) || lstrGroups.Contains(STR_DISABLE_GROUP_EN)))
                {
                    // Example: with both Enable Tags and Disable Tags listed, only the Disable
                    // switch is built, and SwGi_evSwitchChanged sets the enable group to the
                    // opposite of it.
                    continue;
                }

                foreach (Model.Production.Groups.GroupInfo groupInfo in Model.Production.Groups.GroupInfoController.getInstance().getGroups())
                {
                    if (groupInfo.StrGroupDisplayname.Equals(strGroup))
                    {
                        groupInfo.BCurrentStatus = false;
                        BraviRen.Components.Basics.LabelizedSwitch swGi = new BraviRen.Components.Basics.LabelizedSwitch();
                        swGi.setDisplayLabel(groupInfo.StrGroupDisplayname);
                        // The switch carries the group name rather than the display name, and the
                        // group names are what SwGi_evSwitchChanged matches on.
                        swGi.CompoTag = groupInfo.StrGroupName;
                        swGi.setSwitchState(false);
                        swGi.updateUserTheme(m_currentTheme);
                        swGi.evSwitchChanged += SwGi_evSwitchChanged;
                        stackedGroupsTrigger.Children.Add(swGi);
                        break;
                    }
                }
                
            }
        }

        /// <summary>
        /// Shows the firmware version and techno of the machine's recorded configuration, plus a
        /// button to view it. The first record path is read as hardware JSON and the second, if
        /// any, as firmware JSON; a missing file reads as an empty string. Nothing is shown if
        /// TagFactory returns null or yields neither a version nor a known techno.
        /// </summary>
        private void updateTagInformations(Controller.StateMachine.StateMachine machine)
        {
            stackedTagsInformationsComponents.Children.Clear();
           
            List<string> lstrFilePathToConfig = machine.LstrRecord;
            string strTagVersion = string.Empty;
            JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno techno = JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.UNKNOW;
            if (lstrFilePathToConfig != null && lstrFilePathToConfig.Count>0)
            {
                // A missing file gives empty JSON instead of an exception, so TagFactory decides
                // what an empty configuration produces.
                string strHardwareConfigurationJson = System.IO.File.Exists(lstrFilePathToConfig[0]) ? System.IO.File.ReadAllText(lstrFilePathToConfig[0]) : string.Empty;
                string strFirmwareConfigurationJson = null;
                if (lstrFilePathToConfig.Count > 1)
                {
                    strFirmwareConfigurationJson = System.IO.File.Exists(lstrFilePathToConfig[1]) ? System.IO.File.ReadAllText(lstrFilePathToConfig[1]) : string.Empty;
                }

                System.Tuple<object, object> tag = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getTagProperties(
                    strHardwareConfigurationJson, strFirmwareConfigurationJson);
                if (tag != null)
                {
                    strTagVersion = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getTagVersion(tag.Item1);
                    techno = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getTagTechno(tag.Item1);
                }
            }
            bool isFirmwareVisible = false;
            // Each label is added on its own condition, so a version without a known techno, or
            // the reverse, still shows the button.
            if (!string.IsNullOrEmpty(strTagVersion))
            {
                BraviRen.Components.Basics.LabelizedLabel tiFirmwareVersion = new BraviRen.Components.Basics.LabelizedLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsFirmwareVersion);
                tiFirmwareVersion.HorizontalAlignment = HorizontalAlignment.Left;
                tiFirmwareVersion.setValue(strTagVersion);
                tiFirmwareVersion.MaxWidth = tiFirmwareVersion.MinWidth = I_TAG_INFO_MAX_WIDTH;
                tiFirmwareVersion.updateUserTheme(m_currentTheme);
                stackedTagsInformationsComponents.Children.Add(tiFirmwareVersion);
                isFirmwareVisible = true;
            }
            if(!techno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.UNKNOW))
            {
                BraviRen.Components.Basics.LabelizedLabel tiFirmwareTechno = new BraviRen.Components.Basics.LabelizedLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsFirmwareTechno);
                tiFirmwareTechno.HorizontalAlignment = HorizontalAlignment.Left;
                tiFirmwareTechno.setValue(techno.ToString());
                tiFirmwareTechno.MaxWidth = tiFirmwareTechno.MinWidth = I_TAG_INFO_MAX_WIDTH;
                tiFirmwareTechno.updateUserTheme(m_currentTheme);
                stackedTagsInformationsComponents.Children.Add(tiFirmwareTechno);
                isFirmwareVisible = true;
            }

            if(isFirmwareVisible)
            {
                // Add button to see configuration
                BraviRen.Components.Basics.FlatButton btnEdit = new BraviRen.Components.Basics.FlatButton();
                btnEdit.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                btnEdit.HorizontalAlignment = HorizontalAlignment.Center;
                btnEdit.setButtonText(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsUpdateconfig);
                btnEdit.MaxWidth = btnEdit.MinWidth = I_TAG_INFO_MAX_WIDTH;
                btnEdit.evClick += BtnEdit_evClick;
                btnEdit.updateUserTheme(m_currentTheme);
                // The button carries the record paths in Tag; BtnEdit_evClick reads them back to
                // open the configuration dialog.
                btnEdit.Tag = lstrFilePathToConfig;
                stackedTagsInformationsComponents.Children.Add(btnEdit);
            }
        }

        /// <summary>
        /// Shows one hardware selector per techno used by the loaded steps. A step counts when it
        /// is a StateMachineItem with a map item whose techno is not Unknown. The selector gets
        /// that techno and the configured default hardware name, or an empty name when none is
        /// configured.
        /// </summary>
        private void updateHardwareSelection()
        {
            stackedHardwareSelectionComponents.Children.Clear();
            // Several steps can share a techno; the Contains checks below add each selector only
            // once, with the values of the first such step.
            foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey()){
                if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                    (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null &&
                    Model.EnuAvailableTechno.Unknown != (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                {
                    Model.EnuAvailableTechno targetTechno = (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno;
                    string strDefaultHardwareName = string.Empty;
                    // Defaults are keyed by the translated techno name, not by the enum value.
                    if(Configuration.DmConfiguration.getInstance().CfgProduction.DicHardwareConfiguration.ContainsKey(Model.AvailableTechnoTranslate.getTranslatedValue(targetTechno)))
                    {
                        strDefaultHardwareName = Configuration.DmConfiguration.getInstance().CfgProduction.DicHardwareConfiguration[Model.AvailableTechnoTranslate.getTranslatedValue(targetTechno)];
                    }

                    if (targetTechno.Equals(Model.EnuAvailableTechno.Nfc) && !stackedHardwareSelectionComponents.Children.Contains(phsNfcSelect))
                    {
                        phsNfcSelect.setTechno(targetTechno);
                        phsNfcSelect.setValue(strDefaultHardwareName);
                        stackedHardwareSelectionComponents.Children.Add(phsNfcSelect);
                    }

                    if (targetTechno.Equals(Model.EnuAvailableTechno.Bluetooth) && !stackedHardwareSelectionComponents.Children.Contains(phsBluetoothSelect))
                    {
                        phsBluetoothSelect.setTechno(targetTechno);
                        phsBluetoothSelect.setValue(strDefaultHardwareName);
                        stackedHardwareSelectionComponents.Children.Add(phsBluetoothSelect);
                    }

                    if (targetTechno.Equals(Model.EnuAvailableTechno.Url) && !stackedHardwareSelectionComponents.Children.Contains(phsUrlSelect))
                    {
                        phsUrlSelect.setTechno(targetTechno);
                        phsUrlSelect.setValue(strDefaultHardwareName);
                        stackedHardwareSelectionComponents.Children.Add(phsUrlSelect);
                    }

                    if (targetTechno.Equals(Model.EnuAvailableTechno.Wirepas) && !stackedHardwareSelectionComponents.Children.Contains(phsWirepasSelect))
                    {
                        phsWirepasSelect.setTechno(targetTechno);
                        phsWirepasSelect.setValue(strDefaultHardwareName);
                        stackedHardwareSelectionComponents.Children.Add(phsWirepasSelect);
                    }

                    if (targetTechno.Equals(Model.EnuAvailableTechno.Lora) && !stackedHardwareSelectionComponents.Children.Contains(phsLoraSelect))
                    {
                        phsLoraSelect.setTechno(targetTechno);
                        phsLoraSelect.setValue(strDefaultHardwareName);
                        stackedHardwareSelectionComponents.Children.Add(phsLoraSelect);
                    }
                }
            }

            // Broker IP and port appear only when the chosen Wirepas hardware resolves to a
            // WirepasMicroservice. Their values come from the production configuration, and
            // getHardwareSelected hands them to the record steps.
            if(stackedHardwareSelectionComponents.Children.Contains(phsWirepasSelect))
            {
                if(JalnotorCommunicationLibrary.Microservices.Communication.MsCommunicationController.getinstance().get(phsWirepasSelect.getValue()) is JalnotorCommunicationLibrary.Microservices.Communication.WirepasMicroservice)
                {
                    ltbBrokerIp.setValue(Configuration.DmConfiguration.getInstance().CfgProduction.DicHardwareConfiguration[Configuration.ConfigurationProduction.KEY_HARDWARE_MS_BROKER_IP]);
                    ltbBrokerPort.setValue(Configuration.DmConfiguration.getInstance().CfgProduction.DicHardwareConfiguration[Configuration.ConfigurationProduction.KEY_HARDWARE_MS_BROKER_PORT]);
                    stackedHardwareSelectionComponents.Children.Add(ltbBrokerIp);
                    stackedHardwareSelectionComponents.Children.Add(ltbBrokerPort);
                }
            }
        }

        /// <summary>
        /// Adjusts the start ID label and custom switch to the selected entry. The switch turns on
        /// when the entry's variables mix hexadecimal and decimal display, and the label names the
        /// notation of the first variable. Example: variables shown hex, hex, decimal turn the
        /// switch on and label the start ID hexadecimal.
        /// </summary>
        private void updateCustomEntries()
        {
            foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
            {
                if (entry.StrUserDisplayName.Equals(cbbExistingConfigurationEntries.getSelectedValue()))
                {
                    // An entry without variables leaves both the switch and the label as they
                    // were.
                    if(entry.LVariableSpecific.Count<=0)
                    {
                        break;
                    }

                    bool isMultipleHexa = false;
                    bool isDefaultHexa = entry.LVariableSpecific[0].BDisplayHexa;
                    foreach (Model.Production.IncrementalVariableSpecific iv in entry.LVariableSpecific)
                    {
                        if (!(iv.BDisplayHexa).Equals(isDefaultHexa))
                        {
                            isMultipleHexa = true;
                        }
                    }

                    swCustomEntries.setSwitchState(isMultipleHexa);
                    if (isDefaultHexa)
                    {
                        ltbStartId.setDisplayLabel(string.Format("{0} (hexadecimal)", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId));
                    }
                    else
                    {
                        ltbStartId.setDisplayLabel(string.Format("{0} (decimal)", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the configuration dialog with the record paths stored in the button's Tag by
        /// updateTagInformations; exceptions are logged only.
        /// </summary>
        private void BtnEdit_evClick(object sender)
        {
            try
            {
                if (sender is BraviRen.Components.Basics.FlatButton)
                {
                    BraviRen.Components.Basics.FlatButton btEdit = sender as BraviRen.Components.Basics.FlatButton;
                    if (btEdit.Tag is List<string>)
                    {
                        LanlaDor.Views.Dialog.DialogSheet.DialogFactory.getInstance().getNfcConfigurationDisplay(btEdit.Tag as List<string>, m_owner).ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem($@"Exception Occurs : {ex.Message}", SyvoMex.Log.EnuLogLevel.Error));
            }
        }

        /// <summary>
        /// Builds the BLE entry for the named configuration entry. An unknown name or a null
        /// internalValues yields a new empty entry.
        /// </summary>
        private LanlaDor.Model.Production.TagIncrementalEntry getBluetoothEntry(string targetName)
        {
            if (internalValues == null)
            {
                return new LanlaDor.Model.Production.TagIncrementalEntry();
            }

            foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
            {
                if (entry.StrUserDisplayName.Equals(targetName))
                {
                    bool isDefaultHexa = true;
                    if (entry.LVariableSpecific.Count > 0)
                    {
                        isDefaultHexa = entry.LVariableSpecific[0].BDisplayHexa;
                    }
                    // With custom entries off, the start ID is parsed in the first variable's
                    // notation (hex when there are no variables) and written to every variable's
                    // UiStartId, changing internalValues itself. For example, "1F" in hex gives
                    // 31.
                    if (!swCustomEntries.getSwitchState())
                    {
                        ulong iStartId = 0;

                        if (isDefaultHexa)
                        {
                            // ulong.Parse throws on empty or malformed text; in the start button
                            // flow checkInformationsValidity runs before getInformations calls
                            // this.
                            iStartId = ulong.Parse(ltbStartId.getValue(), System.Globalization.NumberStyles.HexNumber);
                        }
                        else
                        {
                            iStartId = ulong.Parse(ltbStartId.getValue());
                        }

                        foreach (Model.Production.IncrementalVariableSpecific iv in entry.LVariableSpecific)
                        {
                            iv.UiStartId = iStartId;
                        }
                    }

                    return new LanlaDor.Model.Production.TagIncrementalEntry(entry);
                }
            }

            return new LanlaDor.Model.Production.TagIncrementalEntry();
        }

        /// <summary>
        /// Same lookup as getBluetoothEntry, but the start ID is applied only when the entry has
        /// variables. Network values pass through ConvertForVersion with the lengths from
        /// TagWleRules, and the class with length 2. BDecimalId is true only for TagWle
        /// configurations; role, RTLS and custom flags come straight from the controls.
        /// </summary>
        private LanlaDor.Model.Production.TagWirepasEntry getWirepasEntry(string targetName)
        {
            if (internalValues == null)
            {
                return new LanlaDor.Model.Production.TagWirepasEntry();
            }

            foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
            {
                if (entry.StrUserDisplayName.Equals(targetName))
                {
                    bool isDefaultHexa = true;

                    if (entry.LVariableSpecific.Count > 0)
                    {
                        isDefaultHexa = true;
                        isDefaultHexa = entry.LVariableSpecific[0].BDisplayHexa;
                        if (!swCustomEntries.getSwitchState())
                        {
                            ulong iStartId = 0;

                            if (isDefaultHexa)
                            {
                                iStartId = ulong.Parse(ltbStartId.getValue(), System.Globalization.NumberStyles.HexNumber);
                            }
                            else
                            {
                                iStartId = ulong.Parse(ltbStartId.getValue());
                            }

                            foreach (Model.Production.IncrementalVariableSpecific iv in entry.LVariableSpecific)
                            {
                                iv.UiStartId = iStartId;
                            }
                        }
                    }

                    LanlaDor.Model.Production.TagWirepasEntry tagEntry = new LanlaDor.Model.Production.TagWirepasEntry(entry)
                    {
                        BDecimalId = (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle),
                        BEnableRtls = switchWirepasEnableRtls.getSwitchState(),
                        ERole = JalnotorTagClassLibrary.JalnotorTags.TagRoleTranslate.getEnumeration(cbbWirepasTagRole.getSelectedValue()),
                        StrClass = ConvertForVersion(ltbWirepasClass.getValue(), 2),
                        StrNetworkChannel = ConvertForVersion(ltbWirepasNetworkChannel.getValue(), JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.I_LENGTH_NETWORK_CHANNEL),
                        StrNetworkId = ConvertForVersion(ltbWirepasNetworkId.getValue(), JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.I_LENGTH_NETWORK_ID),
                        BCustomEntries = swCustomEntries.getSwitchState(),
                    };

                    return tagEntry;
                }
            }

            return new LanlaDor.Model.Production.TagWirepasEntry();
        }

        /// <summary>
        /// Same lookup and start ID handling as getBluetoothEntry; the QSP entry and output file
        /// paths are copied from their boxes.
        /// </summary>
        private LanlaDor.Model.Production.TagQuuppaEntry getQuuppaEntry(string targetName)
        {
            if (internalValues == null)
            {
                return new LanlaDor.Model.Production.TagQuuppaEntry();
            }

            foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
            {
                if (entry.StrUserDisplayName.Equals(targetName))
                {
                    bool isDefaultHexa = true;
                    if (entry.LVariableSpecific.Count > 0)
                    {
                        isDefaultHexa = entry.LVariableSpecific[0].BDisplayHexa;
                    }

                    if (!swCustomEntries.getSwitchState())
                    {
                        ulong iStartId = 0;
                        if (isDefaultHexa)
                        {
                            iStartId = ulong.Parse(ltbStartId.getValue(), System.Globalization.NumberStyles.HexNumber);
                        }
                        else
                        {
                            iStartId = ulong.Parse(ltbStartId.getValue());
                        }

                        foreach (Model.Production.IncrementalVariableSpecific iv in entry.LVariableSpecific)
                        {
                            iv.UiStartId = iStartId;
                        }
                    }

                    return new LanlaDor.Model.Production.TagQuuppaEntry(entry)
                    {
                        StrQspEntryFile = ltbQuuppaQspEntryFile.getValue(),
                        StrQspOutputFile = ltbQuuppaQspOutputFile.getValue()
                    };
                }
            }

            return new LanlaDor.Model.Production.TagQuuppaEntry();
        }

        /// <summary>
        /// Converts a Wirepas value to the notation the configuration uses. For TagWle and Elason
        /// the result is decimal: with the switch on the text is read as hex, so "1A" gives "26";
        /// with it off the text is kept. Other configurations except V006 get uppercase hex padded
        /// with leading zeros to length: with the switch off "5" gives "05" for length 2, and "26"
        /// gives "1A"; with it on the text is kept. V006 values are kept as typed.
        /// </summary>
        private string ConvertForVersion(string entry, int length)
        {
            string strValue = entry;
            if (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle ||
                Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
            {
                if (switchWirepasDecimal.getSwitchState())
                {
                    // Convert.ToInt32 throws on text it cannot read in the given base, so the
                    // checks in checkInformationsValidity must pass first.
                    strValue = Convert.ToInt32(entry, 16).ToString();
                }
            }
            else if (!(Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfigV006))
            {
                if (!switchWirepasDecimal.getSwitchState())
                {
                    strValue = (Convert.ToInt32(entry)).ToString("X");
                    // Padding only adds zeros; a value already longer than length is left at its
                    // own length.
                    while (strValue.Length < length)
                    {
                        strValue = "0" + strValue;
                    }
                }
            }
            return strValue;
        }
        /// <summary>
        /// Picks the step groups that a production file tag needs and marks them active. Enable
        /// applies when properties.isEnable is true and disable when it is false. Lock applies when
        /// both the NFC pack and password are non-blank. Customization applies when a custom frame
        /// has a buffer and a non-zero BLE frame type, or else when the virtual MAC is blank or the
        /// default and cold chain mode is on.
        /// </summary>
        private List<Model.Production.Groups.GroupInfo> getGroupStepsFromProductionFile(JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag baseTag)
        {
            List<Model.Production.Groups.GroupInfo> lstGroupInfo = new List<Model.Production.Groups.GroupInfo>();

            foreach (string group in Controller.ProductionController.getInstance().getStepsGroups())
            {
                bool isGroupToAdd = false;
                if ((group.Equals(STR_ENABLE_GROUP_FR) || group.Equals(STR_ENABLE_GROUP_EN)) && (baseTag.properties.isEnable == true))
                {
                    isGroupToAdd = true;
                }
                else if ((group.Equals(STR_DISABLE_GROUP_FR) || group.Equals(STR_DISABLE_GROUP_EN)) && (baseTag.properties.isEnable == false))
                {
                    isGroupToAdd = true;
                }
                else if ((group.Equals(STR_LOCK_GROUP_FR) || group.Equals(STR_LOCK_GROUP_EN)) && (!string.IsNullOrWhiteSpace(baseTag.nfcInfos?.NfcPack) && !string.IsNullOrWhiteSpace(baseTag.nfcInfos?.NfcPassword)))
                {
                    isGroupToAdd = true;
                }
                else if (group.Equals(STR_CUSTOMIZE_GROUP_FR) || group.Equals(STR_CUSTOMIZE_GROUP_EN))
                {
                    // The frame type must parse as an integer and differ from 0; a non-numeric
                    // frame type falls through to the cold chain test.
                    if (!string.IsNullOrWhiteSpace(baseTag.customFrame?.Buffer) &&
                        (!string.IsNullOrWhiteSpace(baseTag.customFrame?.BleFrameType?.value.ToString()) && int.TryParse(baseTag.customFrame.BleFrameType.value.ToString(), out int iFrameType) && iFrameType!=0))
                    {
                        isGroupToAdd = true;
                    }
                    else 
                    {
                        if (string.IsNullOrWhiteSpace(baseTag?.properties?.naming?.virtualMacAddress?.value.ToString()) || 
                             baseTag.properties.naming.virtualMacAddress.value.Equals(STR_DEFAULT_VIRTUAL_MAC_ADDRESS))
                        {
                            if (baseTag.production?.ColdChainMode != null && baseTag.production.ColdChainMode.Value == true)
                            {
                                isGroupToAdd = true;
                            }
                        }
                    }
                    
                }

                // Each picked group is set true and written back at its index, then returned in
                // the order that getStepsGroups lists the groups.
                if (isGroupToAdd)
                {
                    // iIndex follows the position in getGroups so that updateGroup replaces the
                    // right element.
                    int iIndex = 0;
                    foreach (Model.Production.Groups.GroupInfo groupInfo in Model.Production.Groups.GroupInfoController.getInstance().getGroups())
                    {
                        if (groupInfo.StrGroupDisplayname.Equals(group))
                        {
                            groupInfo.BCurrentStatus = true;
                            Model.Production.Groups.GroupInfoController.getInstance().updateGroup(iIndex, groupInfo);
                            lstGroupInfo.Add(groupInfo);
                            break;
                        }
                        iIndex++;
                    }
                }
            }
            return lstGroupInfo;
        }

        /// <summary>
        /// Returns the GroupInfo of each step group that has one, in step order, with whatever
        /// status the group switches left; groups without a match are skipped.
        /// </summary>
        private List<Model.Production.Groups.GroupInfo> getGroupSteps()
        {
            List<Model.Production.Groups.GroupInfo> lstGroupInfo = new List<Model.Production.Groups.GroupInfo>();

            foreach (string group in Controller.ProductionController.getInstance().getStepsGroups())
            {
                foreach (Model.Production.Groups.GroupInfo groupInfo in Model.Production.Groups.GroupInfoController.getInstance().getGroups())
                {
                    if (groupInfo.StrGroupDisplayname.Equals(group))
                    {
                        lstGroupInfo.Add(groupInfo);
                        break;
                    }
                }
                
            }

            return lstGroupInfo;
        }

        /// <summary>
        /// Builds production information from the imported file. Password, pack and groups come
        /// from the file's first configuration. Techno fields come from that configuration for BLE
        /// and from the given tag object for Wirepas, and customer and order come from the labels
        /// filled when the file was loaded.
        /// </summary>
        public Model.Production.MassProductionInformations getInformationsFromProductionFile(int iTagNumber, object tag)
        {
            Model.Production.MassProductionInformations infos = new Model.Production.MassProductionInformations();
            infos.ETargetTechno = m_currentTechnoDisplayed;
            infos.StrTargetStateMachine = cbbExistingStatesMachinesEntries.getSelectedValue();

            JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag baseTag = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag();
            // Only the first configuration is parsed here, so its settings stand for every tag
            // produced from the slice.
            baseTag.fromJson(m_efp.LConfiguration[0]);
            infos.StrPassword = baseTag.nfcInfos?.NfcPassword != null ? baseTag.nfcInfos.NfcPassword : string.Empty;
            infos.StrPack = baseTag.nfcInfos?.NfcPack != null ? baseTag.nfcInfos.NfcPack : string.Empty;
            infos.GroupsInfos = getGroupStepsFromProductionFile(baseTag);
            if(m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
            {
                infos.TagBluetoothEntry = new Model.Production.TagIncrementalEntry();
                // First throws if no sensor configuration is active, so the first configuration
                // must have an active one.
                infos.TagBluetoothEntry.ETagTargetType = getBleFormatFromEnu(baseTag.sensor.SimultSensorConfig.First(x=>x.isActive).sensor);
                infos.TagBluetoothEntry.EHardwareType = m_efp.HardwareFormat;
            }
            else if(m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
            {
                infos.TagWirepasEntry = new Model.Production.TagWirepasEntry();
                // tag is the interoperable wrapper built in BtnStartProduction_evClick. Only
                // TagWle and Elason wrappers fill role and format; others leave the new entry's
                // defaults.
                if (tag is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle tagStandard) 
                {
                    if (tagStandard.properties?.Role?.value != null && tagStandard.properties?.Format?.value != null)
                    {
                        infos.TagWirepasEntry.ERole = JalnotorTagClassLibrary.JalnotorTags.TagRoleTranslate.getTagRole(tagStandard.properties.Role.value.ToString());
                        infos.TagWirepasEntry.ETagTargetType = JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleFormatTranslate.getEnuFromKey(tagStandard.properties.Format.value.ToString());
                    }
                }
                else if(tag is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase tagElason)
                {
                    // The Elason format must parse as an integer before getWirepasSensor maps it;
                    // otherwise role and format stay unset.
                    if(tagElason.properties?.tag_wp_role?.value != null && tagElason.properties?.sensor_format?.value != null && int.TryParse(tagElason.properties.sensor_format.value.ToString(), out int iFormat))
                    {
                        infos.TagWirepasEntry.ERole = JalnotorTagClassLibrary.JalnotorTags.TagRoleTranslate.getTagRole(tagElason.properties.tag_wp_role.value);
                        infos.TagWirepasEntry.ETagTargetType = getWirepasSensor(iFormat);
                    }
                }

                infos.TagWirepasEntry.EHardwareType = m_efp.HardwareFormat;
            }

            infos.StrCustomerName = lblCustomer.getValue();
            // The order number is the command number alone when the line is blank, otherwise
            // command and line joined by a dash; for example 1200 and 3 give 1200-3.
            infos.StrOrderNumber = string.IsNullOrWhiteSpace(lblLineNumber.getValue()) ? lblCommandNumber.getValue() : $"{lblCommandNumber.getValue()}-{lblLineNumber.getValue()}";
            infos.UiNumberTagToProduce = (uint)iTagNumber;
            return infos;
        }

        /// <summary>
        /// Maps an Elason integer format to a Wirepas format by comparing it with the ID2s format
        /// constants in order. A value matching none returns I, the same result as FORMAT_ID.
        /// </summary>
        private JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat getWirepasSensor(int elasonFOrmat)
        {
            if(elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_ID))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.I;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_T))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.T;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_RHT))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.Rht;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_MAG))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.Mag;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_MOV))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.Mov;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_ANG))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.Ang;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_DIGI_IN))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.DigiIn;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_DIGI_OUT))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.DigiOut;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_ANALOG_IN))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.AnalogIn;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_PIR))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.Pir;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_TF_EN))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.EnergyMeter;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_PROXIR))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.TriggerSensor;
            }
            else if (elasonFOrmat.Equals(JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats.FORMAT_TOUCH))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.USBR;
            }

            return JalnotorTagClassLibrary.JalnotorTags.Wirepas.EnuTagWleFormat.I;
        }
        /// <summary>
        /// Returns the BLE format of the first flag found set, testing in the order written, so a
        /// value carrying both ID1 and ID2 gives Id1. A value with none of these flags returns Eye.
        /// </summary>
        private JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat getBleFormatFromEnu(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats format)
        {
            if(format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.EYE))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Eye;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.ILITAG))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Ilitag;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.EYEI))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.EyeILite;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.ID1))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Id1;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.ID2))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Id2;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.ID3))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Id3;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.IBC))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Ibc;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.BTC))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Rs7;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.IDE))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Ide;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.IWM))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Iwm;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.IWES))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Iwes;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.BT1))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Bt1;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.MBLAD))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.MultiAdvSyncPower;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.MBEN))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.MultiAdvFastTracking;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.ITAG))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.ITag;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.MLAD2))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.MultiAdvSyncPower2;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.MLEN2))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.MultiAdvFastTracking2;
            }
            else if (format.HasFlag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.SensorFormats.QP))
            {
                return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.QP;
            }

            return JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Eye;
        }

        /// <summary>
        /// Get the production parameters entries fulfilled by the user .
        /// </summary>
        /// <returns>Return the entries.</returns>
        public Model.Production.MassProductionInformations getInformations()
        {
            Model.Production.MassProductionInformations infos = new Model.Production.MassProductionInformations();
            infos.ETargetTechno = m_currentTechnoDisplayed;

            // Only the entry of the displayed techno is filled; LORA and other technos get no
            // techno entry.
            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa))
            {
                infos.TagQuuppaEntry = getQuuppaEntry(cbbExistingConfigurationEntries.getSelectedValue());
            }
            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
            {
                infos.TagWirepasEntry = getWirepasEntry(cbbExistingConfigurationEntries.getSelectedValue());
            }
            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
            {
                infos.TagBluetoothEntry = getBluetoothEntry(cbbExistingConfigurationEntries.getSelectedValue());
            }
            // Groups carry the status set by the group switches. Password and pack are read
            // whether or not the lock fields are shown.
            infos.GroupsInfos = getGroupSteps();
            infos.StrTargetStateMachine = cbbExistingStatesMachinesEntries.getSelectedValue();
            infos.StrPassword = ltbLockPassword.getValue();
            infos.StrPack = ltbLockPack.getValue();

            infos.updateIncrementalVariables();
            return infos;
        }

        /// <summary>
        /// Validates the production-file flow. The file must be parsed and accepted by
        /// updateAvailableStateMachines. Some configuration must hold the first ID as a whole JSON
        /// value. The quantity must parse as an int in the range 1..100. The first failure shows
        /// its message in lblError and returns false.
        /// </summary>
        private bool checkPoductionFileValidity()
        {
            if (m_efp != null && m_bProductionFileDoable)
            {
                // The first ID is compared with whole JSON values: "2" does not match a
                // configuration holding 12.
                if (!m_efp.LConfiguration.Any(x => JToken.Parse(x).SelectTokens("$..*").OfType<JValue>().Any(v => (string)v == tbFirstId.getValue())))
                {
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionTagInformations_invalidFirstId;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }


                int iTarget = 0;
                if (!Int32.TryParse(tbTagQuantity.getValue(), out iTarget))
                {
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
                if (iTarget <= 0)
                {
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag_Positive;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
                if (iTarget > 100)
                {
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag_TooMuch;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

            }
            else
            {
                lblError.Content = LanlaDor.Properties.Resources.UcWsProductionTagInformations_invalidProductionFile;
                lblError.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the manual entries for the displayed techno and stops at the first problem, whose
        /// message goes to lblError. BLE needs a start ID unless custom entries are on. Wirepas
        /// adds notation, network and class checks, and Quuppa needs both file paths and a start
        /// ID. Lock fields are checked only when shown, and the start ID must match the notation of
        /// the selected entry's variables.
        /// </summary>
        private bool checkInformationsValidity()
        {
            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
            {
                // An empty start ID is accepted while custom entries are on, since the entry
                // builders then leave each variable's start value untouched.
                if (ltbStartId.getValue().Equals(string.Empty) && !swCustomEntries.getSwitchState())
                {
                    string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic);

                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
            {

                foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
                {
                    if (entry.StrUserDisplayName.Equals(cbbExistingConfigurationEntries.getSelectedValue()) && entry.LVariableSpecific.Count > 0)
                    {
                        // The wirepas_id variable must be decimal for TagWle and Elason
                        // configurations and hexadecimal for the others, matching the notation
                        // that ConvertForVersion produces for each.
                        if (entry.LVariableSpecific.Any(x => x.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.wirepas_id)))
                        {
                            bool bDisplayHexa = entry.LVariableSpecific.First(x => x.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.wirepas_id)).BDisplayHexa;

                            if ((Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle ||
                                Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
                                    == bDisplayHexa)
                            {
                                string strerrorMessage = string.Format("\"{0}\" {1}", Model.Production.EnuIncrementalVariable.wirepas_id, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_InvalidHexadecimalFormat);

                                lblError.Content = strerrorMessage;
                                lblError.Visibility = Visibility.Visible;
                                return false;
                            }
                        }
                    }
                }
                if (ltbStartId.getValue().Equals(string.Empty) && !swCustomEntries.getSwitchState())
                {
                    string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic);
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
                if (ltbWirepasNetworkId.getValue().Equals(string.Empty))
                {
                    string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkId, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic);

                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (ltbWirepasNetworkChannel.getValue().Equals(string.Empty))
                {
                    string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkChannel, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic);
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                // With the switch on, the network ID and channel are checked as text by
                // TagWleRules; with it off, they must parse as integers and pass the 110 rules.
                if (switchWirepasDecimal.getSwitchState() && !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchWirepasAddress(ltbWirepasNetworkId.getValue()))
                {
                    string strerrorMessage = string.Format("Invalid {0}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkId);

                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (switchWirepasDecimal.getSwitchState() && !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchTagChannel(ltbWirepasNetworkChannel.getValue()))
                {
                    string strerrorMessage = string.Format("Invalid {0}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkChannel);
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (!switchWirepasDecimal.getSwitchState() && (!Int32.TryParse(ltbWirepasNetworkId.getValue(), out int networkId) || !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchWirepasAddress110(networkId)))
                {
                    string strerrorMessage = string.Format("Invalid {0}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkId);

                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
                if (!switchWirepasDecimal.getSwitchState() &&
                    (!Int32.TryParse(ltbWirepasNetworkChannel.getValue(), out int channel) || !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchWirepasChannel110(channel)))
                {
                    string strerrorMessage = string.Format("Invalid {0}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkChannel);
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                // The class is not checked for V006, where it is not displayed. The error quotes
                // the hex limits when the switch is on and the integer limits when it is off.
                if (!(Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfigV006) &&
                    switchWirepasDecimal.getSwitchState() && !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchTagClass(ltbWirepasClass.getValue()))
                {
                    string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasClass}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ExpectedRange} : ({LSTR_WIREPAS_CLASS_LIMITS[0]}, {LSTR_WIREPAS_CLASS_LIMITS[1]})";
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (!(Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfigV006) &&
                    !switchWirepasDecimal.getSwitchState() && (!Int32.TryParse(ltbWirepasClass.getValue(), out int class_) || !JalnotorTagClassLibrary.JalnotorTags.Wirepas.TagWleRules.matchTagClassInteger(class_)))
                {
                    string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasClass}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ExpectedRange} : ({LI_WIREPAS_CLASS_LIMITS[0]}, {LI_WIREPAS_CLASS_LIMITS[1]})";
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa))
            {
                // Both QSP paths must be non-empty; the output path is normally filled from the
                // entry file by ltbQuuppaQspEntryFile_evInputChange.
                if (ltbQuuppaQspEntryFile.getValue().Equals(string.Empty))
                {
                    string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbQuuppaQspEntryFile}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic}";
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (ltbQuuppaQspOutputFile.getValue().Equals(string.Empty))
                {
                    string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbQuuppaQspOutputFile}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic}";
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
                if (ltbStartId.getValue().Equals(string.Empty) && !swCustomEntries.getSwitchState())
                {
                    string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_generic}";
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            // The lock fields are in the panel only when the steps contain a CommonLockTag step,
            // so only then are the password and pack enforced.
            if (stackedTechnoComponents.Children.Contains(ltbLockPassword) && !(new Regex(STR_CHECK_PASSWORD).Match(ltbLockPassword.getValue())).Success)
            {
                string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPassword}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPasswordExpected}";
                lblError.Content = strerrorMessage;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            if (stackedTechnoComponents.Children.Contains(ltbLockPack) && !(new Regex(STR_CHECK_PACK).Match(ltbLockPack.getValue())).Success)
            {
                string strerrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPack}\" {LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPackExpected}";
                lblError.Content = strerrorMessage;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            // increment variables
            bool isDefaultHexa = true;
            // For the selected entry with custom entries off, every variable must share the first
            // one's notation, and the start ID must match that notation. For example, "1F" passes
            // for hex and fails for decimal. With custom entries on, or with no variables, nothing
            // is checked here.
            foreach (Model.Production.TagIncrementalEntryBase entry in internalValues.Entries)
                {
                if (entry.StrUserDisplayName.Equals(cbbExistingConfigurationEntries.getSelectedValue()))
                {
                    if (entry.LVariableSpecific.Count > 0 && !swCustomEntries.getSwitchState())
                    {
                        isDefaultHexa = entry.LVariableSpecific[0].BDisplayHexa;
                        foreach (Model.Production.IncrementalVariableSpecific iv in entry.LVariableSpecific)
                        {
                            if (!iv.BDisplayHexa.Equals(isDefaultHexa))
                            {
                                string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_invalid;
                                lblError.Content = strerrorMessage;
                                lblError.Visibility = Visibility.Visible;
                                return false;
                            }
                        }


                        if (isDefaultHexa)
                        {
                            if (!new Regex(STR_HEXADECIMAL).Match(ltbStartId.getValue()).Success)
                            {
                                string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_NotHexadecimal);

                                lblError.Content = strerrorMessage;
                                lblError.Visibility = Visibility.Visible;
                                return false;
                            }
                        }
                        else
                        {
                            if (!new Regex(STR_DECIMAL).Match(ltbStartId.getValue()).Success)
                            {
                                string strerrorMessage = string.Format("\"{0}\" {1}", LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId, LanlaDor.Properties.Resources.UcWsProductionSerialInformations_NotDecimal);
                                lblError.Content = strerrorMessage;
                                lblError.Visibility = Visibility.Visible;
                                return false;
                            }
                        }
                    }
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the variables of the built entry cover what the tag format needs. It reads
        /// production.Informations, so it must follow the clone in BtnStartProduction_evClick. BLE
        /// always needs name_ble, Ibc needs one of uuid, major or minor, and Rs7 needs nid or bid.
        /// Quuppa needs name_qp.
        /// </summary>
        private bool checkIncrementValidity()
        {
            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
            {
                bool isIBeacon = production.Informations.TagBluetoothEntry.ETagTargetType.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Ibc);
                bool isEddystone = production.Informations.TagBluetoothEntry.ETagTargetType.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Rs7);
                bool isNameFilled = false;
                bool isIBeaconFilled = false;
                bool isEddystoneFilled = false;
                // Only the variable kinds are looked at; any number of matching variables counts
                // as filled.
                foreach (Model.Production.IncrementalVariableSpecific iv in production.Informations.TagBluetoothEntry.LVariableSpecific)
                {
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.name_ble))
                    {
                        isNameFilled = true;
                    }
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.uuid) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.major) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.minor))
                    {
                        isIBeaconFilled = true;
                    }
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.nid) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.bid))
                    {
                        isEddystoneFilled = true;
                    }
                }

                if (!isNameFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noBleName;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (isIBeacon && !isIBeaconFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noiBeaconIncrement;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (isEddystone && !isEddystoneFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noEddystoneIncrement;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }
            else if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
            {
                bool isIBeacon = false;
                bool isEddystone = false;
                // For Wirepas, the Ibc and Rs7 rules apply only to V210 configurations whose BLE
                // format, compared lower-cased, equals the firmware key that TagBleFormatTranslate
                // gives for that format.
                if ((Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V200.TagWleV210) &&
                    (((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat != null && 
                     ((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat.value != null &&
                    ((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat.value.ToString().ToLower().Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.TagBleFormatTranslate.getFirmwareKey(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Ibc))))
                {
                    isIBeacon = true;
                }
                if ((Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V200.TagWleV210) &&
                     (((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat != null &&
                     ((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat.value != null &&
                     ((JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                        Controller.ProductionController.getInstance().getTagConfiguration().Item1).properties.BleFormat.value.ToString().ToLower().Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.TagBleFormatTranslate.getFirmwareKey(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.EnuTagBleFormat.Rs7))))
                {
                    isEddystone = true;
                }
                // Turning custom entries on counts as an ID source, which waives the wirepas_id
                // requirement below.
                bool isIdSensorFilled = production.Informations.TagWirepasEntry.BCustomEntries;
                // The two filled flags are set from the same uuid, major, minor, nid and bid
                // variables as in the BLE branch.
                bool isIBeaconFilled = false;
                bool isEddystoneFilled = false;
                foreach (Model.Production.IncrementalVariableSpecific iv in production.Informations.TagWirepasEntry.LVariableSpecific)
                {
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.wirepas_id))
                    {
                        isIdSensorFilled = true;
                    }
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.uuid) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.major) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.minor))
                    {
                        isIBeaconFilled = true;
                    }
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.nid) ||
                        iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.bid))
                    {
                        isEddystoneFilled = true;
                    }
                }

                if (!isIdSensorFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noWirepasId;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (isIBeacon && !isIBeaconFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noiBeaconIncrement;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

                if (isEddystone && !isEddystoneFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noEddystoneIncrement;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }
            else if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa))
            {
                bool isNameFilled = false;
                foreach (Model.Production.IncrementalVariableSpecific iv in production.Informations.TagQuuppaEntry.LVariableSpecific)
                {
                    if (iv.EIncrementalVar.Equals(Model.Production.EnuIncrementalVariable.name_qp))
                    {
                        isNameFilled = true;
                    }
                }

                if (!isNameFilled)
                {
                    string strerrorMessage = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_incrementalSpecific_noQuuppaName;
                    lblError.Content = strerrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Compares the version of a machine in the shared folder with its copy in the application
        /// folder; a copy that is not listed as trusted counts as version 0. Returns true when the
        /// application copy is at least as new: shared 3 and application 2 return false, and a
        /// machine absent from the shared list returns true.
        /// </summary>
        private bool checkUpToDateMachine(string key)
        {
            int iVersionShared = 0, iVersionApp = 0;
            if (Configuration.DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesShared.Contains(key + ".xml"))
            {
                Controller.StateMachine.StateMachine smMachine = new Controller.StateMachine.StateMachine();
                smMachine.open(Configuration.DmConfiguration.getInstance().CfgProduction.StrTargetSharedSMFolder + key + ".xml");
                iVersionShared = smMachine.Header.IVersion;
            }

            if (Configuration.DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesFolder.Contains(key + ".xml"))
            {
                Controller.StateMachine.StateMachine smMachine = new Controller.StateMachine.StateMachine();
                smMachine.open(Configuration.DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder + key + ".xml");
                iVersionApp = smMachine.Header.IVersion;
            }

            if (iVersionApp >= iVersionShared)
                return true;

            return false;
        }

        /// <summary>
        /// Checks each hardware selector that is shown and writes the chosen name into
        /// StrObjectName of every step item of that techno, so the production steps use that
        /// hardware. The first invalid choice writes its message and returns false; writes done for
        /// technos checked earlier stay.
        /// </summary>
        private bool getHardwareSelected()
        {
            if (stackedHardwareSelectionComponents.Children.Contains(phsNfcSelect))
            {
                // NFC hardware must be one of the readers that NFCReaderController allows.
                if(JalnotorCommunicationLibrary.Nfc.NfcReader.NFCReaderController.getInstance().getNfcReaderAllowed().Contains(phsNfcSelect.getValue()))
                {
                    foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey())
                    {
                        if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null && Model.EnuAvailableTechno.Nfc
                            == (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                        {
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.StrObjectName = phsNfcSelect.getValue();
                        }
                    }
                }
                else
                {
                    string strErrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_InvalidHardwareSelected}\" {phsNfcSelect.getValue()}";
                    lblError.Content = strErrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }

            }
            if (stackedHardwareSelectionComponents.Children.Contains(phsBluetoothSelect))
            {
                // Bluetooth hardware must be the mass-production microservice option or the
                // username of a connected microservice.
                if ((DmCommonClassLibrary.Service.EnuServiceOptions.MicroserviceBluetoothMassProd.ToString()==phsBluetoothSelect.getValue()) || JalnotorCommunicationLibrary.Microservices.Communication.MicroserviceConnector.getInstance().get().Any(x => x.Username.Equals(phsBluetoothSelect.getValue())))
                {
                    foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey())
                    {
                        if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null && Model.EnuAvailableTechno.Bluetooth
                            == (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                        {
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.StrObjectName = phsBluetoothSelect.getValue();
                        }
                    }
                }
                else
                {
                    string strErrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_InvalidHardwareSelected}\" {phsBluetoothSelect.getValue()}";
                    lblError.Content = strErrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }
            // URL hardware is taken as chosen, without a check.
            if (stackedHardwareSelectionComponents.Children.Contains(phsUrlSelect))
            {
                foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey())
                {
                    if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                        (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null && Model.EnuAvailableTechno.Url
                        == (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                    {
                        (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.StrObjectName = phsUrlSelect.getValue();
                    }
                }
            }
            if (stackedHardwareSelectionComponents.Children.Contains(phsWirepasSelect))
            {
                // Wirepas and LoRa need an external communication whose name contains their
                // mass-production service option, compared case-insensitively; the chosen name
                // itself is not compared.
                if (Controller.DeviceController.getInstance().getExternalCommunications().Any(x => x.StrCommunicationName.ToLower().Contains(DmCommonClassLibrary.Service.EnuServiceOptions.MicroserviceWirepasMassProd.ToString().ToLower())))
                {
                    foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey())
                    {
                        // Record steps also get the broker from the shown IP and port fields; a
                        // port that does not parse as an integer leaves the broker unset without
                        // an error.
                        if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null && Model.EnuAvailableTechno.Wirepas
                            == (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                        {
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.StrObjectName = phsWirepasSelect.getValue();

                            // Set broker URI and port
                            if((Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachine.Wirepas.SmiWirepasRecord) &&
                                stackedHardwareSelectionComponents.Children.Contains(ltbBrokerIp) && stackedHardwareSelectionComponents.Children.Contains(ltbBrokerPort) && 
                                Int32.TryParse(ltbBrokerPort.getValue(), out int iPort)){

                                (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachine.Wirepas.SmiWirepasRecord).setMicroserviceBroker(ltbBrokerIp.getValue(), iPort);
                            }
                        }
                    }
                }
                else
                {
                    string strErrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_InvalidHardwareSelected}\" {phsWirepasSelect.getValue()}";
                    lblError.Content = strErrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            if (stackedHardwareSelectionComponents.Children.Contains(phsLoraSelect))
            {
                if (Controller.DeviceController.getInstance().getExternalCommunications().Any(x => x.StrCommunicationName.ToLower().Contains(DmCommonClassLibrary.Service.EnuServiceOptions.MicroserviceLoraMassProd.ToString().ToLower())))
                {
                    foreach (string strKey in Controller.ProductionController.getInstance().getStepsKey())
                    {
                        if (Controller.ProductionController.getInstance().getStepFromKey(strKey) is Controller.StateMachineUpdate.StateMachineItem &&
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem != null && Model.EnuAvailableTechno.Lora
                            == (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.EAssociatedtechno)
                        {
                            (Controller.ProductionController.getInstance().getStepFromKey(strKey) as Controller.StateMachineUpdate.StateMachineItem).OMapItem.StrObjectName = phsLoraSelect.getValue();
                        }
                    }
                }
                else
                {
                    string strErrorMessage = $"\"{LanlaDor.Properties.Resources.UcWsProductionSerialInformations_InvalidHardwareSelected}\" {phsLoraSelect.getValue()}";
                    lblError.Content = strErrorMessage;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Update available state machines according to selected hardware, and turns to the first one available.
        /// </summary>
        private bool updateAvailableStateMachines(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo techno, string version)
        {
            cbbExistingStatesMachinesEntries.clearValues();
            List<string> lstrMachinesAvailable = new List<string>();

            // Keeps machines whose firmware version equals the file's exactly and whose techno
            // fits the file's application: BLE machines for the four BLE application infos listed,
            // Wirepas machines for the three EnOcean ones, and Quuppa machines for MainAppQppWipy.
            // Machines of other technos are never offered.
            foreach (string n in m_dicProductionSM.Keys)
            {
                Controller.StateMachine.StateMachine smMachine = new Controller.StateMachine.StateMachine();

                if (!string.IsNullOrEmpty(n))
                    smMachine.open(Configuration.DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder + n + ".xml");

                if (smMachine != null && version.Equals(smMachine.StrVersionFirmware))
                {
                    if (smMachine.ETechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble))
                    {
                        if (techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.IWMBT205QN) ||
                            techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.IBNRQN) || 
                            techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.IDESTMQN) || 
                            techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.IDESTM))
                        {
                            lstrMachinesAvailable.Add(m_dicProductionSM[n]);
                        }
                    }
                    else if (smMachine.ETechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas))
                    {
                        if (techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.EnOceanWSRBMDH) ||
                            techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.EnOceanBMC) || 
                            techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.EnOceanWSRBM))
                        {
                            lstrMachinesAvailable.Add(m_dicProductionSM[n]);
                        }
                    }
                    else if (smMachine.ETechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa))
                    {
                        if (techno.Equals(JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model.ApplicationInfo.MainAppQppWipy))
                        {
                            lstrMachinesAvailable.Add(m_dicProductionSM[n]);
                        }
                    }
                }

            }

            // Returns whether any machine matched; LfiImportFile_evInputChange allows the file
            // flow only then.
            bool enable = lstrMachinesAvailable.Count > 0;
            cbbExistingStatesMachinesEntries.setEnable(enable);
            cbbExistingStatesMachinesEntries.addValues(lstrMachinesAvailable);
            if(enable)
            {
                // The first match is selected so that a machine name is ready for
                // getInformationsFromProductionFile.
                cbbExistingStatesMachinesEntries.setSelectedIndex(0);
            }

            return enable;
        }

        /// <summary>
        /// Initialisation internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Buttons
            btnStartProduction.evClick += BtnStartProduction_evClick;
            swImportFile.evSwitchChanged += SwImportFile_evSwitchChanged;
            lfiImportFile.evInputChange += LfiImportFile_evInputChange;
            // The view starts in the production file flow.
            swImportFile.setSwitchState(true);

            lfiImportFile.setEnableAll(true);
            // Only files with the .eprod extension are offered in the file dialog.
            lfiImportFile.setFilter("JALNOTOR Production File|*.eprod");

            btnProductionFileConfiguration.evClick += BtnProductionFileConfiguration_evClick;

            cbbExistingStatesMachinesEntries.evSelectionChanged += CbbExistingStatesMachinesEntries_evSelectionChanged;

            ltbStartId.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            cbbExistingConfigurationEntries.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            swCustomEntries.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            // The custom entries switch enables or disables the start ID box through
            // swCustomEntries_evSwitchChanged.
            swCustomEntries.evSwitchChanged += swCustomEntries_evSwitchChanged;
            cbbExistingConfigurationEntries.evSelectionChanged += CbbExistingConfigurationEntries_evSelectionChanged;

            switchVirtualMacAddress.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            switchVirtualMacAddress.setSwitchState(false);
            switchVirtualMacAddress.evSwitchChanged += SwitchVirtualMacAddress_evSwitchChanged;
            ltbVirtualMacAddressFile.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            // The MAC file box starts disabled; SwitchVirtualMacAddress_evSwitchChanged enables
            // browsing when the switch turns on.
            ltbVirtualMacAddressFile.setEnable(false);
            ltbVirtualMacAddressFile.evInputChange += LtbVirtualMacAddressFile_evInputChange;

            switchWirepasDecimal.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            // The initial Wirepas notation is on, and feedGuiWithAssociatedUserEntries overrides
            // it per configuration.
            switchWirepasDecimal.setSwitchState(true);
           switchWirepasEnableRtls.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            switchWirepasEnableRtls.setSwitchState(true);
            ltbWirepasNetworkId.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbWirepasNetworkChannel.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            cbbWirepasTagRole.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbWirepasClass.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };

            ltbQuuppaQspEntryFile.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbQuuppaQspEntryFile.evInputChange += ltbQuuppaQspEntryFile_evInputChange;

            ltbQuuppaQspOutputFile.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbQuuppaQspOutputFile.setEnable(false);

            // The AppEUI box takes the remaining width and the random button a fixed-width second
            // column.
            System.Windows.Controls.ColumnDefinition cd1 = new System.Windows.Controls.ColumnDefinition();
            System.Windows.Controls.ColumnDefinition cd2 = new System.Windows.Controls.ColumnDefinition();
            cd2.Width = new GridLength(50);
            gridLoraAppEui.ColumnDefinitions.Add(cd1);
            gridLoraAppEui.ColumnDefinitions.Add(cd2);
            switchLoraAppKeyInput.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            switchLoraAppKeyInput.evSwitchChanged += SwitchLoraAppKeyInput_evSwitchChanged;
            // The LoRa key file box follows the key input switch, which starts off.
            switchLoraAppKeyInput.setSwitchState(false);
            ltbLoraAppKeyFile.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbLoraAppKeyFile.setEnable(false);
            ltbLoraAppEui.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            btnLoraAppEuiRandom.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            btnLoraAppEuiRandom.evCircleButtonClick += btnLoraAppEuiRandom_evCircleButtonClick;
            ltbLoraClass.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            btnLoraAppEuiRandom.setPictogram(SyvoMex.Icons.SegeoPictogram.Shuffle);

            // Clears any handlers attached to these three events so far.
            evCancellation = null;
            evNextStep = null;
            evPreviousStep = null;

            ltbLockPassword.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbLockPack.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };

            ltbOrder.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            // Order and customer boxes are display-only.
            ltbOrder.setEnable(false);

            ltbCustomer.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbCustomer.setEnable(false);

            // Selectors are created here, after m_owner is set and before updateUserTheme and
            // localizeComponents touch them.
            this.phsNfcSelect = new LanlaDor.Views.Navigation.Components.UcProdHardSelection(this.m_owner);
            this.phsNfcSelect.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            this.phsBluetoothSelect = new LanlaDor.Views.Navigation.Components.UcProdHardSelection(this.m_owner);
            this.phsBluetoothSelect.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            this.phsUrlSelect = new LanlaDor.Views.Navigation.Components.UcProdHardSelection(this.m_owner);
            this.phsUrlSelect.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            this.phsWirepasSelect = new LanlaDor.Views.Navigation.Components.UcProdHardSelection(this.m_owner);
            this.phsWirepasSelect.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            this.phsLoraSelect = new LanlaDor.Views.Navigation.Components.UcProdHardSelection(this.m_owner);
            this.phsLoraSelect.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };

            ltbBrokerIp.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };
            ltbBrokerPort.Margin = new Thickness { Left = 5.0, Right = 5.0, Top = 5.0, Bottom = 5.0 };

            // Applies the user's theme now, which also stores m_currentTheme for controls created
            // later.
            updateUserTheme(LanlaDor.Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Localize all components with user configuration language
        /// </summary>
        public void localizeComponents()
        {
            lblCommandInformations.Content = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_CommandInfos;

            tbTargetStateMachine.Text = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_tbTargetStateMachine;
            tbTagEntries.Text = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_tbTagEntries;
            tbTagGroupInfos.Text = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_tbTagGroupInfos;

            swImportFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_swImportFile);
            lfiImportFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_lfiImportFile);
            cbbExistingStatesMachinesEntries.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_cbbExistingStatesMachinesEntries);
            

            cbbExistingConfigurationEntries.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_cbbExistingConfigurationEntries);
            ltbStartId.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbStartId);
            swCustomEntries.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_swCustomEntries);

            switchVirtualMacAddress.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_switchVirtualMacAddress);
            ltbVirtualMacAddressFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbVirtualMacAddressFile);
            switchWirepasDecimal.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_swWirepasDecimal);
            switchWirepasEnableRtls.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_swWirepasEnableRtls);
            cbbWirepasTagRole.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_cbbWirepasTagRole);
            ltbWirepasNetworkId.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkId);
            ltbWirepasNetworkChannel.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasNetworkChannel);
            ltbWirepasClass.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbWirepasClass);
            ltbQuuppaQspEntryFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbQuuppaQspEntryFile);
            ltbQuuppaQspOutputFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbQuuppaQspOutputFile);

            ltbLoraAppKeyFile.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLoraAppKeyFile);
            switchLoraAppKeyInput.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_switchLoraAppKeyInput);
            ltbLoraAppEui.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLoraAppEui);
            btnLoraAppEuiRandom.setTooltipTitle(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_btnLoraAppEuiRandom_Title);
            btnLoraAppEuiRandom.setTooltipExplanation(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_btnLoraAppEuiRandom_Explanation);
            ltbLoraClass.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLoraClass);

            ltbLockPassword.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPassword);
            ltbLockPack.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbLockPack);
            
            ltbOrder.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbOrderNumber);
            ltbCustomer.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbCustomer);

            btnStartProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_btnStartProduction);

            this.phsNfcSelect.setPictogram(SyvoMex.Icons.SegeoPictogram.Play);
            this.phsBluetoothSelect.setPictogram(SyvoMex.Icons.SegeoPictogram.Play);
            this.phsUrlSelect.setPictogram(SyvoMex.Icons.SegeoPictogram.Play);
            this.phsWirepasSelect.setPictogram(SyvoMex.Icons.SegeoPictogram.Play);
            this.phsLoraSelect.setPictogram(SyvoMex.Icons.SegeoPictogram.Play);

            ltbBrokerIp.setDisplayLabel(LanlaDor.Properties.Resources.UcProductionHardwareConfiguration_ltbBrokerIp);
            ltbBrokerPort.setDisplayLabel(LanlaDor.Properties.Resources.UcProductionHardwareConfiguration_ltbBrokerPort);

            // Production file labels are filled by LfiImportFile_evInputChange.
            lblCustomer.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbCustomer);
            lblIdf.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_lblIdf);
            lblDesignation.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_lblDesignation);
            lblOfNumber.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_lblOfNumber);
            lblCommandNumber.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbOrderNumber);
            lblLineNumber.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_lblLineNumber);
            lblTechno.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsFirmwareTechno);
            lblFirmwareVersion.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsFirmwareVersion);
            lblHardwareFormat.setDisplayLabel(LanlaDor.Properties.Resources.UcIncrementalEntry_lcbHardwareType);
            lblFirmwareFormat.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsFirmwareVersion);
            lblGlobalQuantity.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_lblGlobalQuantity);

            tbFirstId.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionTagInformations_ltbFirstId);
            tbTagQuantity.setDisplayLabel(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_ltbNumberTag);
            btnProductionFileConfiguration.setButtonText(LanlaDor.Properties.Resources.UcWsProductionSerialInformations_TagsInformationsUpdateconfig);
        }

        #region IUserThemes implémentation
        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Only the main part of a user theme is applied.
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Applies the theme to every field control, the selectors and the XAML labels and
        /// separators. Controls already created in code (tag labels, edit buttons, group switches)
        /// keep their old theme until they are rebuilt.
        /// </summary>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            swImportFile.updateUserTheme(uitheme);
            cbbExistingConfigurationEntries.updateUserTheme(uitheme);
            ltbStartId.updateUserTheme(uitheme);

            switchVirtualMacAddress.updateUserTheme(uitheme);
            ltbVirtualMacAddressFile.updateUserTheme(uitheme);
            switchWirepasDecimal.updateUserTheme(uitheme);
            switchWirepasEnableRtls.updateUserTheme(uitheme);
            cbbWirepasTagRole.updateUserTheme(uitheme);
            ltbWirepasNetworkChannel.updateUserTheme(uitheme);
            ltbWirepasNetworkId.updateUserTheme(uitheme);
            ltbWirepasClass.updateUserTheme(uitheme);
            ltbQuuppaQspEntryFile.updateUserTheme(uitheme);
            ltbQuuppaQspOutputFile.updateUserTheme(uitheme);

            ltbLoraAppKeyFile.updateUserTheme(uitheme);
            switchLoraAppKeyInput.updateUserTheme(uitheme);
            ltbLoraAppEui.updateUserTheme(uitheme);
            btnLoraAppEuiRandom.updateUserTheme(uitheme);
            ltbLoraClass.updateUserTheme(uitheme);

            ltbLockPassword.updateUserTheme(uitheme);
            ltbLockPack.updateUserTheme(uitheme);

            ltbOrder.updateUserTheme(uitheme);
            ltbCustomer.updateUserTheme(uitheme);

            swCustomEntries.updateUserTheme(uitheme);

            lblCustomer.updateUserTheme(uitheme);
            lblIdf.updateUserTheme(uitheme);
            lblDesignation.updateUserTheme(uitheme);
            lblOfNumber.updateUserTheme(uitheme);
            lblCommandNumber.updateUserTheme(uitheme);
            lblLineNumber.updateUserTheme(uitheme);
            lblTechno.updateUserTheme(uitheme);
            lblFirmwareVersion.updateUserTheme(uitheme);
            lblHardwareFormat.updateUserTheme(uitheme);
            lblFirmwareFormat.updateUserTheme(uitheme);
            lblCustomer.updateUserTheme(uitheme);
            lblCustomer.updateUserTheme(uitheme);
            lblCustomer.updateUserTheme(uitheme);
            lblGlobalQuantity.updateUserTheme(uitheme);

            tbFirstId.updateUserTheme(uitheme);
            tbTagQuantity.updateUserTheme(uitheme);
            btnProductionFileConfiguration.updateUserTheme(uitheme);

            lblCommandInformations.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

            rectSepTitle.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbTargetStateMachine.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            cbbExistingStatesMachinesEntries.updateUserTheme(uitheme);
            rectSep01.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbTagInformations.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            rectSep02.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbHardwareSelection.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            rectSep03.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbTagEntries.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            rectSepGroups.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbTagGroupInfos.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

            phsNfcSelect.updateUserTheme(uitheme);
            phsBluetoothSelect.updateUserTheme(uitheme);
            phsUrlSelect.updateUserTheme(uitheme);
            phsWirepasSelect.updateUserTheme(uitheme);
            phsLoraSelect.updateUserTheme(uitheme);

            lblError.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.level_error);
            
            btnStartProduction.updateUserTheme(uitheme);

            rectSepProductionFileInputs.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            rectSepProductionFileConfiguration.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

            // A copy is kept so that controls created later get this theme.
            this.m_currentTheme = new SyvoMex.Model.Themes.UITheme(uitheme);
        }
        #endregion

        private void SwitchLoraAppKeyInput_evSwitchChanged(object sender, bool bCheckValue)
        {
            ltbLoraAppKeyFile.setEnable(bCheckValue);
        }

        /// <summary>
        /// Starts production after the hardware check. With the import switch on, it loads a slice
        /// of the production file and raises evFinish; otherwise it checks and builds the manual
        /// entries and raises evNextStep. A failed check leaves its message in lblError and raises
        /// nothing.
        /// </summary>
        private void BtnStartProduction_evClick(object sender)
        {
            // Runs first in both flows, and its writes to the step items stay even when a later
            // check fails.
            if (getHardwareSelected())
            {
                if (swImportFile.getSwitchState())
                {
                    if (checkPoductionFileValidity())
                    {
                        JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag baseTagFile = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag();
                        baseTagFile.fromJson(m_efp.LConfiguration[0]);
                        // The wrapper built from the first configuration becomes the tag
                        // configuration and is passed to getInformationsFromProductionFile for the
                        // Wirepas role and format.
                        object wrapper = JalnotorTagClassLibrary.JalnotorTags.Interoperability.InteroperableTagFactory.GetFromBaseTag(baseTagFile);
                        Controller.ProductionController.getInstance().setTagConfiguration(new Tuple<object, object>(wrapper, null));
                        // When ProductionController rejects the configuration, the method ends
                        // without raising an event or setting lblError.
                        if(Controller.ProductionController.getInstance().checkTagConfiguration())
                        {
                            List<string> lstTags = new List<string>();
                            int iQuantity;
                            // This parse cannot fail here, because checkPoductionFileValidity
                            // already parsed the same text.
                            Int32.TryParse(tbTagQuantity.getValue(), out iQuantity);
                            // The first tag is the first configuration holding the entered ID as
                            // a whole JSON value. checkPoductionFileValidity applied the same
                            // rule, so an index is expected to be found here.
                            int iIndex = m_efp.LConfiguration.FindIndex(x => JToken.Parse(x).SelectTokens("$..*").OfType<JValue>().Any(v => (string)v == tbFirstId.getValue()));
                            // Takes iQuantity consecutive configurations starting at the first ID.
                            // The quantity was already checked to be 1..100, and is checked here
                            // against how many configurations remain after iIndex. For example,
                            // index 95 in a list of 100 with quantity 10 asks for more entries than
                            // the list holds.
                            if (iIndex < 0 || iIndex + iQuantity > m_efp.LConfiguration.Count)
                            {
                                lblError.Content = LanlaDor.Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag_TooMuch;
                                lblError.Visibility = Visibility.Visible;
                                return;
                            }
                            lstTags.AddRange(m_efp.LConfiguration.GetRange(iIndex, iQuantity));

                            // Feed informations
                            production.Informations.clone(
                                getInformationsFromProductionFile(iQuantity, wrapper));

                            production.DtStartMassProduction = DateTime.Now;
                            // The start time names all three output files: timestamp, customer,
                            // command and line joined by underscores, with the tag ID and
                            // statistics files prefixed by their logger constants.
                            string strCommonName = $"{production.DtStartMassProduction.ToString("yyyyMMdd_hhmmss")}_{lblCustomer.getValue()}_{lblCommandNumber.getValue()}_{lblLineNumber.getValue()}";
                            production.StrOutputFilename = strCommonName;
                            production.StrOutputTagIdsFilename = Controller.Production.ProductionTagIDLogger.STR_TAG_ID_FILE_PREFIX+"_"+strCommonName;
                            production.StrOutputStatisticsFilename = Controller.Production.ProductionTimeStatistics.STR_TIME_STAT_FILE_PREFIX + "_"+strCommonName;
                            WizardStepByStepMapping mapping = new WizardStepByStepMapping();
                            mapping.EnuTargetFunction = Model.EnuGuiAllowedFunction.Production;
                            mapping.MappingObject = production;

                            // Configure production log
                            string strPath = Configuration.DmConfiguration.getInstance().StrProductionFolder + production.StrOutputFilename;
                            // The production log is cleared, pointed at its file and seeded with
                            // the user and production information before the tags are loaded.
                            Controller.Production.ProductionLogger.getInstance().clearLogEvents();
                            Controller.Production.ProductionLogger.getInstance().setLogfilePath(strPath);
                            Controller.Production.ProductionLogger.getInstance().addLogEvent(Controller.Production.ProductionLogEventFactory.get(production.User));
                            Controller.Production.ProductionLogger.getInstance().addLogEvent(Controller.Production.ProductionLogEventFactory.get(production.Informations));

                            // Configure production logged user
                            Controller.ProductionController.getInstance().User = new SyvoMex.Model.Users.UserBase(production.User) { };

                            // Configure TagId log
                            string strPathTagId = Configuration.DmConfiguration.getInstance().StrProductionFolder + production.StrOutputTagIdsFilename;
                            Controller.Production.ProductionTagIDLogger.getInstance().clearTagId();
                            Controller.Production.ProductionTagIDLogger.getInstance().setLogfilePath(strPathTagId);

                            // Configure Time Stat
                            string strPathTimeStat = Configuration.DmConfiguration.getInstance().StrProductionFolder + production.StrOutputStatisticsFilename;
                            Controller.Production.ProductionTimeStatistics.getInstance().setLogfilePath(strPathTimeStat);


                            // Load all tag
                            foreach (string s in lstTags)
                            {
                                // Each selected configuration is parsed again and handed to
                                // TagProductionController as an interoperable tag, in file order.
                                JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag b = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag();
                                b.fromJson(s);
                                Controller.TagProductionController.getInstance().addNewTag(JalnotorTagClassLibrary.JalnotorTags.Interoperability.InteroperableTagFactory.GetFromBaseTag(b));
                            }
                            // The IDF from the file is passed on before evFinish carries the
                            // production mapping to the wizard.
                            Controller.TagProductionController.getInstance().SetAvailableRc(m_efp.IDF);
                            evFinish?.Invoke(this, mapping);
                            return;
                        }

                    }
                }
                else
                {
                    if (checkInformationsValidity())
                    {
                        // Information is cloned into production before checkIncrementValidity,
                        // which reads it from there.
                        production.Informations.clone(getInformations());
                        if (checkIncrementValidity())
                        {
                            WizardStepByStepMapping mapping = new WizardStepByStepMapping();
                            mapping.EnuTargetFunction = Model.EnuGuiAllowedFunction.Production;
                            // The mapping gets a new MassProduction built from production, and
                            // CurrentInfo is either created from production or cloned from it.
                            mapping.MappingObject = new Model.Production.MassProduction(production);
                            if (Controller.ProductionController.getInstance().CurrentInfo == null)
                                Controller.ProductionController.getInstance().CurrentInfo = new Model.Production.MassProduction(production);
                            else Controller.ProductionController.getInstance().CurrentInfo.clone(production);

                            // && binds tighter than ||, so the cycle-specific step is chosen for
                            // BLE, or for Wirepas with an Elason configuration; every other case
                            // goes to the output information step.
                            if (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble) ||
                                (m_currentTechnoDisplayed.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Wirepas)) && (Controller.ProductionController.getInstance().getTagConfiguration().Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase))
                            {
                                evNextStep?.Invoke(this,typeof(UcWsProductionCycleSpecific));
                            }
                            else
                            {
                                evNextStep?.Invoke(this, typeof(UcWsProductionOutputInformation));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The MAC address file is passed to ProductionController only when the path names an
        /// existing file; other input is ignored.
        /// </summary>
        private void LtbVirtualMacAddressFile_evInputChange(object sender, object item)
        {
            if(System.IO.File.Exists(ltbVirtualMacAddressFile.getValue()))
            {
                Controller.ProductionController.getInstance().setMacAddressFile(ltbVirtualMacAddressFile.getValue());
            }
        }

        /// <summary>
        /// The switch state enables browsing for the MAC file and tells ProductionController
        /// whether virtual MAC addresses are used; only SwitchButton senders are handled.
        /// </summary>
        private void SwitchVirtualMacAddress_evSwitchChanged(object sender, bool bCheckValue)
        {
            if (sender is BraviRen.Components.Basics.SwitchButton)
            {
                ltbVirtualMacAddressFile.setEnableBrowse(bCheckValue);
                Controller.ProductionController.getInstance().setVirtualMacAddressUse(bCheckValue);
            }
        }

        private void CbbExistingStatesMachinesEntries_evSelectionChanged(object sender, object item)
        {
            // Each new state machine selection rebuilds all entries, tag information, hardware
            // selectors and group switches.
            updateUserInputComponents();
        }

        private void CbbExistingConfigurationEntries_evSelectionChanged(object sender, object item)
        {
            updateCustomEntries();
        }

        /// <summary>
        /// Sets the status of the GroupInfo whose group name equals the switch's Tag. Turning the
        /// disable group on sets the enable group off, and the reverse, which replaces the enable
        /// switch that updateUserInputComponents leaves out.
        /// </summary>
        private void SwGi_evSwitchChanged(object sender, bool bCheckValue)
        {
            if (sender is BraviRen.Components.Basics.SwitchButton)
            {
                int iIndex = 0;
                BraviRen.Components.Basics.SwitchButton targetSwitch = sender as BraviRen.Components.Basics.SwitchButton;
                foreach (Model.Production.Groups.GroupInfo groupInfo in Model.Production.Groups.GroupInfoController.getInstance().getGroups())
                {
                    if (groupInfo.StrGroupName.Equals(targetSwitch.Tag as string))
                    {
                        groupInfo.BCurrentStatus = bCheckValue;
                        Model.Production.Groups.GroupInfoController.getInstance().updateGroup(iIndex, groupInfo);


                        if (groupInfo.StrGroupDisplayname.Equals(STR_DISABLE_GROUP_FR) || groupInfo.StrGroupDisplayname.Equals(STR_DISABLE_GROUP_EN))
                        {
                            int jIndex = 0;
                            foreach (Model.Production.Groups.GroupInfo gi in Model.Production.Groups.GroupInfoController.getInstance().getGroups())
                            {
                                if (gi.StrGroupDisplayname.Equals(STR_ENABLE_GROUP_FR) || gi.StrGroupDisplayname.Equals(STR_ENABLE_GROUP_EN))
                                {
                                    gi.BCurrentStatus = !(bCheckValue);
                                    Model.Production.Groups.GroupInfoController.getInstance().updateGroup(jIndex, gi);
                                    break;
                                }
                                jIndex++;
                            }
                        }
                        break;
                    }
                    iIndex++;
                }
            }
        }

        /// <summary>
        /// Passes the chosen QSP file to the Quuppa processor and builds the output path beside it:
        /// the path up to the last backslash, a date prefix, _result_, the file name and tmp.
        /// Example: dir\tags.qsp gives dir\ plus the prefix plus _result_tags.qsptmp. With no
        /// backslash, the path part is empty and the whole value becomes the file name.
        /// </summary>
        private void ltbQuuppaQspEntryFile_evInputChange(object sender, object item)
        {
            Controller.Production.Quuppa.ProductionFileProcessQuuppa.getInstance().setFileInputName(ltbQuuppaQspEntryFile.getValue());
            string strFilenameTmp = ltbQuuppaQspEntryFile.getValue().Substring(ltbQuuppaQspEntryFile.getValue().LastIndexOf("\\")+1);
            string strPathTmp = ltbQuuppaQspEntryFile.getValue().Substring(0, ltbQuuppaQspEntryFile.getValue().LastIndexOf("\\")+1);
            ltbQuuppaQspOutputFile.setValue(strPathTmp + LanlaDor.Tools.DateTools.getFormattedDatePrefix() + "_result_"+strFilenameTmp+"tmp");
            Controller.Production.Quuppa.ProductionFileProcessQuuppa.getInstance().setFileResultName(ltbQuuppaQspOutputFile.getValue());
        }
        /// <summary>
        /// Fills the AppEUI with eight cryptographically random bytes written as 16 uppercase hex
        /// characters; the dashes BitConverter inserts are removed.
        /// </summary>
        private void btnLoraAppEuiRandom_evCircleButtonClick(object sender)
        {
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] baLoraTab = new byte[8];
                rng.GetBytes(baLoraTab);

                ltbLoraAppEui.setValue(BitConverter.ToString(baLoraTab).Replace("-", string.Empty));
            }
        }

        private void swCustomEntries_evSwitchChanged(object sender, bool bCheckValue)
        {
            // The start ID box is disabled while custom entries are on, since the entry builders
            // then leave each variable's UiStartId as it is.
            ltbStartId.setEnable(!bCheckValue);
        }

        /// <summary>
        /// New Production file has been selected
        /// </summary>
        private void LfiImportFile_evInputChange(object sender, string value)
        {
            // Flags are reset before parsing so that a failed or unmatched file blocks the flow;
            // checkPoductionFileValidity then reports an invalid file.
            m_bProductionFileDoable = false;
            btnProductionFileConfiguration.IsEnabled = false;
            m_efp =  LanlaTor.ProductionFile.Parser.JalnotorFileProductionParser.parse(value);
            if(m_efp != null)
            {
                string strfirmwareVersion = m_efp.FirmwareVersion;
                // Labels, the configuration button and the doable flag are set only when some
                // state machine matches the file's techno and firmware version.
                if(updateAvailableStateMachines(m_efp.Techno, strfirmwareVersion))
                {
                    lblCustomer.setValue(m_efp.Customer);
                    lblIdf.setValue(m_efp.IDF);
                    lblDesignation.setValue(m_efp.Designation);
                    lblOfNumber.setValue(m_efp.OfNum.ToString());
                    lblCommandNumber.setValue(m_efp.OrderNum.ToString());
                    lblLineNumber.setValue(m_efp.Line);
                    lblTechno.setValue(m_efp.Techno.ToString());
                    lblFirmwareVersion.setValue(strfirmwareVersion);
                    lblHardwareFormat.setValue(m_efp.HardwareFormat.ToString());
                    lblFirmwareFormat.setValue(m_efp.FirmwareFormat.ToString());
                    lblGlobalQuantity.setValue(m_efp.GlobalQuantity.ToString());
                    btnProductionFileConfiguration.IsEnabled = true;
                    m_bProductionFileDoable = true;
                }
            }
        }

        /// <summary>
        /// Fired when import file switch changed.
        /// True : Display production file components
        /// False : Display manual entries flow.
        /// </summary>
        private void SwImportFile_evSwitchChanged(object sender, bool bCheckValue)
        {
            if (sender is BraviRen.Components.Basics.SwitchButton)
            {
                if(!bCheckValue)
                {
                    lfiImportFile.setEnableAll(false);
                    cbbExistingStatesMachinesEntries.setEnable(true);
                    stackedLegacy.Visibility = Visibility.Visible;
                    stackedProductionFile.Visibility = Visibility.Collapsed;
                    // Switching to manual entries rebuilds everything through initialState,
                    // including the warning about machines whose shared copy is newer.
                    initialState();
                }
                else
                {
                    // Switching back to the file flow clears the machine list and blocks starting
                    // until a file is loaded again.
                    m_bProductionFileDoable = false;
                    lfiImportFile.setEnableAll(true);
                    btnProductionFileConfiguration.IsEnabled = false;
                    cbbExistingStatesMachinesEntries.setEnable(false);
                    cbbExistingStatesMachinesEntries.clearValues();
                    stackedLegacy.Visibility = Visibility.Collapsed;
                    stackedProductionFile.Visibility = Visibility.Visible;

                    updateProductionFileInputComponents();
                }
            }
        }

        private void BtnProductionFileConfiguration_evClick(object sender)
        {
            // Shows the first configuration of the file as JSON produced through TagFactory.
            // LfiImportFile_evInputChange enables the button only after a parse that matched a
            // machine.
            if (m_efp.LConfiguration.Count > 0)
            {
                JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag baseTag = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseTag();
                baseTag.fromJson(m_efp.LConfiguration[0]);
                LanlaDor.Views.Dialog.DialogSheet.DialogFactory.getInstance().getProductionFileNfcConfigurationDisplay(
                    JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getJson(JalnotorTagClassLibrary.JalnotorTags.Interoperability.InteroperableTagFactory.GetFromBaseTag(baseTag)), m_owner).ShowDialog();
            }
        }
    }
}
