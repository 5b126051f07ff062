/*
 * Shows Bluetooth LE advertisements as a searchable, exportable list in a WPF user control.
 * Devices arrive either from a Bluetooth microservice found by hardware name or, if none is
 * registered under that name, from the control's own advertising flow. Both sources end in
 * Ble_evReportProgress, which parses each device's JSON into a row, appends it to the full list
 * and, if it matches the search text, to the displayed list. The search box rebuilds the displayed
 * list from the full list, while clear and reload empty both lists under a shared mutex. Export
 * writes a snapshot of the displayed list as CSV, and column visibility is toggled by zeroing
 * widths and restoring the widths recorded at start-up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Factory;
using LanlaDor.Model.JalnotorTag;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using WinForms = System.Windows.Forms;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Interaction logic for UcReadConsoleBle.xaml
    /// </summary>
    public partial class UcReadConsoleBle : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IConnectable
    {
        //--------------------------------------------------------------------------------------------------
        // ATTRIBUTES
        //--------------------------------------------------------------------------------------------------

        private bool    m_bIsComponentPinned;
        /// <summary>
        /// BLE Microservice
        /// </summary>
        private BluetoothMicroservice bleMs;

        /// <summary>
        /// Owner window
        /// </summary>
        private Window? m_owner;

        /// <summary>
        /// Display on window
        /// </summary>
        public ObservableCollection<BleDisplayedDevice> BleDevicesDisplayed { get; private set; }
        /// <summary>
        /// Synchro to get the devices discover via bluetooth
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();

        /// <summary>
        /// Bluetooth Flow
        /// </summary>
        private BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();
        /// <summary>
        /// BLE Reload button
        /// </summary>
        private BluetoothReloadCircleButton btnReloeadBluetooth = new BluetoothReloadCircleButton();

        /// <summary>
        /// GridView: Col and default Width
        /// </summary>
        private Dictionary<object, double> m_dicColDefaultWidth = new Dictionary<object, double>();

        /// <summary>
        /// Device list full
        /// </summary>
        public ObservableCollection<BleDisplayedDevice> m_BleDevicesFull = new ObservableCollection<BleDisplayedDevice>();

        /// <summary>
        /// Event on unpin
        /// </summary>
        public event PinApplicationEventHandler? evUnpinApplication;

        /// <summary>
        /// The owner window is optional and is stored only after all components are set up.
        /// </summary>
        public UcReadConsoleBle(Window? parent = null)
        {
            // InitializeComponent must run first because the next two calls use the XAML elements
            // it creates. localizeComponents subscribes handlers and records column widths, so it
            // must run once only.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            this.m_owner = parent;
        }

        /// <summary>
        /// Export the console content in csv file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool exportConsoleIntoCsvFile(string filename)
        {
            // Build csv info
            // Get safe array
            var lDataCopy = new List<BleDisplayedDevice>();
            // WaitOne with no timeout blocks until the mutex is free. The displayed list is copied
            // while the mutex is held, and the file is written afterwards without it.
            if (this.additionnalDevicesSynchro.WaitOne())
            {
                // The displayed list is copied rather than the full list, so the export holds only
                // the rows that match the current search.
                lDataCopy = this.BleDevicesDisplayed.ToList();
                this.additionnalDevicesSynchro.ReleaseMutex();
            }
            
            List<string> lCsvLine = new List<string>();
            foreach (var device in lDataCopy)
            {
                // Each row gives one line and no header line is written. An empty console produces
                // an empty file, and an existing file is overwritten.
                lCsvLine.Add(device.getFormattedCSV());
            }

            // I/O and access-rights failures give false. Any other exception propagates to the
            // caller.
            try
            {
                File.WriteAllLines(filename, lCsvLine);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Init the internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Both lists are replaced before any handler is attached. Setting DataContext to this
            // lets the XAML bindings resolve BleDevicesDisplayed.
            this.BleDevicesDisplayed = new ObservableCollection<BleDisplayedDevice>();
            this.m_BleDevicesFull = new ObservableCollection<BleDisplayedDevice>();
            this.DataContext = this;

            this.wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.TVMonitor);
            this.btnExportCsv.setPictogram(SyvoMex.Icons.SegeoPictogram.Save);
            this.btnClearConsole.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            this.btnFilter.setPictogram(SyvoMex.Icons.SegeoPictogram.Filter);

            // Reload binding
            this.btnReloeadBluetooth.bind(this.bleFlow);
            this.btnReloeadBluetooth.evPrepareReload += BtnReloeadBluetooth_evPrepareReload;
            this.sectionLivedata.addFeatures(this.btnReloeadBluetooth.ButtonReload);

            this.wTitle.evUnpin += WTitle_evUnpin;
            // The user's configured theme is applied at creation, so the control is themed before
            // it is first shown.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Localize all components
        /// </summary>
        public void localizeComponents()
        {
            // Widget title
            this.wTitle.setTitle(Properties.Resources.UcReadConsole_Title);
            this.sectionLivedata.setSectionName(Properties.Resources.UcReadConsole_SectionLiveData);
            this.btnExportCsv.setTooltipTitle(Properties.Resources.UcReadConsole_btnExportCsv);
            this.btnExportCsv.setTooltipExplanation(Properties.Resources.UcReadConsole_btnExportCsv_Explanation);
            this.btnClearConsole.setTooltipTitle(Properties.Resources.UcReadConsole_btnClearConsole);
            this.btnClearConsole.setTooltipExplanation(Properties.Resources.UcReadConsole_btnClearConsole_Explanation);
            this.btnFilter.setTooltipTitle(Properties.Resources.UcReadConsole_btnFilter);
            this.btnFilter.setTooltipExplanation(Properties.Resources.UcReadConsole_btnFilter_Explanation);
            this.tbSearch.setPlaceholderValue(Properties.Resources.UcReadConsole_tbSearch);

            this.tbSearch.evTextChange  += TbSearch_evTextChange;
            this.tbSearch.evTextEmpty   += TbSearch_evTextEmpty;

            this.btnExportCsv.evCircleButtonClick   += BtnExportCsv_evCircleButtonClick;
            this.btnClearConsole.evCircleButtonClick+= BtnClearConsole_evCircleButtonClick;
            this.btnFilter.evCircleButtonClick      += BtnFilter_evCircleButtonClick;

            // Default widths are keyed by the header object. Item_Click uses them to bring a
            // hidden column back to its original width. Dictionary.Add throws on a repeated
            // header, so headers must be distinct.
            foreach (GridViewColumn col in this.listDisplayGridview.Columns)
            {
                this.m_dicColDefaultWidth.Add(col.Header, col.Width);
            }
        }
        
        /// <summary>
        /// Update usertheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // The buttons and search box get the component theme through this overload first, then
            // the main theme below.
            this.updateUserTheme(theme.component);

            this.btnExportCsv.updateUserTheme(theme.main);
            this.btnClearConsole.updateUserTheme(theme.main);
            this.btnFilter.updateUserTheme(theme.main);
            this.btnReloeadBluetooth.updateUserTheme(theme.main);
            this.tbSearch.updateUserTheme(theme.main);
            
        }
        /// <summary>
        /// Update usertheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            this.gridBackground.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

            this.wTitle.updateUserTheme(uitheme);
            this.sectionLivedata.updateUserTheme(uitheme);
            this.btnExportCsv.updateUserTheme(uitheme);
            this.btnClearConsole.updateUserTheme(uitheme);
            this.btnFilter.updateUserTheme(uitheme);
            this.btnReloeadBluetooth.updateUserTheme(uitheme);
            this.tbSearch.updateUserTheme(uitheme);
        }

        #region [Buttons]

        /// <summary>
        /// Runs before a reload. Both lists are emptied under the mutex, then an information popup
        /// is shown and disposed.
        /// </summary>
        private void BtnReloeadBluetooth_evPrepareReload(object sender)
        {
            // Clear console
            if (this.additionnalDevicesSynchro.WaitOne())
            {
                this.m_BleDevicesFull.Clear();
                this.BleDevicesDisplayed.Clear();
                this.additionnalDevicesSynchro.ReleaseMutex();
            }

            // Notify user
            using (NotificationPopup notificationPopup = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                notificationPopup.setMessage(LanlaDor.Properties.Resources.BtnBleReload_NotifyUser);
                notificationPopup.notifyUser();
            }
        }

        private void BtnExportCsv_evCircleButtonClick(object sender)
        {
            // Export runs only when the user confirms the dialog with OK. Cancelling leaves
            // everything unchanged.
            WinForms.SaveFileDialog saveFileDialog = new WinForms.SaveFileDialog();
            saveFileDialog.Filter = "CSV Files | *.csv";
            saveFileDialog.Title = Properties.Resources.UcReadConsole_btnExportCsv_Explanation;
            if (WinForms.DialogResult.OK == saveFileDialog.ShowDialog())
            {
                // Export
                this.exportConsoleIntoCsvFile(saveFileDialog.FileName);
            }
        }
        private void BtnClearConsole_evCircleButtonClick(object sender)
        {
            // Both lists are emptied, but the search text stays, so later rows are still filtered
            // by it.
            if (this.additionnalDevicesSynchro.WaitOne())
            {
                this.m_BleDevicesFull.Clear();
                this.BleDevicesDisplayed.Clear();
                this.additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        private void BtnFilter_evCircleButtonClick(object sender)
        {
            // A new context menu is built on every click, so its check marks always match the
            // current column widths.
            int indexCol = 0;
            ContextMenu cm = new ContextMenu();

            foreach (GridViewColumn col in this.listDisplayGridview.Columns)
            {
                // A column counts as visible if its width is positive or NaN, which WPF uses for
                // auto width. Double.Equals is used because NaN == NaN is false, while
                // NaN.Equals(NaN) is true.
                MenuItem item = new MenuItem
                {
                    Header = col.Header,
                    IsCheckable = true,
                    IsChecked = (col.Width > 0 || col.Width.Equals(Double.NaN))
                };
                item.Click += new RoutedEventHandler(Item_Click);
                cm.Items.Add(item);
                indexCol++;
            }

            this.btnFilter.ContextMenu = cm;
            this.btnFilter.ContextMenu.IsOpen = true;
        }
        private void Item_Click(object sender, RoutedEventArgs e)
        {
            // The first column whose header equals the clicked item's header is toggled. A zero
            // width is restored to the recorded default, or to 150 if none was recorded. Any other
            // width becomes 0. Example: an auto-width column (NaN) is hidden to 0, then a second
            // click restores NaN.
            if (sender is MenuItem item)
            {
                var objDataHeader = item.Header;
                foreach (GridViewColumn col in this.listDisplayGridview.Columns)
                {
                    if (col.Header.Equals(objDataHeader))
                    {
                        if (0 == col.Width)
                        {
                            double defaultWidth = 150;
                            if (this.m_dicColDefaultWidth.ContainsKey(col.Header))
                                col.Width = this.m_dicColDefaultWidth[col.Header];
                            else
                                col.Width = defaultWidth;
                        }
                        else
                        {
                            col.Width = 0;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unpin the widget
        /// </summary>
        private void WTitle_evUnpin(object sender)
        {
            // Unpin
            this.evUnpinApplication?.Invoke(
                this, "", ReadWriteFactory.STR_KEY_CONSOLE, null);
        }
        #endregion [Buttons]

        #region [Textbox]
        /// <summary>
        /// The displayed list is rebuilt from the full list using an ordinal, case-sensitive
        /// substring match on each row's CSV line. Example: "ab" matches "xabc" but not "xABc".
        /// </summary>
        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            this.BleDevicesDisplayed.Clear();
            foreach (var item in this.m_BleDevicesFull.Where((item) =>
                     { return item.getFormattedCSV().Contains(strTextValue); } ).ToList())
            {
                this.BleDevicesDisplayed.Add(item);
            }
        }

        /// <summary>
        /// Clearing the search shows every row again, in arrival order.
        /// </summary>
        private void TbSearch_evTextEmpty(object sender)
        {
            this.BleDevicesDisplayed.Clear();
            foreach (var item in this.m_BleDevicesFull)
            {
                this.BleDevicesDisplayed.Add(item);
            }
        }
        #endregion [Textbox]

        #region [IPinnable]

        /// <summary>
        /// Pin state is only stored and returned here. Nothing else in this control reads it.
        /// </summary>
        public bool isComponentPinned()
        {
            return this.m_bIsComponentPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            this.m_bIsComponentPinned = bPinState;
        }

        #endregion [IPinnable]

        #region [IConnectable]

        /// <summary>
        /// The microservice path is taken whenever the registered object is a
        /// BluetoothMicroservice, even if startListeningAsync returns false. In that case no
        /// handler is attached and the fallback flow is not used either. A null lookup result fails
        /// the type test, so the flow path is used.
        /// </summary>
        public void subscribeConnection(string hardwareName)
        {
            bool ismicroservicesAvalaible = false;

            // Search microservice
            MsCommunication ms = MsCommunicationController.getinstance().get(hardwareName);
            if (ms is BluetoothMicroservice)
            {
                this.bleMs = ms as BluetoothMicroservice;
                ismicroservicesAvalaible = true;

                if (this.bleMs.startListeningAsync())
                {
                    this.bleMs.evReportProgress += Ble_evReportProgress;
                }
            }

            // Connect with bluetooth flow directly
            if (!ismicroservicesAvalaible)
            {
                // Replaces the flow created at construction, and the reload button is bound to the
                // new instance.
                this.bleFlow = new BluetoothAdvertisingFlow();
                // The handler is attached before subscribing, so reports raised once the
                // subscription starts reach Ble_evReportProgress.
                this.btnReloeadBluetooth.bind(this.bleFlow);
                this.bleFlow.evReportProgress += BleFlow_evReportProgress;
                this.bleFlow.subscribeConnection(hardwareName);
            }
        }
        public void unsubscribeConnection()
        {
            // When a microservice was used, only the handler is detached (the microservice keeps
            // listening for its other clients) and it is forgotten; the flow is left as it is and
            // the method returns early.
            if (this.bleMs != null)
            {
                this.bleMs.evReportProgress -= Ble_evReportProgress;
                this.bleMs = null;
                return;
            }

            // The flow is unsubscribed and its handler detached before the reference is cleared. A
            // later subscribeConnection then creates a new flow.
            if (this.bleFlow != null)
            {
                this.bleFlow.unsubscribeConnection();
                this.bleFlow.evReportProgress -= BleFlow_evReportProgress;
                this.bleFlow = null;
            }
        }

        /// <summary>
        /// Every reported device adds a new row, so a device reported twice appears twice. Devices
        /// whose JSON fails to parse are skipped without notice.
        /// </summary>
        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            foreach (var bleDevice in ldevices)
            {
                JalnotorBaseData baseData = new JalnotorBaseData();
                string strFormattedDataValues = string.Empty;

                // JSon serialized info to jalnotor object
                if (baseData.fromJson(bleDevice.jalnotor_base_object_json))
                {
                    BleDisplayedDevice item = new BleDisplayedDevice(baseData);
                    // Advertised values are joined as "value unit" pieces separated by "/ ".
                    // Example: values 12 V and 3 A give "12 V/ 3 A", and no values give an empty
                    // string.
                    foreach (var advValue in JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getAvailableData(baseData))
                    {
                        if (!strFormattedDataValues.Equals(string.Empty))
                            strFormattedDataValues += "/ ";

                        strFormattedDataValues += advValue.StrDataValue + " " + advValue.StrDataUnit;
                    }

                    item.FormattedDataValue = strFormattedDataValues;

                    // Every parsed row goes into the full list, so a later change of search text
                    // can still show it.
                    this.m_BleDevicesFull.Add(item);

                    // New rows are filtered by the same substring rule as TbSearch_evTextChange,
                    // so the display stays consistent with the current search.
                    if (this.tbSearch.isTextEmpty())
                    {
                        this.BleDevicesDisplayed.Add(item);
                    }
                    else if (item.getFormattedCSV().Contains(this.tbSearch.getValue()))
                    {
                        this.BleDevicesDisplayed.Add(item);
                    }
                }
            }
        }
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            // The single device from the flow is wrapped in a list, so both sources share one
            // parsing and filtering path.
            List<BleDevice> ldevices = new List<BleDevice>(){ device };
            this.Ble_evReportProgress(sender, ldevices);
        }


        #endregion [IConnectable]
    }
}
