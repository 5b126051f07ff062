/*
 * Runs a TCP server on a background worker that receives MQTT messages through a bound subscriber
 * object and fans each message out to per-subscriber queues. asyncOpen creates the subscriber and
 * starts the worker. The worker's DoWork starts the server and then polls every 10 ms for the
 * cancellation that asyncClose requests. Callers register with asyncSubscribe to get an id, drain
 * their queue with getLastResultAync, and drop it with asyncUnsubscribe. The receive handler and
 * those three methods share the id-to-list dictionary, and each of them accesses it only while
 * holding one mutex.
 */
using DmCommonClassLibrary.Model.Mqtt;
using SyvoMex.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading;

namespace LanlaDor.Controller.Communication.Mqtt
{
    public class MqttService : BaseCommunication
    {
        /// <summary>
        /// Names given to the bound subscriber object in DoWork; m_bIsLoraService picks which of
        /// the two is used.
        /// </summary>
        private const string KEY_TCP_WIREPAS_OBJECT = "WirepasBrokerSubscriber";
        private const string KEY_TCP_LORA_OBJECT = "LoRaBrokerSubscriber";
        /// <summary>
        /// Passed to the server as its disconnection-check timer value when DoWork creates it.
        /// </summary>
        private const int MAX_XAIT_SERVER_MQTT_RECEIVED_EVENT = 60000;
        #region attributes
        private string m_strHostName = string.Empty;
        private MqttHostConfiguration m_mqttBrokerConfiguration = new MqttHostConfiguration();
        private BackgroundWorker? workerMqttHostSubscribers = new BackgroundWorker();
        private Dictionary<MqttTopic, List<string>> m_treeReceivedMqttData = new Dictionary<MqttTopic, List<string>>();
        private SyvoMex.Network.TCPServer serverMqttBroker = new SyvoMex.Network.TCPServer();
        /// <summary>
        /// Created by asyncOpen and bound to the server in DoWork; asyncSubscribe throws while it
        /// is still null.
        /// </summary>
        private Wirepas.TcpMqtt? tcpSubscriber = null;
        /// <summary>
        /// Guards m_treeReceivedItems between the receive handler and the subscribe, unsubscribe
        /// and drain calls. A Mutex must be released by the same thread that acquired it.
        /// </summary>
        private Mutex m_mutex = new Mutex();
        /// <summary>
        /// One pending-message list per subscription id. Each incoming message is appended to every
        /// list, and a list is emptied only when its subscriber drains it.
        /// </summary>
        private Dictionary<uint, List<MqttReceivedObejct>> m_treeReceivedItems = new Dictionary<uint, List<MqttReceivedObejct>>();
        /// <summary>
        /// Set by the LoRa subclass constructor so that DoWork assigns the LoRa object name.
        /// </summary>
        protected bool m_bIsLoraService = false;
        #endregion
        #region constructor and destructor
        public MqttService()
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// function for close MqttService
        /// </summary>
        /// <returns></returns>
        public override bool close()
        {
            // Synchronous close does nothing; shutdown goes through asyncClose.
            return true;
        }

        /// <summary>
        /// function for get last results
        /// </summary>
        /// <returns></returns>
        public override List<object> getLastResults()
        {
            return new List<object>();
        }

        /// <summary>
        /// function for open the comunication
        /// </summary>
        /// <returns></returns>
        public override bool open()
        {
            return true;
        }

        /// <summary>
        /// function for asynchronous open the communication
        /// </summary>
        /// <returns></returns>
        public override bool asyncOpen()
        {
            // Refuses a second start while the worker is still running. Once RunWorkerCompleted
            // has nulled the field, a fresh worker is built.
            if (workerMqttHostSubscribers != null && workerMqttHostSubscribers.IsBusy)
            {
                return false;
            }

            workerMqttHostSubscribers = new BackgroundWorker();
            workerMqttHostSubscribers.WorkerSupportsCancellation = true;
            workerMqttHostSubscribers.WorkerReportsProgress = true;

            workerMqttHostSubscribers.DoWork += WorkerMqttHostSubscribers_DoWork;
            workerMqttHostSubscribers.ProgressChanged += WorkerMqttHostSubscribers_ProgressChanged;
            workerMqttHostSubscribers.RunWorkerCompleted += WorkerMqttHostSubscribers_RunWorkerCompleted;
            // A new subscriber is created on every start, so the handler hooked in DoWork attaches
            // to this instance.
            tcpSubscriber = new Wirepas.TcpMqtt();
            // Returns at once; the server is started on the worker thread, so
            // BIsCommunicationActive may still be false when this method returns.
            workerMqttHostSubscribers.RunWorkerAsync();
            return true;
        }

