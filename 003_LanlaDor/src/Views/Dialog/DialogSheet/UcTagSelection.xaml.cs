/*
 * Lists the Bluetooth tags seen for one hardware name and lets the user pick one. It reads from
 * the microservice registered under that name if there is one, and otherwise from a direct
 * advertising flow. Both sources feed one handler. That handler parses each device's payload,
 * keeps only recognised tags with a MAC and a non-empty name, adds a button for each, and
 * deduplicates by MAC in a dictionary. A click stores the MAC and raises evObjectUpdated with the
 * matching device. A closing object passed to setValues detaches whichever source was used.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Model.JalnotorTag;
using LanlaDor.Views.Navigation.Components;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using System.Windows.Media.Media3D;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcTagSelection.xaml
    /// </summary>
    public partial class UcTagSelection : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        private BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();
        /// <summary>
        /// Keyed by MAC address. It holds only devices that got a button, so getValues can map a
        /// clicked MAC back to its BleDevice.
        /// </summary>
        private Dictionary<string, BleDevice> m_dictionnaryTagsDetected = new Dictionary<string, BleDevice>();

        private string m_strTargetMacAddress = string.Empty;

        private string m_strhardwareName = string.Empty;

        /// <summary>
        /// Starts with the default component theme. Buttons take whatever theme is current when
        /// they are created.
        /// </summary>
        private UITheme m_currentTheme = new SyvoMex.Model.Themes.UserTheme().component;

        public UcTagSelection(string hardwareName)
        {
            this.InitializeComponent();
            // The hardware name has to be set before initializeInternalComponents, which uses it
            // to find the microservice or subscribe the flow.
            this.m_strhardwareName = hardwareName;
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // check if microservice is available
            // if yes take it, if not listen to bluetooth individually
            bool bMicroserviceAvailable = false;
            MsCommunication? msCom = MsCommunicationController.getinstance().get(this.m_strhardwareName);
            if (msCom is BluetoothMicroservice)
            {
                this.bleMs = msCom as BluetoothMicroservice;
                bMicroserviceAvailable = true;
                // The handler is attached only if listening starts. Because the microservice was
                // still found, the direct flow is not used as a fallback, and the list then stays
                // empty.
                if (this.bleMs.startListeningAsync())
                {
                    this.bleMs.evReportProgress += Ble_evReportProgress;
                }
            }
            
            if (!bMicroserviceAvailable)
            {
                // Replaces the instance created by the field initializer, so only this one is
                // subscribed and later torn down.
                this.bleFlow = new BluetoothAdvertisingFlow();
                this.bleFlow.evReportProgress += BleFlow_evReportProgress;
                this.bleFlow.subscribeConnection(this.m_strhardwareName);
            }
            
        }

        public void localizeComponents()
        {
                   
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Stores a new UITheme built from the argument. Buttons already in stackedTags are not
            // re-themed, so only buttons created later use it.
            this.m_currentTheme = new UITheme(uitheme);
        }
        
        public event SyvoMex.Interfaces.NotifyObjectUpdatedEventHandler? evObjectUpdated;
        
        /// <summary>
        /// Non-null only in microservice mode. setValues uses this to decide which source to
        /// detach.
        /// </summary>
        private BluetoothMicroservice? bleMs = null;

        /// <summary>
        /// Shared by both sources; the sender tells them apart and sets the source label on each
        /// button.
        /// </summary>
        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            foreach (BleDevice device in ldevices)
            {
                JalnotorBaseData tagObject = new JalnotorBaseData();
                tagObject.fromJson(device.jalnotor_base_object_json);             
                // Devices whose payload AdvertisingTools does not recognise are dropped without a
                // button.
                if (AdvertisingTools.isKnownInformations(tagObject))
                {
                    // The first accepted report for a MAC wins, and later reports for it are
                    // ignored. A device first seen without a name is not stored, so a later report
                    // that carries a name can still add it.
                    if (!this.m_dictionnaryTagsDetected.ContainsKey(device.MacAdress))
                    {
                        UcButtonTagSelection selection = new UcButtonTagSelection();
                        selection.Margin = new Thickness(10, 2, 10, 2);
                        selection.setMacAdress(device.MacAdress);
                        selection.setTagName(device.LocalName);
                        selection.updateUserTheme(this.m_currentTheme);
                        if (sender is BluetoothAdvertisingFlow)
                        {
                            selection.setSource("bluetooth");
                        }
                        else if (sender is BluetoothMicroservice)
                        {
                            // In microservice mode the label is the microservice's own name rather
                            // than the fixed "bluetooth" text.
                            selection.setSource((sender as BluetoothMicroservice)?.getMicroserviceName());
                        }

                        selection.setPictogram(AdvertisingToolsGui.getAssociatedPictorgam(device));
                        selection.evClick += Select_evClick;

                        // do not add without names: a device with an empty name gets no button
                        // until it is reported with one
                        if (!string.IsNullOrEmpty(device.MacAdress) && !device.LocalName.Equals(string.Empty))
                        {
                            stackedTags.Children.Add(selection);
                            this.m_dictionnaryTagsDetected.Add(device.MacAdress, device);
                        }                       
                    }                   
                }                
            }
        }

        /// <summary>
        /// The direct flow reports one device at a time. Wrapping it in a list lets it share the
        /// microservice handler, and the original sender is passed on so the source label stays
        /// correct.
        /// </summary>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            List<BleDevice> lBleDevice = new List<BleDevice>() { device };
            Ble_evReportProgress(sender, lBleDevice);
        }

        private void Select_evClick(object sender, string key)
        {
            // The key is whatever the button reports; it is used as a MAC to look up the device in
            // the dictionary.
            this.m_strTargetMacAddress = key;
            this.onNotifyUpdate(this.getValues());
        }

        public object getValues()
        {
            // Before any click the key is empty and matches no entry, so the result is null.
            if (this.m_dictionnaryTagsDetected.ContainsKey(this.m_strTargetMacAddress))
            {
                return this.m_dictionnaryTagsDetected[this.m_strTargetMacAddress];
            }

            return null;
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        /// <summary>
        /// Any other value is ignored. In microservice mode only the handler is detached; in flow
        /// mode the connection is also unsubscribed and the flow dropped.
        /// </summary>
        public void setValues(object values)
        {
            // closing clean all
            if (values is DialogOkCancel.DialogClosingObject)
            {
                if (null != this.bleMs)
                {
                    this.bleMs.evReportProgress -= Ble_evReportProgress;
                }                  
                else if (null != this.bleFlow)
                {
                    this.bleFlow.unsubscribeConnection();
                    this.bleFlow.evReportProgress -= BleFlow_evReportProgress;
                    this.bleFlow = null;
                }
            }
        }
    }
}
