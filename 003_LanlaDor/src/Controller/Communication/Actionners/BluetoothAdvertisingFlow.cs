/*
 * Subscribes to the Bluetooth service held by DeviceController and polls it on a BackgroundWorker
 * for newly received BleDevices. Each device is raised through evReportProgress from
 * ProgressChanged. The subscription id in m_uiBleConnectId links subscribe, polling and
 * unsubscribe. The hardware name stored at subscribe time is reused when reloadBluetoothFlow
 * restarts the Bluetooth server and resubscribes after the reload worker completes.
 */
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Error;
using LanlaDor.Views;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Network;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;


namespace LanlaDor.Controller.Communication.Actionners
{


    /// <summary>
    /// Class handles bluetooth advertising operations.
    /// </summary>
    public class BluetoothAdvertisingFlow : IConnectable
    {

        #region Event

        /// <summary>
        /// Event which is sent to progress bar.
        /// </summary>
        public event ReportProgressEventhandler evReportProgress;

        #endregion

        #region Internal Components

        /// <summary>
        /// Worker which handle read.
        /// </summary>
        BackgroundWorker workerAsyncBleUpdate          = new BackgroundWorker();

        #endregion

        #region Private member

        /// <summary>
        /// Used to synchronosed shared seulement part
        /// </summary>
        Mutex additionnalDevicesSynchro = new Mutex();


        /// <summary>
        /// Used to reload optionnal services
        /// </summary>
        BackgroundWorker workerReloadBluetooth = new BackgroundWorker();


        /// <summary>
        /// Key of this object's queue inside the service, returned by asyncSubscribe. It is
        /// overwritten on every subscribe and read by the polling loop and by
        /// unsubscribeConnection.
        /// </summary>
        private uint m_uiBleConnectId = 0 ;

        /// <summary>
        /// The name of the hardware connector which we subscribe
        /// Used to ignore error code from it.
        /// </summary>
        private string m_strHardwareName = string.Empty;
        #endregion


        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BluetoothAdvertisingFlow()
        {

        }
        #endregion



        /// <summary>
        /// A reload already in progress makes further calls return at once, so overlapping calls
        /// are ignored rather than queued.
        /// </summary>
        public void reloadBluetoothFlow()
        {
            //Sanity check
            if (workerReloadBluetooth != null && workerReloadBluetooth.IsBusy)
            {
                return;
            }

            //New worker
            workerReloadBluetooth = new BackgroundWorker();

            //Init worker methods
            workerReloadBluetooth.DoWork += WorkerReloeadBluetooth_DoWork;
            workerReloadBluetooth.ProgressChanged += WorkerReloeadBluetooth_ProgressChanged;
            workerReloadBluetooth.RunWorkerCompleted += WorkerReloeadBluetooth_RunWorkerCompleted;
            workerReloadBluetooth.WorkerReportsProgress = true;

            //Start new worker
            workerReloadBluetooth.RunWorkerAsync();
        }


        /// <summary>
        /// Runs after DoWork whatever the reload returned and resubscribes with the name from the
        /// last subscribeConnection, which is empty if none was made. The handlers are detached
        /// because each reload creates a new worker.
        /// </summary>
        private void WorkerReloeadBluetooth_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Finalize all worker
            subscribeConnection(m_strHardwareName);
            workerReloadBluetooth.DoWork                -= WorkerReloeadBluetooth_DoWork;
            workerReloadBluetooth.ProgressChanged       -= WorkerReloeadBluetooth_ProgressChanged;
            workerReloadBluetooth.RunWorkerCompleted    -= WorkerReloeadBluetooth_RunWorkerCompleted;
        }