        /// <summary>
        /// function for asynchronous subscribe
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public uint asyncSubscribe()
        {
            // Subscribing needs the subscriber object that asyncOpen creates, so asyncOpen must
            // have run first.
            if (tcpSubscriber == null)
            {
                throw new Exception(Properties.Resources.Exception_tcpBluetooth_NullReferenceException);
            }
            try
            {
                m_mutex.WaitOne();
                // Post-increment hands out the counter's current value and then advances it, so
                // consecutive calls get consecutive ids, for example 5 then 6.
                uint uiSubscriptionId = m_absSubscriptionBluetoothReceived++;
                // Add throws if the id already has a list. The catch turns that into the "already
                // associated" exception, and finally still releases the mutex.
                m_treeReceivedItems.Add(uiSubscriptionId, new List<MqttReceivedObejct>());
                m_uiCounterCommunicationSubscribed++;
                return uiSubscriptionId;
            }
            catch
            {
                throw new Exception("The identifiant is already associated");
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// function for asynchronous unsubscribe
        /// </summary>
        /// <param name="uiBleId"></param>
        /// <returns></returns>
        public bool asyncUnsubscribe(uint uiBleId)
        {
            try
            {
                m_mutex.WaitOne();
                // An unknown id is not an error: Remove returns false and the method still returns
                // true.
                m_treeReceivedItems.Remove(uiBleId);
                m_uiCounterCommunicationSubscribed--;
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }

        }

        /// <summary>
        /// function for get last echange response from TCP
        /// </summary>
        /// <param name="uiConnectionId"></param>
        /// <returns></returns>
        public List<MqttReceivedObejct> getLastResultAync(uint uiConnectionId)
        {
            List<MqttReceivedObejct> mqttReceived = new List<MqttReceivedObejct>();
            // WaitOne without a timeout blocks until the mutex is free and then returns true.
            if (m_mutex.WaitOne())
            {
                // An unknown id yields an empty list rather than an exception.
                if ((m_treeReceivedItems.Count > 0) && m_treeReceivedItems.ContainsKey(uiConnectionId))
                {
                    try
                    {
                        foreach (MqttReceivedObejct item in m_treeReceivedItems[uiConnectionId])
                        {
                            MqttReceivedObejct copyObject = new MqttReceivedObejct();
                            // Callers receive new objects filled by clone, not the single instance
                            // that was appended to every subscriber's list.
                            copyObject.clone(item);
                            mqttReceived.Add(copyObject);
                        }
                        // Clearing right after copying means each message is returned to a
                        // subscriber at most once. Nothing can be appended in between because the
                        // mutex is still held.
                        m_treeReceivedItems[uiConnectionId].Clear();
                    }
                    catch (Exception exception)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem(exception));
                    }
                }
                m_mutex.ReleaseMutex();
            }
            return mqttReceived;
        }

