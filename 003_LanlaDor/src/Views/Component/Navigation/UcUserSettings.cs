using BraviRen.Components.Basics;
using BraviRen.Components.Tools;
using BraviRen.Tools;

using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.http;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Error;
using LanlaDor.Model;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Navigation.Components;
using LanlaDor.Views.Production.Definition;

using SyvoMex.Extension;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;

using Microsoft.WindowsAPICodePack.Dialogs;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;

using LanlaDor.Model.Settings;

using System.ComponentModel;

using System.Threading.Tasks;


namespace LanlaDor.Views.Component.Navigation
{
    public partial class UcUserSettings : UserControl, Views.Navigation.Pages.IBasePage, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Initialize an user control widch contain all the parameters for an user
        /// </summary>
        /// <param name="parent">Parent window calling the constructor</param>
        #region constructor(s)
        public UcUserSettings(Window parent = null)
        {
            // InitializeComponent creates the declared layout elements (topbar, gridMain,
            // stackUserCurrentConfiguration, colTopBar). It has to run before
            // initializeInternalComponents, which adds every section to those elements.
            InitializeComponent();
            // The owner may be null, because the parameter defaults to null. It is passed on to
            // DialogYesNo, to the broker configuration dialog and to UserThemeDefinition.
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion
        /// <summary>
        /// Delay in milliseconds between a successful broker add and the single follow-up status
        /// query: 5000 ms is five seconds.
        /// </summary>
        private const int I_TIMEOUT_REFRESH = 5000;
        /// <summary>
        /// Null until startTimer creates it, and set back to null by stopTimer after its first
        /// tick.
        /// </summary>
        private System.Timers.Timer m_timer_update_config;
        /// <summary>
        /// Counter tested in the Elapsed handler. Elapsed runs on a thread-pool thread, so a tick
        /// that arrives while another is still inside the guarded block is skipped.
        /// </summary>
        private int m_iReentranceTimer=0;
        private Window m_owner = null;

        #region grapjics members
        /// <summary>
        /// Raised by the back button so the hosting navigation can leave this page.
        /// </summary>
        public event BackPageEventHandler evBackPage;
        /// <summary>
        /// Raised after the theme editor reports a new theme and it has been saved, so the host can
        /// apply it everywhere.
        /// </summary>
        public event ApplyUserThemeEventHandler evApplyUserThem;

        //Control boutton
        public CircleButton btnOpenEnvironnement = new CircleButton();
        /// <summary>
        /// The four top-bar actions. initializeInternalComponents adds them to topbar in the order
        /// open, save environment, save settings, back, and wires one click handler to each.
        /// </summary>
        public CircleButton btnSaveEnvironnement = new CircleButton();
        public CircleButton btnSaveSettings = new CircleButton();
        public CircleButton btnQuitPage = new CircleButton();

        DisplaySectionBlock m_blockDashboardVisibility = new(); // Dashboad visibility management (display or not dashboard on main page).
        DisplaySectionBlock m_blockUserPreference = new DisplaySectionBlock(); // User preference (startup page, page header)
        DisplaySectionBlock m_blockDeviceManagerService = new DisplaySectionBlock(); // Device Manager Service preferences
        DisplaySectionBlock m_blockMqttBroker = new DisplaySectionBlock(); // Broker mqtt hosted by device manager service


        /// <summary>
        /// Each section block is added to stackUserCurrentConfiguration by its own init method, so
        /// the page shows the sections in the order those methods are called from
        /// initializeInternalComponents.
        /// </summary>
        DisplaySectionBlock m_blockUserThemePreferences = new DisplaySectionBlock();
        DisplaySectionBlock m_blockHttpRequestUrl = new DisplaySectionBlock();
        DisplaySectionBlock m_blockSharedFolder = new DisplaySectionBlock();
        /// <summary>
        /// Both combo boxes are replaced by new instances in initUserPreference, so the objects
        /// created here are discarded before they are shown.
        /// </summary>
        LabelizedCombobox m_comboResolution = new LabelizedCombobox();
        LabelizedCombobox m_comboTopBar = new LabelizedCombobox();
        /// <summary>
        /// The English label passed to the constructor is replaced by the localized text in
        /// localizeComponents.
        /// </summary>
        LabelizedTextbox m_dmservIpAdress= new LabelizedTextbox("IP Address");
        LabelizedTextbox m_dmservEnrollmentPort= new LabelizedTextbox("Enrollment Port");

        /// <summary>
        /// Holds the add and clear broker buttons as one horizontal row below the broker section
        /// header.
        /// </summary>
        StackPanel m_stackedButtonBrokerManager = new StackPanel();
        CircleButton m_btnAddBroker = new CircleButton();
        CircleButton m_btnClearBrokers = new CircleButton();
        /// <summary>
        /// Holds one UcHardwareProdController tile per option reported by the service.
        /// updateBrokerListFromServiceInformation clears and refills it.
        /// </summary>
        StackPanel m_stackedBroker = new StackPanel();

        /// <summary>
        /// The IP and gateway fields feed LabelListHttp_evAdd. The gateway value is used as the
        /// port part of each URL.
        /// </summary>
        LabelizedTextbox m_httpRequestIpAdress = new LabelizedTextbox("IP Address");
        LabelizedTextbox m_httpRequestGateway = new LabelizedTextbox("Gateway");
        /// <summary>
        /// Shows every URL accepted by LabelListHttp_evAdd.
        /// </summary>
        LabelizedListview m_labelListHttp = new LabelizedListview();

        /// <summary>
        /// Copy of the last applied theme. Broker tiles created after a refresh take it, so they
        /// match the rest of the page.
        /// </summary>
        UITheme m_currentUserTheme = new UITheme();
        /// <summary>
        /// Replaced in initUserThemePreference by an instance built with m_owner.
        /// </summary>
        UserThemeDefinition m_userThemeDefinition = new UserThemeDefinition();

        /// <summary>
        /// Displays the shared folder path. It is disabled in initSharedFolder, so the path only
        /// changes through the folder picker.
        /// </summary>
        LabelizedTextbox m_lbtSharedFolderPath = new LabelizedTextbox("Shared Folder Path");
        CircleButton m_btnSharedFolder = new CircleButton();
        #endregion

        #region public methods
        /// <summary>
        /// Initialize UI components and pictograms
        /// </summary>
        public void initializeInternalComponents()
        {
            // Each pictogram comes from the SegeoPictogram set and identifies the action visually
            // next to its tooltip.
            btnOpenEnvironnement.setPictogram(SegeoPictogram.TreeFolderFolderOpen);
            btnSaveEnvironnement.setPictogram(SegeoPictogram.ExploitProtectionSettings);
            btnSaveSettings.setPictogram(SegeoPictogram.Save);
            btnQuitPage.setPictogram(SegeoPictogram.Back);

            btnOpenEnvironnement.Margin = new Thickness(5);
            btnSaveEnvironnement.Margin = new Thickness(5);
            btnSaveSettings.Margin = new Thickness(5);
            btnQuitPage.Margin = new Thickness(5);

            // Buttons appear in the top bar in the order they are added here.
            topbar.addActionners(btnOpenEnvironnement);
            topbar.addActionners(btnSaveEnvironnement);
            topbar.addActionners(btnSaveSettings);
            topbar.addActionners(btnQuitPage);

            // Shows the settings pictogram in the header.
            topbar.displayPictogram(SegeoPictogram.Settings, true);

            #region user preferences section
            // The initial dashboard section lists every entry of CfgDashboard.LstrAvailableItems
            // as pinned. updateConfigurationScreen later replaces these entries with the current
            // user's saved map.
            m_blockDashboardVisibility.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_ConfigDashboard);
            stackUserCurrentConfiguration.Children.Add(m_blockDashboardVisibility);
            foreach(var item in DmConfiguration.getInstance().CfgDashboard.LstrAvailableItems)
            {
                // Each entry is built from the dictionary value. Its getPropertyName result
                // becomes the key when updateDisplayedComponentsState writes the order back.
                UcDashboardConfPosition compo = new UcDashboardConfPosition(item.Value);
                compo.setPinState(true);
                // Compo_evStatusChange handles pin toggles and up or down moves.
                // updateConfigurationScreen detaches it before it discards the entries.
                compo.evStatusChange += Compo_evStatusChange;
                m_blockDashboardVisibility.addUserControlEntry(compo);
            }

            m_blockUserPreference.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_UserPreference);
            stackUserCurrentConfiguration.Children.Add(m_blockUserPreference);
            // Adds the startup resolution and header size combo boxes to the user preference
            // block.
            initUserPreference();
            #endregion

