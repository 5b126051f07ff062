/*
 * Keeps track of LoRa gateway TCP clients, each keyed by a fresh GUID client id and paired with
 * the MQTT host configuration it came from. Connecting opens a TCP client to the host's proxy
 * address and port and registers it with the shared Controller singleton before recording it here.
 * Disconnecting finds the id by broker host and removes the client from both places. Exceptions
 * are logged and turned into ConnectionErrors codes.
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
    public class LoraController
    {
        Dictionary<string, MqttHostConfiguration> m_loraClientConnexions = new Dictionary<string, MqttHostConfiguration>();

        public LoraController() { }

        public bool enrollLoraMode(DmClientInformation clientInformation)
        {
            return true;
        }

        /// <summary>
        /// Linear scan returning the first entry whose broker host matches, or string.Empty when
        /// none does. A null targetHost throws.
        /// </summary>
        private string getTargetClientId(string targetHost)
        {
            foreach (KeyValuePair<string, MqttHostConfiguration> keyValuePair in m_loraClientConnexions)
            {
                if (targetHost.Equals(keyValuePair.Value.StrBrokerHost))
                {
                    return keyValuePair.Key;
                }
            }
            return string.Empty;
        }

        public int connectLoraClient(DmClientInformation clientInformation, MqttHostConfiguration host)
        {
            try
            {
                TcpClientObject tcpClient = new TcpClientObject(host.StrProxyAddress, host.IProxyPort);
                tcpClient.Tag = EnuServiceOptions.LORA_GATEWAY;
                tcpClient.ClientId = Guid.NewGuid().ToString();
                Controller.getInstance().AddClientServer(clientInformation, tcpClient);
                // Recorded only after Controller accepts the client, so a throw in AddClientServer
                // leaves no entry here.
                m_loraClientConnexions.Add(tcpClient.ClientId, host);
            }
            catch (Exception exeption)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(exeption));
                return ConnectionErrors.ERROR_MQTT_BROKER_DISCONNECT_FAILED;
            }
            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        public int disconnectLoraClient(MqttHostConfiguration host)
        {
            try
            {
                // Matches on broker host, not the proxy address used to connect. If several
                // clients share a broker, each call removes just one.
                string targetClientId = getTargetClientId(host.StrBrokerHost);
                if (!targetClientId.Equals(string.Empty))
                {
                    Controller.getInstance().removeClient(targetClientId);
                    m_loraClientConnexions.Remove(targetClientId);
                }
            }
            catch (Exception exeption)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(exeption));
                return ConnectionErrors.ERROR_MQTT_BROKER_DISCONNECT_FAILED;
            }
            return ConnectionErrors.ERROR_CONNECTION_OK;
        }

        public void release()
        {
            // Empties only this map. Clients already registered with Controller are not removed.
            m_loraClientConnexions.Clear();
        }
    }
}
