using DeviceManagerService.Core.Configuration;
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Log;
using SyvoMex.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace DeviceManagerService.Core.Controller.Mqtt
{
    /// <summary>
    /// Keeps one MQTT link per broker and proxies the messages of the subscribed topics to the
    /// client listeners that asked for them; manages the configured brokers (SUBMIT) and the
    /// topics (TARGET).
    /// </summary>
    public class MqttBrokerController
    {
        private static MqttBrokerController m_instance;
        private static readonly object m_lock = new object();
        /// <summary>
        /// Brokers are reached on this port, as the discovery probe does.
        /// </summary>
        private const int I_BROKER_PORT = 1883;

        /// <summary>
        /// Broker links, keyed by broker address.
        /// </summary>
        private readonly Dictionary<string, MqttClient> m_brokers = new Dictionary<string, MqttClient>();
        /// <summary>
        /// For each broker link, the topic filters and the client listener each one goes to.
        /// </summary>
        private readonly Dictionary<string, List<Tuple<string, TcpClientObject>>> m_routes = new Dictionary<string, List<Tuple<string, TcpClientObject>>>();

        private MqttBrokerController() { }

        public static MqttBrokerController getInstance()
        {
            lock (m_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new MqttBrokerController();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Opens the client's MQTT listener (the host's proxy) and sends it the messages of the host's topics.
        /// </summary>
        public int connectMqttBroker(DmClientInformation clientInformation, MqttHostConfiguration host)
        {
            try
            {
                // Each call creates a new listener with a fresh ClientId. Connecting the same host
                // twice therefore registers two proxies.
                TcpClientObject proxy = new TcpClientObject(host.StrProxyAddress, host.IProxyPort);
                proxy.Tag = EnuServiceOptions.MQTT_HOST;
                proxy.ClientId = Guid.NewGuid().ToString();
                // The broker is reached first. If it refuses or cannot be reached, the exception
                // skips the registration of the proxy and of its routes.
                getBroker(host);
                Controller.getInstance().AddClientServer(clientInformation, proxy);
                foreach (MqttTopic topic in host.MqttTopics)
                {
                    addRoute(host, topic, proxy);
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return ConnectionErrors.ERROR_MQTT_BROKER_CONNECT_FAILED;
            }
            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        /// <summary>
        /// SUBMIT for MQTT_PROXY: adds, updates or removes configured brokers.
        /// </summary>
        public DmServiceResponse manageHosts(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            MqttConfigurationObject cfg = MqttConfigurationObject.deserialize(request.StrConfigurationObject);
            MqttBrokerConfiguration brokers = DmServiceConfiguration.getInstance().MqttBrokerConfiguration;
            bool bOk;
            // An unknown function, like a false return from the configuration, ends as
            // ERROR_SUBMIT_NOT_AVAILABLE.
            switch (cfg.EMqttFunction)
            {
                case EnuMqttFunction.ADD_BROKER:
                    bOk = brokers.addMqttHostConfiguration(cfg.HostConfiguration);
                    break;
                case EnuMqttFunction.UPDATE_BROKER:
                    bOk = brokers.updateMqttHostConfiguration(cfg.HostConfiguration);
                    break;
                case EnuMqttFunction.REMOVE_BROKER:
                    bOk = brokers.removeMqttHostConfiguration(cfg.HostConfiguration);
                    break;
                case EnuMqttFunction.REMOVE_ALL_BROKER:
                    bOk = brokers.clearMqttHostConfiguration();
                    break;
                default:
                    bOk = false;
                    break;
            }
            if (!bOk)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_SUBMIT_NOT_AVAILABLE;
                oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_SUBMIT_NOT_AVAILABLE;
            }
            return oResponse;
        }

        /// <summary>
        /// TARGET: subscribes a topic of a broker for the requesting client's listener of that
        /// application, unsubscribes it, or publishes the topic's payload.
        /// </summary>
        public DmServiceResponse manageTopics(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            MqttConfigurationObject cfg = MqttConfigurationObject.deserialize(request.StrConfigurationObject);
            // Uses the configured broker with the same address, so its credentials are used rather
            // than those in the request.
            MqttHostConfiguration host = findHost(cfg.HostConfiguration);
            // The requesting application selects the listener: WIREPAS_PROXY uses the
            // WIREPAS_GATEWAY one, LORA_PROXY the LORA_GATEWAY one, and any other application the
            // MQTT_HOST one.
            EnuServiceOptions option = request.EServiceApplication.Equals(EnuServiceApplications.WIREPAS_PROXY) ? EnuServiceOptions.WIREPAS_GATEWAY
                                     : request.EServiceApplication.Equals(EnuServiceApplications.LORA_PROXY) ? EnuServiceOptions.LORA_GATEWAY
                                     : EnuServiceOptions.MQTT_HOST;
            TcpClientObject proxy = Controller.getInstance().getClient(request.ClientInformation.getKey(), option);
            foreach (MqttTopic topic in cfg.HostConfiguration.MqttTopics)
            {
                // Publishing needs no listener, so it is sent even when proxy is null. A null
                // payload is sent as zero bytes, and the message is never retained.
                if (cfg.EMqttFunction.Equals(EnuMqttFunction.PublishTopic))
                {
                    getBroker(host).Publish(topic.StrTopic, Encoding.UTF8.GetBytes(topic.StrPayload ?? string.Empty), topic.BQos, false);
                }
                else if (proxy == null)
                {
                    // Each topic without a listener sets the error again. The loop goes on, so the
                    // other topics are still handled.
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_MQTT_BROKER_CONNECT_FAILED;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START;
                }
                else if (cfg.EMqttFunction.Equals(EnuMqttFunction.TOPIC_ADD))
                {
                    addRoute(host, topic, proxy);
                }
                else if (cfg.EMqttFunction.Equals(EnuMqttFunction.TOPIC_REMOVE))
                {
                    removeRoute(host, topic, proxy);
                }
            }
            return oResponse;
        }

        /// <summary>
        /// The configured broker with this address (its credentials), else the given one.
        /// </summary>
        private MqttHostConfiguration findHost(MqttHostConfiguration target)
        {
            foreach (MqttHostConfiguration host in DmServiceConfiguration.getInstance().MqttBrokerConfiguration.Brokers)
            {
                // The address must match exactly (case-sensitive), and the first configured match
                // is used.
                if (host.StrBrokerHost.Equals(target.StrBrokerHost))
                {
                    return host;
                }
            }
            return target;
        }

        /// <summary>
        /// Links are keyed by address only. Two configurations with the same address but different
        /// credentials share one link.
        /// </summary>
        private static string getKey(MqttHostConfiguration host)
        {
            return host.StrBrokerHost;
        }

        private MqttClient getBroker(MqttHostConfiguration host)
        {
            string key = getKey(host);
            // The lock is held through Connect, so concurrent callers wait instead of opening two
            // links to the same broker.
            lock (m_brokers)
            {
                MqttClient client;
                // A disconnected link is replaced by a new one under the same key.
                if (m_brokers.TryGetValue(key, out client) && client.IsConnected)
                {
                    return client;
                }
                client = new MqttClient(host.StrBrokerHost, I_BROKER_PORT, false, null, null, MqttSslProtocols.None);
                // The handler captures the key, so forward only looks at the routes of this
                // broker.
                client.MqttMsgPublishReceived += (sender, e) => forward(key, e);
                // In MQTT a CONNACK return code of 0 means accepted. Any other code throws, and
                // the link is not stored.
                if (client.Connect(Guid.NewGuid().ToString(), host.StrBrokerUser, host.StrBrokerPassword) != 0)
                {
                    throw new InvalidOperationException(string.Format("MQTT broker {0} refused the connection", key));
                }
                m_brokers[key] = client;
                if (m_routes.ContainsKey(key) && m_routes[key].Count > 0)
                {
                    // After a reconnect, every known route is subscribed again at QoS 0, whatever
                    // QoS it first asked for. A filter is listed once per route.
                    client.Subscribe(m_routes[key].Select(r => r.Item1).ToArray(), m_routes[key].Select(r => (byte)0).ToArray());
                }
                return client;
            }
        }

        private void addRoute(MqttHostConfiguration host, MqttTopic topic, TcpClientObject proxy)
        {
            // The broker is reached before the route is recorded, so a failing broker leaves no
            // route behind.
            MqttClient client = getBroker(host);
            string key = getKey(host);
            lock (m_routes)
            {
                if (!m_routes.ContainsKey(key))
                {
                    m_routes[key] = new List<Tuple<string, TcpClientObject>>();
                }
                // Duplicates are kept: the same filter and listener added twice gives two entries.
                // forward sends the message only once, and removeRoute drops both entries.
                m_routes[key].Add(new Tuple<string, TcpClientObject>(topic.StrTopic, proxy));
            }
            // Subscribes even when another listener already holds this filter. The broker keeps
            // the QoS of the latest subscribe.
            client.Subscribe(new[] { topic.StrTopic }, new[] { topic.BQos });
        }

        private void removeRoute(MqttHostConfiguration host, MqttTopic topic, TcpClientObject proxy)
        {
            string key = getKey(host);
            bool bLast;
            lock (m_routes)
            {
                if (!m_routes.ContainsKey(key)) return;
                m_routes[key].RemoveAll(r => r.Item1 == topic.StrTopic && r.Item2 == proxy);
                // Only the last listener of a filter unsubscribes it, so the other listeners keep
                // receiving.
                bLast = !m_routes[key].Any(r => r.Item1 == topic.StrTopic);
            }
            if (bLast)
            {
                // If the link was down, getBroker reconnects and resubscribes the remaining routes
                // before this unsubscribe.
                getBroker(host).Unsubscribe(new[] { topic.StrTopic });
            }
        }

        private void forward(string key, MqttMsgPublishEventArgs e)
        {
            List<TcpClientObject> targets;
            lock (m_routes)
            {
                if (!m_routes.ContainsKey(key)) return;
                // The targets are copied under the lock and sent to outside it, so a slow listener
                // does not hold up route changes. Distinct sends one copy per listener, even when
                // several of its filters match.
                targets = m_routes[key].Where(r => matches(r.Item1, e.Topic)).Select(r => r.Item2).Distinct().ToList();
            }
            string message = new MqttReceivedObejct { Topic = e.Topic, Message = e.Message }.serialize();
            foreach (TcpClientObject target in targets)
            {
                // A failing listener is logged, and the other listeners still receive the message.
                try
                {
                    target.Send(message);
                }
                catch (Exception ex)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                }
            }
        }

        /// <summary>
        /// MQTT topic filter match: '+' is one level, '#' the rest.
        /// </summary>
        private static bool matches(string filter, string topic)
        {
            string[] f = filter.Split('/');
            string[] t = topic.Split('/');
            for (int i = 0; i < f.Length; i++)
            {
                // '#' is tested before the length check, so it also matches its parent level:
                // "a/#" matches "a" and "a/b/c".
                if (f[i] == "#") return true;
                // '+' still needs a level to be present: "a/+" matches "a/b" but not "a".
                if (i >= t.Length || (f[i] != "+" && f[i] != t[i])) return false;
            }
            // Without '#' the level counts must be equal: "a/b" does not match "a/b/c".
            return f.Length == t.Length;
        }
    }
}
