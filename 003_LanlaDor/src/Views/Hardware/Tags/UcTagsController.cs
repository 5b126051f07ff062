/*
 * Drives the toolbar of one tag in the hardware view. It builds round buttons that pin feature
 * panels, open an external tool, add the tag to the all-hardware view or request the tag's
 * deletion, and it refreshes the detail list and debug counters. Feature clicks go through
 * TagsFactory to create a panel, which is stored in m_associatedComponents under its runtime type
 * and announced to the navigator by a pin event; the panel's unpin callback reverses each of these
 * steps. The tag is identified by m_strControllerName, which is also used as its MAC address,
 * while the name given to setReader decides whether connecting happens in-app or through the
 * desktop launcher.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Controller.Factory;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Navigation.Pages;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using DmCommonClassLibrary.Service;
using SyvoMex.Model.Themes;
using System.Windows.Controls.Primitives;
using SelsaVio;
using LanlaDor.Configuration;
using DmCommonClassLibrary.Model.Bluetooth;
using SyvoMex.Icons;
using SyvoMex.Model.Users;
using SyvoMex.Interfaces;

namespace LanlaDor.Views.Hardware.Tags
{
    public class UcTagsController : UcMainController
    {
        /// <summary>
        /// Window passed to the constructor; the notification windows below are owned by
        /// Application.Current.MainWindow instead.
        /// </summary>
        private Window m_owner;

        // Buttons
        private CircleButton btnDeleteTag = new CircleButton();
        /// <summary>
        /// Each button carries a TagsFactory key set with setKey, and the click handlers read that
        /// key back to choose what to build or raise.
        /// </summary>
        private CircleButton btnDisplayMainInformation = new CircleButton();
        private CircleButton btnDisplayHistory = new CircleButton();
        private CircleButton btnAddToAll = new CircleButton();
        private CircleButton btnConnectTag = new CircleButton();
        private CircleButton btnDownloadDatalogger = new CircleButton();


        /// <summary>
        /// Reader or gateway name from setReader; the connect handler compares it with microservice
        /// usernames and uses it as the subscription target of the connect panel.
        /// </summary>
        private string m_strhardwareName = string.Empty;
        private string m_strMacAddress = string.Empty;

        public UcTagsController(Window parent = null)
        {
            m_owner = parent;
        }

        /// <summary>
        /// Maps a feature key to the panel type it produces, so callers can test whether that panel
        /// is already shown and find it in m_associatedComponents. Only the main-info, history and
        /// connect keys map to a type. Any other key, such as download, delete or all-view, gives
        /// null and skips the duplicate check. The key must not be null, since Equals is called on
        /// it.
        /// </summary>
        private Type getTypeFromFeatures(string _strFeatureName)
        {
            if (_strFeatureName.Equals(TagsFactory.STR_KEY_MAIN_INFOS))
                return typeof(UcTagBleDisplayInformations);

            if (_strFeatureName.Equals(TagsFactory.STR_KEY_TAG_HISTORY))
                return typeof(UcTagHistory);

            if (_strFeatureName.Equals(TagsFactory.STR_KEY_TAG_CONNECT))
                return typeof(UcTagBleConnect);

            return null;
        }

        /// <summary>
        /// Must be set before the connect button is clicked, because the connect handler reads this
        /// name to choose between the in-app and desktop paths.
        /// </summary>
        public void setReader(string harwareName)
        {
            m_strhardwareName = harwareName;
        }

        public void setMacAddress(string macAddress)
        {
            m_strMacAddress = macAddress;
        }

        public override void clearComponents()
        {
            
        }

        /// <summary>
        /// Rebuilds the detail list from the object's key/value pairs, then decides by role whether
        /// the debug section is shown.
        /// </summary>
        public override void updateComponent(object o)
        {
            // Clear the current information
            clearAdditionnalInformations();

            // Display the list of interest
            foreach (KeyValuePair<string, string> kvp in InformationExtractor.getInformationFromObject(o))
            {
                addAdditionnalIndormations(kvp.Key, kvp.Value);
            }

            
            // For a valid user, administrators and moderators get the debug section; otherwise
            // only the administrator role does. Neither branch hides the section, so a section
            // shown earlier stays visible.
            var currentUser = DmConfiguration.getInstance().CfgUser.CurrentUser;

            if (DmConfiguration.getInstance().isValidUser(currentUser))
            {
                if (currentUser.ERole.Equals(EnuUserType.Administrator) || currentUser.ERole.Equals(EnuUserType.MODERATOR))
                    manageDebugSection(true);
            }
            else
            {
                if(currentUser.ERole.Equals(EnuUserType.Administrator))
                    manageDebugSection(true);
            }
        }

        /// <summary>
        /// The order of the addFeature calls sets the button order in the bar: main info, history,
        /// connect, delete, all-view. Main info and history share one click handler, while connect
        /// has its own handler because it may leave the application.
        /// </summary>
        protected override void initializeSpecificComponents()
        {
            // Display information
            btnDisplayMainInformation.Margin = new Thickness(1);
            btnDisplayMainInformation.setPictogram(SegeoPictogram.Info);
            btnDisplayMainInformation.setTooltipTitle(Properties.Resources.UcTagsController_btnDisplayMainInformation);
            btnDisplayMainInformation.setTooltipExplanation(Properties.Resources.UcTagsController_btnDisplayMainInformation_Explanation);
            btnDisplayMainInformation.setKey(TagsFactory.STR_KEY_MAIN_INFOS);
            btnDisplayMainInformation.evCircleButtonClick += BtnFeature_evCircleButtonClick;
            // Add the top other bar
            addFeature(btnDisplayMainInformation);

            // History
            btnDisplayHistory.Margin = new Thickness(1);
            btnDisplayHistory.setPictogram(SegeoPictogram.History);
            btnDisplayHistory.setTooltipTitle(Properties.Resources.UcTagsController_btnDisplayHistory);
            btnDisplayHistory.setTooltipExplanation(Properties.Resources.UcTagsController_btnDisplayHistory_Explanation);
            btnDisplayHistory.setKey(TagsFactory.STR_KEY_TAG_HISTORY);
            btnDisplayHistory.evCircleButtonClick += BtnFeature_evCircleButtonClick;
            // Add the top other bar
            addFeature(btnDisplayHistory);

            // Connect
            btnConnectTag.setPictogram(SegeoPictogram.Link);
            btnConnectTag.Margin = new Thickness(1);
            btnConnectTag.setTooltipTitle(Properties.Resources.UcTagsController_btnConnectTag);
            btnConnectTag.setTooltipExplanation(Properties.Resources.UcTagsController_btnConnectTag_Explanation);
            btnConnectTag.setKey(TagsFactory.STR_KEY_TAG_CONNECT);
            btnConnectTag.evCircleButtonClick += BtnConnectTag_evCircleButtonClick;
            // Add the top other bar
            addFeature(btnConnectTag);

            // Download datalogger
            btnDownloadDatalogger.Margin = new Thickness(1);
            btnDownloadDatalogger.setPictogram(SegeoPictogram.Download);
            btnDownloadDatalogger.setTooltipTitle(Properties.Resources.UcTagsController_btnDownloadDatalogger);
            btnDownloadDatalogger.setTooltipExplanation(Properties.Resources.UcTagsController_btnDownloadDatalogger_Explanation);
            btnDownloadDatalogger.setKey(TagsFactory.STR_KEY_TAG_DOWNLOAD);
            btnDownloadDatalogger.evCircleButtonClick += BtnDownloadDatalogger_evCircleButtonClick;

            // Delete
            btnDeleteTag.Margin = new Thickness(1);
            btnDeleteTag.setPictogram(SegeoPictogram.Delete);
            btnDeleteTag.setTooltipTitle(Properties.Resources.UcTagsController_btnDeleteTag);
            btnDeleteTag.setTooltipExplanation(Properties.Resources.UcTagsController_btnDeleteTag_Explanation);
            btnDeleteTag.setKey(TagsFactory.STR_KEY_DELETE_TAG);
            btnDeleteTag.evCircleButtonClick += BtnDeleteTag_evCircleButtonClick;
            // Add the top other bar
            addFeature(btnDeleteTag);


            // Add to All display
            btnAddToAll.Margin = new Thickness(1);
            btnAddToAll.setPictogram(SegeoPictogram.GridView);
            btnAddToAll.setTooltipTitle(Properties.Resources.UcTagsController_btnAddToAll);
            btnAddToAll.setTooltipExplanation(Properties.Resources.UcTagsController_btnAddToAll_Explanation);
            btnAddToAll.setKey(TagsFactory.STR_KEY_ALL_VIEW_TAG);
            btnAddToAll.evCircleButtonClick += BtnAddToAll_evCircleButtonClick;
            // Add the top other bar
            addFeature(btnAddToAll);

            // Picogram
            setPictogram(SegeoPictogram.Tag);
        }

        protected override void localizeSpecificComponent()
        {
            
        }

        /// <summary>
        /// Adds the debug section and the main counter label once, detecting an earlier add by
        /// scanning the stack's children, then refreshes the counters when display is requested.
        /// Passing false neither adds nor removes anything.
        /// </summary>
        protected override void manageDebugSection(bool bRequestDisplay)
        {
            bool bIsDisplayed = false;

            // Display the section without Clear All button
            foreach (UIElement comp in stackAdditionnalInformations.Children)
            {
                if (comp.Equals(sectionDebug))
                {
                    bIsDisplayed = true;
                }
            }

            if (!bIsDisplayed && (bRequestDisplay != false))
            {
                stackAdditionnalInformations.Children.Add(sectionDebug);
                stackAdditionnalInformations.Children.Add(llNumberCommunication);
            }

            if (bRequestDisplay)
            {
                // Each lookup below follows the same pattern: show the service's
                // subscribed-communication counter, or 0 when getExternalCommunication returns
                // null.
                BluetoothService bleCommunication = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);

                if(bleCommunication != null)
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

                LoraService loraCommunication = (LoraService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.LORA_GATEWAY);

                if (loraCommunication != null)
                {
                    llNumberLoraCommunication.setValue(loraCommunication.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberLoraCommunication.setValue("0");
                }

                // This lookup writes llNumberCommunication again, so after a refresh that label
                // holds the microservices counter rather than the Bluetooth one.
                WirepasService communicationService = (WirepasService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.MICROSERVICES);
                if (communicationService != null)
                {
                    llNumberCommunication.setValue(communicationService.UiCounterCommunicationSubscribed.ToString());
                }
                else
                {
                    llNumberCommunication.setValue("0");
                }
            }
        }

        /// <summary>
        /// Moderators and administrators see the history and download buttons and the debug
        /// counters. Other roles have both buttons collapsed and get manageDebugSection(false),
        /// which leaves an already added section in place.
        /// </summary>
        protected override void manageUser(EnuUserType user)
        {
            if(user.Equals(EnuUserType.MODERATOR) || user.Equals(EnuUserType.Administrator))
            {
                btnDisplayHistory.Visibility = Visibility.Visible;          
                btnDownloadDatalogger.Visibility = Visibility.Visible;
                manageDebugSection(true);
            }
            else
            {
                btnDisplayHistory.Visibility = Visibility.Collapsed;
                btnDownloadDatalogger.Visibility = Visibility.Collapsed;
                manageDebugSection(false);
            }
        }

        /// <summary>
        /// Only raises the delete notification for the tag named by m_strControllerName; the
        /// removal itself is left to whoever handles the event.
        /// </summary>
        private void BtnDeleteTag_evCircleButtonClick(object sender)
        {
            OnRiseNotifyDeleteObject(this, m_strControllerName);
        }

        /// <summary>
        /// Raises a generic event carrying the all-hardware key so that listeners add this tag to
        /// the combined view.
        /// </summary>
        private void BtnAddToAll_evCircleButtonClick(object sender)
        {
            OnRiseNotifyEvent(this, UcBaseHardwareDisplay.KEY_ALL_HARDWARE, m_strControllerName);
        }

        /// <summary>
        /// Shared handler for the panel buttons: the key of the clicked button picks which panel to
        /// build.
        /// </summary>
        private void BtnFeature_evCircleButtonClick(object sender)
        {
            CircleButton senderButton = sender as CircleButton;
            string strKey = senderButton.getKey() as string;

            // Disable double instanciation
            Type toFind = getTypeFromFeatures(strKey);

            if (null != toFind)
            {
                // If a panel of the same type is already shown, the user is told and the method
                // stops, so the dictionary never gets a second entry for that type.
                if (isComponentDisplayed(toFind))
                {
                    // The using block disposes the notification window after notifyUser returns.
                    using (var pageEthOverSerial = new NotificationWindow(EnuNotificationLevel.Information))
                    {
                        pageEthOverSerial.Owner = Application.Current.MainWindow;
                        pageEthOverSerial.setTitle(Properties.Resources.UcProgrammerDisplay_alreadyPinnded);
                        pageEthOverSerial.setMessage(Properties.Resources.UcProgrammerDisplay_alreadyPinnded_message);
                        pageEthOverSerial.notifyUser();
                    }

                    return;
                }

            }

            // Else get the component and add it to list
            UserControl compo = Controller.Factory.TagsFactory.getInstance().getWidget(strKey, Compo_evUnpinApplication);
            if (null != compo)
            {

                // In case the component is a connectable, subsribe connection
                if (compo is IConnectable)
                {
                    (compo as IConnectable).subscribeConnection(m_strControllerName);
                }

                // Keyed by runtime type to match getTypeFromFeatures, so the unpin handler can
                // find the panel; Add throws if that type is already present.
                m_associatedComponents.Add(compo.GetType(), compo);
            }

            // Rise the event for navigator
            OnRisePinApplication(this, m_strControllerName, strKey, null);
        }

        /// <summary>
        /// The in-app connect panel is used only when some microservice's Username equals
        /// m_strhardwareName. Otherwise the external launcher opens the tag by its MAC address.
        /// </summary>
        private void BtnConnectTag_evCircleButtonClick(object sender)
        {
            // Check if the gateway is a microservices
            if (MicroserviceConnector.getInstance().@get().Any(ms => ms.Username.Equals(m_strhardwareName)))
            {
                // Disable double instanciation
                Type toFind = getTypeFromFeatures(btnConnectTag.getKey() as string);

                if (null != toFind)
                {
                    if (isComponentDisplayed(toFind))
                    {
                        using (var pageEthOverSerial = new NotificationWindow(EnuNotificationLevel.Information))
                        {
                            pageEthOverSerial.Owner = Application.Current.MainWindow;
                            pageEthOverSerial.setTitle(Properties.Resources.UcProgrammerDisplay_alreadyPinnded);
                            pageEthOverSerial.setMessage(Properties.Resources.UcProgrammerDisplay_alreadyPinnded_message);
                            pageEthOverSerial.notifyUser();
                        }

                        return;
                    }

                }

                // Else get the component and add it to list
                UserControl compo = Controller.Factory.TagsFactory.getInstance().getWidget(btnConnectTag.getKey() as string, Compo_evUnpinApplication);
                // Unlike the shared handler, the connection is subscribed with the hardware name,
                // and the controller name is passed as the tag's MAC address.
                if (null != compo)
                {
                    // In case the component is a connectable, subsribe connection
                    if (compo is UcTagBleConnect)
                    {
                        (compo as UcTagBleConnect).subscribeConnection(m_strhardwareName);
                        (compo as UcTagBleConnect).setTagMacAddress(m_strControllerName);
                    }

                    m_associatedComponents.Add(compo.GetType(), compo);
                }

                // Rise the event for navigator
                OnRisePinApplication(this, m_strControllerName, btnConnectTag.getKey() as string, null);
            }
            else
            {
                // Launch in desktop mode
                BleConnectorLauncher.invoke(BleConnectorLauncher.getUriTagConnect(BleDeviceTools.macAdressHexaToLong(m_strControllerName).ToString()));
            }

            
        }

        /// <summary>
        /// Always opens the external launcher, whatever the gateway, using the same numeric MAC
        /// form as the desktop connect path.
        /// </summary>
        private void BtnDownloadDatalogger_evCircleButtonClick(object sender)
        {
            // Launch in desktop mode
            BleConnectorLauncher.invoke(BleConnectorLauncher.getUriTagDownload(BleDeviceTools.macAdressHexaToLong(m_strControllerName).ToString()));
        }

        /// <summary>
        /// Undoes a pin: it detaches this handler, marks the panel unpinned, unsubscribes
        /// connectables, drops the dictionary entry and tells the navigator. Feature keys without a
        /// mapped type do nothing. Any exception, such as a panel missing from
        /// m_associatedComponents, is discarded, and then no unpin event is raised.
        /// </summary>
        private void Compo_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            try
            {
                Type toFind = getTypeFromFeatures(featureName);

                if (null != toFind)
                {
                    UserControl compo = m_associatedComponents[toFind];

                    // Detaching the handler before anything else keeps the same panel from calling
                    // back into this method after it has been removed.
                    if (compo is IPinnableControl)
                    {
                        ((compo as IPinnableControl)).evUnpinApplication -= Compo_evUnpinApplication;
                        ((compo as IPinnableControl)).setComponentPinState(false);
                    }

                    // In case the component is a connectable, unsubsribe connection
                    if (compo is IConnectable)
                    {
                        (compo as IConnectable).unsubscribeConnection();
                    }

                    // Removing the entry lets the same feature be pinned again without tripping
                    // the duplicate check.
                    m_associatedComponents.Remove(toFind);

                    OnRiseUnpinApplication(this, m_strControllerName, featureName, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the theme to all six buttons, including the download button.
        /// </summary>
        protected override void updateSpecificUserTheme(UITheme theme)
        {
            btnDeleteTag.updateUserTheme(theme);

            btnDisplayMainInformation.updateUserTheme(theme);
            btnDisplayHistory.updateUserTheme(theme);
            btnAddToAll.updateUserTheme(theme);
            btnConnectTag.updateUserTheme(theme);
            btnDownloadDatalogger.updateUserTheme(theme);
        }
    }
}
