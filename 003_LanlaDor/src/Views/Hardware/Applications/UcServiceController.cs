/*
 * Shows one application service as a hardware tile with a connect button, one feature button per
 * running task option, status details and optional debug counters. The named constructor looks the
 * application up in DeviceController, creates buttons for its running options, asks to pin each
 * option and then fills in state and details. The connect button passes the application item to a
 * BackgroundWorker, which connects or disconnects off the UI thread. Its completion handler
 * notifies listeners and then either adds feature buttons or clears them. m_features, m_uitheme
 * and currentApplicationInformation are shared by these paths, and m_features keeps at most one
 * button per task option.
 */
using DmCommonClassLibrary.Service;
using BraviRen.Components.Basics;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Controller.Mapping;
using LanlaDor.Properties;
using LanlaDor.Views.Navigation.Components;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Model.Settings;
using SyvoMex.Model.Users;
using DmCommonClassLibrary.Client;
using SyvoMex.Log;
using LanlaDor.Error;

namespace LanlaDor.Views.Hardware.Applications
{
    public class UcServiceController : UcMainController
    {
        #region Private members

        /// <summary>
        /// Online/offline indicator, set from the application item's state in updateComponent.
        /// </summary>
        private UcStateOnline m_online;

        /// <summary>
        /// Connect/disconnect toggle. Its key holds the service name, which the click handler reads
        /// back to find the application item.
        /// </summary>
        private CircleButton m_btnConnectService;

        /**
         * @var Dictionary for the feature available for a service
         */
        private Dictionary<EnuServiceOptions, CircleButton> m_features = new Dictionary<EnuServiceOptions, CircleButton>();

        /**
         * @var Sync object
         */
        private object lockThis = new object();

        /// <summary>
        /// Theme given to feature buttons when they are created. updateSpecificUserTheme replaces
        /// it so buttons made later match the current theme.
        /// </summary>
        private UITheme m_uitheme = new UserTheme().component;

        /// <summary>
        /// Runs the connect or disconnect call. It is replaced in initializeSpecificComponents,
        /// where its handlers are attached.
        /// </summary>
        private BackgroundWorker connectWorker = new BackgroundWorker();

        /// <summary>
        /// Latest application item for this tile. It is passed along with pin requests and is
        /// replaced after each successful connect or disconnect.
        /// </summary>
        private ApplicationMapItem currentApplicationInformation = null;

        #endregion

        #region Life Cycle Methods

        /**
         * @see UcMainController.UcMainController()
         */
        public UcServiceController() : base()
        {
        }

        /**
         * Constructor
         * 
         * @param applicationName - The application name
         */
        public UcServiceController(string applicationName) : base()
        {
            // If the name is unknown or the item is not an ApplicationMapItem, nothing below runs
            // and the tile keeps no title or details.
            ApplicationMapItem applicationInformation = DeviceController.getInstance().getApplication(applicationName) as ApplicationMapItem;
            if (applicationInformation != null)
            {
                setComponentTitle(applicationName);
                currentApplicationInformation = applicationInformation;
                // Only service-type items carry running options. Other items skip straight to the
                // status and details update.
                if (applicationInformation.ODestSoftwareObject != null && applicationInformation.ODestSoftwareObject is ServiceInformation)
                {
                    ServiceInformation serviceInformation = applicationInformation.ODestSoftwareObject as ServiceInformation;
                    //Check features Available for this service
                    checkFeaturesAvailable(applicationName, serviceInformation);
                    // Pins are requested only after the buttons exist. A pin request is made for
                    // each running option, and requestPinFeature checks the name against a fresh
                    // status reply.
                    foreach (ServiceTaskInformation feature in serviceInformation.LRunningOptions)
                    {
                        requestPinFeature(feature.ETaskOption.ToString());
                    }
                }
                updateComponent(currentApplicationInformation);
            }
        }

        #endregion

        #region Overriden methods

