/*
 * Shows a tag's configuration as themed, collapsible sections and raises read, write,
 * Bluetooth-write and full-config events for the hosting window to act on. A host passes JSON
 * strings to updateNfcConfiguration(string, string), which parses them through TagFactory and
 * stores the configuration and value objects. The object overload then builds header labels, lets
 * manageOptions choose the visible option buttons, and asks TagFactoryWrapper for the section
 * items. Optional sections (security, production, data logger, calibration) are built on demand
 * into their own panels by toggle buttons and merged into m_currentComponents before a write or
 * save. Collapse states and per-entry display settings are read from and saved to
 * TagFactoryWrapperUserPreferences under the key held in m_strKeyWrapperTechno.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Dialog.Controls;
using BraviRen.Tools;
using BraviRen.Windows;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora; // LORA
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Interaction logic for TagConfigureNfc.xaml
    /// </summary>
    public partial class UcTagConfigureNfc : UserControl, IUserControlBase, IUserManagement, IUserTheme
    {
        #region Private Members

        /// <summary>
        /// One error view reused for every failed load. Each path that shows it calls clearPanel
        /// first, which takes it out of its panel, so it is never added while it already has a
        /// parent.
        /// </summary>
        TagReadError m_error = new TagReadError();
        /// <summary>
        /// Spinner shown by the refresh button. It is stopped only at the start of
        /// updateNfcConfiguration(string, string), so it keeps turning until the host delivers a
        /// result.
        /// </summary>
        CircularProgress m_progress = new CircularProgress();

        // Constants
        private const int I_DIALOG_WIDTH = 450;
        /// <summary>
        /// Fixed size shared by the settings and factory DialogOkCancel windows.
        /// </summary>
        private const int I_DIALOG_HEIGHT = 450;
        /// <summary>
        /// Used by both save dialogs, so the configuration and values files are each offered as
        /// JSON.
        /// </summary>
        private const string FILTER_SAVE = "JSON Files | *.json";

        /// <summary>
        /// Starts as None and changes only in updateUser. Until then, no role-gated button is added
        /// and the firmware header is left out.
        /// </summary>
        EnuUserType m_currentUserType = EnuUserType.None;
        /// <summary>
        /// Preference key for the current technology. It starts empty and is assigned only inside
        /// manageOptions. A techno that matches none of its branches leaves the previous key in
        /// place.
        /// </summary>
        string m_strKeyWrapperTechno = string.Empty;

        /// <summary>
        /// Chooses the event that TriggerWriteConfiguration raises: bluetooth sends only the
        /// configuration object, nfc sends configuration and values.
        /// </summary>
        public enum EnuWriteType { nfc, bluetooth };

        /// <summary>
        /// Parsed objects from TagFactory.getTagProperties. They are assigned only in
        /// updateNfcConfiguration(string, string) when parsing returns a pair. Toggle and settings
        /// handlers use a null configuration to mean that no tag has been loaded.
        /// </summary>
        private object m_tagConfiguration;
        private object m_tagValues;

        /// <summary>
        /// Theme applied to every element created after construction. It is first set by
        /// initializeInternalComponents through updateUserTheme.
        /// </summary>
        private UITheme m_currentUitheme;

        #endregion

        #region Private Members UI

        /// <summary>
        /// Manage options
        /// </summary>
        private CircleButton cbtnSettings;
        /// <summary>
        /// These four toggle buttons keep their state as a boxed bool in Tag. True means their
        /// section has been built into its own panel and its dictionary is filled.
        /// </summary>
        private CircleButton cbtnProductionParams;
        private CircleButton cbtnBleutoothSecurity;
        private CircleButton cbtnDataLogger;
        private CircleButton cbtnCalibration;

        /// <summary>
        /// Apply buttons management
        /// </summary>
        private CircleButton cbtnRefresh;

        /// <summary>
        /// Apply buttons management
        /// </summary>
        private CircleButton cbtnWrite;

        /// <summary>
        /// Display what user can change on the tag. For example a 1.0.0 version cannot change encryption
        /// </summary>
        private CircleButton cbtnFullConfig;

        /// <summary>
        /// Apply default settings for a specific techno/version
        /// </summary>
        private CircleButton cbtnFactory;

        /// <summary>
        /// Save buttons management
        /// </summary>
        private CircleButton cbtnSaveConfig;

        /// <summary>
        /// Erase Button
        /// </summary>
        private CircleButton cbtnEraseTag;

        /// <summary>
        /// Colors, fonts tab-color
        /// </summary>
        private CircleButton cbtnCustomComponent;

        /// <summary>
        /// Save current UI element for factory configuration
        /// </summary>
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentComponents;
        /// <summary>
        /// Section dictionaries for the optional panels, each keyed by section title. They are
        /// filled by the matching toggle handler and merged into m_currentComponents by
        /// mergeComponents before a write or save.
        /// </summary>
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentSecurity;
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentDataLogger;
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentCalibration;
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentProduction;
        private Dictionary<string, List<NfcConfigurationDisplayItem>> m_currentCustomFrame;

        /// <summary>
        /// Full Config mode
        /// </summary>
        private bool bFullConfig = false;

        /// <summary>
        /// Save factory settings json (pair config, values)
        /// </summary>
        Tuple<string, string> jsonFactory;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the refresh button after the spinner has been placed. The spinner is removed
        /// only when updateNfcConfiguration(string, string) later runs.
        /// </summary>
        public event ReadRequestClickHandler evReadRequestClickHandler;

        /// <summary>
        /// Raised by TriggerWriteConfiguration with the configuration and values objects, and by
        /// the erase button with two empty strings. Handlers therefore receive both kinds of
        /// argument.
        /// </summary>
        public event WriteRequestClickHandler evWriteRequestClickHandler;

        /// <summary>
        /// Carries only the configuration object, never the values.
        /// </summary>
        public event WriteBluetoothRequestClickHandler evWriteBluetoothRequestClickHandler;

        /// <summary>
        /// Carries the new value of bFullConfig. It is raised after the items have already been
        /// refreshed.
        /// </summary>
        public event FullConfigClickHandler evFullConfigClickHandler;

        #endregion

        #region Parents

        /// <summary>
        /// Owner window, null when none is given. It is passed on as the owner of dialogs and to
        /// the TagFactoryWrapper builders.
        /// </summary>
        System.Windows.Window m_owner;

        #endregion

        #region Public Functions

        /// <summary>
        /// InitializeComponent must run first because the next two calls use XAML elements such as
        /// wTitle and sectionParameters. Localization must follow initializeInternalComponents,
        /// because it sets tooltips on buttons created there. m_owner is still null during both
        /// calls.
        /// </summary>
        public UcTagConfigureNfc(System.Windows.Window parent = null)
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_owner = parent;
        }

        /// <summary>
        /// Only creates the buttons and wires their handlers. Placing them in the panels is left to
        /// manageOptions, which runs again on every tag load and every user change.
        /// </summary>
        public void initializeInternalComponents()
        {
            // The title bar gets no unpin button and shows the settings pictogram.
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Settings);

            // Apply buttons
            cbtnRefresh = new CircleButton();
            cbtnRefresh.setPictogram(SegeoPictogram.Refresh);
            cbtnRefresh.evCircleButtonClick += CbtnRefresh_evCircleButtonClick;
            cbtnWrite = new CircleButton();
            cbtnWrite.setPictogram(SegeoPictogram.Edit);
            cbtnWrite.evCircleButtonClick += CbtnWrite_evCircleButtonClick;

            // Options
            cbtnProductionParams = new CircleButton();
            cbtnProductionParams.setPictogram(SegeoPictogram.PlayerSettings);
            cbtnProductionParams.evCircleButtonClick += CbtnProductionParams_evCircleButtonClick;
            // The toggle handlers unbox Tag with (bool), which would throw on a null Tag. Each
            // toggle is therefore seeded with false before any click can arrive.
            cbtnProductionParams.Tag = false;
            cbtnBleutoothSecurity = new CircleButton();
            cbtnBleutoothSecurity.setPictogram(SegeoPictogram.MobSIMLock);
            cbtnBleutoothSecurity.evCircleButtonClick += CbtnBleutoothSecurity_evCircleButtonClick;
            cbtnBleutoothSecurity.Tag = false;
            cbtnDataLogger = new CircleButton();
            cbtnDataLogger.setPictogram(SegeoPictogram.DevUpdate);
            cbtnDataLogger.evCircleButtonClick += CbtnDataLogger_evCircleButtonClick;
            cbtnDataLogger.Tag = false;
            cbtnCalibration = new CircleButton();
            cbtnCalibration.setPictogram(SegeoPictogram.Crop);
            cbtnCalibration.evCircleButtonClick += CbtnCalibration_evCircleButtonClick;
            cbtnCalibration.Tag = false;
            cbtnCustomComponent = new CircleButton();
            cbtnCustomComponent.setPictogram(SegeoPictogram.Trackers);
            cbtnCustomComponent.evCircleButtonClick += CbtnCustomComponent_evCircleButtonClick;
            cbtnCustomComponent.Tag = false;

            // Not a toggle, so it has no Tag. Its handler opens a dialog instead of filling a
            // panel.
            cbtnSettings = new CircleButton();
            cbtnSettings.setPictogram(SegeoPictogram.Settings);
            cbtnSettings.evCircleButtonClick += CbtnSettings_evCircleButtonClick;
            // Flips bFullConfig on each click. manageOptions shows it only for three roles and
            // only when the techno is known.
            cbtnFullConfig = new CircleButton();
            cbtnFullConfig.setPictogram(SegeoPictogram.Repair);
            cbtnFullConfig.evCircleButtonClick += CbtnFullConfig_evCircleButtonClick;

            // Factory and save buttons are added to sectionParameters only for the roles checked
            // at the end of manageOptions. Every other call removes them again.
            cbtnFactory = new CircleButton();
            cbtnFactory.setPictogram(SegeoPictogram.ExploitProtectionSettings);
            cbtnFactory.evCircleButtonClick += CbtnFactory_evCircleButtonClick;

            // Save
            cbtnSaveConfig = new CircleButton();
            cbtnSaveConfig.setPictogram(SegeoPictogram.Save);
            cbtnSaveConfig.evCircleButtonClick += CbtnSaveConfig_evCircleButtonClick;

            // Always present next to refresh and write, because manageOptions adds these three
            // first on every call.
            cbtnEraseTag = new CircleButton();
            cbtnEraseTag.setPictogram(SegeoPictogram.StrokeErase);
            cbtnEraseTag.evCircleButtonClick += CbtnEraseTag_evCircleButtonClick;

            // Have to be added last (easier to copy/paste and not break anything)
            sectionParameters.updateUserTheme(new UserTheme().component);
            // Update UI
            updateUserTheme(new UserTheme().component);
            // With techno UNKNOW none of the techno branches run. The user type is still None here,
            // so the factory, save and custom buttons are not added either.
            manageOptions(string.Empty, JalnotorTagTechno.UNKNOW, m_currentUserType);
        }

        /// <summary>
        /// Sets the translation locale from the current thread culture before any lookup, so every
        /// key below resolves in that culture. It must run after initializeInternalComponents,
        /// since it writes tooltips on the buttons created there.
        /// </summary>
        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            // Titles the window bar and the parameters section. The loop that follows gives each
            // button a tooltip title and explanation from paired keys.
            wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_Title"));
            sectionParameters.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_SectionParameters"));
            cbtnRefresh.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnRefresh"));
            cbtnRefresh.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnRefresh_explanation"));
            cbtnWrite.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnWrite"));
            cbtnWrite.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnWrite_explanation"));
            cbtnSettings.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSettings"));
            cbtnSettings.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSettings_explanation"));
            cbtnProductionParams.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnProductionParams"));
            cbtnProductionParams.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnProductionParams_explanation"));
            cbtnBleutoothSecurity.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnBleutoothSecurity"));
            cbtnBleutoothSecurity.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnBleutoothSecurity_explanation"));
            cbtnDataLogger.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnDataLogger"));
            cbtnDataLogger.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnDataLogger_explanation"));
            cbtnCalibration.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnCalibration"));
            cbtnCalibration.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnCalibration_explanation"));
            cbtnFullConfig.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnFullConfig"));
            cbtnFullConfig.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnFullConfig_explanation"));
            cbtnFactory.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnFactory"));
            cbtnFactory.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnFactory_explanation"));
            cbtnSaveConfig.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSaveConfig"));
            cbtnSaveConfig.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSaveConfig_explanation"));
            cbtnEraseTag.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnEraseTag"));
            cbtnEraseTag.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnEraseTag_explanation"));
            cbtnCustomComponent.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnCustomComponent"));
            cbtnCustomComponent.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnCustomComponent_explanation"));
        }

        /// <summary>
        /// Rebuilds the option buttons for a tag and sets the preference key. Example, a BLE
        /// version with the 3.0.0 prefix and an Administrator: the first block adds security, data
        /// logger and calibration; the second adds production; the fourth picks KEY_BLUETOOTH; the
        /// role block adds full config, factory, save and custom. A null version leaves only erase,
        /// refresh and write.
        /// </summary>
        private void manageOptions(string version, JalnotorTagTechno techno, EnuUserType userLevel)
        {
            // The same button instances are added again on each call. WPF throws when an element
            // that already has a parent panel is added, so the panel is emptied first.
            stackedAdditionnalButtons.Children.Clear();
            sectionParameters.addFeatures(cbtnEraseTag);
            sectionParameters.addFeatures(cbtnRefresh);
            sectionParameters.addFeatures(cbtnWrite);
            // Removed by default
            sectionParameters.removeFeature(cbtnFactory);
            sectionParameters.removeFeature(cbtnSaveConfig);
            if (version != null)
            {
                // Manage bluetooth options
                if (techno.Equals(JalnotorTagTechno.Ble))
                {
                    // Exact keys for the listed 2.x versions, or any version starting with the
                    // value that getShortVersionForDummyBussinesMagager returns for 3.0.0.
                    // Calibration is added only in that prefix case.
                    if (version.Equals(TagBleFactory.KEY_VERSION_2_1_0) ||
                        version.Equals(TagBleFactory.KEY_VERSION_2_2_0) ||
                        version.Equals(TagBleFactory.KEY_VERSION_2_1_1) ||
                        version.Equals(TagBleFactory.KEY_VERSION_2_1_2) ||
                        version.Equals(TagBleFactory.KEY_VERSION_2_2_0) ||
                        version.Equals(TagBleFactory.KEY_VERSION_2_3_0) ||
                        version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0))) // For any 3.0.0 version
                    {
                        // Add only for this specific version
                        stackedAdditionnalButtons.Children.Add(cbtnBleutoothSecurity);
                        stackedAdditionnalButtons.Children.Add(cbtnDataLogger);
                        if (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0)))
                        {
                            stackedAdditionnalButtons.Children.Add(cbtnCalibration);
                        }
                    }

                    // Production parameters cover exact 2.x keys and the 3.0.0 to 4.3.0 prefixes.
                    // Unlike the role block at the end, this list includes the User role.
                    if ((version.Equals(TagBleFactory.KEY_VERSION_2_0_0)) ||
                        (version.Equals(TagBleFactory.KEY_VERSION_2_1_0)) ||
                        (version.Equals(TagBleFactory.KEY_VERSION_2_2_0)) ||
                        (version.Equals(TagBleFactory.KEY_VERSION_2_1_1)) || // May not work if version send is 2.1.1 instead of 2_1_2
                        (version.Equals(TagBleFactory.KEY_VERSION_2_1_2)) ||
                        (version.Equals(TagBleFactory.KEY_VERSION_2_3_0)) || // May not work if version send is 2.3.0 instead of 2_3_0
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0))) // For any 3.0.0 - 4.0.0+ version
                        )
                    {
                        // Add only for this version and superior
                        if ((userLevel.Equals(EnuUserType.Administrator)) ||
                            (userLevel.Equals(EnuUserType.client)) ||
                            (userLevel.Equals(EnuUserType.User)) ||
                            (userLevel.Equals(EnuUserType.user_plus)))
                        {
                            stackedAdditionnalButtons.Children.Add(cbtnProductionParams);
                        }
                    }

                    // Undeclared Bluetooth version 
                    if ((version.Equals(TagBleFactory.KEY_VERSION_4_0_0)) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
                        )
                    {
                        // Add only for this version and superior
                        stackedAdditionnalButtons.Children.Add(cbtnBleutoothSecurity);
                        stackedAdditionnalButtons.Children.Add(cbtnDataLogger);
                        stackedAdditionnalButtons.Children.Add(cbtnCalibration);
                    }

                    // Only the 4.x prefixes select KEY_ELASON. Every other BLE version, including
                    // 2.x and 3.0.0, uses KEY_BLUETOOTH for preference lookups.
                    if (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0)) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0))) ||
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0))) // For any 4.0.0+ (ELASON/BLUETOOTH)
                        )
                    {
                        m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_ELASON;
                    }
                    else
                    {
                        m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_BLUETOOTH;
                    }
                }
                else if (techno.Equals(JalnotorTagTechno.Wirepas))
                {
                    // Uses the TagWleFactory version keys, but shortens them through the
                    // TagBleFactory instance. Any version with either prefix takes this branch.
                    if (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagWleFactory.KEY_VERSION_3_0_0)) || // Any 3.0.0
                        (version.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagWleFactory.KEY_VERSION_3_1_0)))
                        )
                    {
                        // Production is role-gated here as in the BLE branch. The security,
                        // calibration and settings buttons that follow are added for every role.
                        if ((userLevel.Equals(EnuUserType.Administrator)) ||
                            (userLevel.Equals(EnuUserType.client)) ||
                            (userLevel.Equals(EnuUserType.User)) ||
                            (userLevel.Equals(EnuUserType.user_plus)))
                        {
                            stackedAdditionnalButtons.Children.Add(cbtnProductionParams);
                        }

                        // Add only for this version and superior
                        stackedAdditionnalButtons.Children.Add(cbtnBleutoothSecurity);
                        stackedAdditionnalButtons.Children.Add(cbtnCalibration);
                        stackedAdditionnalButtons.Children.Add(cbtnSettings);
                        // Undefined
                        m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_ELASON;
                    }
                    else
                    {
                        // Only these three exact versions get the settings button. Every other
                        // Wirepas version outside the 3.x prefixes still uses KEY_WIREPAS.
                        if ((version.Equals(TagWleFactory.KEY_VERSION_1_1_0)) ||
                            (version.Equals(TagWleFactory.KEY_VERSION_2_0_0)) ||
                            (version.Equals(TagWleFactory.KEY_VERSION_2_1_0))
                            )
                        {
                            stackedAdditionnalButtons.Children.Add(cbtnSettings);
                        }

                        m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_WIREPAS;
                    }

                }
                else if (techno.Equals(JalnotorTagTechno.Quuppa))
                {
                    // Quuppa and LORA tags set only the preference key and add no extra option
                    // buttons.
                    m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_QUUPPA;
                }
                else if (techno.Equals(JalnotorTagTechno.LORA))
                {
                    m_strKeyWrapperTechno = TagFactoryWrapperUserPreferences.KEY_LORA;
                }

                // Factory available depending on the user level and techno
                if ((userLevel.Equals(EnuUserType.Administrator)) ||
                    (userLevel.Equals(EnuUserType.client)) ||
                    (userLevel.Equals(EnuUserType.user_plus)))
                {
                    if (!techno.Equals(JalnotorTagTechno.UNKNOW)) // Some configuration is not available when the tag is not set fully
                    {
                        stackedAdditionnalButtons.Children.Add(cbtnFullConfig);
                    }
                    // Additionnal buttons
                    sectionParameters.addFeatures(cbtnFactory);
                    sectionParameters.addFeatures(cbtnSaveConfig);
                    // Custom
                    sectionParameters.addFeatures(cbtnCustomComponent);
                }
            }
        }

        // Required for comparison
        private List<UIElement> getTagHeaders(object config)
        {
            // Builds the header labels for a configuration. As a side effect it reruns
            // manageOptions, which sets m_strKeyWrapperTechno. updateNfcConfiguration calls this
            // before any preference lookup, so the sections below read settings under the new
            // tag's key.
            List<UIElement> components = new List<UIElement>();

            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            string version = TagFactory.getInstance().getTagVersion(config);
            JalnotorTagTechno techno = TagFactory.getInstance().getTagTechno(config);
            // The firmware value is fetched only for Administrator, client and user_plus. Any
            // other role gets an empty string, so the check below drops the third label. For a
            // User, for example, only version and techno are shown.
            string fwrs = (((m_currentUserType.Equals(EnuUserType.Administrator)) ||
                (m_currentUserType.Equals(EnuUserType.client)) ||
                (m_currentUserType.Equals(EnuUserType.user_plus))) ?
                TagFactory.getInstance().getTagFwRs(config) : string.Empty);
            manageOptions(version, techno, m_currentUserType);

            LabelizedLabel lblVersion = new LabelizedLabel();
            lblVersion.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_TagVersion"));
            lblVersion.setValue(version);
            lblVersion.Margin = new Thickness(5);
            lblVersion.HorizontalAlignment = HorizontalAlignment.Right;
            lblVersion.updateUserTheme(m_currentUitheme);
            components.Add(lblVersion);

            LabelizedLabel lblTechno = new LabelizedLabel();
            lblTechno.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_TagTechno"));
            // The techno label shows the enum name as returned by ToString.
            lblTechno.setValue(techno.ToString());
            lblTechno.Margin = new Thickness(5);
            lblTechno.HorizontalAlignment = HorizontalAlignment.Right;
            lblTechno.updateUserTheme(m_currentUitheme);
            components.Add(lblTechno);

            if (!fwrs.Equals(string.Empty))
            {
                LabelizedLabel lblfwrs = new LabelizedLabel();
                lblfwrs.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_TagFwRs"));
                lblfwrs.setValue(fwrs);
                lblfwrs.Margin = new Thickness(5);
                lblfwrs.HorizontalAlignment = HorizontalAlignment.Right;
                lblfwrs.updateUserTheme(m_currentUitheme);
                components.Add(lblfwrs);
            }

            return (components);
        }


        /// <summary>
        /// With a non-null configuration it clears the panel, adds headers and asks the wrapper for
        /// fresh sections. With a null configuration it skips all of that and appends expanders
        /// built from the existing m_currentComponents without clearing. It does not update
        /// m_tagConfiguration, and it returns true on every path that completes.
        /// </summary>
        public bool updateNfcConfiguration(object config, object values)
        {
            if (config != null)
            {
                // Clear the panel and update
                stackedDynamicConfig.Children.Clear();

                foreach (UIElement item in getTagHeaders(config))
                {
                    stackedDynamicConfig.Children.Add(item);
                }

                // Update techno UI
                m_currentComponents = TagFactoryWrapper.getInstance().getUI(config, values, m_owner);
            }

            // Each section becomes an ExpanderContainer titled with its key. Its collapse state is
            // restored from preferences, and later changes are saved through
            // Expander_evCollapseChanged.
            foreach (KeyValuePair<string, List<NfcConfigurationDisplayItem>> section in m_currentComponents)
            {
                // Add an expander
                ExpanderContainer container = new ExpanderContainer();
                container.updateUserTheme(m_currentUitheme);
                container.setTitles(section.Key, string.Empty);
                container.evCollapseChanged += Expander_evCollapseChanged;

                // A null result means nothing has been saved for this section, so the expander
                // keeps its default state.
                SectionSettings conf = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSection(m_strKeyWrapperTechno, section.Key);
                if (conf != null)
                {
                    container.updateCollapsedState(conf.bSectionCollapsed);
                }

                // We use this section to decide if we add a component or not
                foreach (NfcConfigurationDisplayItem entry in section.Value)
                {
                    if (m_currentUitheme != null)
                    {
                        entry.updateUserTheme(m_currentUitheme);
                    }

                    // Update visibility
                    entry.updateUI(m_currentUserType, bFullConfig);

                    container.addUIElement(entry);

                    updateEntrySettings(section.Key, entry);
                }

                stackedDynamicConfig.Children.Add(container);
            }

            return true;
        }

        /// <summary>
        /// Converts the current sections back to objects without merging the optional sections
        /// first. Only TriggerWriteConfiguration and the save handler do that merge.
        /// </summary>
        public Tuple<object, object> getFromUI()
        {
            return (TagFactoryWrapper.getInstance().getFromUI(m_tagConfiguration, m_currentComponents));
        }

        /// <summary>
        /// Empties all six panels but leaves the section dictionaries and toggle Tags untouched.
        /// The refresh handler resets those separately.
        /// </summary>
        private void clearPanel()
        {
            stackedDynamicConfig.Children.Clear();
            stackedDatalogger.Children.Clear();
            stackedCalibration.Children.Clear();
            stackedProduction.Children.Clear();
            stackedSecurity.Children.Clear();
            stackedCustomFrame.Children.Clear();
        }

        /// <summary>
        /// Entry point for raw JSON from the host. The spinner is stopped first on every path. A
        /// parsed pair is stored and rendered. A null pair or a thrown exception clears the panels,
        /// shows m_error and returns false, and the exception is also logged.
        /// </summary>
        public bool updateNfcConfiguration(string config, string values)
        {
            m_progress.Stop();
            try
            {
                Tuple<object, object> pair = TagFactory.getInstance().getTagProperties(config, values);

                if (pair != null)
                {
                    // Stored before rendering, so the toggle handlers and writes work on the
                    // configuration just parsed.
                    m_tagConfiguration = pair.Item1;
                    m_tagValues = pair.Item2;
                    return (updateNfcConfiguration(pair.Item1, pair.Item2));
                }
                else
                {
                    clearPanel();
                    stackedDynamicConfig.Children.Add(m_error);
                }
            }
            catch (Exception error)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(error));
                clearPanel();
                stackedDynamicConfig.Children.Add(m_error);
            }

            return (false);
        }

        /// <summary>
        /// Fills a dedicated panel for one of the toggle sections. It follows the same per-entry
        /// steps as the main loop: theme, then role visibility, then saved entry settings. Its
        /// containers go into target and not into stackedDynamicConfig.
        /// </summary>
        private void updateComponents(Dictionary<string, List<NfcConfigurationDisplayItem>> components, StackPanel target)
        {
            foreach (KeyValuePair<string, List<NfcConfigurationDisplayItem>> section in components)
            {
                // Add an expander
                ExpanderContainer container = new ExpanderContainer();
                container.updateUserTheme(m_currentUitheme);
                container.setTitles(section.Key, string.Empty);
                container.evCollapseChanged += Expander_evCollapseChanged;

                TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSection(m_strKeyWrapperTechno, section.Key);

                // We use this section to decide if we add a component or not
                foreach (NfcConfigurationDisplayItem entry in section.Value)
                {
                    if (m_currentUitheme != null)
                    {
                        entry.updateUserTheme(m_currentUitheme);
                    }

                    // Update visibility
                    entry.updateUI(m_currentUserType, bFullConfig);

                    container.addUIElement(entry);

                    // The item's Tag text is the field key used for preferences, so each item must
                    // carry a non-null Tag.
                    EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(m_strKeyWrapperTechno, section.Key, entry.Tag.ToString());
                    if (settingsEntry != null)
                    {
                        entry.updateUI(settingsEntry);
                    }
                }

                target.Children.Add(container);
            }
        }

        /// <summary>
        /// Copies each section into m_currentComponents, replacing an existing section's items and
        /// adding sections that are missing. Example: with A:[x,y] and an input of A:[z], B:[w],
        /// the result is A:[z], B:[w]. Clearing first keeps repeated writes from duplicating items.
        /// A null input is ignored.
        /// </summary>
        private void mergeComponents(Dictionary<string, List<NfcConfigurationDisplayItem>> additionnal)
        {
            if (additionnal != null)
            {
                foreach (KeyValuePair<string, List<NfcConfigurationDisplayItem>> section in additionnal)
                {
                    if (m_currentComponents.ContainsKey(section.Key))
                    {
                        m_currentComponents[section.Key].Clear();
                    }
                    else
                    {
                        // A new list is created, so later clearing the optional dictionary does
                        // not empty this copy. Toggle-off and refresh therefore remove the key
                        // explicitly.
                        m_currentComponents.Add(section.Key, new List<NfcConfigurationDisplayItem>());
                    }

                    foreach (NfcConfigurationDisplayItem item in section.Value)
                    {
                        m_currentComponents[section.Key].Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up saved settings by technology key, section title and the item's Tag text. With
        /// no match the item is left as it is.
        /// </summary>
        public void updateEntrySettings(string title, NfcConfigurationDisplayItem item)
        {
            EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(m_strKeyWrapperTechno, title, item.Tag.ToString());
            if (settingsEntry != null)
            {
                item.updateUI(settingsEntry);
            }
        }

        /// <summary>
        /// Reapplies role and full-config visibility only to items in m_currentComponents. Optional
        /// sections appear there only after a write or save has merged them.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            if (m_currentComponents != null)
            {
                foreach (KeyValuePair<string, List<NfcConfigurationDisplayItem>> section in m_currentComponents)
                {
                    foreach (NfcConfigurationDisplayItem item in section.Value)
                    {
                        item.updateUI(user, bFullConfig);
                    }
                }
            }
        }

        #endregion

        #region IUserManagement

        /// <summary>
        /// The role is stored before manageOptions and updateUI so both use it. Version and techno
        /// come from the last loaded configuration. The headers are not rebuilt, so the firmware
        /// label keeps the visibility it had at load time.
        /// </summary>
        public void updateUser(UserBase user)
        {
            m_currentUserType = user.ERole;

            string version = TagFactory.getInstance().getTagVersion(m_tagConfiguration);
            JalnotorTagTechno techno = TagFactory.getInstance().getTagTechno(m_tagConfiguration);

            manageOptions(version, techno, m_currentUserType);
            updateUI(m_currentUserType);
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Uses only the component part of the user theme.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Kept for elements created later. Expanders already on screen are not rethemed here;
            // only the fixed buttons, the error view and the spinner are.
            m_currentUitheme = new UITheme(uitheme);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            cbtnBleutoothSecurity.updateUserTheme(uitheme);
            cbtnCalibration.updateUserTheme(uitheme);
            cbtnDataLogger.updateUserTheme(uitheme);
            cbtnEraseTag.updateUserTheme(uitheme);
            cbtnFactory.updateUserTheme(uitheme);
            cbtnFullConfig.updateUserTheme(uitheme);
            cbtnProductionParams.updateUserTheme(uitheme);
            cbtnRefresh.updateUserTheme(uitheme);
            cbtnSaveConfig.updateUserTheme(uitheme);
            cbtnSettings.updateUserTheme(uitheme);
            cbtnWrite.updateUserTheme(uitheme);
            cbtnCustomComponent.updateUserTheme(uitheme);
            // Others
            m_error.updateUserTheme(uitheme);
            m_progress.setColor(ColorAdapter.getBrush(uitheme.text_main));
        }

        #endregion

        #region Private Callbacks

        /// <summary>
        /// Stores the new collapse state under the current technology key and saves preferences on
        /// every change. If that key has no settings, the state is not stored, but quickSave still
        /// runs.
        /// </summary>
        private void Expander_evCollapseChanged(object sender, string sectionKey, bool state)
        {
            TechnologySettings techno = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSettings(m_strKeyWrapperTechno);
            if (techno != null)
            {
                techno.collapsedState(sectionKey, state);
            }

            TagFactoryWrapperUserPreferences.getInstance().quickSave();
        }

        /// <summary>
        /// Shows the spinner in place of all content and raises the read request. It then discards
        /// every optional section so the next read starts with all toggles off.
        /// </summary>
        private void CbtnRefresh_evCircleButtonClick(object sender)
        {
            // Spinner activated
            m_progress.Start();
            clearPanel();
            stackedDynamicConfig.Children.Add(m_progress);
            if (evReadRequestClickHandler != null)
            {
                evReadRequestClickHandler(this);
            }

            // Flush additionnal options
            if (m_currentSecurity != null)
            {
                m_currentSecurity.Clear();
                stackedSecurity.Children.Clear();
                // Resetting Tag makes the next click rebuild the section from the wrapper instead
                // of clearing it.
                cbtnBleutoothSecurity.Tag = false;
                // Removes any security section merged by an earlier write or save, so later writes
                // do not send stale items.
                if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_SECURITY))
                {
                    m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_SECURITY);
                }
            }

            if (m_currentProduction != null)
            {
                m_currentProduction.Clear();
                stackedProduction.Children.Clear();
                cbtnProductionParams.Tag = false;
                if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_PRODUCTION))
                {
                    m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_PRODUCTION);
                }
            }

            if (m_currentDataLogger != null)
            {
                m_currentDataLogger.Clear();
                stackedDatalogger.Children.Clear();
                cbtnDataLogger.Tag = false;
                if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_DATA_LOGGER))
                {
                    m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_DATA_LOGGER);
                }
            }

            if (m_currentCalibration != null)
            {
                m_currentCalibration.Clear();
                stackedCalibration.Children.Clear();
                cbtnCalibration.Tag = false;
                if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_CALIBRATION))
                {
                    m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_CALIBRATION);
                }
            }
        }

        /// <summary>
        /// Merges every optional section and converts everything to a configuration/values pair. It
        /// then checks each field and raises the write event that writeType selects. When
        /// m_currentComponents is null, it only shows a notice asking for a read first.
        /// </summary>
        private void TriggerWriteConfiguration(EnuWriteType writeType)
        {
            mergeComponents(m_currentSecurity);
            mergeComponents(m_currentDataLogger);
            mergeComponents(m_currentCalibration);
            mergeComponents(m_currentProduction);
            mergeComponents(m_currentCustomFrame);
            Tuple<object, object> pair = TagFactoryWrapper.getInstance().getFromUI(m_tagConfiguration, m_currentComponents);

            // Manage production password (when we don't setup it only, we update the version to production and create the correct hash on the first write)
            if (bFullConfig)
            {
                // Only in full-config mode is the pair passed through
                // TagFactory.manageProductionPassword before being sent.
                pair = TagFactory.getInstance().manageProductionPassword(pair);
            }

            // Detect invalid fields
            bool allValid = true;
            bool? response = true;
            if (m_currentComponents != null)
            {
                foreach (KeyValuePair<string, List<NfcConfigurationDisplayItem>> section in m_currentComponents)
                {
                    foreach (NfcConfigurationDisplayItem item in section.Value)
                    {
                        // Each field is checked against its own minimum, maximum and item list.
                        // The LoRa sensors key is skipped. Results are combined with &=, so one
                        // failure is enough: three fields with only the second out of range give
                        // true & false & true, which is false.
                        JsonField field = item.getJsonfield();
                        if (!item.Tag.ToString().Equals(TagLoraConstants.KEY_TAG_LORA_SENSORS))
                        {
                            allValid &= TagFactory.getInstance().matchValue(item.Tag.ToString(), field.value, field.minimum, field.maximum, field.items);
                        }
                    }
                }

                // Display if something is wrong
                if (!allValid)
                {
                    // Ask the user whether the values shall be written anyway
                    response = DialogFactory.getUserWriteAcceptance(m_owner).ShowDialog();
                }

                // The write goes ahead when every field passed, or when the user accepted the
                // dialog. Declining raises no event.
                if (response.Value)
                {
                    if (writeType.Equals(EnuWriteType.bluetooth))
                    {
                        if (evWriteBluetoothRequestClickHandler != null)
                        {
                            evWriteBluetoothRequestClickHandler(this, pair.Item1);
                        }
                    }
                    else
                    {
                        if (evWriteRequestClickHandler != null)
                        {
                            evWriteRequestClickHandler(this, pair.Item1, pair.Item2);
                        }
                    }

                }
            }
            else
            {
                using (NotificationPopup read_first = new NotificationPopup(EnuPopupNotificationLevel.Information))
                {
                    read_first.setMessage(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_ReadTagNeeded"));
                    read_first.notifyUser();
                }
            }
        }

        /// <summary>
        /// The write button always uses the NFC path, which sends both configuration and values.
        /// </summary>
        private void CbtnWrite_evCircleButtonClick(object sender)
        {
            TriggerWriteConfiguration(EnuWriteType.nfc);
        }

        /// <summary>
        /// Toggles the security section while a configuration is loaded. The first click builds it
        /// from the wrapper into stackedSecurity. The second clears the dictionary and panel and
        /// removes any merged copy from m_currentComponents, so it is left out of later writes.
        /// </summary>
        private void CbtnBleutoothSecurity_evCircleButtonClick(object sender)
        {
            if (m_tagConfiguration != null)
            {
                if (!(bool)cbtnBleutoothSecurity.Tag)
                {
                    m_currentSecurity = TagFactoryWrapper.getInstance().getSecurityUI(m_tagConfiguration, m_tagValues, m_owner);
                    updateComponents(m_currentSecurity, stackedSecurity);
                    cbtnBleutoothSecurity.Tag = true;
                }
                else
                {
                    m_currentSecurity.Clear();
                    stackedSecurity.Children.Clear();
                    cbtnBleutoothSecurity.Tag = false;
                    if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_SECURITY))
                    {
                        m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_SECURITY);
                    }
                }
            }
        }

        /// <summary>
        /// Same toggle pattern for production parameters. The section is built by getProuctionUI
        /// and shown in stackedProduction.
        /// </summary>
        private void CbtnProductionParams_evCircleButtonClick(object sender)
        {
            if (m_tagConfiguration != null)
            {
                if (!(bool)cbtnProductionParams.Tag)
                {
                    m_currentProduction = TagFactoryWrapper.getInstance().getProuctionUI(m_tagConfiguration, m_tagValues, m_owner);
                    updateComponents(m_currentProduction, stackedProduction);
                    cbtnProductionParams.Tag = true;
                }
                else
                {
                    m_currentProduction.Clear();
                    stackedProduction.Children.Clear();
                    cbtnProductionParams.Tag = false;
                    if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_PRODUCTION))
                    {
                        m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_PRODUCTION);
                    }
                }
            }
        }

        /// <summary>
        /// Same toggle pattern for the data logger section. Turning it off also drops the merged
        /// KEY_SECTION_DATA_LOGGER section.
        /// </summary>
        private void CbtnDataLogger_evCircleButtonClick(object sender)
        {
            if (m_tagConfiguration != null)
            {
                if (!(bool)cbtnDataLogger.Tag)
                {
                    m_currentDataLogger = TagFactoryWrapper.getInstance().getDataLoggerUI(m_tagConfiguration, m_tagValues, m_owner);
                    updateComponents(m_currentDataLogger, stackedDatalogger);
                    cbtnDataLogger.Tag = true;
                }
                else
                {
                    m_currentDataLogger.Clear();
                    stackedDatalogger.Children.Clear();
                    cbtnDataLogger.Tag = false;
                    if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_DATA_LOGGER))
                    {
                        m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_DATA_LOGGER);
                    }
                }
            }
        }

        /// <summary>
        /// Same toggle pattern for calibration. The built section lives in stackedCalibration until
        /// the next click or refresh.
        /// </summary>
        private void CbtnCalibration_evCircleButtonClick(object sender)
        {
            if (m_tagConfiguration != null)
            {
                if (!(bool)cbtnCalibration.Tag)
                {
                    m_currentCalibration = TagFactoryWrapper.getInstance().getCalibrationUI(m_tagConfiguration, m_tagValues, m_owner);
                    updateComponents(m_currentCalibration, stackedCalibration);
                    cbtnCalibration.Tag = true;
                }
                else
                {
                    m_currentCalibration.Clear();
                    stackedCalibration.Children.Clear();
                    cbtnCalibration.Tag = false;
                    if (m_currentComponents.ContainsKey(TagFactoryBluetoothWrapper.KEY_SECTION_CALIBRATION))
                    {
                        m_currentComponents.Remove(TagFactoryBluetoothWrapper.KEY_SECTION_CALIBRATION);
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies saved preferences after the settings dialog closes with OK. Each expander's
        /// title is its section key, because setTitles received section.Key. Headers, the error
        /// view and the spinner are not ExpanderContainers and are skipped.
        /// </summary>
        private void updateUserUI()
        {
            foreach (UIElement subComponent in stackedDynamicConfig.Children)
            {
                // Update only ExpanderContainer
                if (subComponent is ExpanderContainer)
                {
                    ExpanderContainer container = subComponent as ExpanderContainer;
                    SectionSettings conf = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSection(m_strKeyWrapperTechno, container.getTitle());
                    if (conf != null)
                    {
                        container.updateCollapsedState(conf.bSectionCollapsed);
                    }

                    // Update entries for this key
                    foreach (UIElement obj in container.getCurrentUIElements())
                    {
                        if (obj is NfcConfigurationDisplayItem)
                        {
                            NfcConfigurationDisplayItem item = obj as NfcConfigurationDisplayItem;
                            updateEntrySettings(container.getTitle(), item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the KEY_WIREPAS key creates a panel. For the other keys just a title is chosen,
        /// panel stays null and no dialog opens.
        /// </summary>
        private void CbtnSettings_evCircleButtonClick(object sender)
        {
            if (m_tagConfiguration != null)
            {
                UserControl panel = null;
                string title = String.Empty;
                if (m_strKeyWrapperTechno.Equals(TagFactoryWrapperUserPreferences.KEY_WIREPAS))
                {
                    panel = new WirepasUserSettings();
                    title = LibLocalization.getInstance().TranslationDictionnary.get("Wirepas_User_settings_title");
                }
                else if (m_strKeyWrapperTechno.Equals(TagFactoryWrapperUserPreferences.KEY_BLUETOOTH))
                {
                    title = LibLocalization.getInstance().TranslationDictionnary.get("Bluetooth_User_settings_title");
                }
                else if (m_strKeyWrapperTechno.Equals(TagFactoryWrapperUserPreferences.KEY_QUUPPA))
                {
                    title = LibLocalization.getInstance().TranslationDictionnary.get("Quuppa_User_settings_title");
                }
                else if (m_strKeyWrapperTechno.Equals(TagFactoryWrapperUserPreferences.KEY_LORA))
                {
                    title = LibLocalization.getInstance().TranslationDictionnary.get("Lora_User_settings_title");
                }

                if (panel != null)
                {
                    DialogOkCancel setting = new DialogOkCancel(m_owner);
                    setting.setPictogram(SegeoPictogram.Settings);
                    setting.setTitle(title);
                    setting.Width = I_DIALOG_WIDTH;
                    setting.Height = I_DIALOG_HEIGHT;
                    setting.addUserControl(panel);
                    setting.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // GetValueOrDefault treats a null dialog result as cancel, so preferences are
                    // reapplied only after OK.
                    if (setting.ShowDialog().GetValueOrDefault())
                    {
                        updateUserUI();
                    }
                }
            }
        }

        /// <summary>
        /// Flips full-config mode and reapplies visibility to the current items. The flag also
        /// makes the next write go through manageProductionPassword.
        /// </summary>
        private void CbtnFullConfig_evCircleButtonClick(object sender)
        {
            bFullConfig = !bFullConfig;
            updateUI(m_currentUserType);
            if (evFullConfigClickHandler != null)
            {
                evFullConfigClickHandler(this, bFullConfig);
            }
        }

        /// <summary>
        /// DefaultFactorySettings reports the selected JSON pair through evObjectUpdated, which
        /// stores it in jsonFactory. After OK, the pair is loaded like a tag read, replacing the
        /// stored configuration objects and rebuilding the panel.
        /// </summary>
        private void CbtnFactory_evCircleButtonClick(object sender)
        {
            DefaultFactorySettings setting = new DefaultFactorySettings();
            setting.evObjectUpdated += DefaultFactorySettings_evObjectUpdated;
            setting.updateUserTheme(m_currentUitheme);

            DialogOkCancel ok = new DialogOkCancel(m_owner);
            ok.updateUserTheme(m_currentUitheme);
            ok.setPictogram(SegeoPictogram.Settings);
            ok.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Factory_settings_title"));
            ok.Width = I_DIALOG_WIDTH;
            ok.Height = I_DIALOG_HEIGHT;
            ok.addUserControl(setting);
            ok.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (ok.ShowDialog().GetValueOrDefault())
            {
                updateNfcConfiguration(jsonFactory.Item1, jsonFactory.Item2);
            }
        }

        /// <summary>
        /// Merges the security, data logger and production sections, then serializes configuration
        /// and values separately. Each non-empty JSON gets its own save dialog, configuration
        /// first. Cancelling one dialog skips only that file, and WriteAllText replaces any
        /// existing file.
        /// </summary>
        private void CbtnSaveConfig_evCircleButtonClick(object sender)
        {
            mergeComponents(m_currentSecurity);
            mergeComponents(m_currentDataLogger);
            mergeComponents(m_currentProduction);
            Tuple<object, object> pair = TagFactoryWrapper.getInstance().getFromUI(m_tagConfiguration, m_currentComponents);
            string jsonConf = TagFactory.getInstance().getJson(pair.Item1);
            string jsonVal = TagFactory.getInstance().getJson(pair.Item2);

            if (!jsonConf.Equals(string.Empty))
            {
                SaveFileDialog save = new SaveFileDialog();
                save.Filter = FILTER_SAVE;
                if (save.ShowDialog().GetValueOrDefault())
                {
                    File.WriteAllText(save.FileName, jsonConf);
                }
            }

            if (!jsonVal.Equals(string.Empty))
            {
                SaveFileDialog save = new SaveFileDialog();
                save.Filter = FILTER_SAVE;
                if (save.ShowDialog().GetValueOrDefault())
                {
                    File.WriteAllText(save.FileName, jsonVal);
                }
            }
        }

        /// <summary>
        /// Erasing reuses the write event with two empty strings instead of objects, and asks for
        /// no confirmation before raising it.
        /// </summary>
        private void CbtnEraseTag_evCircleButtonClick(object sender)
        {
            if (evWriteRequestClickHandler != null)
            {
                evWriteRequestClickHandler(this, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Opens a modal window over the shared user preferences. Its result is ignored and the
        /// panel is not refreshed afterwards.
        /// </summary>
        private void CbtnCustomComponent_evCircleButtonClick(object sender)
        {
            WinNfcDisplaySettings win = new WinNfcDisplaySettings(m_owner);
            win.update(TagFactoryWrapperUserPreferences.getInstance().UserSettings);
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.updateUserTheme(m_currentUitheme);
            win.ShowDialog();
        }
        #endregion

        private void Grid_Drop(object sender, System.Windows.DragEventArgs e)
        {

        }

        /// <summary>
        /// Stores the pair used by the factory dialog's OK branch. It is reset to two empty strings
        /// first, so a payload that is not a string pair does not leave an earlier pair in place.
        /// </summary>
        private void DefaultFactorySettings_evObjectUpdated(object sender, object target)
        {
            jsonFactory = new Tuple<string, string>(string.Empty, string.Empty);
            if (target is Tuple<string, string>)
            {
                jsonFactory = target as Tuple<string, string>;
            }
        }
    }
}
