/*
 * Shows the live history of one Bluetooth tag's advertised value in a WPF control.
 * subscribeConnection registers with the Bluetooth service and starts a background worker that
 * polls the results for that subscription and reports each device whose MAC text equals the tag
 * id. The worker's progress handler passes each device to updateInformation, which updates the
 * statistics, the main text, the timeline, a bar chart of recent values and the statistic labels.
 * unsubscribeConnection cancels both the subscription and the worker. Picking another advertised
 * key from the button menu resets the chart and timeline.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Service;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Factory;
using LanlaDor.Error;
using LanlaDor.Model.JalnotorTags.Bluetooth;
using LanlaDor.Model.Mathematics;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using ScottPlot;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware.Tags
{
    public partial class UcTagHistory : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IConnectable
    {
        #region Constants
        /// <summary>
        /// Number of bars in the history chart, and so the size of m_xs, m_ys and the most entries
        /// m_lChartValues keeps.
        /// </summary>
        private const int MAX_HISTORY_CHART = 10;
        #endregion

        #region Pinnable Component
        ///<summary> Attribut d'etat permettant de savoir si la fenetre est fixe dans l'interface ou non </summary>
        private bool m_bIsPinned = false;
        /// <summary> Evenement appeler pour desepingler l'application </summary>
        public event PinApplicationEventHandler? evUnpinApplication = null;
        #endregion

        #region Custom Attribute
        /// <summary>
        /// MAC address text that incoming devices are compared to; set by subscribeConnection.
        /// </summary>
        private string m_strTagId = string.Empty;
        /// <summary>
        /// Id returned by asyncSubscribe; used to poll results and to unsubscribe.
        /// </summary>
        private uint m_uiBleConnectId = 0;

        /// <summary>
        /// Guards lDevicesUpdate and the polling of results, so the worker and
        /// ExternComm_evBleDevice do not run their guarded steps at the same time.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();
        private List<BleDevice> lDevicesUpdate = new List<BleDevice>();
        private BackgroundWorker workerAsyncBleUpdate = new BackgroundWorker();

        /// <summary>
        /// ScottPlot's DataGen.Consecutive(10, 1, 0) gives the bar positions 0 to 9, one per
        /// history slot.
        /// </summary>
        double[] m_xs = DataGen.Consecutive(MAX_HISTORY_CHART, 1, 0);
        /// <summary>
        /// Bar heights; slot 0 holds the newest value. Slots not yet filled stay at zero.
        /// </summary>
        double[] m_ys = new double[MAX_HISTORY_CHART];
        /// <summary>
        /// Recent values, newest first, capped at MAX_HISTORY_CHART.
        /// </summary>
        List<double> m_lChartValues = new List<double>();

        private BleStatisticsData stats = new BleStatisticsData();
        /// <summary>
        /// Advertising key whose values are displayed; defaults to the RSSI key in
        /// initializeInternalComponents.
        /// </summary>
        private String m_strKeyDisplayed = String.Empty;

        /// <summary>
        /// Theme applied to statistic labels created later; replaced by updateUserTheme.
        /// </summary>
        private UITheme m_uitheme = (new UserTheme()).component;
        #endregion

        #region Constructor
        public UcTagHistory()
        {
            // Must run first, since the later steps use the named controls it creates.
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region Public Method
        public void subscribeConnection(string _strTagName)
        {
            /* Get the communication service to ask for device update */
            BluetoothService cExternalComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);
            // With no Bluetooth service, no worker starts, but the tag id is still stored.
            if (cExternalComm != null)
            {
                try
                {
                    m_uiBleConnectId = cExternalComm.asyncSubscribe();

                    // A new worker on each subscription; the previous one detaches its own
                    // handlers when it completes.
                    workerAsyncBleUpdate = new BackgroundWorker();
                    this.workerAsyncBleUpdate.WorkerSupportsCancellation = true;
                    this.workerAsyncBleUpdate.WorkerReportsProgress = true;
                    this.workerAsyncBleUpdate.DoWork += new DoWorkEventHandler(this.WorkerAsyncBleUpdate_DoWork);
                    this.workerAsyncBleUpdate.ProgressChanged += new ProgressChangedEventHandler(this.WorkerAsyncBleUpdate_ProgressChanged);
                    this.workerAsyncBleUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WorkerAsyncBleUpdate_RunWorkerCompleted);
                    this.workerAsyncBleUpdate.RunWorkerAsync();
                }
                catch (Exception e)
                {
                    // Errors from subscribing or starting the worker are shown in an error dialog
                    // rather than passed to the caller.
                    WizardFactory.getInstance().getErrorDisplay(new BaseError(e), null).ShowDialog();
                }
            }
            m_strTagId = _strTagName;
        }

        public void unsubscribeConnection()
        {
            /* Get the communication service to ask for device update */
            BluetoothService cExternalComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);
            if (cExternalComm != null)
            {
                cExternalComm.asyncUnsubscribe(m_uiBleConnectId);
            }
            // The field can be null once a worker has completed, hence the null-conditional check.
            if (workerAsyncBleUpdate?.IsBusy == true)
            {
                // Only requests cancellation; the loop in WorkerAsyncBleUpdate_DoWork exits after
                // its current pass.
                workerAsyncBleUpdate.CancelAsync();
            }
        }

        public void updateInformation(BleDevice ble)
        {
            // Statistics are updated even when the displayed key has no value in this device.
            stats.update(ble);
            AdvertisingValue? value = stats.getValue(m_strKeyDisplayed);
            if (value != null)
            {
                wTitle.setSubtitle(m_strKeyDisplayed);
                tbMainInformation.Text = $"{value.StrDataValue} {value.StrDataUnit}";

                timeline.addValue(value.DValue);

                // Example: values 5, 7 and 9 arriving in that order give [9, 7, 5], so the bar at
                // x = 0 is 9. The eleventh value pushes the oldest one out at index 10.
                m_lChartValues.Insert(0, value.DValue);
                if (m_lChartValues.Count > MAX_HISTORY_CHART)
                {
                    m_lChartValues.RemoveAt(MAX_HISTORY_CHART);
                }
                // Copies into the same array; slots past Count keep their earlier values.
                for (int i = 0; i < m_lChartValues.Count; i++)
                {
                    m_ys[i] = m_lChartValues[i];
                }
                scottPlotBarGraph.plt.Clear();
                scottPlotBarGraph.plt.PlotBar(m_xs, m_ys);
                scottPlotBarGraph.plt.Legend();
                scottPlotBarGraph.Render();

                // Relabels or adds the four statistic rows, each formatted with two decimals, for
                // example 3.14159 shown as "3.14".
                StatisticItem item = stats.getStatistics(m_strKeyDisplayed);
                addAdditionnalIndormations(LanlaDor.Properties.Resources.UcTagHistory_MinValue, item.DMinValue.ToString("0.00"));
                addAdditionnalIndormations(LanlaDor.Properties.Resources.UcTagHistory_MaxValue, item.DMaxValue.ToString("0.00"));
                addAdditionnalIndormations(LanlaDor.Properties.Resources.UcTagHistory_Average, item.DAverage.ToString("0.00"));
                addAdditionnalIndormations(LanlaDor.Properties.Resources.UcTagHistory_Stdev, item.DStdev.ToString("0.00"));
            }
        }

        public void addAdditionnalIndormations(string _strDisplayLabel, string _strInformationValue)
        {
            // Updates the first LabelizedLabel whose display label contains the given text;
            // otherwise adds a new themed label, so repeated calls keep one row per statistic.
            bool bIsFind = false;
            foreach (UserControl item in stackedStatistics.Children)
            {
                if (item is LabelizedLabel && (item as LabelizedLabel).getDisplayLabel().Contains(_strDisplayLabel))
                {
                    (item as LabelizedLabel).setValue(_strInformationValue);
                    bIsFind = true;
                    break;
                }
            }
            if (!bIsFind)
            {
                LabelizedLabel label = new LabelizedLabel();
                label.updateUserTheme(m_uitheme);
                label.setDisplayLabel(_strDisplayLabel);
                label.setValue(_strInformationValue);
                stackedStatistics.Children.Add(label);
            }
        }
        #endregion

        #region User Theme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Keeps a copy so labels built afterwards by addAdditionnalIndormations get the
            // current theme.
            m_uitheme = new UITheme(uitheme);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            tbMainInformation.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnSelectData.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            sectionLastRecords.updateUserTheme(uitheme);
            sectionMeasurementHistory.updateUserTheme(uitheme);
            sectionStatistics.updateUserTheme(uitheme);
            timeline.updateUserTheme(uitheme);
        }
        #endregion

        #region Generic User Interface Method
        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SegeoPictogram.History);
            wTitle.evUnpin += WTitle_evUnpin;
            // The RSSI key is displayed until the user picks another key.
            m_strKeyDisplayed = AdvertisingTools.getKeyRssi();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(LanlaDor.Properties.Resources.UcTagHistory_Title);

            sectionLastRecords.setSectionName(LanlaDor.Properties.Resources.UcTagHistory_lblLastRecords);
            sectionMeasurementHistory.setSectionName(LanlaDor.Properties.Resources.UcTagHistory_lblMeasurementHistory);
            sectionStatistics.setSectionName(LanlaDor.Properties.Resources.UcTagHistory_lblstatistics);
        }
        #endregion

        #region Pinnable Window
        public bool isComponentPinned()
        {
            return m_bIsPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }
        #endregion

        #region Event
        /// <summary> Evenemnt permettant de desepingler l'application </summary>
        private void WTitle_evUnpin(object sender)
        {
            // Stops the subscription and the worker before the control is handed back by the unpin
            // event.
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, string.Empty, TagsFactory.STR_KEY_TAG_HISTORY!, null);
        }

        private void ExternComm_evBleDevice(BleDevice bleReceived)
        {
            // WaitOne without a timeout blocks until the mutex is free, then the device is queued
            // only if its MAC text equals the tag id.
            if (additionnalDevicesSynchro.WaitOne())
            {
                if (bleReceived.MacAdress.ToString().Equals(m_strTagId))
                {
                    lDevicesUpdate.Add(bleReceived);
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        private void WorkerAsyncBleUpdate_DoWork(Object? sender, DoWorkEventArgs e)
        {
            // Polls continuously until cancelled; each pass takes the mutex, fetches the latest
            // results for this subscription and reports only the matching devices.
            BackgroundWorker worker = (BackgroundWorker)sender;
            do
            {
                /* Récupération du socket de connection permettant de récupérer des informations */
                BluetoothService cExternalComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);
                if (cExternalComm != null)
                {
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        List<BleDevice> lduplicate = cExternalComm.getLastResultAync(m_uiBleConnectId);
                        foreach (BleDevice item in lduplicate)
                        {
                            if (item.MacAdress.ToString().Equals(m_strTagId))
                            {
                                // ReportProgress hands the device to
                                // WorkerAsyncBleUpdate_ProgressChanged, which runs
                                // updateInformation, so this thread does not touch the controls
                                // itself.
                                worker.ReportProgress(0, item);
                            }
                        }
                        // Released on the same thread that acquired it, as a Mutex requires.
                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                }

                /* Condition de sortie pour le worker */
                if (worker.CancellationPending)
                {
                    // Setting e.Cancel ends the loop and marks the run as cancelled.
                    e.Cancel = true;
                }
            }
            while (!e.Cancel);
        }
        #endregion

        #region Worker Event
        /// <summary>
        /// Ignores any progress state that is not a BleDevice.
        /// </summary>
        private void WorkerAsyncBleUpdate_ProgressChanged(Object? sender, ProgressChangedEventArgs e)
        {
            /* récupération des informations ble a afficher */
            if (e.UserState is BleDevice)
            {
                /* Convertion de l'advertising pour avoir une représentation graphique du message */
                BleDevice device = e.UserState as BleDevice;

                updateInformation(device);
            }
        }

        /// <summary>
        /// Removes this control's handlers so the finished worker keeps no references to them.
        /// </summary>
        private void WorkerAsyncBleUpdate_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            worker.DoWork -= new DoWorkEventHandler(this.WorkerAsyncBleUpdate_DoWork);
            worker.ProgressChanged -= new ProgressChangedEventHandler(this.WorkerAsyncBleUpdate_ProgressChanged);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.WorkerAsyncBleUpdate_RunWorkerCompleted);
            // The field, when it still holds this worker, is null until subscribeConnection
            // creates a new one.
            if (workerAsyncBleUpdate == worker)
            {
                // Nulling only when the field still holds this worker leaves a newer worker from a
                // later subscribeConnection untouched.
                workerAsyncBleUpdate = null;
            }
        }
        #endregion

        #region Link to Interface
        private void btnSelectData_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Rebuilds the menu on each click from the keys the statistics currently know; the
            // displayed key is shown checked.
            ContextMenu cCmd = new ContextMenu();
            foreach (String key in stats.getAvailableKeys())
            {
                MenuItem item = new MenuItem();
                item.Header = key;
                item.IsCheckable = true;
                item.IsChecked = (m_strKeyDisplayed.Equals(key)) ? true : false;
                item.Click += Item_Click;
                cCmd.Items.Add(item);
            }
            this.btnSelectData.ContextMenu = cCmd;
            this.btnSelectData.ContextMenu.IsOpen = true;
        }

        private void Item_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // The menu header is the key text set in btnSelectData_Click.
                String strKeyNotify = (sender as MenuItem)!.Header as string;
                m_strKeyDisplayed = strKeyNotify;
                // Resets all chart state so values of the previous key are not mixed with the new
                // one; the next updateInformation call starts a fresh history.
                m_xs = DataGen.Consecutive(MAX_HISTORY_CHART, 1, 0);
                m_ys = new double[MAX_HISTORY_CHART];
                m_lChartValues.Clear();
                timeline.clearValues();
                scottPlotBarGraph.plt.Clear();
                scottPlotBarGraph.Render();
            }
        }

        #endregion
    }
}
