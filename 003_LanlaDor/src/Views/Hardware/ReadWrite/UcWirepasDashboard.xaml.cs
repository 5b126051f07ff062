using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;

using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Error;

using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Shows the Wirepas network traffic the reader's listener receives (topic and payload of
    /// each message), newest first; the service forwards the gateway's topics ("#") while the
    /// dashboard is subscribed.
    /// </summary>
    public partial class UcWirepasDashboard : UserControl, IPinnableControl, IConnectable
    {
        private const int MAX_MESSAGES = 200;
        /// <summary>
        /// Delay between two fetches. Also the longest wait before a cancellation request is seen.
        /// </summary>
        private const int POLL_PERIOD_MS = 500;

        public event PinApplicationEventHandler evUnpinApplication;

        private readonly Window m_owner;
        private string m_strHardwareName;
        private uint m_uiConnectId;
        private BackgroundWorker m_worker = null;
        private bool m_bIsPinned;

        public UcWirepasDashboard(string hardwareName, Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            m_strHardwareName = hardwareName;

            wTitle.setTitle(Properties.Resources.UcWirepasDashboard_wTitle);
            wTitle.setSubtitle(hardwareName);
            wTitle.setPictogram(SegeoPictogram.NetworkTower);
            wTitle.evUnpin += WTitle_evUnpin;
            sectionDashboadWirepas.setSectionName(Properties.Resources.UcWirepasDashboard_sectionDashboadWirepas);
        }

        /// <summary>
        /// Order matters: the subscription id is needed by the worker, and the service must forward
        /// "#" before polling is useful.
        /// </summary>
        public void subscribeConnection(string hardwareName)
        {
            m_strHardwareName = hardwareName;
            WirepasService wirepas = DeviceController.getInstance().getExternalCommunication(m_strHardwareName) as WirepasService;
            // Without a Wirepas service for this reader, nothing is subscribed and no worker
            // starts.
            if (wirepas == null)
                return;

            m_uiConnectId = wirepas.asyncSubscribe();
            sendTopic(wirepas, EnuMqttFunction.TOPIC_ADD);
            m_worker = new BackgroundWorker();
            m_worker.WorkerSupportsCancellation = true;
            m_worker.WorkerReportsProgress = true;
            m_worker.DoWork += Worker_DoWork;
            m_worker.ProgressChanged += Worker_ProgressChanged;
            // The worker gets the service as its argument and keeps it for its whole life.
            m_worker.RunWorkerAsync(wirepas);
        }

        public void unsubscribeConnection()
        {
            // The service is looked up again by name. If it is gone, only the worker is stopped.
            WirepasService wirepas = DeviceController.getInstance().getExternalCommunication(m_strHardwareName) as WirepasService;
            if (wirepas != null)
            {
                wirepas.asyncUnsubscribe(m_uiConnectId);
                sendTopic(wirepas, EnuMqttFunction.TOPIC_REMOVE);
            }

            // CancelAsync only requests a stop. The loop sees it after the current fetch and
            // sleep, up to about 500 ms later.
            if (m_worker != null && m_worker.IsBusy)
                m_worker.CancelAsync();
        }

        private void sendTopic(WirepasService wirepas, EnuMqttFunction eFunction)
        {
            MqttConfigurationObject cfg = new MqttConfigurationObject { EMqttFunction = eFunction };
            cfg.HostConfiguration.StrBrokerHost = wirepas.StrHostName;
            // "#" is the MQTT multi-level wildcard, so every topic of the gateway's broker is
            // forwarded.
            cfg.HostConfiguration.MqttTopics.Add(new MqttTopic { StrTopic = "#", StrBrokerAdress = wirepas.StrHostName, Role = EnuMqttTopicRole.Final });
            DmClientRequest request = new DmClientRequest { EServiceFunction = EnuServiceFunction.TARGET, EServiceApplication = EnuServiceApplications.WIREPAS_PROXY, StrConfigurationObject = cfg.serialize() };
            object reply = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);

            // as the LoRa dashboard reports the service's answer to its topic requests
            bool bAdd = EnuMqttFunction.TOPIC_ADD.Equals(eFunction);
            // Errors are logged at warning level as well as shown to the user.
            if (reply is BaseError)
                LoggerHandler.getInstance().Logger.add(new LogItem((bAdd ? "Cannot add topic to broker. Error : " : "Cannot remove topic to broker. Error : ") + (reply as BaseError).StrDisplayErrorMessage, EnuLogLevel.LOG_LEVEL_WARN, EnuLogOrigin.APPLICATION));
            // Null or any other reply shows no notification.
            if (!(reply is BaseError) && !(reply is DmServiceResponse))
                return;
            using (NotificationWindow notification = new NotificationWindow(reply is BaseError ? EnuNotificationLevel.Error : EnuNotificationLevel.Information))
            {
                if (reply is BaseError)
                    notification.setMessage(bAdd ? Properties.Resources.UcWirepasDashboard_Cannot_add_topic : Properties.Resources.UcWirepasDashboard_Cannot_remove_topic);
                else
                    notification.setMessage(bAdd ? Properties.Resources.UcWirepasDashboard_Succes_add_topic : Properties.Resources.UcWirepasDashboard_Succes_remove_topic);
                notification.notifyUser();
            }
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            WirepasService wirepas = e.Argument as WirepasService;
            BackgroundWorker worker = sender as BackgroundWorker;
            // Each fetch returns what arrived since the last one for this subscription id.
            while (!worker.CancellationPending)
            {
                try
                {
                    foreach (MqttReceivedObejct message in wirepas.getLastResultAync(m_uiConnectId))
                    {
                        // ReportProgress raises ProgressChanged on the thread that created the
                        // worker, which is where the list may be touched.
                        worker.ReportProgress(0, message);
                    }
                }
                catch (Exception ex)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                }
                // The sleep also follows a failed fetch, so errors do not make the loop spin.
                Thread.Sleep(POLL_PERIOD_MS);
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            MqttReceivedObejct message = e.UserState as MqttReceivedObejct;
            if (message == null)
                return;

            // BitConverter.ToString gives dash-separated hex pairs: bytes 0x01 0xAB become
            // "01-AB".
            string strPayload = message.Message == null ? string.Empty : BitConverter.ToString(message.Message);
            // The time shown is the display time, not the reception time.
            lstMessages.Items.Insert(0, string.Format("{0} {1} : {2}", DateTime.Now.ToString("HH:mm:ss"), message.Topic, strPayload));
            if (lstMessages.Items.Count > MAX_MESSAGES)
                lstMessages.Items.RemoveAt(lstMessages.Items.Count - 1);
        }

        private void WTitle_evUnpin(object sender)
        {
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, m_strHardwareName, Controller.Factory.ReadWriteFactory.STR_KEY_MONITOR_WIREPAS_NETWORK, null);
        }
    }
}
