/*
 * Probes one MQTT broker for the gateway technologies that publish on it, and reports each one as
 * it is found. discoverMqttBrokerOptions connects with a random client id, subscribes to every
 * topic, publishes a query and starts a 20 s timer. Each incoming message goes through
 * matchTechnologiesAvailable, which matches topic keywords or a reply payload and raises
 * evNewTechnoDetected. It also reports MQTT_SERVER once, with the first gateway found. When the
 * timer fires, stopDiscover detaches from the client, unsubscribes, disconnects and raises
 * evDiscoverFinished. The collected options and the MQTT flag are reset at each start, and a new
 * start replaces the client and timer fields.
 */
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Log;
using System;
using System.Collections.Generic;
using System.Text;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace DeviceManagerService.Core.Controller.Mqtt
{
    public class MqttDiscover
    {
        // CONSTANTS

        /// <summary>
        /// All keys to identify wirepas networks
        /// </summary>
        static string[] KEYS_TOPIC_WIREPAS = { "gw-event", "received_data" };
        /// <summary>
        /// All keys to identify lora networks
        /// </summary>
        static string[] KEYS_TOPIC_LORA = { "lora", "device" };
        static string[] KEYS_TOPIC_BLUETOOTH = { "advertisement", "scan" };

        /// <summary>
        /// The broker port is fixed here; the host configuration supplies only the broker host name
        /// for discovery.
        /// </summary>
        private const int I_DISCOVER_BROKER_PORT = 1883;
        /// <summary>
        /// Caps the entries in m_mqttOptions. MQTT_SERVER counts too, so Wirepas, MQTT_SERVER and
        /// Lora together (3 entries) stop any further matching.
        /// </summary>
        private const int I_MAX_AVAILABLE = 3;
        private const string STR_AVAILABLE_TECHNO_TOPIC = "dmservice/gettechnos";
        private const string STR_AVAILABLE_TECHNO_PAYLOAD = "GetAvailableTechnos";
        private const string STR_TECHNO_LORA = "lora";
        private const string STR_TECHNO_WIREPAS = "wirepas";
        /// <summary>
        /// 20000 ms gives a 20 second listening window before stopDiscover runs.
        /// </summary>
        private const int I_TIMER_DISCOVER_INTERVAL_MS = 20000;
        /// <summary>
        /// "#" is the MQTT multi-level wildcard, so every topic on the broker is received; the QoS
        /// array pairs with the topic array by index (QoS 0).
        /// </summary>
        private string[] A_DISCOVER_TOPIC = { "#" };
        private byte[] B_DISCOVER_QOS ={ 0x00 };

        #region PROPERTIES

        uPLibrary.Networking.M2Mqtt.MqttClient m_disconverClient;

        private List<EnuServiceOptions> m_mqttOptions = new List<EnuServiceOptions>();

        MqttHostConfiguration m_targetHostConfiguration;

        System.Timers.Timer m_timerStopDiscover;

        /// <summary>
        /// Set by the first gateway detection of a run, so MQTT_SERVER is added and reported at
        /// most once per run.
        /// </summary>
        bool m_bMqttPresent = false;
        #endregion

        public MqttDiscover()
        {

        }

        // EVENTS
        public event NewAvailableTechnoDetectedOnBroker evNewTechnoDetected;
        public event DiscoverFinishedEventHandler evDiscoverFinished;

        /// <summary>
        /// Returns ERROR_CONNECTION_OK once the query is published, or
        /// ERROR_MQTT_BROKER_CONNECT_FAILED after logging any exception. The connect comes first,
        /// so a failed connect leaves the previous run's options, flag and timer untouched.
        /// </summary>
        public int discoverMqttBrokerOptions(MqttHostConfiguration host)
        {
            try
            {
                string myClientId = Guid.NewGuid().ToString();
                m_disconverClient = new uPLibrary.Networking.M2Mqtt.MqttClient(host.StrBrokerHost, I_DISCOVER_BROKER_PORT, false, null, null, uPLibrary.Networking.M2Mqtt.MqttSslProtocols.None);
                m_disconverClient.Connect(myClientId);
                // This configuration is the one passed to every evNewTechnoDetected and
                // evDiscoverFinished handler for this run.
                m_targetHostConfiguration = new MqttHostConfiguration(host);
                m_mqttOptions.Clear();
                m_bMqttPresent = false;
                m_timerStopDiscover = new System.Timers.Timer();
                m_timerStopDiscover.Interval = I_TIMER_DISCOVER_INTERVAL_MS;
                m_timerStopDiscover.Elapsed += M_timerStopDiscover_Elapsed;
                m_timerStopDiscover.Start();
                // The handler is attached before Subscribe, and Subscribe runs before Publish, so
                // replies on the query topic and messages delivered on subscribe reach
                // matchTechnologiesAvailable.
                m_disconverClient.MqttMsgPublishReceived += M_disconverClient_MqttMsgPublishReceived;
                m_disconverClient.Subscribe(A_DISCOVER_TOPIC, B_DISCOVER_QOS);
                // Via "#", this query comes back to the client itself. Its topic holds no Wirepas
                // or Lora key, and its payload equals neither "lora" nor "wirepas", so it matches
                // nothing.
                m_disconverClient.Publish(STR_AVAILABLE_TECHNO_TOPIC, Encoding.UTF8.GetBytes(STR_AVAILABLE_TECHNO_PAYLOAD), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return ConnectionErrors.ERROR_MQTT_BROKER_CONNECT_FAILED;
            }

            // Connexion OK
            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        /// <summary>
        /// Expects a successful discoverMqttBrokerOptions call first, since the client and timer
        /// are created there. Stopping the timer here keeps it from firing again every 20 s.
        /// </summary>
        public int stopDiscover()
        {
            m_disconverClient.MqttMsgPublishReceived -= M_disconverClient_MqttMsgPublishReceived;
            m_disconverClient.Unsubscribe(A_DISCOVER_TOPIC);
            m_disconverClient.Disconnect();
            m_timerStopDiscover.Stop();
            m_timerStopDiscover.Elapsed -= M_timerStopDiscover_Elapsed;

            if (evDiscoverFinished != null)
            {
                evDiscoverFinished(this, m_targetHostConfiguration);
            }
            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so stopDiscover and
        /// evDiscoverFinished run off the caller's thread.
        /// </summary>
        private void M_timerStopDiscover_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            stopDiscover();
        }

        private void matchTechnologiesAvailable(string topic, byte[] message)
        {
            // Options collected are cleared when each discovery run starts, so the limit applies
            // per run.
            if (m_mqttOptions.Count >= I_MAX_AVAILABLE)
            {
                return;
            }

            // These flags come from the options already collected, so each gateway type is added
            // and reported only once per run through topic matching.
            bool bLookForWirepas = true;
            bool bLookForLora = true;
            foreach (EnuServiceOptions item in m_mqttOptions)
            {
                if (item.Equals(EnuServiceOptions.WIREPAS_GATEWAY))
                {
                    bLookForWirepas = false;
                }
                else if (item.Equals(EnuServiceOptions.LORA_GATEWAY))
                {
                    bLookForLora = false;
                }
            }

            if (bLookForWirepas)
            {
                // Look for wirepas
                foreach (string key in KEYS_TOPIC_WIREPAS)
                {
                    // The match is a case-insensitive substring test, so a topic such as
                    // "Site/GW-EVENT/1" matches "gw-event". The break stops after the first
                    // matching key.
                    if (topic.ToLower().Contains(key.ToLower()))
                    {
                        m_mqttOptions.Add(EnuServiceOptions.WIREPAS_GATEWAY);
                        if (evNewTechnoDetected != null)
                        {
                            evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.WIREPAS_GATEWAY);
                        }

                        if (!m_bMqttPresent)
                        {
                            m_mqttOptions.Add(EnuServiceOptions.MQTT_SERVER);
                            if (evNewTechnoDetected != null)
                            {
                                evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.MQTT_SERVER);
                            }
                            m_bMqttPresent = true;
                        }
                       
                        break;
                        }
                }
            }
            // One topic can match both gateway types. For example, "lora/received_data" adds
            // Wirepas, MQTT_SERVER and Lora in a single message, which reaches the cap of 3.
            if (bLookForLora)
            {
                // Look for lora
                foreach (string key in KEYS_TOPIC_LORA)
                {
                    if (topic.ToLower().Contains(key.ToLower()))
                    {
                        m_mqttOptions.Add(EnuServiceOptions.LORA_GATEWAY);

                        if (evNewTechnoDetected != null)
                        {
                            evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.LORA_GATEWAY);
                        }

                        if (!m_bMqttPresent)
                        {
                            m_mqttOptions.Add(EnuServiceOptions.MQTT_SERVER);
                            if (evNewTechnoDetected != null)
                            {
                                evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.MQTT_SERVER);
                            }
                            m_bMqttPresent = true;
                        }

                        break;
                    }
                }
            }

            // Handles replies to the published query. Topic and payload must match exactly, with
            // the same case. The flags still reflect the options held before this message.
            if (topic.Equals(STR_AVAILABLE_TECHNO_TOPIC))
            {
                string strMessage = Encoding.UTF8.GetString(message);
                if (bLookForLora && strMessage.Equals(STR_TECHNO_LORA))
                {
                    if (evNewTechnoDetected != null)
                    {
                        evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.LORA_GATEWAY);
                    }

                    if (!m_bMqttPresent)
                    {
                        m_mqttOptions.Add(EnuServiceOptions.MQTT_SERVER);
                        if (evNewTechnoDetected != null)
                        {
                            evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.MQTT_SERVER);
                        }
                        m_bMqttPresent = true;
                    }
                }

                if (bLookForWirepas && strMessage.Equals(STR_TECHNO_WIREPAS))
                {
                    if (evNewTechnoDetected != null)
                    {
                        evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.WIREPAS_GATEWAY);
                    }

                    if (!m_bMqttPresent)
                    {
                        m_mqttOptions.Add(EnuServiceOptions.MQTT_SERVER);
                        if (evNewTechnoDetected != null)
                        {
                            evNewTechnoDetected(this, m_targetHostConfiguration, EnuServiceOptions.MQTT_SERVER);
                        }
                        m_bMqttPresent = true;
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions are logged here so a bad message never propagates back into the MQTT client's
        /// receive path.
        /// </summary>
        private void M_disconverClient_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            try
            {
                matchTechnologiesAvailable(e.Topic, e.Message);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
        }

        /// <summary>
        /// Unlike matchTechnologiesAvailable, this check is case-sensitive: "GW-EVENT" returns
        /// false here but matches during discovery.
        /// </summary>
        public static bool isWirepasTopic(string topic)
        {
            foreach (string key in KEYS_TOPIC_WIREPAS)
            {
                if (topic.Contains(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Also a case-sensitive substring test, so any topic containing "device" counts as Lora,
        /// for example "x/device/y".
        /// </summary>
        public static bool isLoraTopic(string topic)
        {
            foreach (string key in KEYS_TOPIC_LORA)
            {
                if (topic.Contains(key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
