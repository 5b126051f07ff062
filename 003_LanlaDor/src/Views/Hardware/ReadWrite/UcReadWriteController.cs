/*
 * Builds a read/write page for one communication technology. It fills a row of feature buttons
 * from ReadWriteActionnersFactory according to the technology and the user's role. Clicking a
 * button creates its widget through ReadWriteFactory, stores it in m_associatedComponents under
 * its widget type, and raises the pin event; unpin events from those widgets undo each step and
 * remove the entry. getTypeFromFeatures links button keys to those type keys. Privileged roles
 * also get a debug block with communication counters taken from DeviceController.
 */
namespace LanlaDor.Views.Hardware.ReadWrite
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;

    using DmCommonClassLibrary.Client;
    using DmCommonClassLibrary.Service;

    using BraviRen.Components.Basics;

    using LanlaDor.Configuration;
    using LanlaDor.Controller;
    using LanlaDor.Controller.Communication;
    using LanlaDor.Controller.Communication.Bluetooth;
    using LanlaDor.Controller.Communication.Lora;
    using LanlaDor.Controller.Communication.Mqtt;
    using LanlaDor.Controller.Communication.Wirepas;
    using LanlaDor.Controller.Factory;
    using LanlaDor.Model;
    using LanlaDor.Properties;
    using LanlaDor.Views.Dialog;
    using LanlaDor.Views.Dialog.DialogSheet;

    using SyvoMex.Interfaces;
    using SyvoMex.Log;
    using SyvoMex.Model.Themes;
    using SyvoMex.Model.Users;

    public class UcReadWriteController : UcMainController
    {
        /// <summary>
        /// Labels under which ExternComm_evReceivedWirepasServiceAnswer shows the Wirepas broker
        /// host and topic count in the additional-information area.
        /// </summary>
        public static readonly string KEY_WP_HOST = "Host";
        public static readonly string KEY_WP_TOPICS = "Topics";

        /// <summary>
        /// Chooses which buttons the factories supply in initializeSpecificComponents and
        /// manageUser; the parameterless constructor leaves it at the enum's default value.
        /// </summary>
        private EnuAvailableTechno m_targetTechnology;
        /// <summary>
        /// Passed on as owner to widgets built by ReadWriteFactory and to
        /// UcTreeBleFrameCustomDisplay, and read only when those widgets are created.
        /// </summary>
        private System.Windows.Window m_owner;

        /// <summary>
        /// Use when this page is called from the technology selector
        /// </summary>
        /// <param name="parent">the owner of the window where this instance is displayed</param>
        public UcReadWriteController(System.Windows.Window parent = null)
        {
            // This overload builds no feature buttons and leaves the target technology at its
            // default value.
            m_owner = parent;
        }

        /// <summary>
        /// Use when this page is called from the global device controller page through the detail of the MEM
        /// </summary>
        /// <param name="techno">Targeted technology from the MEM</param>
        /// <param name="parent">the owner of the window where this instance is displayed</param>
        public UcReadWriteController(EnuAvailableTechno techno, System.Windows.Window parent = null)
        {
            m_targetTechnology = techno;

            // Runs before m_owner is assigned, but the buttons only wire the click handler here,
            // and m_owner is read later when a click creates a widget.
            initializeSpecificComponents();

            localizeSpecificComponent();

            m_owner = parent;
        }

        public override void clearComponents()
        {
            
        }

        /// <summary>
        /// Can only switch the debug section on, never off; hiding it is left to manageUser. The
        /// argument is not used.
        /// </summary>
        public override void updateComponent(object o)
        {
            UserBase user = DmConfiguration.getInstance().CfgUser.CurrentUser;

            // A valid user enables debugging for administrators and developers; for a user that
            // fails validation, only the administrator role does.
            if (DmConfiguration.getInstance().isValidUser(user))
            {
                if (user.ERole.Equals(EnuUserType.Administrator) || user.ERole.Equals(EnuUserType.Developer))
                {
                    manageDebugSection(true);
                }
            }
            else
            {
                if (user.ERole.Equals(EnuUserType.Administrator))
                {
                    manageDebugSection(true);
                }
            }
            
        }

        protected override void initializeSpecificComponents()
        {
            // These technologies get no feature buttons: the page shows a question-mark pictogram
            // and the unavailable-reader title instead.
            if (m_targetTechnology.Equals(EnuAvailableTechno.Unknown)
                || m_targetTechnology.Equals(EnuAvailableTechno.Quuppa)
                || m_targetTechnology.Equals(EnuAvailableTechno.Nfc)
                || m_targetTechnology.Equals(EnuAvailableTechno.Radio)
                || m_targetTechnology.Equals(EnuAvailableTechno.TcpService))
            {
                
                setPictogram(SyvoMex.Icons.SegeoPictogram.StatusCircleQuestionMark);
                setTitle(Properties.Resources.UcReadWriteController_UnavailableReader);
            }
            else
            {
                // The factory returns the buttons allowed for this technology and the configured
                // current user's role; each one is wired to the shared click handler and themed
                // before being added.
                foreach (CircleButton btnFeature in ReadWriteActionnersFactory.getInstance().
                    getActionners(m_targetTechnology, DmConfiguration.getInstance().CfgUser.CurrentUser.ERole))
                {
                    btnFeature.evCircleButtonClick += new ClickHandler(BtnFeature_evCircleButtonClick);

                    btnFeature.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

                    addFeature(btnFeature);
                }

                // Wirepas also refreshes its broker information here, the same call the
                // server-info button makes.
                if (m_targetTechnology.Equals(EnuAvailableTechno.Wirepas))
                {

                    updateWirepasInformations();

                }

                setPictogram(LanlaDor.Controller.Communication.ServiceTools.getPictogram(m_targetTechnology));
            }




        }

        protected override void localizeSpecificComponent()
        {
        }


        protected override void updateSpecificUserTheme(UITheme theme)
        {
        }

        private void updateWirepasInformations()
        {
        }



        /// <summary>
        /// UI changes are queued through Dispatcher.BeginInvoke so they run on the page's
        /// dispatcher whatever thread raised the answer. Only the first broker configuration is
        /// shown: its host and its topic count as text, so a broker with three topics shows "3".
        /// </summary>
        private void ExternComm_evReceivedWirepasServiceAnswer(object sender, DmClientMqttFunctionAnswer answer)
        {
            if (answer.MqttBrokerConfiguration.Count > 0)
            {
                Dispatcher.BeginInvoke(new Action(delegate
                {
                    addAdditionnalIndormations(KEY_WP_HOST, answer.MqttBrokerConfiguration[0].StrBrokerHost);
                    addAdditionnalIndormations(KEY_WP_TOPICS, answer.MqttBrokerConfiguration[0].MqttTopics.Count.ToString());
                }));
            }
            else
            {
                // With no broker configuration, the user gets a modal dialog of two resource
                // messages separated by a line-break entry.
                Dispatcher.BeginInvoke(new Action(delegate
                {
                    List<string> lstText = new List<string>();
                    lstText.Add(Properties.Resources.UcReadWriteController_NoBrokerConfiguration);
                    lstText.Add("\r\n");
                    lstText.Add(Properties.Resources.UcReadWriteController_NoBrokerConfiguration_Report);

                    // ShowDialog blocks this queued action until the user closes the dialog; null
                    // is passed as the factory's second argument.
                    DialogFactory.getInstance().getDisplayTextLines(lstText, null).ShowDialog();
                }));
            }
        }

        /// <summary>
        /// Shows or hides the debug block depending on the request, and when display is requested
        /// refreshes the counters each time, even if the block was already shown.
        /// </summary>
        protected override void manageDebugSection(bool bRequestDisplay)
        {
            bool bIsInterfaceDisplayed = false;

            // The block counts as shown when sectionDebug is already a child, which stops repeated
            // calls from adding the same controls twice.
            foreach (Object o in stackAdditionnalInformations.Children)
            {
                if (o.Equals(sectionDebug))
                {
                    bIsInterfaceDisplayed = true;
                }
            }

            // GUI must contains the debug section
            if (!bIsInterfaceDisplayed && (bRequestDisplay.Equals(true)))
            {
                // The header goes first, followed by the general, Wirepas and MQTT counter labels
                // in that order.
                stackAdditionnalInformations.Children.Add(sectionDebug);

                stackAdditionnalInformations.Children.Add(llNumberCommunication);
                stackAdditionnalInformations.Children.Add(llNumberWirepasCommunication);
                stackAdditionnalInformations.Children.Add(llNumberMqttCommunication);
            }
            // GUI must not countain the debug section
            else if (bIsInterfaceDisplayed && (!bRequestDisplay))
            {
                // Hiding clears the whole stack, so everything in stackAdditionnalInformations is
                // removed, not only the debug controls.
                stackAdditionnalInformations.Children.Clear();                
            }

            // Update informations
            if (bRequestDisplay)
            {
                // Each service is looked up by its option and cast to its concrete type; when the
                // lookup gives null, the matching label shows "0" instead of a count.
                BluetoothService Bluetooth = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);

                if (Bluetooth != null)
                {
                    llNumberCommunication.setValue(Bluetooth.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberCommunication.setValue("0");
                }

                WirepasService Wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.WIREPAS_GATEWAY);

                if (Wirepas != null)
                {
                    llNumberWirepasCommunication.setValue(Wirepas.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberWirepasCommunication.setValue("0");
                }

                LoraService Lora = (LoraService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.LORA_GATEWAY);

                if (Lora != null)
                {
                    llNumberLoraCommunication.setValue(Lora.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberLoraCommunication.setValue("0");
                }

                MqttService Mqtt = (MqttService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.MQTT_HOST);

                if (Mqtt != null)
                {
                    llNumberMqttCommunication.setValue(Mqtt.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberMqttCommunication.setValue("0");
                }
            }
        }

        /// <summary>
        /// Rebuilds the page for the given role: the debug block first, then a fresh set of feature
        /// buttons.
        /// </summary>
        protected override void manageUser(EnuUserType user)
        {
            if (user.Equals(EnuUserType.Developer) || user.Equals(EnuUserType.Administrator))
            {
                manageDebugSection(true);
            }
            else
            {
                manageDebugSection(false);
            }

            // Old buttons are unhooked before the stack is cleared, so discarded buttons no longer
            // hold a delegate to this controller.
            foreach (var control in stackFeaturesButton.Children)
            {
                if (control is BraviRen.Components.Basics.CircleButton)
                {
                    (control as CircleButton).evCircleButtonClick -= new ClickHandler(BtnFeature_evCircleButtonClick);
                }
            }

            stackFeaturesButton.Children.Clear();

            // Buttons come from the same factory as at start-up, but are filtered by the role
            // passed in rather than the configured current user.
            foreach (CircleButton btnFeature in ReadWriteActionnersFactory.getInstance().getActionners(m_targetTechnology, user))
            {
                btnFeature.evCircleButtonClick += new ClickHandler(BtnFeature_evCircleButtonClick);

                addFeature(btnFeature);
            }

            
        }

        /// <summary>
        /// Maps a feature key to the widget type used as the key in m_associatedComponents; keys
        /// with no match, including the Wirepas server-info key, return null. string.Equals is
        /// ordinal and case-sensitive, and a null key throws.
        /// </summary>
        private Type getTypeFromFeatures(string _strFeatureName)
        {
            if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_CONSOLE))
            {
                return typeof(UcReadConsoleBle);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_CONNECTED_DEVICES))
            {
                return typeof(UcTreeBleDisplay);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES))
            {
                return typeof(UcTreeBleFrameCustomDisplay);
            }
            else if (_strFeatureName.Equals(TagBluetoothRecorder.STR_KEY_TAG_RECORDER))
            {
                return typeof(TagBluetoothRecorder);
            }
            else if (_strFeatureName.Equals(TagBluetoothRssi.STR_KEY_TAG_RSSI))
            {
                return typeof(TagBluetoothRssi);
            }
            else if (_strFeatureName.Equals(TagBluetoothPopulationTiming.STR_KEY_TAG_POPULATE_TIMING))
            {
                return typeof(TagBluetoothPopulationTiming);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_ADDITIONNAL_TOPIC))
            {
                return typeof(UcReadConsoleTopicMqtt);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_PUBLISH_TOPIC))
            {
                return typeof(UcPublishTopicMqtt);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_MONITOR_WIREPAS_NETWORK))
            {
                return typeof(UcWirepasDashboard);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_PUBLISH_WIREPAS_NETWORK))
            {
                return typeof(UcWirepasPublisher);
            }
            else if (_strFeatureName.Equals(ReadWriteFactory.STR_KEY_MONITOR_LORA_NETWORK))
            {
                return typeof(UcLoraDashboard);
            }

            return (null);
        }

        /// <summary>
        /// Routes a click by the button's key: server-info only refreshes the Wirepas data, while
        /// any other key may open a widget.
        /// </summary>
        private void BtnFeature_evCircleButtonClick(object sender)
        {
            string strButtonKey = (sender as CircleButton).getKey() as string;

            if (strButtonKey.Equals(ReadWriteFactory.STR_KEY_WIREPAS_SERVER_INFO))
            {
                updateWirepasInformations();

                return;
            }

            Type TypeKey = getTypeFromFeatures(strButtonKey);

            // A widget is built when the key maps to no type or its type is not displayed yet. For
            // example, a second click on the console button maps to UcReadConsoleBle, finds it
            // displayed, and shows the already-pinned notification instead.
            if (!((null != TypeKey) && isComponentDisplayed(TypeKey)))
            {
                // The factory receives Compo_evUnpinApplication as the unpin callback, with an
                // empty string and zero as further arguments; if it returns null, the click does
                // nothing.
                UserControl Compo = ReadWriteFactory.getInstance().getWidget(strButtonKey, m_strControllerName, new PinApplicationEventHandler(Compo_evUnpinApplication), "", 0, m_owner);

                if (null != Compo)
                {
                    // Connectable widgets are subscribed under this controller's name, and the
                    // unpin handler removes that subscription again.
                    if (Compo is IConnectable)
                    {
                        (Compo as IConnectable).subscribeConnection(m_strControllerName);
                    }

                    // Tree displays can ask for a device-to-custom-frame association, which
                    // UcReadWriteController_evCustomFrameAssociation handles.
                    if (Compo is UcTreeBleDisplay)
                    {
                        (Compo as UcTreeBleDisplay).evCustomFrameAssociation += new CustomFrameAssociateEventHandler(UcReadWriteController_evCustomFrameAssociation);
                    }

                    // Stored under the widget's runtime type; Dictionary.Add throws
                    // ArgumentException if an entry of that type already exists.
                    m_associatedComponents.Add(Compo.GetType(), Compo);

                    // The pin event carries the key of the requested tool.
                    OnRisePinApplication(this, m_strControllerName, strButtonKey, null);
                }
            }
            else
            {
                // The notification is owned by the application's main window, and is disposed as
                // soon as notifyUser returns.
                using (NotificationWindow NotifWin = new NotificationWindow(EnuNotificationLevel.Information))
                {
                    NotifWin.Owner = System.Windows.Application.Current.MainWindow;

                    NotifWin.setTitle(Properties.Resources.UcProgrammerDisplay_alreadyPinnded);
                    NotifWin.setMessage(Properties.Resources.UcProgrammerDisplay_alreadyPinnded_message);

                    // Show user
                    NotifWin.notifyUser();
                }
            }

        }

        /// <summary>
        /// Undoes what the click handler set up: it detaches the unpin handler and clears the pin
        /// state, ends the connection, detaches the frame-association handler, removes the entry,
        /// then forwards the unpin event.
        /// </summary>
        private void Compo_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            try
            {
                // The feature key is mapped back to its type key, and keys with no mapping are
                // ignored. A mapped type missing from the dictionary makes the indexer throw
                // KeyNotFoundException, which the catch below logs.
                Type TypeKey = getTypeFromFeatures(featureName);

                if (null != TypeKey)
                {
                    UserControl Compo = m_associatedComponents[TypeKey];

                    if (Compo is IPinnableControl)
                    {
                        (Compo as IPinnableControl).evUnpinApplication -= new PinApplicationEventHandler(Compo_evUnpinApplication);
                        (Compo as IPinnableControl).setComponentPinState(false);
                    }

                    if (Compo is IConnectable)
                    {
                        (Compo as IConnectable).unsubscribeConnection();
                    }

                    if (Compo is UcTreeBleDisplay)
                    {
                        (Compo as UcTreeBleDisplay).evCustomFrameAssociation -= new CustomFrameAssociateEventHandler(UcReadWriteController_evCustomFrameAssociation);
                    }

                    m_associatedComponents.Remove(TypeKey);

                    OnRiseUnpinApplication(this, m_strControllerName, featureName, null);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as errors and not rethrown, so the unpin event is not
                // forwarded for that call.
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception in Compo_evUnpinApplication : {0}", ex.Message), SyvoMex.Log.EnuLogLevel.Error));
            }
        }

        /// <summary>
        /// Reveive an event when we add correspondance between device and custom frame
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="macaddress">Targeted device</param>
        /// <param name="customframefile">The path of the file associated to the device</param>
        void UcReadWriteController_evCustomFrameAssociation(object sender, string macaddress, string customframefile)
        {
            // Reuses a registered custom-frame widget; otherwise it creates one with fixed width
            // (minimum and maximum both I_CONSOLE_MAX_WIDTH) and attaches the unpin handler
            // itself, because this widget is not built by ReadWriteFactory.
            if (!m_associatedComponents.ContainsKey(getTypeFromFeatures(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES)))
            {
                    UcTreeBleFrameCustomDisplay _Compo = new UcTreeBleFrameCustomDisplay(m_owner);

                    _Compo.MinWidth         = ReadWriteFactory.I_CONSOLE_MAX_WIDTH;
                    _Compo.MaxWidth         = ReadWriteFactory.I_CONSOLE_MAX_WIDTH;

                    _Compo.evUnpinApplication += new PinApplicationEventHandler(Compo_evUnpinApplication);

                    m_associatedComponents.Add(getTypeFromFeatures(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES), _Compo);
            }

            // Subscription runs on every association, even for an existing widget; the widget then
            // receives the device address and frame file to monitor.
            if (m_associatedComponents[getTypeFromFeatures(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES)] is IConnectable)
            {
                (m_associatedComponents[getTypeFromFeatures(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES)] as IConnectable).subscribeConnection(m_strControllerName);
            }

            (m_associatedComponents[getTypeFromFeatures(ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES)] as UcTreeBleFrameCustomDisplay).updateDeviceToMonitor(macaddress, customframefile);

            // The pin event is raised with the custom-frame key only after the widget has been
            // given the device and file.
            OnRisePinApplication(this, m_strControllerName, ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES, null);
        }

    }
}