        private void WorkerReloeadBluetooth_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread. It unsubscribes first so no poll uses the old id while the
        /// server reloads, then stores the reload code in e.Result.
        /// </summary>
        private void WorkerReloeadBluetooth_DoWork(object sender, DoWorkEventArgs e)
        {
            //Stop subscribing to connection
            unsubscribeConnection();
            //Try to stop service
            int iResult = ServiceManager.getInstance().reloadServiceApplication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);
            e.Result = iResult;
        }

        #region Public methods. 
        /// <summary>
        /// Registered for additionnal information
        /// </summary>
        public void subscribeConnection(string hardwareName)
        {
            // Null when no Bluetooth server is registered. In that case no subscription or worker
            // is created.
            BluetoothService bluetooth = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);

            if (bluetooth != null)
            {
                try
                {
                    // asyncSubscribe can block in 50 ms steps while the service's receiver is not
                    // yet built. It throws after about 5 s, and the catch below handles that.
                    m_uiBleConnectId = bluetooth.asyncSubscribe();


                    //Init worker
                    workerAsyncBleUpdate = new BackgroundWorker();
                    workerAsyncBleUpdate.WorkerSupportsCancellation = true;
                    workerAsyncBleUpdate.WorkerReportsProgress = true;
                    workerAsyncBleUpdate.DoWork += WorkerAsyncBleUpdate_DoWork;
                    workerAsyncBleUpdate.ProgressChanged += WorkerAsyncBleUpdate_ProgressChanged;
                    workerAsyncBleUpdate.RunWorkerCompleted += WorkerAsyncBleUpdate_RunWorkerCompleted;

                    //Run service (if needed).
                    workerAsyncBleUpdate.RunWorkerAsync();

                }
                catch (Exception e)
                {
                    // On failure the error is shown in a modal dialog and no polling worker is
                    // started.
                    WizardFactory.getInstance().getErrorDisplay(new BaseError(e), null).ShowDialog();
                }
            }
            // Stored even when the service is missing or subscribing failed, so a later reload
            // still has a name to resubscribe with.
            m_strHardwareName = hardwareName;

        }

        /// <summary>
        /// Ubscribe from the connection to bluetooth service.
        /// </summary>
        public void unsubscribeConnection()
        {
            BluetoothService bluetooth = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);

            if (bluetooth != null)
            {   
                // Removes this object's queue from the service and lowers its subscriber count.
                bluetooth.asyncUnsubscribe(m_uiBleConnectId);
            }

            if (workerAsyncBleUpdate != null && workerAsyncBleUpdate.IsBusy)
            {
                // CancelAsync only sets a flag. The loop stops at the end of its current pass, and
                // the completion handler then clears the field.
                workerAsyncBleUpdate.CancelAsync();
            }
        }
        #endregion
        #region Bulinder specifics methods.



        /// <summary>
        /// Bulinder asynchronous read worker code handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerAsyncBleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each pass looks up the service again, locks the shared mutex, drains the queue for
            // this id and reports every device. getLastResultAync returns copies and empties the
            // queue, so no device is reported twice.
            BackgroundWorker worker = (BackgroundWorker)sender;
            do
            {
                BluetoothService bluetooth = (BluetoothService)DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);

                // The loop has no sleep; cancellation is checked on every pass.
                if (bluetooth != null && additionnalDevicesSynchro.WaitOne())
                {
                    //Get last results.
                    foreach (DmCommonClassLibrary.Model.Bluetooth.BleDevice bleDevice in bluetooth.getLastResultAync(m_uiBleConnectId))
                    {
                        // The percentage is unused (0). The device travels as UserState so
                        // ProgressChanged can forward it.
                        worker.ReportProgress(0, bleDevice);
                    }


                    // A Mutex must be released by the thread that acquired it, so this release
                    // stays inside the same pass as the WaitOne.
                    additionnalDevicesSynchro.ReleaseMutex();
                }

                if (worker.CancellationPending)
                {
                    // Setting e.Cancel ends the do-while and marks the run as cancelled for
                    // RunWorkerCompleted.
                    e.Cancel = true;
                }
            }
            while (!e.Cancel);
        }

        private void WorkerAsyncBleUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only BleDevice states are forwarded to evReportProgress. Anything else is ignored.
            if (e.UserState is DmCommonClassLibrary.Model.Bluetooth.BleDevice)
            {
                evReportProgress?.Invoke(this, e.UserState as DmCommonClassLibrary.Model.Bluetooth.BleDevice);
            }
        }

        /// <summary>
        /// Bulinder asynchronous worker termination.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkerAsyncBleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           BackgroundWorker worker = (BackgroundWorker)sender;
           worker.DoWork           -= WorkerAsyncBleUpdate_DoWork;
           worker.ProgressChanged  -= WorkerAsyncBleUpdate_ProgressChanged;
           worker.RunWorkerCompleted -= WorkerAsyncBleUpdate_RunWorkerCompleted;
           // A later subscribeConnection may already have stored a newer worker. The field is
           // cleared only when it still holds the worker that finished, so that newer worker is
           // not lost.
           if (workerAsyncBleUpdate == worker)
           {
               workerAsyncBleUpdate = null;
           }
        }
        #endregion Bulinder specifics methods.

    }
}
