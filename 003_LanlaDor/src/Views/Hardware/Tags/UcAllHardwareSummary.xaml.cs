/*
 * Keeps one UcTagSummary per MAC address string in a dictionary, mirrored in an allowed-address
 * list and in the stackedWidget panel, and keeps a Bluetooth subscription open while at least one
 * summary exists. Adding a summary opens the subscription and starts a BackgroundWorker that keeps
 * pulling the latest results for the subscription id and reports each device through
 * ReportProgress. The progress handler then updates the matching summary. Removing the last
 * summary, clearing, or disposing unsubscribes and cancels the worker. A child's unpin event leads
 * back to removeTagFromSummary, and theme changes are stored and pushed to each themed child.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace LanlaDor.Views.Hardware.Tags
{
    /// <summary>
    /// Interaction logic for UcAllHardwareSummary.xaml
    /// </summary>
    public partial class UcAllHardwareSummary : UserControl, IUserControlBase, IUserTheme, IDisposable
    {
        /// <summary>
        /// Used as both MinWidth and MaxWidth of each summary, so every summary is exactly 300
        /// wide.
        /// </summary>
        private const int I_SUMMARY_MAX_WIDTH = 300;
        public int Count { get { return m_SummaryControls.Count; } }

        /// <summary>
        /// The key is the MAC address string. Dictionary.Add throws on a duplicate key, and the
        /// string overload of addTagSummary relies on that to reject a second summary for the same
        /// address.
        /// </summary>
        private Dictionary<String, UcTagSummary> m_SummaryControls = new Dictionary<String, UcTagSummary>();

        /// <summary>
        /// Holds the id returned by asyncSubscribe. The worker reads it on each pass, so a running
        /// worker picks up the new id after a resubscribe.
        /// </summary>
        UInt32 m_uiBleConnectId;

        /// <summary>
        /// True between a successful asyncSubscribe and unsubscribeCommunication. It makes both
        /// calls return at once when repeated, so Dispose can unsubscribe and then clear without
        /// unsubscribing twice.
        /// </summary>
        Boolean m_bCommunicationIsopen = false;


        /// <summary>
        /// Held by the worker while it drains and reports one batch of results, and by
        /// ExternComm_evBleDevice while it appends to lDevicesUpdate. WaitOne has no timeout, so
        /// each side waits until the other releases it.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();
        private List<BleDevice> lDevicesUpdate = new List<BleDevice>();
        /// <summary>
        /// Holds the same addresses as the dictionary keys and is kept in step by add, remove and
        /// clear. ExternComm_evBleDevice filters incoming devices against it.
        /// </summary>
        private List<String> m_lAllowedDevices = new List<String>();
        private BackgroundWorker workerAsyncBleUpdate = new BackgroundWorker();


        UITheme m_currentTheme = new UITheme();

        public UcAllHardwareSummary()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        #region IUserControlBase members

        public void initializeInternalComponents() {
            updateUserTheme(LanlaDor.Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents() {
            
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Stored as a copy so that summaries added later by addTagSummary receive the current
            // theme.
            m_currentTheme = new UITheme(uitheme);

            foreach (UIElement ctrl in stackedWidget.Children)
            {
                if (ctrl is IUserTheme)
                {
                    (ctrl as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        #endregion

        #region Communication 

        private void subscribeCommunication()
        {
            #region Sanity Check
            // Prevents a second subscription id and a second worker while one is already open.
            if (m_bCommunicationIsopen)
                return;
            #endregion

            BluetoothService externComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);
            // With no Bluetooth service the flag stays false, so the next add tries to subscribe
            // again.
            if (externComm != null)
            {
                try
                {
                    m_uiBleConnectId = externComm.asyncSubscribe();
                    // A new worker is created when none is running or the running one is
                    // cancelled, so one active polling loop reads the subscription. A cancelled
                    // worker still finishing its last pass is left to end on its own.
                    if (workerAsyncBleUpdate == null || !workerAsyncBleUpdate.IsBusy || workerAsyncBleUpdate.CancellationPending)
                    {
                        workerAsyncBleUpdate = new BackgroundWorker();
                        workerAsyncBleUpdate.WorkerSupportsCancellation = true;
                        workerAsyncBleUpdate.WorkerReportsProgress = true;
                        workerAsyncBleUpdate.DoWork += WorkerAsyncBleUpdate_DoWork;
                        workerAsyncBleUpdate.ProgressChanged += WorkerAsyncBleUpdate_ProgressChanged;
                        workerAsyncBleUpdate.RunWorkerCompleted += WorkerAsyncBleUpdate_RunWorkerCompleted;
                        workerAsyncBleUpdate.RunWorkerAsync();
                    }

                    m_bCommunicationIsopen = true;
                }
                catch (Exception e)
                {
                    // On failure the flag is left false and the error is shown in a modal dialog
                    // on the calling thread.
                    WizardFactory.getInstance().getErrorDisplay(new LanlaDor.Error.BaseError(e), null).ShowDialog();
                }
            }
        }

        private void unsubscribeCommunication()
        {
            #region Sanity Check
            if (!m_bCommunicationIsopen)
                return;
            #endregion

            BluetoothService externComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);
            if (externComm != null)
            {
                // Ends the subscription first. The worker may still finish one more poll with the
                // old id before it sees the cancel.
                externComm.asyncUnsubscribe(m_uiBleConnectId);
            }

            // CancelAsync only sets CancellationPending, so the loop in DoWork ends after its
            // current pass.
            if (workerAsyncBleUpdate != null && workerAsyncBleUpdate.IsBusy)
                workerAsyncBleUpdate.CancelAsync();

            m_bCommunicationIsopen = false;
        }

        #endregion
        #region Management methods

        /// <summary>
        /// Creates an empty summary for an address that has no device data yet. A duplicate address
        /// makes Dictionary.Add throw before the allowed list and panel are touched, so nothing is
        /// added twice and the error is only logged.
        /// </summary>
        public void addTagSummary(String keyMacAdress) {
            try
            {
                UcTagSummary ctrl = new UcTagSummary();
                ctrl.HorizontalAlignment = HorizontalAlignment.Center;
                ctrl.VerticalAlignment = VerticalAlignment.Top;
                ctrl.updateUserTheme(m_currentTheme);
                ctrl.MaxWidth = I_SUMMARY_MAX_WIDTH;
                ctrl.MinWidth = I_SUMMARY_MAX_WIDTH;
                ctrl.evUnpinSummary += Summary_evUnpinSummary;
                ctrl.StrMacAdress = keyMacAdress;
                m_SummaryControls.Add(keyMacAdress, ctrl);
                m_lAllowedDevices.Add(keyMacAdress);
                stackedWidget.Children.Add(ctrl);

            }
            catch
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Mac adress is always instancied in UcAllHardwareSummary : " + keyMacAdress, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.COMMUNICATION));
            }


            // Reached even after a duplicate is rejected; subscribeCommunication returns at once
            // if the subscription is already open.
            if (m_SummaryControls.Count > 0)
            {
                subscribeCommunication();
            }
        }

        /// <summary>
        /// Updates the summary for a known address or creates one filled from the device, so
        /// calling it again with the same device does not throw.
        /// </summary>
        public void addTagSummary(BleDevice device) {
            if (m_SummaryControls.ContainsKey(device.MacAdress.ToString()))
            {
                m_SummaryControls[device.MacAdress.ToString()].update(device);
            }
            else
            {
                UcTagSummary ctrl = new UcTagSummary();
                ctrl.HorizontalAlignment = HorizontalAlignment.Center;
                ctrl.VerticalAlignment = VerticalAlignment.Top;
                ctrl.updateUserTheme(m_currentTheme);
                ctrl.MaxWidth = I_SUMMARY_MAX_WIDTH;
                ctrl.MinWidth = I_SUMMARY_MAX_WIDTH;
                ctrl.evUnpinSummary += Summary_evUnpinSummary;
                ctrl.StrMacAdress = device.MacAdress.ToString();
                ctrl.update(device);
                m_SummaryControls.Add(device.MacAdress.ToString(), ctrl);
                m_lAllowedDevices.Add(device.MacAdress.ToString());
                stackedWidget.Children.Add(ctrl);
            }

            if (m_SummaryControls.Count > 0)
            {
                subscribeCommunication();
            }
        }

        /// <summary>
        /// Empties the panel, dictionary and allowed list together so they stay in step, then
        /// closes the subscription.
        /// </summary>
        public void clearTagSummary(){
            stackedWidget.Children.Clear();
            m_SummaryControls.Clear();
            m_lAllowedDevices.Clear();

            unsubscribeCommunication();
        }

        /// <summary>
        /// Returns false when the address has no summary: the dictionary indexer throws
        /// KeyNotFoundException, caught below, before anything is removed. The handler is detached
        /// first so the removed control no longer calls back into this class.
        /// </summary>
        public bool removeTagFromSummary(String _macAdress) {
            bool bRes = false;

            try
            {
                m_SummaryControls[_macAdress].evUnpinSummary -= Summary_evUnpinSummary;

                stackedWidget.Children.Remove(m_SummaryControls[_macAdress]);
                m_SummaryControls.Remove(_macAdress);
                m_lAllowedDevices.Remove(_macAdress);

                // Removing the last summary closes the subscription; for example, unpinning the
                // only tag stops the worker.
                if (m_SummaryControls.Count <= 0)
                {
                    unsubscribeCommunication();
                }

                bRes = true;
            }
            catch {
                // Case : did not find
                bRes = false;
            }
            return bRes;
        }

        #endregion

        #region BLE Management

        /// <summary>
        /// Raised by a child's unpin button with its MAC string. That string matches the dictionary
        /// key because the same value is set as StrMacAdress when the child is created.
        /// </summary>
        private void Summary_evUnpinSummary(object sender, String key)
        {
            removeTagFromSummary(key);
        }

        private void ExternComm_evBleDevice(BleDevice bleReceived)
        {
            // Adds the received device to lDevicesUpdate once for each matching entry in the
            // allowed list. Devices for addresses that have no summary are dropped.
            if (additionnalDevicesSynchro.WaitOne())
            {
                // Filter & Update
                foreach (String strMacAdress in m_lAllowedDevices)
                {
                    if (strMacAdress.Equals(bleReceived.MacAdress.ToString()))
                    {
                        lDevicesUpdate.Add(bleReceived);
                    }
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        #endregion

        #region Async BLE events

        /// <summary>
        /// Polls the subscription until cancelled and forwards every result through ReportProgress.
        /// This keeps the controls from being touched on the worker thread. Cancellation is checked
        /// on every pass.
        /// </summary>
        private void WorkerAsyncBleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            do
            {
                // The service is looked up on every pass, so a null service only skips that pass
                // and does not end the loop.
                BluetoothService externComm = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);
                if (externComm != null)
                {
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        foreach (BleDevice ble in externComm.getLastResultAync(m_uiBleConnectId))
                        {
                            // The mutex stays held for the whole batch, so ExternComm_evBleDevice
                            // waits until every result of this pass has been posted.
                            worker.ReportProgress(0, ble);
                        }

                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                }

                // Setting e.Cancel ends the loop and also marks the result as cancelled for
                // RunWorkerCompleted.
                if (worker.CancellationPending)
                    e.Cancel = true;

            } while (!e.Cancel);
        }

        private void WorkerAsyncBleUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is BleDevice)
            {
                try
                {
                    BleDevice ble = (e.UserState as BleDevice);
                    // Ignores results for addresses that were unpinned after the device was
                    // posted. Any exception from update is swallowed, so one bad device does not
                    // stop later updates.
                    if (m_SummaryControls.ContainsKey(ble.MacAdress.ToString()))
                    {
                        m_SummaryControls[ble.MacAdress.ToString()].update(ble);
                    }
                }
                catch {

                }
            }
        }

        /// <summary>
        /// Handlers are detached and the field, when it still holds this worker, is set to null so
        /// the next subscribe builds a fresh worker rather than reusing a finished one.
        /// </summary>
        private void WorkerAsyncBleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            worker.DoWork -= WorkerAsyncBleUpdate_DoWork;
            worker.ProgressChanged -= WorkerAsyncBleUpdate_ProgressChanged;
            worker.RunWorkerCompleted -= WorkerAsyncBleUpdate_RunWorkerCompleted;
            if (worker == workerAsyncBleUpdate)
                workerAsyncBleUpdate = null;
        }

        /// <summary>
        /// unsubscribeCommunication runs first, so the call inside clearTagSummary then returns at
        /// once because the flag is already false.
        /// </summary>
        public void Dispose()
        {
            this.unsubscribeCommunication();
            this.clearTagSummary();
        }

        #endregion
    }
}
