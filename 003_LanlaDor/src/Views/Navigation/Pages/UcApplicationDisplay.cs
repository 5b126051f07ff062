using DmCommonClassLibrary.Service;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.Applications;
using SyvoMex.Interfaces;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Page of the connected applications: one tab per application the program is connected to.
    /// The Device Manager Service shows its controller (state, connection, one button per running
    /// option); pinning an option adds the panel that starts and stops it (Bluetooth, MQTT,
    /// Wirepas) under the controller. The connector application shows its own controller.
    /// </summary>
    public class UcApplicationDisplay : UcBaseHardwareDisplay, IDisposable, IUserManagement
    {
        public UcApplicationDisplay(Window parent = null) : base(EnuGuiAllowedFunction.Applications, parent)
        {
        }

        /// <summary>
        /// The start/stop panel of an option of the service; null for an option without one.
        /// </summary>
        private UcApplicationServiceController getOptionController(string strOption)
        {
            // Option names are compared with the enum names case-insensitively.
            if (strOption.Equals(EnuServiceOptions.BLUETOOTH_SERVER.ToString(), StringComparison.OrdinalIgnoreCase))
                return new UcBluetoothServiceController();
            if (strOption.Equals(EnuServiceOptions.MQTT_HOST.ToString(), StringComparison.OrdinalIgnoreCase))
                return new UcMqttServiceController();
            if (strOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY.ToString(), StringComparison.OrdinalIgnoreCase))
                return new UcWirepasServiceController();
            return null;
        }

        private void Compo_evPinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            UcMainController controller;
            // A pin from an application without a controller only redisplays it.
            if (m_mainControllers.TryGetValue(applicationName, out controller))
            {
                pinOption(controller, featureName, assodiatedObject);
            }
            displayCurrentItem(applicationName);
        }

        private void pinOption(UcMainController controller, string featureName, object assodiatedObject)
        {
            UcApplicationServiceController optionController = getOptionController(featureName);
            // Only one panel per option: panels are keyed by their type, so pinning the same
            // option twice keeps the first panel and never hits a duplicate key in Add.
            if (optionController != null && !controller.AssociatedComponents.ContainsKey(optionController.GetType()))
            {
                // The panel gets the pinned object before it is shown.
                optionController.updateComponent(assodiatedObject);
                // A panel unpins itself through the same handler as the controller.
                optionController.evUnpinApplication += Compo_evUnpinApplication;
                controller.AssociatedComponents.Add(optionController.GetType(), optionController);
            }
        }

        private void Compo_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            UcMainController controller;
            // The sender's type is the key, which is unique because each panel type is added once;
            // a sender that is not a UserControl only causes the redisplay.
            if (sender is UserControl && m_mainControllers.TryGetValue(applicationName, out controller))
            {
                controller.AssociatedComponents.Remove(sender.GetType());
            }
            // Always redisplays, so the stack is rebuilt without the removed panel.
            displayCurrentItem(applicationName);
        }

        /// <summary>
        /// Shows the controller of the named application (created on first display, then reused
        /// and refreshed) followed by its pinned option panels. False when the program is not
        /// connected to that application.
        /// </summary>
        protected override bool displayCurrentItem(string _strHardwareName)
        {
            bool bSuccess = false;

            // Cleared first: reused controllers and panels are added again below, and a WPF
            // element can have only one parent.
            gridWikiDisplay.Children.Clear();
            stackDisplayWidgets.Children.Clear();

            ObjectMapItem objMapItem = getDisplayedMapItem(_strHardwareName);
            if (objMapItem == null)
            {
                // Unknown or disconnected application: nothing is displayed and the empty
                // controller fills the page.
                m_strDisplayedHardwareName = string.Empty;
            }
            else
            {
                UcMainController controller;
                if (m_mainControllers.TryGetValue(_strHardwareName, out controller))
                {
                    controller.updateComponent(objMapItem);
                }
                else
                {
                    // The connector is recognised by its name, case-insensitively; any other
                    // application gets a service controller.
                    if (_strHardwareName.Equals(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_CONNECTOR, StringComparison.OrdinalIgnoreCase))
                    {
                        UcDeviceManagerConnector connector = new UcDeviceManagerConnector(_strHardwareName);
                        connector.setComponentTitle(_strHardwareName);
                        controller = connector;
                    }
                    else
                    {
                        controller = new UcServiceController(_strHardwareName);
                    }
                    controller.evPinApplication += Compo_evPinApplication;
                    controller.evUnpinApplication += Compo_evUnpinApplication;
                    // A new controller gets the current role; later role changes through updateUI
                    // only reach the displayed controller.
                    controller.updateUI(m_userCurrentRole);
                    m_mainControllers.Add(_strHardwareName, controller);
                    // The service controller pins its running options while it is built, before
                    // this page listens: they are pinned here as it does.
                    ServiceInformation service = (objMapItem as ApplicationMapItem)?.ODestSoftwareObject as ServiceInformation;
                    // No service information or no running option: nothing is pinned.
                    foreach (ServiceTaskInformation task in service?.LRunningOptions ?? new List<ServiceTaskInformation>())
                    {
                        pinOption(controller, task.ETaskOption.ToString(), objMapItem);
                    }
                }

                stackDisplayWidgets.Children.Add(controller);
                // The panels follow the controller, in the order the dictionary enumerates them.
                foreach (KeyValuePair<Type, UserControl> pair in controller.AssociatedComponents)
                {
                    stackDisplayWidgets.Children.Add(pair.Value);
                }

                m_strDisplayedHardwareName = _strHardwareName;
                tabs.setActiveTabItem(_strHardwareName);
                bSuccess = true;
            }

            // Empty only when no controller was added, i.e. the application was not found.
            if (stackDisplayWidgets.Children.Count <= 0)
            {
                gridWikiDisplay.Children.Add(new UcEmptyController(EnuGuiAllowedFunction.Applications));
            }

            return bSuccess;
        }

        public void Dispose()
        {
            // Handlers are detached so the controllers no longer call this page.
            foreach (KeyValuePair<string, UcMainController> kvp in m_mainControllers)
            {
                kvp.Value.evPinApplication -= Compo_evPinApplication;
                kvp.Value.evUnpinApplication -= Compo_evUnpinApplication;
                kvp.Value.AssociatedComponents.Clear();
            }
            stackDisplayWidgets.Children.Clear();
            m_mainControllers.Clear();
        }

        public void updateUI(EnuUserType user)
        {
            // Same role: nothing to do. The role is stored even when no controller is displayed,
            // so controllers built later get it.
            if (!user.Equals(m_userCurrentRole))
            {
                if (m_mainControllers.ContainsKey(m_strDisplayedHardwareName))
                {
                    m_mainControllers[m_strDisplayedHardwareName].updateUI(user);
                }
                m_userCurrentRole = user;
            }
        }

        public void updateUser(UserBase user)
        {
            updateUI(user.ERole);
        }
    }
}
