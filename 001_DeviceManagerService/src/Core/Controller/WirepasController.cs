/*
 * Tracks the Wirepas gateway clients registered with the shared Controller, keyed by a generated
 * client id and mapped to their broker configuration. connectWirepasClient opens a TCP client to
 * the configured proxy, registers it and records it. disconnectWirepasClient finds one recorded
 * client for a broker host, then removes it from both the Controller and the map.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Log;
using SyvoMex.Network;
using System;
using System.Collections.Generic;

namespace DeviceManagerService.Core.Controller
{
    public class WirepasController
    {
        private Dictionary<string, MqttHostConfiguration> m_wirepasClientConnexions = new Dictionary<string, MqttHostConfiguration>();

        public WirepasController()
        {

        }

        /// <summary>
        /// Linear scan that returns the first id whose broker host equals targetHost, compared
        /// case-sensitively, or an empty string when none matches.
        /// </summary>
        private string getTargetClientId(string targetHost)
        {
            foreach (KeyValuePair<string, MqttHostConfiguration> item in m_wirepasClientConnexions)
            {
                if (targetHost.Equals(item.Value.StrBrokerHost))
                {
                    return item.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The TCP client goes to the proxy address and port; the broker host is kept only so
        /// disconnectWirepasClient can find the entry later. Any exception is logged and returned
        /// as ERROR_MQTT_BROKER_DISCONNECT_FAILED.
        /// </summary>
        public int connectWirepasClient(DmClientInformation clientInformation, MqttHostConfiguration host)
        {
            try
            {
                TcpClientObject item = new TcpClientObject(host.StrProxyAddress, host.IProxyPort);
                item.Tag = EnuServiceOptions.WIREPAS_GATEWAY;
                item.ClientId = Guid.NewGuid().ToString();
                Controller.getInstance().AddClientServer(clientInformation, item);
                // The entry is recorded only after the Controller accepted the client.
                m_wirepasClientConnexions.Add(item.ClientId, host);
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));                
                return ConnectionErrors.ERROR_MQTT_BROKER_DISCONNECT_FAILED;
            }

            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        /// <summary>
        /// Returns ERROR_CONNECTION_OK also when no recorded client uses this broker host.
        /// </summary>
        public int disconnectWirepasClient(MqttHostConfiguration host)
        {
            try
            {
                string targetClient = getTargetClientId(host.StrBrokerHost);
                if (!targetClient.Equals(string.Empty))
                {
                    // The map entry is dropped after removal, so a later call for the same host finds
                    // the next remaining id.
                    Controller.getInstance().removeClient(targetClient);
                    m_wirepasClientConnexions.Remove(targetClient);
                }
            }
            catch (Exception e)
            {                
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return ConnectionErrors.ERROR_MQTT_BROKER_DISCONNECT_FAILED;
            }

            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        /// <summary>
        /// Empties the map only; clients already registered with the Controller stay there.
        /// </summary>
        public void release()
        {
            m_wirepasClientConnexions.Clear();
        }

    }
}