            #region device manager service preferences
            // Adds the service section only when the configuration holds a Device Manager Service
            // entry.
            initializeDmService();
            #endregion

            /// Mqtt broker
            initializeDmServiceMqttBroker();

            #region user interface preferences section
            // The theme header and editor are placed after the broker rows.
            initUserThemePreference();
            #endregion

            #region http request preferences
            // Adds the HTTP request inputs and the URL list.
            initHttpRequestUrl();
            #endregion

            #region shared folder
            // The shared folder section is the last one added.
            initSharedFolder();
            #endregion

            // Handlers are wired only after every section has been built.
            btnQuitPage.evCircleButtonClick += BtnQuitPage_evCircleButtonClick;
            btnSaveEnvironnement.evCircleButtonClick += BtnSaveEnvironnement_evCircleButtonClick;
            btnSaveSettings.evCircleButtonClick += BtnSaveSettings_evCircleButtonClick;
            btnOpenEnvironnement.evCircleButtonClick += BtnOpenEnvironnement_evCircleButtonClick;

            // Applies the stored theme once to every control created above, including the broker
            // buttons and the theme editor, and sets m_currentUserTheme for tiles created later.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Set label of the component
        /// </summary>
        public void localizeComponents()
        {
            // Every tooltip and label comes from the resource file, replacing the English text
            // given to the constructors.
            topbar.setTitle(Properties.Resources.UcUserSettings_lblTitlePage);
            btnOpenEnvironnement.setTooltipTitle(Properties.Resources.UcUserSettings_btnOpenEnvironnement_title);
            btnOpenEnvironnement.setTooltipExplanation(Properties.Resources.UcUserSettings_btnOpenEnvironnement_explanation);
            btnSaveEnvironnement.setTooltipTitle(Properties.Resources.UcUserSettings_btnSaveEnvironnement_title);
            btnSaveEnvironnement.setTooltipExplanation(Properties.Resources.UcUserSettings_btnSaveEnvironnement_explanation);
            btnSaveSettings.setTooltipTitle(Properties.Resources.UcUserSettings_btnSaveSettings_title);
            btnSaveSettings.setTooltipExplanation(Properties.Resources.UcUserSettings_btnSaveSettings_explanation);
            btnQuitPage.setTooltipTitle(Properties.Resources.UcUserSettings_btnQuitPage_title);
            btnQuitPage.setTooltipExplanation(Properties.Resources.UcUserSettings_btnQuitPage_explanation);

            /// Device Manager service
            m_dmservIpAdress.setDisplayLabel(Properties.Resources.UcUserSettings_LabelIpAdress);
            // The IP label resource is shared by the service field and the HTTP field.
            m_dmservEnrollmentPort.setDisplayLabel(Properties.Resources.UcUserSettings_LabelEnrollmentPort);

            /// Http request
            m_httpRequestIpAdress.setDisplayLabel(Properties.Resources.UcUserSettings_LabelIpAdress);
            // The gateway field keeps its own label resource, although LabelListHttp_evAdd reads
            // its value as a port.
            m_httpRequestGateway.setDisplayLabel(Properties.Resources.UcUserSettings_LabelGateway);
        }
        /// <summary>
        /// Update user theme and colors on theme change
        /// </summary>
        /// <param name="uitheme">Current user theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main UITheme of the user theme is forwarded to the overload that does the
            // work.
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            // Root grid background in the theme's background colour.
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);

            topbar.updateUserTheme(uitheme);

            btnOpenEnvironnement.updateUserTheme(uitheme);
            btnSaveEnvironnement.updateUserTheme(uitheme);
            btnSaveSettings.updateUserTheme(uitheme);
            btnQuitPage.updateUserTheme(uitheme);

            m_comboResolution.updateUserTheme(uitheme);
            m_comboTopBar.updateUserTheme(uitheme);

            m_dmservIpAdress.updateUserTheme(uitheme);
            m_dmservEnrollmentPort.updateUserTheme(uitheme);
            m_btnAddBroker.updateUserTheme(uitheme);
            m_btnClearBrokers.updateUserTheme(uitheme);

            m_httpRequestIpAdress.updateUserTheme(uitheme);
            m_httpRequestGateway.updateUserTheme(uitheme);
            m_labelListHttp.updateUserTheme(uitheme);

            m_lbtSharedFolderPath.updateUserTheme(uitheme);
            m_btnSharedFolder.updateUserTheme(uitheme);

            // updateDisplaytUserTheme ignores its argument and shows the theme stored in
            // CfgUser.UserTheme in the editor.
            this.updateDisplaytUserTheme(uitheme);
            m_blockDashboardVisibility.updateUserTheme(uitheme);
            m_blockUserPreference.updateUserTheme(uitheme);
            m_blockDeviceManagerService.updateUserTheme(uitheme);
            m_blockMqttBroker.updateUserTheme(uitheme);
            m_blockUserThemePreferences.updateUserTheme(uitheme);
            m_blockHttpRequestUrl.updateUserTheme(uitheme);
            m_blockSharedFolder.updateUserTheme(uitheme);
            m_userThemeDefinition.updateUserTheme(uitheme);
            // The cast requires every entry in StackedEntries to be a UcDashboardConfPosition. Any
            // other control type would raise InvalidCastException here.
            foreach (UcDashboardConfPosition item in m_blockDashboardVisibility.StackedEntries)
            {
                item.updateUserTheme(uitheme);
            }
            // m_stackedBroker only receives UcHardwareProdController tiles, so this cast holds for
            // every child.
            foreach(UcHardwareProdController item in m_stackedBroker.Children)
            {
                item.updateUserTheme(uitheme);
            }
            // A copy is stored, so tiles created by a later broker refresh use the theme applied
            // most recently.
            m_currentUserTheme=new UITheme(uitheme);
        }
        #endregion
        #region methods
        /// <summary>
        /// Initilize user pref item, automatically save on change.
        /// </summary>
        private void initUserPreference()
        {
 
            // The new instance replaces the field initializer. It must exist before the theme is
            // applied at the end of initializeInternalComponents.
            m_comboResolution = new LabelizedCombobox();
            m_comboResolution.setDisplayLabel(Properties.Resources.UcUserSettings_UcDisplaySection_StartupResolution);
            // The choices come from the configured list of allowed resolutions, and the stored
            // selection is shown first.
            m_comboResolution.addValues(DmConfiguration.getInstance().CfgUser.LAllowedResolutions);
            m_comboResolution.setSelectedValue(DmConfiguration.getInstance().CfgUser.StrSelctedResolution);
            m_comboResolution.Margin = new Thickness(5);
            // The handler is attached only after the stored value has been selected.
            m_comboResolution.evSelectionChanged+=ComboResolution_evSelectionChanged;


            m_comboTopBar = new LabelizedCombobox();
            m_comboTopBar.setDisplayLabel(Properties.Resources.UcUserSettings_UcDisplaySection_PageHeader);
            List<string> lsrTopBarOption = new List<string>();
            // The header can be set to two sizes, whose keys come from ConfigurationUser. The
            // stored StrTopBarDimension is selected among them.
            lsrTopBarOption.Add(ConfigurationUser.KEY_TOP_BAR_PAGE_MAX);
            lsrTopBarOption.Add(ConfigurationUser.KEY_TOP_BAR_PAGE_MIN);
            m_comboTopBar.Margin = new Thickness(5);
            m_comboTopBar.addValues(lsrTopBarOption);
            if(string.IsNullOrEmpty(DmConfiguration.getInstance().CfgUser.StrTopBarDimension)){
                m_comboTopBar.setSelectedValue(DmConfiguration.getInstance().CfgUser.StrTopBarDimension);
            }else{
                m_comboTopBar.setSelectedValue(DmConfiguration.getInstance().CfgUser.StrTopBarDimension);
            }
            m_comboTopBar.evSelectionChanged += ComboTopBar_evSelectionChanged;

            // Limits the width of both combo boxes to the shared GUI maximum.
            GuiConstants.setComponentMaxWidth(m_comboResolution);
            GuiConstants.setComponentMaxWidth(m_comboTopBar);

            m_blockUserPreference.addUserControlEntry(m_comboResolution);
            m_blockUserPreference.addUserControlEntry(m_comboTopBar);
        }

        /// <summary>
        /// Items that are not strings are ignored. A string is stored as the new header size, then
        /// the configuration decides whether the header is minimized and the header row is resized
        /// to match.
        /// </summary>
        private void ComboTopBar_evSelectionChanged(object sender, object item)
        {
            if (item is string)
            {
                string strSelectedValue = item as string;
                DmConfiguration.getInstance().CfgUser.updateTopBarLookAndfeel(strSelectedValue);
                this.shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
            }
        }


        /// <summary>
        /// Initialize the device manager service item in the display
        /// </summary>
        private void initializeDmService()
        {

            // The section needs both conditions: application settings are present and an entry
            // exists for the Device Manager Service. Otherwise the two fields are never added to
            // the page, although they are still localized and themed.
            if (DmConfiguration.getInstance().CfgApplications.isApplications())
            {
                ApplicationSettingItem? sttobj = DmConfiguration.getInstance().CfgApplications.getSettings(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
                if (sttobj != null)
                {
                    m_blockDeviceManagerService.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_DeviceManagerService);

                    m_blockDeviceManagerService.addUserControlEntry(m_dmservIpAdress);
                    m_blockDeviceManagerService.addUserControlEntry(m_dmservEnrollmentPort);

                    m_dmservIpAdress.Margin = new Thickness(0, 5, 0, 5);
                    m_dmservEnrollmentPort.Margin = new Thickness(0, 5, 0, 5);

                    // Both fields show the stored values. The integer port is converted to text
                    // for the textbox.
                    m_dmservIpAdress.setValue(sttobj.StrApplicationIpAdress);
                    m_dmservEnrollmentPort.setValue(sttobj.IApplicationPort.ToString());

                    // Width limits are applied after the values are set, in the same way as for
                    // the other labelled inputs.
                    GuiConstants.setComponentMaxWidth(m_dmservIpAdress);
                    GuiConstants.setComponentMaxWidth(m_dmservEnrollmentPort);
                    stackUserCurrentConfiguration.Children.Add(m_blockDeviceManagerService);
                }
            }
        }
        /// <summary>
        /// Initialize the device manager mqtt broker section
        /// </summary>
        private void initializeDmServiceMqttBroker()
        {
            // The header block is followed by two rows added straight to
            // stackUserCurrentConfiguration rather than inside the block: the buttons, then the
            // tiles.
            m_blockMqttBroker.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_DeviceManagerServiceMqttHostBroker);
            // The new instance replaces the field initializer, so the click handler and tooltips
            // belong to the button that is shown.
            m_btnAddBroker = new CircleButton();
            m_btnAddBroker.setPictogram(SegeoPictogram.Add);
            m_btnAddBroker.setTooltipTitle(Properties.Resources.UcUserSettings_UcDisplaySection_add_mqtt_broker);
            m_btnAddBroker.setTooltipExplanation(Properties.Resources.UcUserSettings_UcDisplaySection_add_mqtt_broker_explanation);
            m_btnAddBroker.Margin = new Thickness(5);
            m_btnAddBroker.evCircleButtonClick += M_btnAddBroker_evCircleButtonClick;
            m_stackedButtonBrokerManager.Children.Add(m_btnAddBroker);

            m_btnClearBrokers = new CircleButton();
            m_btnClearBrokers.setPictogram(SegeoPictogram.ClearAllInk);
            m_btnClearBrokers.setTooltipTitle(Properties.Resources.UcUserSettings_UcDisplaySection_clear_mqtt_broker);
            m_btnClearBrokers.setTooltipExplanation(Properties.Resources.UcUserSettings_UcDisplaySection_clear_mqtt_broker_explanation);
            m_btnClearBrokers.Margin = new Thickness(5);
            m_btnClearBrokers.evCircleButtonClick += M_btnClearBrokers_evCircleButtonClick;
            m_stackedButtonBrokerManager.Children.Add(m_btnClearBrokers);

            // Both rows are centered and laid out horizontally, so the tiles line up side by side
            // under the buttons.
            m_stackedButtonBrokerManager.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            m_stackedBroker.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            m_stackedButtonBrokerManager.Orientation = System.Windows.Controls.Orientation.Horizontal;
            m_stackedBroker.Orientation = System.Windows.Controls.Orientation.Horizontal;


            // The order of these three additions sets the display order: header, buttons, tiles.
            stackUserCurrentConfiguration.Children.Add(m_blockMqttBroker);
            stackUserCurrentConfiguration.Children.Add(m_stackedButtonBrokerManager);
            stackUserCurrentConfiguration.Children.Add(m_stackedBroker);
        }
        /// <summary>
        /// Clear all the brokers informations.
        /// </summary>
        /// <param name="sender"></param>
        private void M_btnClearBrokers_evCircleButtonClick(object sender)
        {
            // Asks for confirmation before removing all brokers. Only a true result continues;
            // false or null from closing the dialog does nothing.
            DialogYesNo dlg = new(m_owner);
            dlg.setTitle(Properties.Resources.UcUserSettings_title_delete_brokers);
            dlg.setQuestion(Properties.Resources.UcUserSettings_UcDisplaySection_delete_brokers);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if(dlg.ShowDialog()==true){
                /// delete all brokers from service
                MqttConfigurationObject cfg = new MqttConfigurationObject();
                // REMOVE_ALL_BROKER is sent with an empty MqttHostConfiguration, because no
                // particular host is targeted.
                cfg.EMqttFunction = EnuMqttFunction.REMOVE_ALL_BROKER;
                cfg.HostConfiguration = new MqttHostConfiguration();

                // The request wraps the serialized MQTT configuration as a SUBMIT for the
                // MQTT_PROXY application.
                DmClientRequest request = new DmClientRequest();
                request.EServiceFunction = EnuServiceFunction.SUBMIT;
                request.EServiceApplication = EnuServiceApplications.MQTT_PROXY;
                request.StrConfigurationObject = cfg.serialize();
                // The result is used right away, so the UI thread waits until the service answers.
                var res=ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                // The result is sorted by type: a BaseError is logged, a DmServiceResponse
                // rebuilds the tiles, and any other value, including null, is ignored.
                if(res is BaseError)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot clear broker to the service. Error : " + (res as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                }
                if(res is DmServiceResponse)
                {
                    updateBrokerListFromServiceInformation((res as DmServiceResponse).ServiceInformation);
                }
            }
        }
        /// <summary>
        /// Add new broker information
        /// </summary>
        /// <param name="sender"></param>
        private void M_btnAddBroker_evCircleButtonClick(object sender)
        {

            // The object is preset to ADD_BROKER. The dialog receives it together with
            // DialogBrokerManagement_NotifyObjectUpdated as its callback.
            MqttConfigurationObject obj = new MqttConfigurationObject();
            obj.EMqttFunction = EnuMqttFunction.ADD_BROKER;
            // ShowDialog blocks until the broker dialog closes.
            DialogFactory.getInstance().getBrokerConfiguration(DialogBrokerManagement_NotifyObjectUpdated, obj, m_owner).ShowDialog();
        }

        /// <summary>
        /// Each call creates a new timer with a 5000 ms interval. System.Timers.Timer repeats by
        /// default, so it behaves as a one-shot only because the handler stops it on its first
        /// tick.
        /// </summary>
        private void startTimer()
        {
            m_timer_update_config = new System.Timers.Timer();
            m_timer_update_config.Interval = I_TIMEOUT_REFRESH;
            m_timer_update_config.Elapsed += M_timer_update_config_Elapsed;
            m_timer_update_config.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread. BeginInvoke queues updateDmServiceMqttBroker onto the UI
        /// thread, because that method replaces children of m_stackedBroker.
        /// </summary>
        private void M_timer_update_config_Elapsed(object? sender, ElapsedEventArgs e)
        {
            // Only a tick that finds the counter at zero proceeds. The counter is raised and
            // lowered around the queueing and the stop.
            if(m_iReentranceTimer <= 0)
            {
                m_iReentranceTimer++;
                Dispatcher.BeginInvoke(() => this.updateDmServiceMqttBroker());
                // Stops and releases the timer after the first tick. The refresh itself runs
                // later, when the dispatcher processes the queued call.
                this.stopTimer();
                m_iReentranceTimer--;
            }
        }

        private void stopTimer()
        {
            // The handler is detached before the timer stops, and the field is cleared so the next
            // startTimer builds a fresh timer.
            m_timer_update_config.Elapsed-= M_timer_update_config_Elapsed;
            m_timer_update_config.Stop();
            m_timer_update_config = null;
        }

        /// <summary>
        /// Add broker handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="target"></param>
        private void DialogBrokerManagement_NotifyObjectUpdated(object sender, object target)
        {
            // Callback from the broker dialog. Anything that is not an MqttConfigurationObject is
            // ignored.
            if (target is MqttConfigurationObject)
            {                
                DmClientRequest request = new DmClientRequest();
                request.EServiceFunction = EnuServiceFunction.SUBMIT;
                request.EServiceApplication = EnuServiceApplications.MQTT_PROXY;
                // The serialized object carries the ADD_BROKER function set before the dialog
                // opened, together with the values entered in the dialog.
                request.StrConfigurationObject = (target as MqttConfigurationObject).serialize();
                var res = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                if (res is BaseError)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot add broker to the service. Error : " + (res as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                }
                if (res is DmServiceResponse)
                {
                    // On success the tiles are rebuilt from the immediate response, the user is
                    // notified, and startTimer schedules one more status query five seconds later.
                    updateBrokerListFromServiceInformation((res as DmServiceResponse).ServiceInformation);
                    // The using block disposes the notification window once notifyUser returns.
                    using (NotificationWindow dlg = new NotificationWindow(EnuNotificationLevel.Information))
                    {
                        dlg.setMessage(Properties.Resources.UcUserSettings_NotifyUserNewBroker);
                        dlg.notifyUser();
                    }
                    this.startTimer();
                }
            }
        }
        /// <summary>
        /// Method use after adding a broker in configuration and a new service start, start this new service.
        /// </summary>
        /// <param name="app"></param>
        private void startService(EnuServiceApplications app)
        {
            // Asks the service to start the given application.
            // updateBrokerListFromServiceInformation runs this through Task.Run, so it executes
            // off the UI thread.
            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.START_APPLICATION;
            request.EServiceApplication = app;
            var res = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (res is BaseError)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Cannot add broker to the service. Error : " + (res as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
            if (res is DmServiceResponse)
            {
                // if the service is running connect...
                foreach (var item in (res as DmServiceResponse).ServiceInformation.LRunningOptions)
                {
                    // a task already opened locally keeps its communication
                    if (DeviceController.getInstance().getExternalCommunication(item.StrTaskName) != null)
                        continue;
                    // Each branch creates an interface only for tasks whose option matches the
                    // application. For example, with MQTT_PROXY, only tasks with option MQTT_HOST
                    // produce an MqttService, and every other task is passed over.
                    if (app.Equals(EnuServiceApplications.WIREPAS_PROXY))
                    {
                        if (item.ETaskOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY))
                        {
                            // The task's name, IP, port and real host address are copied to the
                            // interface. asyncOpen is started, then the interface is registered
                            // with DeviceController.
                            WirepasService wirepasInterface = new WirepasService();
                            wirepasInterface.StrCommunicationName = item.StrTaskName;
                            wirepasInterface.StrIpAdress = item.StrTaskIpAdress;
                            wirepasInterface.ICommunicationPort = item.ITaskCommunicationPort;
                            wirepasInterface.StrHostName = item.StrTaskIpRealAddress;
                            wirepasInterface.asyncOpen();
                            DeviceController.getInstance().addExternalCommunicationItem(wirepasInterface);
                        }
                    }
                    if (app.Equals(EnuServiceApplications.LORA_PROXY))
                    {
                        if (item.ETaskOption.Equals(EnuServiceOptions.LORA_GATEWAY))
                        {
                            // Same pattern as the Wirepas branch: copy the task's name, IP, port
                            // and real host, open asynchronously, then register.
                            LoraService loraInterface = new LoraService();
                            loraInterface.StrCommunicationName = item.StrTaskName;
                            loraInterface.StrIpAdress = item.StrTaskIpAdress;
                            loraInterface.ICommunicationPort = item.ITaskCommunicationPort;
                            loraInterface.StrHostName = item.StrTaskIpRealAddress;
                            loraInterface.asyncOpen();
                            DeviceController.getInstance().addExternalCommunicationItem(loraInterface);
                        }
                    }

                    if (app.Equals(EnuServiceApplications.MQTT_PROXY))
                    {
                        if (item.ETaskOption.Equals(EnuServiceOptions.MQTT_HOST))
                        {
                            // The MQTT host branch follows the same copy, open and register
                            // sequence.
                            MqttService mqttInterface = new MqttService();
                            mqttInterface.StrCommunicationName = item.StrTaskName;
                            mqttInterface.StrIpAdress = item.StrTaskIpAdress;
                            mqttInterface.ICommunicationPort = item.ITaskCommunicationPort;
                            mqttInterface.StrHostName = item.StrTaskIpRealAddress;
                            mqttInterface.asyncOpen();
                            DeviceController.getInstance().addExternalCommunicationItem(mqttInterface);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Update broker information from service response and locals information
        /// </summary>
        /// <param name="infos">information sending from service</param>
        private void updateBrokerListFromServiceInformation(ServiceInformation infos)
        {
            // All tiles are removed and rebuilt. Each entry in LRunningOptions gets one tile,
            // whatever its status or option.
            m_stackedBroker.Children.Clear();
            foreach (var item in infos.LRunningOptions)
            {
                UcHardwareProdController compo = new UcHardwareProdController();
                // The technology shown on the tile is derived from the task name by ServiceTools.
                compo.setTechno(ServiceTools.getTechno(item.StrTaskName));
                compo.setTitle(item.StrTaskName);
                compo.setSubtitle(item.StrTaskIpAdress);
                // The tile takes the stored theme copy, because it is created after the page theme
                // was applied.
                compo.updateUserTheme(m_currentUserTheme);
                // Animation is turned off on each tile.
                compo.disableAnimation();
                m_stackedBroker.Children.Add(compo);
                // Only running tasks with an option other than DISABLE can trigger a local
                // connection. Wirepas maps to WIREPAS_PROXY and a plain MQTT broker maps to
                // MQTT_PROXY. Any other option stays NONE and starts nothing.
                if (item.ETaskStatus.Equals(EnuServiceTaskState.RUNNING)){
                    if (!item.ETaskOption.Equals(EnuServiceOptions.DISABLE)){
                        // check if the local conf is initalized, if not restart those services
                        EnuServiceApplications app = EnuServiceApplications.NONE;
                        if (item.ETaskOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY))
                        {
                            app = EnuServiceApplications.WIREPAS_PROXY;
                        }
                        else if (item.ETaskOption.Equals(EnuServiceOptions.MQTT_HOST))
                        {
                            app = EnuServiceApplications.MQTT_PROXY;
                        }

                        if(!app.Equals(EnuServiceApplications.NONE)){
                            // Task.Run keeps the service request off the UI thread. One call is
                            // made per qualifying option, so two running MQTT_HOST tasks queue two
                            // MQTT_PROXY starts; in each start, tasks already registered are
                            // skipped by the getExternalCommunication check.
                            Task.Run(() => startService(app));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Request information from device manager service for mqtt object
        /// </summary>
        private void updateDmServiceMqttBroker()
        {
            // A STATUS request to APP_HOST asks for the service's overall state. Its
            // ServiceInformation drives the tiles and any resulting local connections.
            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.STATUS;
            request.EServiceApplication = EnuServiceApplications.APP_HOST;
            var res = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (res is BaseError)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Cannot load configuration from Device Manager Service in user settings. Error : " + (res as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
            if (res is DmServiceResponse)
            {
                updateBrokerListFromServiceInformation((res as DmServiceResponse).ServiceInformation);
            }
        }

        private void initUserThemePreference()
        {
            // The editor is rebuilt with m_owner and shows the theme stored in the user
            // configuration.
            m_userThemeDefinition = new UserThemeDefinition(m_owner);
            m_userThemeDefinition.updateDisplaytUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            // Theme edits come back through evNotifyUpdateUserTheme, which saves them and forwards
            // them to the host.
            m_userThemeDefinition.evNotifyUpdateUserTheme+=M_userThemeDefinition_evNotifyUpdateUserTheme;

            m_blockUserThemePreferences.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_UserThemePreferences);
            updateDisplaytUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.main);
            stackUserCurrentConfiguration.Children.Add(m_blockUserThemePreferences);
            // The editor is placed directly under its section header.
            stackUserCurrentConfiguration.Children.Add(m_userThemeDefinition);
        }

        private void initHttpRequestUrl()
        {
            m_blockHttpRequestUrl.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_HttpRequestUrl);
            m_blockHttpRequestUrl.addUserControlEntry(m_httpRequestIpAdress);
            m_blockHttpRequestUrl.addUserControlEntry(m_httpRequestGateway);

            m_httpRequestIpAdress.Margin = new Thickness(0, 5, 0, 5);
            m_httpRequestGateway.Margin = new Thickness(0, 5, 0, 5);

            // Both fields start empty. The URLs added to the list are not reloaded into these
            // fields.
            m_httpRequestIpAdress.setValue("");
            m_httpRequestGateway.setValue("");

            GuiConstants.setComponentMaxWidth(m_httpRequestIpAdress);
            GuiConstants.setComponentMaxWidth(m_httpRequestGateway);

            m_labelListHttp.setDisplayLabel(Properties.Resources.UcUserSettings_labelListHttp);
            // Pressing add in the list runs LabelListHttp_evAdd, which validates the two fields.
            m_labelListHttp.evAdd += LabelListHttp_evAdd;
            stackUserCurrentConfiguration.Children.Add(m_blockHttpRequestUrl);
            stackUserCurrentConfiguration.Children.Add(m_labelListHttp);
        }

        private void initSharedFolder()
        {
            m_blockSharedFolder.setSectionName(Properties.Resources.UcUserSettings_UcDisplaySection_SharedFolder);
            m_blockSharedFolder.addUserControlEntry(m_btnSharedFolder);
            m_blockSharedFolder.addUserControlEntry(m_lbtSharedFolderPath);

            // The block gets a margin, and the picker button is centered above the path field.
            m_blockSharedFolder.Margin = new Thickness(5);
            m_lbtSharedFolderPath.Margin = new Thickness(5);
            m_btnSharedFolder.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            
            GuiConstants.setComponentMaxWidth(m_lbtSharedFolderPath);

            // The field is read-only. Its value is the stored shared folder, updated by
            // BtnSharedFolder_evCircleButtonClick.
            m_lbtSharedFolderPath.setEnable(false);
            m_lbtSharedFolderPath.setValue(DmConfiguration.getInstance().CfgSharedFiles.StrSharedFolder);
            m_btnSharedFolder.setPictogram(SegeoPictogram.Folder);
            m_btnSharedFolder.setTooltipTitle(Properties.Resources.UcUserSettings_BtnSharedFolder_Title);
            m_btnSharedFolder.setTooltipExplanation(Properties.Resources.UcUserSettings_BtnSharedFolder_Explanation);
            m_btnSharedFolder.evCircleButtonClick += BtnSharedFolder_evCircleButtonClick;

            stackUserCurrentConfiguration.Children.Add(m_blockSharedFolder);
        }
        /// <summary>
        /// Update component if the user is modifyied
        /// </summary>
        public void updateConfigurationScreen()
        {
            // Handlers are detached before the entries are cleared, so the discarded controls no
            // longer call Compo_evStatusChange.
            foreach (var compo in m_blockDashboardVisibility.StackedEntries)
            {
                if( compo is UcDashboardConfPosition){
                    (compo as UcDashboardConfPosition).evStatusChange -= Compo_evStatusChange;
                }
            }
            m_blockDashboardVisibility.clearUserControlEntry();        
            // Entries are rebuilt from the user's saved map. Each keeps its pin state and is
            // inserted at its stored IndexDisplay.
            foreach(var item in  DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard)
            {
                UcDashboardConfPosition compo = new UcDashboardConfPosition(item.Value.PropertyName);
                compo.setPinState(item.Value.BVisibleState);
                compo.evStatusChange += Compo_evStatusChange;
                m_blockDashboardVisibility.inserUserControlEntry(item.Value.IndexDisplay,compo);
            }

            // Queries broker status synchronously on the calling thread, then rebuilds the tiles.
            updateDmServiceMqttBroker();

            // Superuser, Administrator, OPERATOR and VIEWER see the theme, shared folder and HTTP
            // sections. Any other role takes the else branch.
            if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.Superuser) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.Administrator)
                || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.OPERATOR) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.VIEWER)
                )
            {
                m_blockUserThemePreferences.Visibility = Visibility.Visible;
                m_userThemeDefinition.Visibility=Visibility.Visible;

                m_blockSharedFolder.Visibility = Visibility.Visible;
                m_lbtSharedFolderPath.Visibility = Visibility.Visible;
                m_btnSharedFolder.Visibility = Visibility.Visible;

                m_blockHttpRequestUrl.Visibility = Visibility.Visible;
                m_httpRequestIpAdress.Visibility=Visibility.Visible;
                m_httpRequestGateway.Visibility=Visibility.Visible;
                m_labelListHttp.Visibility=Visibility.Visible;
            }
            else
            {
                m_blockUserThemePreferences.Visibility = Visibility.Collapsed;
                m_userThemeDefinition.Visibility = Visibility.Collapsed;

                m_blockSharedFolder.Visibility = Visibility.Collapsed;
                m_lbtSharedFolderPath.Visibility = Visibility.Collapsed;
                m_btnSharedFolder.Visibility = Visibility.Visible;

                m_blockHttpRequestUrl.Visibility = Visibility.Collapsed;
                m_httpRequestIpAdress.Visibility = Visibility.Collapsed;
                m_httpRequestGateway.Visibility = Visibility.Collapsed;
                m_labelListHttp.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Update current configuration with displayed state...
        /// </summary>
        public void updateDisplayedComponentsState()
        {
            // Clear current settings mapping.
            DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Clear();
            // Entries are numbered in display order. Three entries A, B, C are stored with
            // IndexDisplay 0, 1 and 2, which updateConfigurationScreen uses to restore the order.
            int index=0;
            foreach (UcDashboardConfPosition compo in m_blockDashboardVisibility.StackedEntries)
            {
                UserSettingItem item = new UserSettingItem();
                item.BVisibleState = compo.getPinState();
                item.PropertyName = compo.getPropertyName();
                item.IndexDisplay= index++;
                DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Add(item.PropertyName, item);
            }
            // Called after the map has been rebuilt, so the dashboard configuration works on the
            // new entries.
            DmConfiguration.getInstance().CfgDashboard.feedWithHiddenAvailableItems();
        }
        /// <summary>
        /// Update theme
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateDisplaytUserTheme(UITheme theme)
        {
            // The argument is not used. The editor always shows the theme stored in the user
            // configuration.
            m_userThemeDefinition.updateDisplaytUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Update user theme handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="theme"></param>
        private void M_userThemeDefinition_evNotifyUpdateUserTheme(object sender, UserTheme theme)
        {
            // The theme is saved first, then the in-memory theme is replaced by a copy, then the
            // host is notified through evApplyUserThem.
            DmConfiguration.getInstance().CfgUser.saveUserTheme(theme);
            DmConfiguration.getInstance().CfgUser.UserTheme=new UserTheme(theme);
            evApplyUserThem?.Invoke(this, theme);
        }


        /// <summary>
        /// Save user experience environnement (parameter + dashboard items)
        /// </summary>
        /// <param name="_strFilPath">Selected file to use.</param>
        public bool saveCurrentSettings(string? _strFilePath)
        {
            // Always returns true once serialize returns.
            DmConfiguration.getInstance().CfgUser.CurrentSettings.serialize(_strFilePath);
            return true;
        }
        /// <summary>
        /// Save current user environnement into a specific folder.
        /// </summary>
        /// <param name="_strFilePath"></param>
        public bool saveCurrentEnvironnement(string? _strFilePath)
        {
            // Returns false when the folder does not exist, including for null, because
            // Directory.Exists returns false in that case.
            if (!Directory.Exists(_strFilePath)) return false;
            string strCopyForlerSource = DmConfiguration.getInstance().CfgUser.getCurrentUserPath();
            string strDestinationFolder = _strFilePath;
            try
            {
                // Example: a selected folder D:/backup gives
                // D:/backup/device_manager_environnement.dmenv.
                string strSourceDestination = strDestinationFolder+"/"+ DEFAULT_ENVIRONNEMENT_FILE+DEFAULT_FILE_EXTENSION;
                // An existing archive with the same name is replaced. Any exception is caught
                // here, logged, and the method returns false.
                if (File.Exists(strSourceDestination)) File.Delete(strSourceDestination);
                // The whole current user folder is zipped. ZipFile.CreateFromDirectory throws when
                // the archive file already exists, which is why it is deleted first.
                ZipFile.CreateFromDirectory(strCopyForlerSource, strSourceDestination);
                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex.Message, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                return false;
            }
        }
        /// <summary>
        /// Open a saved user environnement archive into the current user folder.
        /// </summary>
        /// <param name="_strFilePath"></param>
        public bool openEnvironnement(string? _strFilePath)
        {
            // Returns false for a missing path, including null, because File.Exists returns false
            // in that case.
            if (!File.Exists(_strFilePath)) return false;
            string strDestinationFolder = DmConfiguration.getInstance().CfgUser.getCurrentUserPath();
            try
            {
                string sourceZipPath = _strFilePath;
                string destinationDirectory = strDestinationFolder;
                // Files that already exist are overwritten. Any exception is logged and the
                // method returns false.
                using (ZipArchive archive = ZipFile.OpenRead(sourceZipPath))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // As ExtractToDirectory does, an entry that would land outside the folder is refused.
                        string strEntryPath = Path.GetFullPath(Path.Combine(destinationDirectory, entry.FullName));
                        // Each entry path is resolved and must stay under the destination folder.
                        // Example: an entry named ../x.json resolves outside it, so IOException is
                        // thrown and caught below, the method returns false, and entries extracted
                        // before it remain on disk.
                        if (!strEntryPath.StartsWith(Path.GetFullPath(destinationDirectory + Path.DirectorySeparatorChar))) throw new IOException(entry.FullName);
                        // Folders are created for every entry. Directory entries have an empty
                        // Name and only create their folder.
                        Directory.CreateDirectory(Path.GetDirectoryName(strEntryPath));
                        // Passing true overwrites a file that already exists.
                        if (entry.Name.Length > 0) entry.ExtractToFile(strEntryPath, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex.Message, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the dashboard entries, broker tiles and role visibility, then resizes the
        /// header to match the stored setting.
        /// </summary>
        public void updatePageFromConfiguration()
        {
            this.updateConfigurationScreen();
            shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }



        /// <summary>
        /// The header switches size first, then the header grid row takes topbar.Height in pixels,
        /// so the row follows the new size.
        /// </summary>
        public void shortTopbarDisplay(bool state)
        {
            topbar.shortDisplay(state);
            GridLength unitHeight = new GridLength((double)topbar.Height, GridUnitType.Pixel);
            colTopBar.Height = unitHeight;
        }
        /// <summary>
        /// Finds the entry by property name and moves it by removing and reinserting it. Example:
        /// in A, B, C, moving B up takes it from index 1 to index 0, giving B, A, C; moving C down
        /// does nothing, because 3 is not below a count of 3. Every event, including a pin toggle,
        /// then rewrites the stored order.
        /// </summary>
        private void Compo_evStatusChange(object sender, string propertyName, bool isVisible, bool bIsUpMove, bool bIsDownMove)
        {
            int index = 0;
            foreach (UcDashboardConfPosition compo in m_blockDashboardVisibility.StackedEntries)
            {
                if (compo.getPropertyName().Equals(propertyName))
                {
                    if (bIsUpMove)
                    if (index - 1 >= 0)
                        {
                            int index_up = index - 1;
                            m_blockDashboardVisibility.StackedEntries.RemoveAt(index);
                            m_blockDashboardVisibility.StackedEntries.Insert(index_up, compo);
                        }
                    if (bIsDownMove)
                    if (index + 1 < m_blockDashboardVisibility.StackedEntries.Count)
                        {
                            int index_down = index + 1;
                            m_blockDashboardVisibility.StackedEntries.RemoveAt(index);
                            m_blockDashboardVisibility.StackedEntries.Insert(index_down, compo);
                        }
                    // The loop stops right after the collection is changed, so the enumeration
                    // does not continue over a modified collection.
                    break;
                }
                index++;
            }
            updateDisplayedComponentsState();
        }
        #endregion

        #region event handlers
        private void BtnSaveSettings_evCircleButtonClick(object sender)
        {
            // Writes the user settings file into the current user folder and also saves the shared
            // folder setting, which BtnSharedFolder_evCircleButtonClick changes only in memory.
            string strDefaultfilePath = DmConfiguration.getInstance().CfgUser.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_SETTINGS_CONFIGURATION;
            saveCurrentSettings(strDefaultfilePath);
            DmConfiguration.getInstance().CfgSharedFiles.saveSharedFolder();
        }

        private void BtnSaveEnvironnement_evCircleButtonClick(object sender)
        {
            // The user folder is created first, so the settings file can be written into it and
            // the archive has a source folder.
            if (!Directory.Exists(DmConfiguration.getInstance().CfgUser.getCurrentUserPath()))
            {
                Directory.CreateDirectory(DmConfiguration.getInstance().CfgUser.getCurrentUserPath());
            }
            string strDefaultfilePath ="";
            strDefaultfilePath = DmConfiguration.getInstance().CfgUser.getCurrentUserPath()+"/"+ConfigurationUser.FILE_USER_SETTINGS_CONFIGURATION;
            saveCurrentSettings(strDefaultfilePath);

            // The settings are saved before the folder prompt, so the archive includes them.
            // Cancelling the prompt still leaves the settings saved.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                var result = dialog.ShowDialog();
                if (System.Windows.Forms.DialogResult.OK.Equals(result))
                {
                    saveCurrentEnvironnement(dialog.SelectedPath);
                }
            }
        }

        private void BtnOpenEnvironnement_evCircleButtonClick(object sender)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // The filter lists only .dmenv archives, the extension that
                // saveCurrentEnvironnement writes.
                dialog.Filter = DEFAULT_FILTER_FILE_DIALOG;
                var result = dialog.ShowDialog();
                if (System.Windows.Forms.DialogResult.OK.Equals(result))
                {
                    // Extracts the archive into the current user folder. The boolean result is not
                    // used here.
                    openEnvironnement(dialog.FileName);
                }
            }
        }

        private void BtnQuitPage_evCircleButtonClick(object sender)
        {
            evBackPage?.Invoke(this);
        }

        private void ComboResolution_evSelectionChanged(object sender, object item)
        {
            // Items that are not strings are ignored. A string is stored as the startup
            // resolution.
            if (item is string)
            {
                string strSelectedValue = item as string;
                DmConfiguration.getInstance().CfgUser.updateStartupResolution(strSelectedValue);
            }
        }

        private void LabelListHttp_evAdd(object sender)
        {
            // The gateway field supplies the port part of the URL.
            string strIpAdress = m_httpRequestIpAdress.getValue();
            string strPort = m_httpRequestGateway.getValue();
            Regex portRegex=new Regex("\\d+$");
            Regex ipRegex = new Regex(@"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}$");
            // Both fields must be non-empty before the patterns are tested.
            if (!strIpAdress.Equals(string.Empty) && !strPort.Equals(string.Empty))
            {
                Match matchIp = ipRegex.Match(strIpAdress);
                Match matchPort = portRegex.Match(strPort);
                if (matchIp.Success && matchPort.Success) {
                    string strUrl = String.Format("{0}:{1}", strIpAdress, strPort);
                    m_labelListHttp.addItem(strUrl);
                    HttpCommunication http = new HttpCommunication(strIpAdress, strPort);
                    http.UrlBase.StrUrl = strUrl;
                    DeviceController.getInstance().addExternalCommunicationItem(http);
                }
            }

        }

        private void BtnSharedFolder_evCircleButtonClick(object sender)
        {
            // Opens a folder picker that starts in the Windows users folder.
            CommonOpenFileDialog dlg = new CommonOpenFileDialog();
            dlg.InitialDirectory = "C:\\Users";
            dlg.IsFolderPicker = true;
            if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // A trailing slash is appended to the chosen path. The value lives only in
                // configuration memory until BtnSaveSettings_evCircleButtonClick calls
                // saveSharedFolder.
                DmConfiguration.getInstance().CfgSharedFiles.StrSharedFolder = dlg.FileName+"/";
                m_lbtSharedFolderPath.setValue(DmConfiguration.getInstance().CfgSharedFiles.StrSharedFolder);
            }
        }
        #endregion
        #region defines
        /// <summary>
        /// The base name and extension combine into the archive name that saveCurrentEnvironnement
        /// writes into the chosen folder.
        /// </summary>
        public static readonly string DEFAULT_ENVIRONNEMENT_FILE = "device_manager_environnement";
        public static readonly string DEFAULT_FILE_EXTENSION = ".dmenv";
        /// <summary>
        /// File dialog filter used by BtnOpenEnvironnement_evCircleButtonClick to list only .dmenv
        /// archives.
        /// </summary>
        private static readonly string DEFAULT_FILTER_FILE_DIALOG = "Device Manager Envitonnment Files (.dmenv)|*.dmenv";
        #endregion
    }
}
