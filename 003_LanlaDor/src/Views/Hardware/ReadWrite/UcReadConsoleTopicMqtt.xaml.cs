/*
 * Shows the MQTT messages received for one named hardware connection as a searchable console, and
 * can register a topic on the broker and later remove it through the device manager service.
 * subscribeConnection gets a subscription id from the MqttService and starts a BackgroundWorker
 * that polls the service every 50 ms. The worker reports each received object to the UI thread,
 * where it is converted and appended to the full list and, if it matches the search text, to the
 * displayed collection. The search box, clear button and CSV export all work from these two
 * collections. unsubscribeConnection releases the subscription and asks the worker to stop, while
 * unpinning first sends a topic removal request and then raises evUnpinApplication.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;

using SyvoMex.Log;
using SyvoMex.Icons;

using BraviRen.Components.Basics;

using BraviRen.Tools;

using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Factory;

using LanlaDor.Error;

using LanlaDor.Tools;

using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;

using LanlaDor.Model.JalnotorTag;

using SyvoMex.Interfaces;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Logique d'interaction pour UcReadConsoleTopicMqtt.xaml
    /// </summary>
    public partial class UcReadConsoleTopicMqtt :
        UserControl,
        IUserControlBase,
        IUserTheme,
        IPinnableControl,
        IConnectable,
        INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the caller's member name unless a name is passed, so XAML
        /// bindings on this control refresh.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region property
        private Boolean m_bIsComponentPinned = false;

        /// <summary>
        /// Topic returned by the configuration dialog; askRemoveTopic reads its broker address, so
        /// it is set whenever m_currentTopic is.
        /// </summary>
        private MqttTopic m_associatedTopic = null;
        /// <summary>
        /// Holds UInt32.MaxValue until subscribeConnection stores the id returned by
        /// asyncSubscribe; the polling loop and unsubscribeConnection both pass this field to the
        /// service.
        /// </summary>
        private uint m_uiWleConnectId = UInt32.MaxValue;

        /// <summary>
        /// Replaced by a new worker on each subscribeConnection call, and set to null when that
        /// worker completes.
        /// </summary>
        private BackgroundWorker workerAsyncWleUpdate = new BackgroundWorker();

        private string m_strHardwareName = string.Empty;

        /// <summary>
        /// Bound collection (the control is its own DataContext) holding the rows currently shown,
        /// which is the part of m_fullInformations that matches the search text.
        /// </summary>
        public ObservableCollection<MqttDisplayInformations> MqttObjectDisplayed
        {
            get
            {
                return _myMqttObjectDisplayed;
            }
            set
            {
                this._myMqttObjectDisplayed = value;
                this.NotifyPropertyChanged("MqttObjectDisplayed");
            }
        }
        private ObservableCollection<MqttDisplayInformations> _myMqttObjectDisplayed;

        /// <summary>
        /// Every converted message received since the last clear, in arrival order; applyFilter
        /// rebuilds the displayed rows from this list.
        /// </summary>
        public List<MqttDisplayInformations> m_fullInformations = new List<MqttDisplayInformations>();

        /// <summary>
        /// Held by the worker thread while it drains one batch of results from the service.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();

        /// <summary>
        /// Copy of the topic the service accepted; while it is non-null a removal request is still
        /// owed, and it returns to null once removal succeeds.
        /// </summary>
        private MqttTopic m_currentTopic = null;

        #endregion

        #region construtor

        /// <summary>
        /// Raised after unpinning from the title bar, with
        /// ReadWriteFactory.STR_KEY_ADDITIONNAL_TOPIC as key.
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        private Window m_owner = null;

        /// <summary>
        /// Build the MQTT topic console component
        /// </summary>
        public UcReadConsoleTopicMqtt(Window parent = null)
        {
            // InitializeComponent must run first so that named controls such as wTitle exist
            // before initializeInternalComponents wires them.
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            this.m_owner = parent;
        }

        public UcReadConsoleTopicMqtt(bool bDisplayConfigurationDialog, string strHardwareName, Window parent = null)
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            this.m_owner = parent;
            this.m_strHardwareName = strHardwareName;

            if (bDisplayConfigurationDialog)
            {
                // Each external communication that is an MqttService with a StrCommunicationName
                // equal to the hardware name gets its own dialog, pre-filled with its host name as
                // broker address; with no match no dialog opens, with several they open one after
                // another.
                foreach (var deviceConnection in DeviceController.getInstance().getExternalCommunications())
                {
                    if (deviceConnection is MqttService && m_strHardwareName.Equals((deviceConnection as MqttService).StrCommunicationName))
                    {
                        MqttTopic targetMqttTopic = new MqttTopic();
                        targetMqttTopic.StrBrokerAdress = (deviceConnection as MqttService).StrHostName;

                        // ShowDialog blocks until the dialog closes; the result reaches
                        // DialogManageMqttTopic_NotifyObjectUpdated.
                        DialogFactory.getInstance().getMqttTopicConfiguration(this.DialogManageMqttTopic_NotifyObjectUpdated, targetMqttTopic, this.m_owner).ShowDialog();
                    }
                }

            }
        }


        #endregion

        /// <summary>
        /// A DialogOkCancel sender with DialogResult false stops here, while a null result
        /// continues. For an MqttTopic target, the topic becomes the associated one and is shown as
        /// subtitle. A TOPIC_ADD request is then sent to the device manager service for the MQTT
        /// proxy, carrying the broker host, the hardware name as user name and this single topic.
        /// </summary>
        private void DialogManageMqttTopic_NotifyObjectUpdated(object sender, object target)
        {
            if (sender is DialogOkCancel)
            {
                if ((false) == (sender as DialogOkCancel).DialogResult) { return; }
            }

            if (target is MqttTopic)
            {
                this.m_associatedTopic = target as MqttTopic;
                this.wTitle.setSubtitle(this.m_associatedTopic.StrTopic);

                MqttConfigurationObject objectMqtt = new MqttConfigurationObject();
                objectMqtt.HostConfiguration = new MqttHostConfiguration();
                objectMqtt.EMqttFunction = DmCommonClassLibrary.Model.Mqtt.EnuMqttFunction.TOPIC_ADD;

                objectMqtt.HostConfiguration.StrBrokerHost = this.m_associatedTopic.StrBrokerAdress;
                objectMqtt.HostConfiguration.StrUserName = this.m_strHardwareName;
                objectMqtt.HostConfiguration.MqttTopics.Add(target as MqttTopic);

                DmClientRequest clientRequest = new DmClientRequest();
                clientRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
                clientRequest.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.MQTT_PROXY;
                clientRequest.StrConfigurationObject = objectMqtt.serialize();

                var response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, clientRequest);
                // An error is only logged; m_associatedTopic and the subtitle stay as set above.
                if (response is BaseError)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot add topic to broker. Error : " + (response as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.LOG_ORIGIN_APP_LIVEDATA));

                }

                if (response is DmServiceResponse)
                {
                    // A copy is kept only on success, so askRemoveTopic sends a removal only for a
                    // topic the service accepted.
                    this.m_currentTopic = new MqttTopic((target as MqttTopic));
                }
            }
        }

        /// <summary>
        /// The pin state is only stored and returned here, not acted on.
        /// </summary>
        public bool isComponentPinned()
        {
            return this.m_bIsComponentPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            this.m_bIsComponentPinned = bPinState;
        }

        /// <summary>
        /// Called from both constructors before localizeComponents. Creates empty collections,
        /// makes this control its own DataContext so XAML bindings resolve, hooks the title, button
        /// and search events and applies the configured user theme.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.MqttObjectDisplayed = new ObservableCollection<MqttDisplayInformations>();
            this.m_fullInformations = new List<MqttDisplayInformations>();
            this.MqttObjectDisplayed = new ObservableCollection<MqttDisplayInformations>();

            this.DataContext = this;

            this.wTitle.setTitle(Properties.Resources.UcReadConsoleTopicMqtt_title);
            this.wTitle.setPictogram(SegeoPictogram.NetworkAdapter);
            this.wTitle.evUnpin += this.WTitle_evUnpin;

            //Buttons
            this.btnClearConsole.setPictogram(SegeoPictogram.Delete);
            this.btnClearConsole.evCircleButtonClick += this.BtnClear_evCircleButtonClick;
            this.btnExportCsv.setPictogram(SegeoPictogram.Save);
            this.btnExportCsv.evCircleButtonClick += this.BtnExportCsv_evCircleButtonClick;

            //Placeholders
            this.tbSearch.evTextChange += this.TbSearch_evTextChange;
            this.tbSearch.evTextEmpty += this.TbSearch_evTextEmpty;

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme); ;
        }

        public void localizeComponents()
        {
            this.sectionLivedata.setSectionName(Properties.Resources.UcReadConsoleTopicMqtt_sectionLivedata);
            this.btnClearConsole.setTooltipTitle(Properties.Resources.UcReadConsole_btnClearConsole);
            this.btnClearConsole.setTooltipExplanation(Properties.Resources.UcReadConsole_btnClearConsole_Explanation);
            this.btnExportCsv.setTooltipTitle(Properties.Resources.UcReadConsole_btnExportCsv);
            this.btnExportCsv.setTooltipExplanation(Properties.Resources.UcReadConsole_btnExportCsv_Explanation);
            this.tbSearch.setPlaceholderValue(Properties.Resources.UcReadConsole_tbSearch);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        /// <summary>
        /// Sets the background brush first, then passes the same theme to the title and section
        /// controls.
        /// </summary>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            this.wTitle.updateUserTheme(uitheme);
            this.sectionLivedata.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Rebuilds the displayed rows from the full list. An empty filter copies every row;
        /// otherwise a row is kept when its CSV text contains the filter, compared case-sensitively
        /// by String.Contains. For example, "temp" keeps a row containing "sensor/temp" but not one
        /// with only "Temp". The full list is left unchanged.
        /// </summary>
        private void applyFilter(string filter)
        {
            this.MqttObjectDisplayed.Clear();
            foreach (var obj in this.m_fullInformations)
            {
                if (filter.Equals(string.Empty))
                    this.MqttObjectDisplayed.Add(obj);
                else if (obj.getCsv().Contains(filter))
                    this.MqttObjectDisplayed.Add(obj);
            }
        }

        #region topic action

        /// <summary>
        /// Each keystroke refilters the whole list from scratch.
        /// </summary>
        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            this.applyFilter(strTextValue);
        }

        private void TbSearch_evTextEmpty(object sender)
        {
            this.applyFilter(string.Empty);
        }

        /// <summary>
        /// Builds a TOPIC_REMOVE request from m_currentTopic, using the same broker host and user
        /// name as the add request. If no topic was accepted, nothing is sent.
        /// </summary>
        private void askRemoveTopic(MqttTopic targetTopic)
        {
            if (this.m_currentTopic != null)
            {
                MqttConfigurationObject objectMqtt = new MqttConfigurationObject();
                objectMqtt.HostConfiguration = new MqttHostConfiguration();
                objectMqtt.EMqttFunction = DmCommonClassLibrary.Model.Mqtt.EnuMqttFunction.TOPIC_REMOVE;

                objectMqtt.HostConfiguration.StrBrokerHost = this.m_associatedTopic.StrBrokerAdress;
                objectMqtt.HostConfiguration.StrUserName = this.m_strHardwareName;
                objectMqtt.HostConfiguration.MqttTopics.Add(this.m_currentTopic);

                DmClientRequest clientRequest = new DmClientRequest();
                clientRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
                clientRequest.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.MQTT_PROXY;
                clientRequest.StrConfigurationObject = objectMqtt.serialize();

                var response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, clientRequest);
                if (response is BaseError)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Cannot remove topoc from broker. Error : " + (response as BaseError).StrDisplayErrorMessage, EnuLogLevel.Error, EnuLogOrigin.LOG_ORIGIN_APP_LIVEDATA));

                }

                // Clearing the topic means a second unpin sends nothing more; after an error it
                // stays set, so a later call retries.
                if (response is DmServiceResponse)
                {
                    this.m_currentTopic = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// The removal request runs synchronously before listeners are told to unpin; they receive
        /// an empty string and the additional topic key.
        /// </summary>
        private void WTitle_evUnpin(object sender)
        {
            this.askRemoveTopic(this.m_associatedTopic);
            this.evUnpinApplication?.Invoke(this, string.Empty, ReadWriteFactory.STR_KEY_ADDITIONNAL_TOPIC, null);
        }

        /// <summary>
        /// Both lists are cleared, so a later search cannot bring old rows back.
        /// </summary>
        private void BtnClear_evCircleButtonClick(object sender)
        {
            this.m_fullInformations.Clear();
            this.MqttObjectDisplayed.Clear();
        }

        /// <summary>
        /// Exports only the rows currently displayed, not the full list, one CSV line each ended by
        /// CRLF; cancelling the dialog writes nothing.
        /// </summary>
        private void BtnExportCsv_evCircleButtonClick(object sender)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = string.Format("{0}_mqtt_file.csv", DateTools.getFormattedDatePrefix());
            sfd.Filter = "CSV Files | *.csv";
            if (sfd.ShowDialog() == true)
            {
                //Save displayed messages
                string strContents = string.Empty;

                foreach (var item in this.MqttObjectDisplayed)
                {
                    strContents += (item.getCsv() + "\r\n");
                }

                // File.WriteAllText replaces any existing file with that name.
                File.WriteAllText(sfd.FileName, strContents);
            }
        }

        #region subscriber handling
        /// <summary>
        /// The subscription id is obtained before the worker starts, so the first poll already
        /// reads a valid id. The hardwareName argument is stored first and the service looked up
        /// by it.
        /// </summary>
        public void subscribeConnection(string hardwareName)
        {
            // The name is stored before the lookup because the worker loop reads this same field
            // on every pass.
            this.m_strHardwareName = hardwareName;
            MqttService targetWleService = (MqttService)DeviceController.getInstance().getExternalCommunication(this.m_strHardwareName);
            // If no communication exists under that name, no subscription is made and no worker
            // starts.
            if (targetWleService != null)
            {
                try
                {
                    this.m_uiWleConnectId = targetWleService.asyncSubscribe();

                    // Builds a new worker with cancellation and progress reporting, and attaches
                    // the three handlers that RunWorkerCompleted later detaches.
                    this.workerAsyncWleUpdate = new BackgroundWorker();
                    this.workerAsyncWleUpdate.WorkerSupportsCancellation = true;
                    this.workerAsyncWleUpdate.WorkerReportsProgress = true;
                    this.workerAsyncWleUpdate.DoWork += this.WorkerAsyncWleUpdate_DoWork;
                    this.workerAsyncWleUpdate.ProgressChanged += this.WorkerAsyncWleUpdate_ProgressChanged;
                    this.workerAsyncWleUpdate.RunWorkerCompleted += this.WorkerAsyncWleUpdate_RunWorkerCompleted;
                    this.workerAsyncWleUpdate.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // A failure from asyncSubscribe or from starting the worker is shown in an
                    // error dialog rather than thrown to the caller.
                    WizardFactory.getInstance().getErrorDisplay(new BaseError(ex), null).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. Each pass looks up the service again by name, so a missing
        /// connection only skips that pass instead of ending the loop. Under the mutex it drains
        /// getLastResultAync for the stored id, then sleeps 50 ms, which gives at most about 20
        /// polls per second. The loop ends only once cancellation is seen or an exception is
        /// thrown.
        /// </summary>
        private void WorkerAsyncWleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            try
            {
                do
                {
                    MqttService targetWleService = (MqttService)DeviceController.getInstance().getExternalCommunication(this.m_strHardwareName);
                    if (targetWleService != null)
                    {
                        if (this.additionnalDevicesSynchro.WaitOne())
                        {
                            foreach (var item in targetWleService.getLastResultAync(this.m_uiWleConnectId))
                            {
                                // ReportProgress passes each item to ProgressChanged on the thread
                                // context where the worker was started, so the collections are
                                // only touched there.
                                worker.ReportProgress(0, item);
                            }

                            this.additionnalDevicesSynchro.ReleaseMutex();
                        }
                    }
                    Thread.Sleep(50);
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                    }

                }
                while (e.Cancel == false);
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and is logged at debug level; the worker then
                // completes without an error result.
                LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs in BLE thread : " + ex.Message, EnuLogLevel.EnuDEBUG, EnuLogOrigin.LOG_ORIGIN_APP_LIVEDATA));
            }
        }

        /// <summary>
        /// Runs on the UI thread and ignores any other kind of user state. Each message is
        /// converted with transform and always added to the full list. It is displayed only when
        /// the search box is empty or the message's CSV contains the current search value, which is
        /// the same rule applyFilter uses.
        /// </summary>
        private void WorkerAsyncWleUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is MqttReceivedObejct)
            {
                MqttReceivedObejct message = (e.UserState as MqttReceivedObejct);
                MqttDisplayInformations target = new MqttDisplayInformations();
                target.transform(message);

                this.m_fullInformations.Add(target);
                if (this.tbSearch.isTextEmpty())
                {
                    this.MqttObjectDisplayed.Add(target);
                }
                else if (target.getCsv().Contains(this.tbSearch.getValue()))
                {
                    this.MqttObjectDisplayed.Add(target);
                }
            }
        }

        /// <summary>
        /// Detaches the handlers from the finished worker. The field is cleared only if it still
        /// points to this worker, so a newer worker started by a later subscribeConnection is kept.
        /// </summary>
        private void WorkerAsyncWleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            worker.DoWork -= this.WorkerAsyncWleUpdate_DoWork;
            worker.ProgressChanged -= this.WorkerAsyncWleUpdate_ProgressChanged;
            worker.RunWorkerCompleted -= this.WorkerAsyncWleUpdate_RunWorkerCompleted;
            if (this.workerAsyncWleUpdate == worker)
            {
                this.workerAsyncWleUpdate = null;
            }
        }

        /// <summary>
        /// Unsubscribes the stored id from the service found by name, then requests cancellation.
        /// The worker may still finish its current pass and sleep before it sees the request and
        /// stops.
        /// </summary>
        public void unsubscribeConnection()
        {
            MqttService targetWleService = (MqttService)DeviceController.getInstance().getExternalCommunication(this.m_strHardwareName);
            if (targetWleService != null)
            {
                targetWleService.asyncUnsubscribe(this.m_uiWleConnectId);
            }

            if (this.workerAsyncWleUpdate != null && this.workerAsyncWleUpdate.IsBusy)
            {
                this.workerAsyncWleUpdate.CancelAsync();
            }
        }
        #endregion
    }
}
