/*
 * Shows reader hardware by keeping one main controller per hardware name in m_mainControllers. The
 * controller is created through ReadWriteFactory on first display and reused on later displays.
 * displayCurrentItem rebuilds the visible stack from that controller and its AssociatedComponents.
 * When the controller raises pin or unpin, the page is redrawn for the application name it
 * reports. Dispose detaches those handlers, unsubscribes connectable components, and empties the
 * caches, while role changes are forwarded only to the controller that is currently displayed.
 */
using LanlaDor.Controller.Factory;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.ReadWrite;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BraviRen.Components.Basics;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    public class UcReaderDisplay : UcBaseHardwareDisplay, IDisposable, IUserManagement
    {
        public event QuickStartFinishedEventHandler evQuickStartFinish;

        public UcReaderDisplay(Window parent = null) : base(EnuGuiAllowedFunction.Readers, parent)
        {
            intializeReaderComponents();
        }

        private void intializeReaderComponents()
        {
            btnQuickStart.evCircleButtonClick += BtnQuickStart_evCircleButtonClick;
        }

        /// <summary>
        /// Maps a reader feature key to its control type. Any key not listed returns null.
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
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the reader quick-start wizard modally. The item the wizard produces is passed on
        /// through evQuickStartFinish.
        /// </summary>
        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            WizardFactory.getInstance().getQuickStartReaders(Wiz_evNotifyObjectMapItemAvailable,m_owner).ShowDialog();

        }

        private void Wiz_evNotifyObjectMapItemAvailable(object item)
        {
            evQuickStartFinish?.Invoke(this, item);
        }

        /// <summary>
        /// Pinning or unpinning changes the controller's AssociatedComponents, so the page is
        /// redrawn to show the new set of controls.
        /// </summary>
        private void Compo_evPinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            displayCurrentItem(applicationName);
        }

        private void Compo_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            displayCurrentItem(applicationName);

        }

        private void Compo_evNotifyFeatureAvailable(object sender, string key, object associatedObject)
        {

        }

        /// <summary>
        /// Returns false and shows the empty placeholder when no map item exists for the name.
        /// Otherwise it shows the cached or newly created controller and returns true.
        /// </summary>
        protected override bool displayCurrentItem(string _strHardwareName)
        {
            bool bSuccess = false;

            gridWikiDisplay.Children.Clear();
            stackDisplayWidgets.Children.Clear();


            ObjectMapItem objMapItem = getDisplayedMapItem(_strHardwareName);
            if (objMapItem == null)
            {
                // Clearing the remembered name keeps updateUI from forwarding a role change to a
                // controller that is no longer shown.
                m_strDisplayedHardwareName = string.Empty;
                bSuccess = false;
            }
            else
            {
                // Cached controller: it is refreshed with the current map item, then its
                // associated components are added after it in dictionary order.
                if (m_mainControllers.ContainsKey(_strHardwareName))
                {
                    // Display the UCtreeView associated to this key name
                    UcMainController tmpControllerRef = m_mainControllers[_strHardwareName];
                    tmpControllerRef.updateComponent(objMapItem);
                    stackDisplayWidgets.Children.Add(tmpControllerRef);
                    foreach (KeyValuePair<Type, UserControl> pair in (tmpControllerRef as UcReadWriteController).AssociatedComponents)
                    {
                        stackDisplayWidgets.Children.Add(pair.Value);
                    }
                }
                else
                {
                    // Display the UCtreeView associated to this key name
                    UcMainController tmpControllerRef = ReadWriteFactory.getInstance().getReaderMainController(_strHardwareName, objMapItem, m_owner);

                    tmpControllerRef.evPinApplication += Compo_evPinApplication;
                    tmpControllerRef.evUnpinApplication += Compo_evUnpinApplication;
                    tmpControllerRef.evNotifyFeatureAvailable += Compo_evNotifyFeatureAvailable;


                    // Caching by name means later displays reuse this controller, together with
                    // its subscriptions and state.
                    m_mainControllers.Add(_strHardwareName, tmpControllerRef);

                    stackDisplayWidgets.Children.Add(tmpControllerRef);
                }


                m_strDisplayedHardwareName = _strHardwareName;

                // Keeps the selected tab in step with the hardware that is now displayed.
                tabs.setActiveTabItem(_strHardwareName);

                bSuccess = true;
            }

            if(stackDisplayWidgets.Children.Count <= 0)
            {
                gridWikiDisplay.Children.Add(new UcEmptyController(EnuGuiAllowedFunction.Readers));

            }

            return bSuccess;

        }

        /// <summary>
        /// Handlers are detached and connections are dropped before the caches are cleared, because
        /// after clearing the controllers could no longer be reached to unsubscribe them.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<string, UcMainController> kvp in m_mainControllers)
            {
                kvp.Value.evPinApplication -= Compo_evPinApplication;
                kvp.Value.evUnpinApplication -= Compo_evUnpinApplication;
                kvp.Value.evNotifyFeatureAvailable -= Compo_evNotifyFeatureAvailable;
                foreach(KeyValuePair<Type, UserControl> pair in kvp.Value.AssociatedComponents)
                {
                    if(pair.Value is IConnectable)
                    {
                        (pair.Value as IConnectable).unsubscribeConnection();
                    }
                }
                kvp.Value.AssociatedComponents.Clear();
            }

            // Remove the currentDisplayed Components
            stackDisplayWidgets.Children.Clear();
             
            // Remove all main controllers
            m_mainControllers.Clear();
        }

        protected void removePinableComponents()
        {
            foreach (Type test in getControlsType())
            {
                if (!test.Equals(typeof(UcReadWriteMain)))
                {
                    remonvePinableType(test);
                }
            }
        }

        /// <summary>
        /// Detaches Compo_evUnpinApplication so that a removed control can no longer trigger a
        /// redraw. An entry is dropped from m_displayedComponents even when its control is not in
        /// the stack.
        /// </summary>
        protected void remonvePinableType(Type t)
        {
            if (m_displayedComponents.ContainsKey(t))
            {
                UserControl compo = m_displayedComponents[t];
                if (compo != null)
                {
                    if (stackDisplayWidgets.Children.Contains(compo))
                    {
                        stackDisplayWidgets.Children.Remove(compo);
                        if (compo is IPinnableControl)
                        {
                            (compo as IPinnableControl).evUnpinApplication -= Compo_evUnpinApplication;
                            (compo as IPinnableControl).setComponentPinState(false);
                        }
                    }
                    m_displayedComponents.Remove(t);
                }
            }
        }

        /// <summary>
        /// Acts only on a real role change. Only the controller currently displayed is updated, so
        /// controllers cached under other names are not told about the change here.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            if (!user.Equals(m_userCurrentRole))
            {
                removePinableComponents();
                if(m_mainControllers.ContainsKey(m_strDisplayedHardwareName))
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
