/*
 * Shows the Bluetooth advertising devices reported for one hardware source as a searchable list,
 * and lets the user act on each row. subscribeConnection picks the source: a BluetoothMicroservice
 * found by hardware name if there is one, otherwise a new BluetoothAdvertisingFlow. Each report is
 * decoded from JSON into a JalnotorBaseData template and kept in two places: inputBleDevices,
 * keyed by MAC address, and the bound BleDevices collection, which holds only the rows that pass
 * the search filter. Search text, the scanner options dialog and the reload button rebuild or
 * clear the visible rows. Row buttons start download or connect modes, register an external tag,
 * or open a custom frame dialog whose result is raised through evCustomFrameAssociation.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Factory;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.JalnotorTag;
using LanlaDor.Model;
using LanlaDor.Model.ReadWrite;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.DialogSheet;
using SyvoMex.Model.Users;
using SyvoMex.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using SyvoMex.Icons;
using System.Runtime.InteropServices;
using SyvoMex.Model.Themes;
using System.Runtime.CompilerServices;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using System.Threading;
using SelsaVio.Configuration;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Logique d'interaction pour UcTreeBleDisplay.xaml
    /// </summary>
    public partial class UcTreeBleDisplay : UserControl, IUserControlBase, IUserTheme, IPinnableControl, INotifyPropertyChanged, IConnectable
    {
        // ADVERTISING TAGS FORMATTED STRING
        private const string KEY_TAG_TYPE = "Tag Type";
        /// <summary>
        /// Tag type names, in English and French, plus the RSSI name: advertising values with any
        /// of these names are left out of FormattedDataValue in Ble_evReportProgress.
        /// </summary>
        private const string KEY_TAG_TYPE_FR = "Type du Tag";
        private const string STR_KEY_RSSI = "RSSI";

        public event PinApplicationEventHandler? evUnpinApplication;
        public event CustomFrameAssociateEventHandler? evCustomFrameAssociation;

        /// <summary>
        /// Holds only the rows currently shown; the full set of decoded devices lives in
        /// inputBleDevices.
        /// </summary>
        private ObservableCollection<BleDisplayedDevice> _myBleDevices;
        public ObservableCollection<BleDisplayedDevice> BleDevices
        {
            get => _myBleDevices;
            set
            {
                // Replacing the collection raises PropertyChanged so bindings pick up the new
                // instance.
                _myBleDevices = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool m_bIsComponentPinned = false;

        private string m_strHardwareName = string.Empty;

        /// <summary>
        /// Every decoded device keyed by MAC address, whatever the filter; updateFromFilter
        /// rebuilds BleDevices from it.
        /// </summary>
        private Dictionary<string, BleDisplayedDevice> inputBleDevices = new();

        private string m_strLastTagEntry = string.Empty;

        /// <summary>
        /// Current search text, kept so that devices arriving later are checked against the same
        /// filter.
        /// </summary>
        private string m_strFilterValue = string.Empty;

        /// <summary>
        /// Guards inputBleDevices in ExternComm_evBleDevice.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new();

        private CircleButton m_btnScannerOption = new CircleButton();

        private BluetoothMicroservice? bleMs = null;
        private BluetoothReloadCircleButton btnBleReload = new();
        /// <summary>
        /// Replaced in subscribeConnection when no Bluetooth microservice matches, and set to null
        /// by unsubscribeConnection.
        /// </summary>
        private BluetoothAdvertisingFlow bleFlow = new();

        private UITheme m_currentTheme = new UITheme();
        
        private Window? m_owner = null;

        /// <summary>
        /// Starts from the default of a fresh ScannerOptions; when false, devices with an empty
        /// LocalName are skipped.
        /// </summary>
        private bool m_bAllTagDisplayed = new ScannerOptions().BDisplayAllTags;

        /// <summary>
        /// MAC address of the row whose custom frame dialog is open; CustomFrame_evObjectUpdated
        /// reads it when the dialog reports back.
        /// </summary>
        private string m_strTargetTagMacAddressForCustom = string.Empty;

        public UcTreeBleDisplay(Window? parent = null)
        {
            // The internal setup needs the XAML elements, so it must run after
            // InitializeComponent.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            // The owner is stored last; it is only read later, as the owner of the dialogs.
            m_owner = parent;
        }

        private void launchMultipleDownloadMode(string macAdresses)
        {
            BleConnectorLauncher.invoke(BleConnectorLauncher.getUriTagDownloadMulti(macAdresses));
        }

        private void launchDownloadMode(string macAdress)
        {
            BleConnectorLauncher.invoke(BleConnectorLauncher.getUriTagDownload(macAdress));
        }

        private void launchConnectMode(string macAdress)
        {
            BleConnectorLauncher.invoke(BleConnectorLauncher.getUriTagConnect(macAdress));
        }

        /// <summary>
        /// Build a tag body from the Bluetooth address passed to it
        /// </summary>
        /// <param name="bluetoothAdress"></param>
        /// <returns></returns>
        private TagBase getTagInformations(string bluetoothAdress)
        {
            // The reader name comes from the microservice when one is bound, else from the Ble
            // enum name.
            TagBase outTag = new TagBase();
            outTag.StrTagMacAdress = bluetoothAdress;
            outTag.ETechnoEmission = JalnotorTagTechno.Ble;
            if (bleMs != null)
            {
                outTag.StrAssociatedReaderName = bleMs.getMicroserviceName();
            }
            else
            {
                outTag.StrAssociatedReaderName = JalnotorTagTechno.Ble.ToString();
            }
            // The loop does not stop at the first match, so if several visible rows share the
            // address, the name of the last one wins. An address with no visible row leaves
            // StrTagName unset.
            foreach(var device in BleDevices)
            {
                if(bluetoothAdress.Equals(device.StrFormattedHexaMacAdress))
                {
                    outTag.StrTagName = device.LocalName;
                }
            }
            return outTag;
        }

        public void initializeInternalComponents()
        {
            // CollectionChanged is hooked before any rows exist, so every added row gets its
            // property handler.
            BleDevices = new ObservableCollection<BleDisplayedDevice>();
            BleDevices.CollectionChanged += BleDevices_CollectionChanged;
            // The control binds to itself, so the XAML can bind to BleDevices directly.
            DataContext = this;

            // WIDGET TITLE
            wTitle.setPictogram(SegeoPictogram.IOT);
            wTitle.evUnpin += WTitle_evUnpin;

            // SEARCH TEXTBOX
            tbSearch.evTextChange += TbSearch_evTextChange;
            tbSearch.evTextEmpty += TbSearch_evTextEmpty;

            // RELOAD
            btnBleReload.bind(bleFlow);
            btnBleReload.evPrepareReload += BtnBleReload_evPrepareReload;
            sectionDevicesBle.addFeatures(btnBleReload.ButtonReload);

            // SCANNER OPTIONS

            m_btnScannerOption.setPictogram(SegeoPictogram.Filter);
            m_btnScannerOption.evCircleButtonClick += M_btnScannerOption_evCircleButtonClick;
            sectionDevicesBle.addFeatures(m_btnScannerOption);
            // The user's configured theme is applied straight away; it also sets m_currentTheme,
            // which the dialogs use.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            // WIDGET TITLE
            wTitle.setTitle(Properties.Resources.UcTreeBleDisplay_Title);
            sectionDevicesBle.setSectionName(Properties.Resources.UcTreeBleDisplay_sectionDevicesBle);
            // SEARCH TEXTBOX
            tbSearch.setPlaceholderValue(Properties.Resources.UcTreeBleDisplay_tbSearch);

            // SCANNER OPTIONS
            m_btnScannerOption.setTooltipTitle(Properties.Resources.UcTreeBleDisplay_m_btnScannerOption);
            m_btnScannerOption.setTooltipExplanation(Properties.Resources.UcTreeBleDisplay_m_btnScannerOption_explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionDevicesBle.updateUserTheme(uitheme);
            btnBleReload.updateUserTheme(uitheme);
            tbSearch.updateUserTheme(uitheme);
            m_btnScannerOption.updateUserTheme(uitheme);
            // A copy of the theme is kept for the dialogs opened later from this control.
            m_currentTheme = new UITheme(uitheme);
        }

        public bool isComponentPinned()
        {
            return m_bIsComponentPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsComponentPinned = bPinState;
        }

        private void WTitle_evUnpin(object sender)
        {
            // The connection is released before the unpin event is raised, so no more reports
            // reach this control once it is unpinned.
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, string.Empty, ReadWriteFactory.STR_KEY_CONNECTED_DEVICES, null);
        }

        /// <summary>
        /// Event from Bluetooth device handler
        /// </summary>
        /// <param name="bleReceived"></param>
        private void ExternComm_evBleDevice(DmCommonClassLibrary.Model.Bluetooth.BleDevice bleReceived)
        {
            // WaitOne with no timeout blocks until the mutex is held. The mutex is released
            // whether or not the JSON parses.
            if(additionnalDevicesSynchro.WaitOne())
            {
                JalnotorBaseData templateData = new JalnotorBaseData();
                // When the JSON fails to parse, nothing is stored and m_strLastTagEntry keeps its
                // old value.
                if(templateData.fromJson(bleReceived.jalnotor_base_object_json))
                {
                    if(inputBleDevices.ContainsKey(bleReceived.MacAdress))
                    {
                        // The template data is updated
                        inputBleDevices[bleReceived.MacAdress].wrap(templateData);
                    }
                    else
                    {
                        // The template data is updated : a new one is created, no stack of past advertising frames.
                        inputBleDevices.Add(bleReceived.MacAdress, new BleDisplayedDevice(templateData));
                    }
                    // The new data arrived is displayed
                    m_strLastTagEntry = bleReceived.MacAdress;
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        /// <summary>
        /// An empty search box clears the filter and shows every stored device again.
        /// </summary>
        private void TbSearch_evTextEmpty(object sender)
        {
            m_strFilterValue = string.Empty;
            updateFromFilter(m_strFilterValue);
        }

        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            m_strFilterValue = strTextValue;
            updateFromFilter(m_strFilterValue);
        }

        public void updateFromFilter(string filter)
        {
            // The visible list is rebuilt from scratch each time. The match is a case-sensitive
            // substring search on each device's CSV text. For example, filter "Temp" keeps a
            // device whose CSV contains "Temp" but not one that only contains "temp".
            BleDevices.Clear();
            foreach (var device in inputBleDevices)
            {
                if (filter.Equals(string.Empty))
                {
                    BleDevices.Add(device.Value);
                }
                else if (device.Value.getFormattedCSV().Contains(filter))
                {
                    BleDevices.Add(device.Value);
                }
            }
        }

        /// <summary>
        /// Action to update the UI if data has been updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ldevices"></param>
        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            // Each reported device either updates its visible row or is stored in inputBleDevices
            // and added as a new row if it passes the filter.
            foreach (var bleReceived in ldevices)
            {
                // Check if the list has the device based on its MAC address
                if (m_bAllTagDisplayed || bleReceived.LocalName.Equals(string.Empty) == false)
                {
                    // The bluetooth device which can be used in the V2
                    BleDevice displayedDevice = bleReceived;
                    // First, a new template data should be created from the received json from argument
                    JalnotorBaseData templateData = new();
                    // The result of fromJson is not checked; a failed parse leaves payload unset,
                    // which skips the formatting branch below.
                    templateData.fromJson(bleReceived.jalnotor_base_object_json);

                    // Lookup if the device is still present or not.
                    bool bNewDevice = false;
                    for (int i = 0; i < BleDevices.Count; i++)
                    {
                        // What if a device still has been added to the devices list?
                        if (BleDevices[i].StrFormattedHexaMacAdress.Equals(displayedDevice.MacAdress))
                        {
                            // The device already exists in the mac address key.
                            BleDevices[i].wrap(templateData);
                            bNewDevice = true;
                            break;
                        }
                    }
                    // Process if the payload is not null
                    if (templateData.payload != null)
                    {
                        // This formatted data will be sent to views
                        displayedDevice.FormattedDataValue = string.Empty;
                        // But discard the RSSI value which is already present into a other field.
                        List<AdvertisingValue> availableData = AdvertisingTools.getAvailableData(templateData);
                        // The values are joined as "name: value unit", separated by "/ ". For
                        // example, Temp 21.5 °C and Hum 40 % give "Temp: 21.5 °C/ Hum: 40 %".
                        foreach (AdvertisingValue data in availableData)
                        {
                            if (!data.StrDataName.Equals(KEY_TAG_TYPE) && !data.StrDataName.Equals(KEY_TAG_TYPE_FR) && !data.StrDataName.Equals(STR_KEY_RSSI))
                            {
                                if (displayedDevice.FormattedDataValue.Equals(string.Empty) == false)
                                {
                                    displayedDevice.FormattedDataValue += "/ ";
                                }
                                displayedDevice.FormattedDataValue += $"{data.StrDataName}: {data.StrDataValue} {data.StrDataUnit}";
                            }
                        }


                        if (bNewDevice == false)
                        {
                            // A new display object replaces any earlier entry under the same MAC
                            // key, so only the latest frame is kept.
                            BleDisplayedDevice displayedTemplate = new BleDisplayedDevice(templateData);
                            displayedTemplate.FormattedDataValue = displayedDevice.FormattedDataValue;
                            inputBleDevices[displayedDevice.MacAdress] = displayedTemplate;
                            if (m_strFilterValue.Equals(string.Empty) == false)
                            {
                                // The filter is tested against the received device's CSV, not the
                                // new template's.
                                if (displayedDevice.getFormattedCSV().Contains(m_strFilterValue))
                                {
                                    BleDevices.Add(displayedTemplate);
                                }
                            }
                            else
                            {
                                BleDevices.Add(displayedTemplate);
                            }
                        }
                        else
                        {
                            // The template is wrapped into the matching row a second time here,
                            // and the row's formatted text is refreshed.
                            for (int i = 0; i < BleDevices.Count; i++)
                            {
                                // What is the device with more frequent update rate in the list?
                                if (BleDevices[i].StrFormattedHexaMacAdress.Equals(displayedDevice.MacAdress))
                                {
                                    BleDevices[i].wrap(templateData);
                                    BleDevices[i].FormattedDataValue = displayedDevice.FormattedDataValue;
                                    break;
                                }
                            }
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Case with BluetoothAdvertisingFlow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="device"></param>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            // A single flow report goes through the same path as a microservice batch.
            List<BleDevice> ldevices = new List<BleDevice>() { device };
            Ble_evReportProgress(sender, ldevices);
        }

        public void EntityViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change in any row is reported as a change of the whole BleDevices property, so
            // bindings on the collection refresh.
            NotifyPropertyChanged("BleDevices");
        }

        private void BleDevices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove actions are handled, to hook or unhook each row's
            // PropertyChanged. Every row must implement INotifyPropertyChanged, or the cast
            // throws.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged -= EntityViewModelPropertyChanged;
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged += EntityViewModelPropertyChanged;
                }
            }
        }

        #region Bouton Trame personnalisée


        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            // Each row button carries its MAC address as a string in Tag; any other sender is
            // ignored.
            if (sender is Button && (sender as Button).Tag is string)
            {
                string strMacAdress = (sender as Button).Tag as string;
                TagBase tagInformation = getTagInformations(strMacAdress);
                
                ExternTagMapItem tagMap = new ExternTagMapItem();
                tagMap.EAssociatedtechno = EnuAvailableTechno.Bluetooth;
                tagMap.StrObjectName = strMacAdress;
                tagMap.OTagInformation = tagInformation;

                // The tag map is registered under the MAC address, with Bluetooth as its
                // technology and a tag body built from the current rows.
                DeviceController.getInstance().addExternalTag(strMacAdress, tagMap);
            }
        }

        private void btnAssociateCustomFrame_Click(object sender, RoutedEventArgs e)
        {
            // The target is reset first, so a click from an unexpected sender leaves no stale
            // address for the dialog callback.
            m_strTargetTagMacAddressForCustom = string.Empty;
            if (sender is Button && (sender as Button).Tag is string)
            {
                string strMacAdress = (sender as Button).Tag as string;
                
                // The address is stored before the modal dialog opens, because
                // CustomFrame_evObjectUpdated reads it from this field.
                m_strTargetTagMacAddressForCustom = strMacAdress;
                BraviRen.Dialog.DialogFactory.getFrameCustomSelect(CustomFrame_evObjectUpdated, 
                                                    m_currentTheme,
                                                    m_owner,
                                                    AppConfiguration.getInstance().CurrentUser.ERole).ShowDialog();
            }
        }

        #endregion

        #region Boutons action sur les lignes du tableau

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // The hexadecimal MAC text is turned into an unsigned 64-bit number, and the launcher
            // gets its decimal text.
            ulong longMacAdress = BleDeviceTools.macAdressHexaToLong((sender as Button).Tag as string);
            launchDownloadMode(longMacAdress.ToString());
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            ulong longMacAdress = BleDeviceTools.macAdressHexaToLong((sender as Button).Tag as string);
            launchConnectMode(longMacAdress.ToString());
        }

        #endregion

        #region Reload liste des dispositifs Bluetooth
        private void BtnBleReload_evPrepareReload(object sender)
        {
            // Only the visible rows are cleared; inputBleDevices is kept, and rows come back as
            // new reports arrive.
            BleDevices.Clear();
            using(NotificationPopup np = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                np.setMessage(Properties.Resources.BtnBleReload_NotifyUser);
                np.notifyUser();
            }
            
        }
        #endregion

        #region Evenements de réception de filtre

        private void M_btnScannerOption_evCircleButtonClick(object sender)
        {
            // The dialog reports back through Event_Update_Scanner_Feature_Options; ShowDialog
            // blocks until it closes.
            LanlaDor.Views.Dialog.DialogSheet.DialogFactory.getInstance().getScannerFeatures(Event_Update_Scanner_Feature_Options, 
                                                            m_owner,
                                                            m_currentTheme).ShowDialog();
        }

        public void Event_Update_Scanner_Feature_Options(object sender, object target)
        {
            if (target is ScannerOptions)
            {
                // Rows are cleared after the option changes, so the list fills again under the new
                // named or all tags rule as reports arrive.
                m_bAllTagDisplayed = (target as ScannerOptions).BDisplayAllTags;
                BleDevices.Clear();
            }
        }

        private void CustomFrame_evObjectUpdated(object sender, object target)
        {
            // A frame configuration sends its buffer, and a plain string is sent as is. Either way
            // the stored address is cleared afterwards, while other result types leave it in
            // place.
            if(target is FrameCustomConfiguration)
            {
                // The association is done between a reference mac address of tag and a frame custom.
                evCustomFrameAssociation?.Invoke(this, m_strTargetTagMacAddressForCustom, (target as FrameCustomConfiguration).buffer);
                m_strTargetTagMacAddressForCustom = string.Empty;
            }
            else if(target is string)
            {
                evCustomFrameAssociation?.Invoke(this, m_strTargetTagMacAddressForCustom, (target as string)!);
                m_strTargetTagMacAddressForCustom = string.Empty;
            }
        }
        #endregion

        #region Souscription / Abonnement evenements dispositifs connectés

        public void subscribeConnection(string hardwareName)
        {
            bool bFound = false;
            MsCommunication? com = MsCommunicationController.getinstance().get(hardwareName);
            // When the name resolves to a Bluetooth microservice, its reports are handled only if
            // startListeningAsync returns true. Otherwise a new advertising flow is created and
            // bound to the reload button.
            if (com is BluetoothMicroservice)
            {
                bleMs = com as BluetoothMicroservice;
                bFound = true;
                if(bleMs.startListeningAsync())
                    bleMs.evReportProgress += Ble_evReportProgress;
            }
            if (!bFound)
            {
                bleFlow = new BluetoothAdvertisingFlow();
                btnBleReload.bind(bleFlow);
                bleFlow.evReportProgress += BleFlow_evReportProgress;
                bleFlow.subscribeConnection(hardwareName);
            }
        }

        /// <summary>
        /// For a microservice, only this control's handler is detached and bleMs stays set. For a
        /// flow, the flow itself is unsubscribed and dropped.
        /// </summary>
        public void unsubscribeConnection()
        {
            if(bleMs != null)
            {
                bleMs.evReportProgress -= Ble_evReportProgress;
            }
            else if (bleFlow != null)
            {
                bleFlow.unsubscribeConnection();
                bleFlow.evReportProgress -= BleFlow_evReportProgress;
                bleFlow = null;
            }
        }

        #endregion

        #region Case à Droite
        // Copie de l'adresse MAC
        private void CopyMacAddress_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when a device row is selected. The copy keeps the data on the clipboard
            // after the application exits, and the popup shows success or the error message either
            // way.
            if (listDisplayBle.SelectedItem is BleDisplayedDevice)
            {
                var selectedTag = listDisplayBle.SelectedItem as BleDisplayedDevice;
                if (selectedTag != null)
                {
                    string strStatus = string.Empty;
                    try
                    {
                        Clipboard.SetDataObject(selectedTag.StrFormattedHexaMacAdress, true);
                        strStatus = Properties.Resources.Generic_Copy;
                    }
                    catch (ExternalException)
                    {
                        strStatus = Properties.Resources.Error_Base_External_Exception_Copy;
                    }
                    catch
                    {
                        strStatus = Properties.Resources.Error_Base_Exception_Copy;
                    }

                    using (NotificationPopup np = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        np.setMessage(strStatus);
                        np.notifyUser();
                    }
                }
            }
        }

        // Copié le nom du produit
        private void CopyTagName_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as copying the MAC address, but copies the device's LocalName.
            if (listDisplayBle.SelectedItem is BleDisplayedDevice)
            {
                var selectedTag = listDisplayBle.SelectedItem as BleDisplayedDevice;
                if (selectedTag != null)
                {
                    string strStatus = string.Empty;
                    try
                    {
                        Clipboard.SetDataObject(selectedTag.LocalName, true);
                        strStatus = Properties.Resources.Generic_Copy;
                    }
                    catch (ExternalException)
                    {
                        strStatus = Properties.Resources.Error_Base_External_Exception_Copy;
                    }
                    catch
                    {
                        strStatus = Properties.Resources.Error_Base_Exception_Copy;
                    }

                    using (NotificationPopup np = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        np.setMessage(strStatus);
                        np.notifyUser();
                    }
                }
            }
        }
        #endregion
    }
}
