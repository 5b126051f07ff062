/*
 * Shows live BLE advertising data for one tag in a pinnable panel. subscribeConnection gets a
 * subscription id from the Bluetooth service and starts a background worker that polls the service
 * with that id. The worker reports each packet whose MAC address text equals the stored tag id,
 * and the reports reach updateInformation on the UI thread. updateInformation refreshes the
 * headline RSSI and interval text and adds or updates label rows. unsubscribeConnection releases
 * the subscription and asks the worker to stop, after which the completion handler detaches the
 * worker. Theme changes are kept in m_uitheme so rows created later get the same colors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Service;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Error;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Hardware.Tags
{
    public partial class UcTagBleDisplayInformations : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IConnectable
    {
        #region Fields

        /// <summary>
        /// Default theme until the constructor's call to initializeInternalComponents replaces it
        /// with the configured user theme.
        /// </summary>
        private UITheme m_uitheme = new UserTheme().component;

        private bool m_bPinState;

        private string m_strTagId = String.Empty;

        /// <summary>
        /// Id returned by asyncSubscribe; the same value is passed to getLastResultAync in every
        /// polling round and to asyncUnsubscribe.
        /// </summary>
        private uint m_uiBleConnectId;

        /// <summary>
        /// Serializes the polling call and access to lDevicesUpdate; a Mutex must be released by
        /// the thread that acquired it, which each use here does within one method.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();
        private List<BleDevice> lDevicesUpdate = new List<BleDevice>();
        /// <summary>
        /// Replaced by a new instance in subscribeConnection and set to null by the current
        /// worker's completion handler, hence the null check in unsubscribeConnection.
        /// </summary>
        private BackgroundWorker workerAsyncBleUpdate = new BackgroundWorker();

        /// <summary>
        /// Timestamp of the previously displayed packet; updateInformation measures the interval
        /// between packets from it.
        /// </summary>
        private DateTimeOffset m_lastTimestamp;

        #endregion Fields

        #region Events

        public event PinApplicationEventHandler evUnpinApplication;

        #endregion Events

        #region Constructors

        public UcTagBleDisplayInformations()
        {
            InitializeComponent();

            // Must follow InitializeComponent because it uses the controls that call creates.
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion Constructors

        #region Methods

        private void setTagId(string _strTagId)
        {
            m_strTagId = _strTagId;
        }

        /// <summary>
        /// Method called to add a new entry in information panel, properties specific to the selected tag.
        /// </summary>
        /// <param name="_strDisplayLabel">The label displayed</param>
        /// <param name="_strInformationValue">the value displayed</param>
        public void addAdditionnalIndormations(string _strDisplayLabel, string _strInformationValue)
        {
            bool bNewInfoAdded = false;
            // Reuses the first row whose label contains the given text (a substring match, not
            // equality), so calling again with "Rssi" replaces the value instead of adding a
            // second row.
            foreach (UserControl uc in stackInformations.Children)
            {
                if (uc is LabelizedLabel && (uc as LabelizedLabel).getDisplayLabel().Contains(_strDisplayLabel))
                {
                    (uc as LabelizedLabel).setValue(_strInformationValue);

                    bNewInfoAdded = true;
                    break;
                }
            }

            if (!bNewInfoAdded)
            {
                // New rows take the theme stored by the last updateUserTheme call.
                LabelizedLabel labelizedLabel = new LabelizedLabel();
                labelizedLabel.updateUserTheme(m_uitheme);

                labelizedLabel.setDisplayLabel(_strDisplayLabel);
                labelizedLabel.setValue(_strInformationValue);

                stackInformations.Children.Add(labelizedLabel);
            }
        }

        /// <summary>
        /// If a Bluetooth communication is available, subscribes to BLE events filtered on the Tag's MAC address.
        /// </summary>
        /// <param name="_strTagName"></param>
        public void subscribeConnection(string _strTagName)
        {
            // If the service is absent or of another type, the cast yields null and nothing is
            // subscribed or polled.
            BluetoothService btService = DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER) as BluetoothService;
            if (btService != null)
            {
                try
                {
                    m_uiBleConnectId = btService.asyncSubscribe();

                    // A new worker is created on each call. ReportProgress needs
                    // WorkerReportsProgress and CancelAsync needs WorkerSupportsCancellation,
                    // otherwise both throw InvalidOperationException.
                    workerAsyncBleUpdate = new BackgroundWorker();
                    workerAsyncBleUpdate.WorkerSupportsCancellation = true;
                    workerAsyncBleUpdate.WorkerReportsProgress = true;
                    workerAsyncBleUpdate.DoWork += new DoWorkEventHandler(WorkerAsyncBleUpdate_DoWork);
                    workerAsyncBleUpdate.ProgressChanged += new ProgressChangedEventHandler(WorkerAsyncBleUpdate_ProgressChanged);
                    workerAsyncBleUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerAsyncBleUpdate_RunWorkerCompleted);
                    workerAsyncBleUpdate.RunWorkerAsync();
                }
                catch (Exception exc)
                {
                    // Subscription or worker start failures are shown in a modal error dialog; the
                    // tag id below is still stored.
                    WizardFactory.getInstance().getErrorDisplay(new BaseError(exc), null).ShowDialog();
                }
            }

            // The polling loop compares each packet's MAC address text against this value.
            m_strTagId = _strTagName;
        }

        /// <summary>
        /// Unsubscibes from the Ble events if a communication is still available.
        /// </summary>
        public void unsubscribeConnection()
        {
            BluetoothService btService = DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER) as BluetoothService;
            if (btService != null)
            {
                // Releases the subscription id obtained in subscribeConnection.
                btService.asyncUnsubscribe(m_uiBleConnectId);
            }

            if (workerAsyncBleUpdate != null && workerAsyncBleUpdate.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the loop leaves on its next check,
                // and RunWorkerCompleted then clears the field.
                workerAsyncBleUpdate.CancelAsync();
            }
        }

        /// <summary>
        /// Method used to display summarized timstamp informations, from a TimeSpan (Days/Hours/Minutes/Seconds/Milliseconds).
        /// </summary>
        /// <param name="ts">the timestamp to display</param>
        /// <returns>the summarized data</returns>
        private string displaySummarizedTimespan(TimeSpan ts)
        {
            string strTimeInformation = "";
            // Shows only the largest nonzero unit pair and ignores Days: 1 h 30 min gives "1 h", 2
            // min 5 s gives "2 min 5 s", 3 s 250 ms gives "3 s 250 ms", and a zero span gives "0
            // ms". Math.Abs keeps the text positive because updateInformation passes previous
            // minus current, which is negative when timestamps increase.
            if (Math.Abs(ts.Hours) > 0)
            {
                strTimeInformation = string.Format("{0} h", Math.Abs(ts.Hours));
            }
            else
            {
                if (Math.Abs(ts.Minutes) > 0)
                {
                    if (Math.Abs(ts.Seconds) > 0)
                    {
                        strTimeInformation = string.Format("{0} min {1} s", Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
                    }
                    else
                    {
                        strTimeInformation = string.Format("{0} min", Math.Abs(ts.Minutes));
                    }
                }
                else
                {
                    if (Math.Abs(ts.Seconds) > 0)
                    {
                        if (Math.Abs(ts.Milliseconds) > 0)
                        {
                            strTimeInformation = string.Format("{0} s {1} ms", Math.Abs(ts.Seconds), Math.Abs(ts.Milliseconds));
                        }
                        else
                        {
                            strTimeInformation = string.Format("{0} s", Math.Abs(ts.Seconds));
                        }
                    }
                    else
                    {
                        strTimeInformation = string.Format("{0} ms", Math.Abs(ts.Milliseconds));
                    }
                }
            }
            return strTimeInformation;
        }

        /// <summary>
        /// Method mainly called after a worker has detected a BLE event, to update all screen informations.
        /// </summary>
        /// <param name="device">the event source</param>
        public void updateInformation(BleDevice device)
        {
            JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData data = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData();
            // The device carries its data as JSON; all displayed values are read from this parsed
            // object.
            data.fromJson(device.jalnotor_base_object_json);

            #region update fields

            CultureInfo provider = CultureInfo.InvariantCulture;
            // Invariant culture makes the parse independent of the user's locale; ParseExact
            // throws if the text does not match BleDevice.FORMAT_TIMESTAMP.
            DateTime dtCurrentTimestamp = DateTime.ParseExact(data.timestamp, BleDevice.FORMAT_TIMESTAMP, provider);

            // Previous minus current: previous 10:00:01.500 and current 10:00:02.000 give -500 ms,
            // displayed as "500 ms".
            TimeSpan ts = m_lastTimestamp.Subtract(dtCurrentTimestamp);
            m_lastTimestamp = dtCurrentTimestamp;

            // Produces a headline such as "-67 dBm - 500 ms".
            string strMainInformation = String.Format("{0} dBm - {1}", data.rssi.ToString(), displaySummarizedTimespan(ts));
            lblMainInformation.Text = strMainInformation;

            // Rows are keyed by these literal labels, so each later packet updates the same rows.
            if (data.identification?.macaddress != null)
            {
                addAdditionnalIndormations("Mac Adress", data.identification.macaddress ?? "");
            }
            if (data.identification?.localname != null)
            {
                addAdditionnalIndormations("Name", data.identification.localname ?? "");
            }

            if (data != null)
            {
                addAdditionnalIndormations("Rssi", $"{data.rssi}");
            }
            if (data.timestamp != null)
            {
                addAdditionnalIndormations("Timestamp", data.timestamp ?? "");
            }
            if (data != null)
            {
                addAdditionnalIndormations("Techno", $"{data.techno}");
            }



            // Each advertising value becomes a row labelled by its data name, with value and unit
            // joined by a space, for example "21.5 °C".
            foreach (JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingValue adv in JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getAvailableData(data))
            {
                addAdditionnalIndormations(adv.StrDataName, adv.StrDataValue + " " + adv.StrDataUnit);
            }

            #endregion update fields
        }

        public void initializeInternalComponents()
        {
            wTitle.evUnpin += WTitle_evUnpin;
            // Applies the theme stored in the user configuration.
            updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcTagBleDisplayInformations_Title);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.Info2);
            sectionInformation.setSectionName(Properties.Resources.UcTagBleDisplayInformations_Title);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Keeps a new UITheme built from the argument for rows created later by
            // addAdditionnalIndormations.
            m_uitheme = new UITheme(uitheme);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            rectSep01.Fill = ColorAdapter.getBrush(uitheme.text_main);
            lblMainInformation.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            sectionInformation.updateUserTheme(uitheme);

            // Rows added before the theme change are re-themed here; only children implementing
            // IUserTheme are touched.
            foreach (UIElement u in stackInformations.Children)
            {
                if (u is IUserTheme)
                {
                    (u as IUserTheme).updateUserTheme(m_uitheme);
                }
            }
        }

        private void WTitle_evUnpin(object sender)
        {
            // Stops polling before the unpin is announced.
            unsubscribeConnection();
            // Passes the tag id and the main-information key to listeners so the panel can be
            // identified.
            evUnpinApplication?.Invoke(this, m_strTagId, LanlaDor.Controller.Factory.TagsFactory.STR_KEY_MAIN_INFOS, null);
        }

        public bool isComponentPinned()
        {
            return m_bPinState;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bPinState = bPinState;
        }

        /// <summary>
        /// BLE Event catcher, updates the collection if the BLE Mac Address match the component Unique Id.
        /// </summary>
        /// <param name="bleReceived">The event source</param>
        private void ExternComm_evBleDevice(BleDevice bleReceived)
        {
            // Collects matching devices into lDevicesUpdate while holding the same mutex as the
            // polling loop.
            if (additionnalDevicesSynchro.WaitOne())
            {
                if (bleReceived.MacAdress.ToString().Equals(m_strTagId))
                {
                    lDevicesUpdate.Add(bleReceived);
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        /// <summary>
        /// Polls the Bluetooth service for the last received packets and reports every packet whose MAC adress matches the tag,
        /// until the worker is cancelled.
        /// </summary>
        /// <param name="sender">the Worker</param>
        private void WorkerAsyncBleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is taken from sender so the loop checks cancellation on the instance that
            // runs it, even if the field is replaced.
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The service is polled continuously with no wait between rounds. The loop ends only
            // after CancelAsync sets CancellationPending and the next round sees it.
            do
            {
                // The service is looked up on every round, so the loop keeps going and simply
                // skips polling while no BluetoothService is available.
                BluetoothService bleService = DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER) as BluetoothService;
                if (bleService != null)
                {
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        // The mutex is held across the call and the reports; ReportProgress only
                        // posts the device, so updateInformation runs later on the UI thread.
                        List<BleDevice> lResult = bleService.getLastResultAync(m_uiBleConnectId);

                        foreach (BleDevice bleDevice in lResult)
                        {
                            if (bleDevice.MacAdress.ToString().Equals(m_strTagId))
                            {
                                worker.ReportProgress(0, bleDevice);
                            }
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                }

                // Stop asynchrone execution
                if (worker.CancellationPending)
                {
                    // Setting Cancel ends the loop and marks the run as cancelled for
                    // RunWorkerCompleted.
                    e.Cancel = true;
                }
            } while (!e.Cancel);
        }

        /// <summary>
        /// Called when DoWork reports a progress. (Called from the DisplayWorker thread)
        /// </summary>
        /// <param name="sender">the Worker</param>
        /// <param name="e">the event source</param>
        private void WorkerAsyncBleUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the thread that called RunWorkerAsync, the UI thread here, so
            // updateInformation may change controls directly.
            if (e.UserState is BleDevice)
            {
                BleDevice device = e.UserState as BleDevice;
                updateInformation(device);
            }
        }

        /// <summary>
        /// Called when the worker was finished his job : released teh event and the workers
        /// </summary>
        /// <param name="sender">Only used to process releasing</param>
        private void WorkerAsyncBleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // A new delegate with the same target and method compares equal, so these lines remove
            // the handlers added in subscribeConnection.
            worker.DoWork -= new DoWorkEventHandler(WorkerAsyncBleUpdate_DoWork);
            worker.ProgressChanged -= new ProgressChangedEventHandler(WorkerAsyncBleUpdate_ProgressChanged);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(WorkerAsyncBleUpdate_RunWorkerCompleted);
            // A later subscribeConnection may already have stored a newer worker; only clear the
            // field if it still refers to this finished one.
            if (workerAsyncBleUpdate == worker)
            {
                workerAsyncBleUpdate = null;
            }
        }
        #endregion Methods
    }
}
