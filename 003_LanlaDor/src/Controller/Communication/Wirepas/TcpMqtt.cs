using System;
using System.Net.Sockets;
using System.Text;

using DmCommonClassLibrary.Model.Mqtt;

using SyvoMex.Log;
using SyvoMex.Network;

namespace LanlaDor.Controller.Communication.Wirepas
{
    /// <summary>
    /// Server side of the MQTT (Wirepas, LoRa) listener: reads the MQTT messages the service
    /// proxies (MqttReceivedObejct XML, several possibly in one read, one possibly split over
    /// two reads) and raises evMqttReceived for each.
    /// </summary>
    class TcpMqtt : TcpReceivedObject
    {
        private int MAX_SIZE = DmCommonClassLibrary.Configuration.DmCommonConstants.MAX_BUFFER_TCP_SIZE;
        private const string STR_CLOSE = "</MqttReceivedObejct>";

        private string m_strObjectName = string.Empty;
        private string m_strPending = string.Empty;

        public string StrObjectName
        {
            get { return m_strObjectName; }
            set { m_strObjectName = value; }
        }

        public event MqttReceivedEventHandler evMqttReceived;

        public TcpMqtt() : base()
        {
        }

        public override int Process(Socket clientSocket)
        {
            if (clientSocket == null)
                return 0;

            byte[] buffer = new byte[MAX_SIZE];
            int n = clientSocket.Receive(buffer);
            if (n > 0)
            {
                try
                {
                    // What follows the last complete message is kept for the next read.
                    string received = m_strPending + Encoding.ASCII.GetString(buffer, 0, n);
                    int iLastClose = received.LastIndexOf(STR_CLOSE, StringComparison.Ordinal);
                    if (iLastClose < 0)
                    {
                        m_strPending = received;
                        return n;
                    }
                    m_strPending = received.Substring(iLastClose + STR_CLOSE.Length);

                    foreach (MqttReceivedObejct mqttReceived in MqttReceivedObejct.getFromXml(received.Substring(0, iLastClose + STR_CLOSE.Length)))
                    {
                        evMqttReceived?.Invoke(this, mqttReceived);
                    }
                }
                catch (Exception e)
                {
                    m_strPending = string.Empty;
                    LoggerHandler.getInstance().Logger.add(new LogItem(e));
                }
            }
            return n;
        }
    }
}