        ///<summary>
        /// function for worker DoWork for waiting disconnection from MqttHost
        ///</summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event Arguments of event</param>
        private void WorkerMqttHostSubscribers_DoWork(object? sender, DoWorkEventArgs e)
        {
            // Address and port come from the base class. IPAddress.Parse throws on a malformed
            // address; that ends the worker, and RunWorkerCompleted logs the exception.
            serverMqttBroker = new SyvoMex.Network.TCPServer(IPAddress.Parse(StrIpAdress), ICommunicationPort);
            serverMqttBroker.ITimerCheckTimeDisconnection = MAX_XAIT_SERVER_MQTT_RECEIVED_EVENT;

            if (m_bIsLoraService)
            {
                tcpSubscriber.StrObjectName = KEY_TCP_LORA_OBJECT;
            }
            else
            {
                tcpSubscriber.StrObjectName = KEY_TCP_WIREPAS_OBJECT;
            }
            tcpSubscriber.evMqttReceived += TcpSubscriber_evMqttReceived;
            serverMqttBroker.BindObject(tcpSubscriber);
            serverMqttBroker.StartServer();
            BIsCommunicationActive = true;
            // Keeps the worker alive while the server runs. On each 10 ms pass it checks for
            // cancellation; once cancellation is requested, it stops the server if it is still
            // marked active and leaves the loop.
            do
            {
                if (workerMqttHostSubscribers.CancellationPending == true)
                {
                    // Copying the request into e.Cancel ends the loop below and marks the run as
                    // cancelled for RunWorkerCompleted.
                    e.Cancel = true;
                }
                if (e.Cancel == true)
                {
                    try
                    {
                        if (BIsCommunicationActive)
                        {
                            serverMqttBroker.StopServer();
                        }
                        BIsCommunicationActive = false;
                    }
                    catch (Exception exception)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem(exception));
                    }
                }
                Thread.Sleep(10);
            } while (e.Cancel == false);
        }

        /// <summary>
        /// function for worker ProgressChanged
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event Arguments of event</param>
        private void WorkerMqttHostSubscribers_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {

        }

        ///<summary>
        /// function for worker RunWorkerCompleted
        ///</summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event Arguments of event</param>
        private void WorkerMqttHostSubscribers_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether DoWork ended by cancellation or by an exception; in the second case
            // e.Error holds the exception.
            LoggerHandler.getInstance().Logger.add(new LogItem("Mqtt Host worker stop"));
            if (e.Error != null)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e.Error));
            }
            // Unhooking the handlers and nulling the worker let asyncOpen build and start a new
            // one.
            workerMqttHostSubscribers.DoWork -= WorkerMqttHostSubscribers_DoWork;
            workerMqttHostSubscribers.ProgressChanged -= WorkerMqttHostSubscribers_ProgressChanged;
            workerMqttHostSubscribers.RunWorkerCompleted -= WorkerMqttHostSubscribers_RunWorkerCompleted;
            workerMqttHostSubscribers = null;
        }

        ///<summary>
        /// function for TcpWirepasSubscriber event event
        /// --CRITCAL EVENT--
        ///</summary>
        ///<param name="sender">object sender</param>
        ///<param name="mqttReceived">mqtt received</param>
        void TcpSubscriber_evMqttReceived(object? sender, MqttReceivedObejct mqttReceived)
        {
            try
            {
                if (m_mutex.WaitOne())
                {
                    // Keep-alive messages are dropped. Every other message is appended, as the
                    // same instance, to every subscriber's list, and is not kept anywhere if
                    // nobody is subscribed.
                    if (!mqttReceived.Topic.Equals(MqttReceivedObejct.STR_KEY_KEEP_ALIVE))
                    {
                        foreach (KeyValuePair<uint, List<MqttReceivedObejct>> pair in m_treeReceivedItems)
                        {
                            pair.Value.Add(mqttReceived);
                        }
                    }
                    m_mutex.ReleaseMutex();
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;
                m_mutex.ReleaseMutex();
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception during event TcpWirepasSubscriber_evMqttReceived {0} : {1}", typeof(MqttService).ToString(), exception.Message), EnuLogLevel.Error, EnuLogOrigin.CORE_MANAGER));
            }
        }

        /// <summary>
        /// function for close asynchronous
        /// </summary>
        public override void asyncClose()
        {
            // Stops the server directly, then asks the worker to cancel. DoWork notices the
            // request on its next 10 ms pass and leaves its loop.
            if (BIsCommunicationActive)
            {
                serverMqttBroker.StopServer();
            }
            if (workerMqttHostSubscribers != null && workerMqttHostSubscribers.IsBusy)
            {
                workerMqttHostSubscribers.CancelAsync();
            }
        }
        #endregion

        #region properties
        public string StrHostName { get => m_strHostName; set => m_strHostName = value; }
        /// <summary>
        /// Goes up with each asyncSubscribe call and down with each asyncUnsubscribe call.
        /// </summary>
        public ushort UiCounterCommunicationSubscribed { get => m_uiCounterCommunicationSubscribed; }

        #endregion

    }
}