        /**
         * @see UcMainController.initializeSpecificComponents() 
         */
        protected override void initializeSpecificComponents()
        {

            //Status line
            m_online = new UcStateOnline();
            // The indicator must exist before updateComponent runs, because updateComponent
            // dereferences m_online.
            addDisplayControl(m_online);

            m_btnConnectService = new CircleButton();
            m_btnConnectService.setPictogram(SegeoPictogram.Link);
            m_btnConnectService.setTooltipTitle(Properties.Resources.ButtonConnectService_TooltipTitle);
            m_btnConnectService.setTooltipExplanation(Properties.Resources.ButtonConnectService_TooltipExplanation);
            m_btnConnectService.Margin = new Thickness(2);
            m_btnConnectService.evCircleButtonClick += BtnConnectService_evCircleButtonClick;
            this.addFeature(m_btnConnectService);

            //Set icon
            setPictogram(SyvoMex.Icons.SegeoPictogram.MiracastLogoSmall);

            //Based as Service Execution
            connectWorker = new BackgroundWorker();
            connectWorker.DoWork += ConnectWorker_DoWork;
            connectWorker.RunWorkerCompleted += ConnectWorker_RunWorkerCompleted;

            // Applies the configured user theme to the connect button and stores it for feature
            // buttons that are created later.
            updateSpecificUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        /**
         * @see UcMainController.localizeSpecificComponent()
         */
        protected override void localizeSpecificComponent()
        {
            lblDeviceName.setDisplayLabel(Properties.Resources.UcMainController_applicationName); 
        }

        /**
         * @see UcMainController.updateComponent(object o)
         */
        public override void updateComponent(object o)
        {
            // The state comes first, then each key/value pair from the item is appended as a line
            // of additional information.
            m_online.setOnlineState(InformationExtractor.getInformationState(o));
            foreach (KeyValuePair<string, string> informations in InformationExtractor.getInformationFromObject(o))
            {
                addAdditionnalIndormations(informations.Key, informations.Value);
            }
        }

        /**
         * @see UcMainController.clearComponents()
         */
        public override void clearComponents()
        {
            // Empties m_features after removing the buttons, so the next call to
            // checkFeaturesAvailable rebuilds every option's button.
            clearAdditionnalInformations();
            foreach (KeyValuePair<EnuServiceOptions, CircleButton> feature in m_features)
            {
                clearFeature(feature.Value);
            }
            m_features.Clear();
        }

        /**
         * @see UcMainController.manageDebugSection()
         */
        protected override void manageDebugSection(bool bRequestDisplay)
        {
            //Check if the debug section is in the debug section display component
            bool bIsInDebug = false;
            // Scans the panel for sectionDebug so the debug rows are added only once. Without this
            // check, later calls would try to add the same elements a second time.
            foreach (UIElement o in stackAdditionnalInformations.Children)
            {
                if (o.Equals(sectionDebug))
                {
                    bIsInDebug = true;
                }
            }

            // A false request neither adds nor removes the rows. It only skips the counter refresh
            // below.
            if (!bIsInDebug && bRequestDisplay != false)
            {
                stackAdditionnalInformations.Children.Add(sectionDebug);
                stackAdditionnalInformations.Children.Add(llNumberCommunication);
                stackAdditionnalInformations.Children.Add(llNumberWirepasCommunication);
                stackAdditionnalInformations.Children.Add(llNumberMqttCommunication);
            }

            if (bRequestDisplay)
            {
                // Each counter shows the subscription count of the matching communication service,
                // or "0" when the controller returns null for that option.
                BluetoothService bleCommunication = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);
                if (bleCommunication != null)
                {
                    llNumberCommunication.setValue(bleCommunication.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberCommunication.setValue("0");
                }
                WirepasService wirepasCommunication = (WirepasService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.WIREPAS_GATEWAY);
                if (wirepasCommunication != null)
                {
                    llNumberWirepasCommunication.setValue(wirepasCommunication.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberWirepasCommunication.setValue("0");
                }
                LoraService loraService = (LoraService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.LORA_GATEWAY);
                if (loraService != null)
                {
                    llNumberLoraCommunication.setValue(loraService.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberLoraCommunication.setValue("0");
                }
                MqttService mqttCommunication = (MqttService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.MQTT_HOST);
                if (mqttCommunication != null)
                {
                    llNumberMqttCommunication.setValue(mqttCommunication.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberMqttCommunication.setValue("0");
                }
            }
        }

        /**
         * @see UcMainController.manageUser()
         */
        protected override void manageUser(EnuUserType user)
        {
            // Administrators and operators get the debug counters refreshed. Every other user type
            // takes the false path.
            if (user.Equals(EnuUserType.Administrator) || user.Equals(EnuUserType.OPERATOR))
            {
                manageDebugSection(true);
            }
            else
            {
                manageDebugSection(false);
            }
        }
        #endregion

        #region Action methods

        /**
        * Manage the component title depending on the service name
        * 
        * @param _strServiceName - The service name
        */
        public void setComponentTitle(string _strServiceName)
        {
            //Store the service name
            m_btnConnectService.setKey(_strServiceName);
            // The same string becomes the button key and the visible title. Both must match the
            // DeviceController application name for the lookup on click to work.
            setTitle(_strServiceName);
        }

        /**
         * Check if a feature button exist on the device
         * 
         * @param task - The service task
         * @return TRUE if the feature exist
         */
        private bool checkFeaturesExist(ServiceTaskInformation task)
        {
            try
            {
                // The indexer throws for a missing key, and the catch turns that into false. A key
                // mapped to a null button also gives false.
                CircleButton buttonFeature = m_features[task.ETaskOption];
                return buttonFeature != null;
            }
            catch 
            { 
                return false;
            }
        }

        /**
         * Check if the maximum amount of the features are available and creating the feature if not
         * @param _strServiceName - The service name
         */
        private void checkFeaturesAvailable(string _strServiceName, ServiceInformation serviceInformation)
        {
            // A null service, for example an online item whose destination object is not a
            // ServiceInformation, adds no buttons.
            if (serviceInformation != null)
            {
                foreach (ServiceTaskInformation feature in serviceInformation.LRunningOptions)
                {
                    // Skipping options that already have a button also prevents Dictionary.Add
                    // from throwing when an option appears twice in LRunningOptions.
                    if (!checkFeaturesExist(feature))
                    {
                        // The pictogram comes from the technology that ServiceTools derives from
                        // the task name.
                        SegeoPictogram featurePictogram = ServiceTools.getPictogram(ServiceTools.getTechno(feature.StrTaskName));
                        CircleButton buttonFeatures = new CircleButton();
                        buttonFeatures.setPictogram(featurePictogram);
                        buttonFeatures.setTooltipTitle(Properties.Resources.ButtonConnectService_TooltipTitle);
                        buttonFeatures.setTooltipExplanation(Properties.Resources.ButtonConnectService_TooltipExplanation);
                        buttonFeatures.evCircleButtonClick += BtnFeatures_evCircleButtonClick;
                        buttonFeatures.Margin = new Thickness(2);
                        // The key is the enum name, for example "WIREPAS_GATEWAY".
                        // requestPinFeature receives it back on click and compares it without
                        // regard to case.
                        buttonFeatures.setKey(feature.ETaskOption.ToString());
                        buttonFeatures.updateUserTheme(m_uitheme);
                        addFeature(buttonFeatures);
                        m_features.Add(feature.ETaskOption, buttonFeatures);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the device manager service for its current status and raises the pin event for the
        /// requested option only if that option is still running.
        /// </summary>
        private void requestPinFeature(string keyFeature)
        {
            DmClientRequest request = new DmClientRequest();
            request.EServiceApplication = EnuServiceApplications.APP_HOST;
            request.EServiceFunction = EnuServiceFunction.STATUS;
            object o = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (o is BaseError)
            {
                // An error reply is only logged, and no pin is raised.
                LoggerHandler.getInstance().Logger.add(new LogItem("Cannot load configuration from Device Manager Service in user settings. Error : " + (o as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.GUI));
            }
            if (o is DmServiceResponse response)
            {
                foreach (ServiceTaskInformation serviceOption in response.ServiceInformation.LRunningOptions)
                {
                    // Case-insensitive name match, so the key "WIREPAS_GATEWAY" matches an option
                    // whose ETaskOption is WIREPAS_GATEWAY. If several options match, the event is
                    // raised once for each.
                    if( serviceOption.ETaskOption.ToString().ToLower().Equals(keyFeature.ToLower()))
                    {
                        // Passes m_strControllerName and the current item, which a completed
                        // connect may have updated.
                        OnRisePinApplication(this, this.m_strControllerName, keyFeature, currentApplicationInformation);
                    }
                }

            }
        }

        #endregion

        #region Events Handler

        /**
         * @see CircleButton.evCircleButtonClick(object sender)
         */
        private void BtnConnectService_evCircleButtonClick(object sender)
        {
            // RunWorkerAsync throws InvalidOperationException while the worker is busy, so extra
            // clicks during a running connect are ignored.
            if (connectWorker.IsBusy)
            {
                return;
            }
            string serviceName = (string)(sender as CircleButton).getKey();
            ApplicationMapItem serviceMapItem = (ApplicationMapItem)DeviceController.getInstance().getApplication(serviceName);
            // The item is passed as the worker argument. Its BIsOnline value at this moment
            // decides whether DoWork connects or disconnects.
            connectWorker.RunWorkerAsync(serviceMapItem);
        }

        private void BtnFeatures_evCircleButtonClick(object sender)
        {
            string keyFeature = (string)(sender as CircleButton).getKey();
            // Feature buttons do not toggle anything. Each click re-checks the status and, if the
            // option is running, requests a pin.
            requestPinFeature(keyFeature);
        }
        #endregion

        #region Worker
        /**
         * @see BackgroundWorker.DoWork 
         */
        private void ConnectWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if(e != null)
            {
                // Runs on a worker thread. A missing or non-ApplicationMapItem argument leaves the
                // result null, and the completion handler then does nothing.
                ApplicationMapItem serviceMapItem = e.Argument as ApplicationMapItem;
                object oResult = null;
                if (serviceMapItem != null)
                {
                    //Connect
                    if (serviceMapItem.BIsOnline)
                    {
                        oResult = ConnectionController.getInstance().disconnectApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
                    }
                    else
                    {
                        oResult = ConnectionController.getInstance().connectApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
                    }
                    // Only an application item updates the tile state. Any other result, such as a
                    // BaseError, is passed on unchanged in e.Result.
                    if (oResult is ApplicationMapItem)
                    {
                        currentApplicationInformation = (oResult as ApplicationMapItem);
                        m_strControllerName = currentApplicationInformation.StrObjectName;
                    }
                }
                e.Result = oResult;
            }
        }

        /**
         * @see BackgroundWorker.RunWorkerCompleted 
         */
        private void ConnectWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e != null)
            {
                //Result is an information service object
                if (e.Result is ApplicationMapItem)
                {
                    // The BIsOnline value returned by the connect or disconnect call, not the
                    // value before it, picks the branch below.
                    ApplicationMapItem serviceItem = e.Result as ApplicationMapItem;
                    if (serviceItem != null && serviceItem.BIsOnline)
                    {
                        // Online items without stored settings give no notification and no feature
                        // buttons.
                        ApplicationSettingItem appItem = DmConfiguration.getInstance().CfgApplications.getSettings(serviceItem.StrObjectName);
                        if (appItem != null)
                        {
                            OnRiseNotifyEvent(this, serviceItem.StrObjectName, serviceItem);
                            //Check features Available for this service
                            checkFeaturesAvailable(serviceItem.StrObjectName, serviceItem.ODestSoftwareObject as ServiceInformation);
                        }
                    }
                    else
                    {
                        // On the offline path, listeners are notified first. Then the feature
                        // buttons and details are removed.
                        OnRiseNotifyEvent(this, serviceItem.StrObjectName, serviceItem);
                        //Clear Status field
                        clearComponents();
                    }
                }
                else if (e.Result is BaseError)
                {
                    // Errors from the connect or disconnect call are shown in a modal dialog on
                    // the completion thread.
                    WizardFactory.getInstance().getErrorDisplay(e.Result as BaseError, null).ShowDialog();
                }
            }
        }

        #endregion

        #region Management service callback

        /**
         * @var Callback for launching service controller
         */
        public event NotifyEventHandler evNotifyService
        {
            // Forwards subscriptions to the inherited evNotify event and locks lockThis, so adds
            // and removes from different threads run one at a time.
            add
            {
                lock (lockThis)
                {
                    evNotify += value;
                }
            }

            remove
            {
                lock (lockThis)
                {
                    evNotify -= value;
                }
            }
        }

        #endregion

        protected override void updateSpecificUserTheme(UITheme theme)
        {

            // The null check covers calls made before the connect button has been created.
            if (m_btnConnectService != null)
            {
                this.m_btnConnectService.updateUserTheme(theme);
            }
            foreach (KeyValuePair<EnuServiceOptions, CircleButton> btn in m_features)
            {
                if(btn.Value != null)
                {
                    btn.Value.updateUserTheme(theme);
                }
            }
            // Stores a theme built from the argument, so feature buttons created later by
            // checkFeaturesAvailable match the current theme.
            m_uitheme = new UITheme(theme);
        }
    }
}
