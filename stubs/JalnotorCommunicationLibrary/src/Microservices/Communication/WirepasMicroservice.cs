// Stands in for the Wirepas microservice and its client in JalnotorCommunicationLibrary. Its data
// flow subscribes, with the M2Mqtt client, to the topics on which Wirepas gateways publish what they
// receive (gw-event/received_data/...) on the broker given, and reports each packet, decoded by
// IxsaZa from the WirepasFlow message a gateway publishes, through evReportdata.
using System;
using System.Collections.Generic;
using Google.Protobuf;
using IxsaZa;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class WirepasMicroservice : MsCommunication
    {
        private const string STR_TOPIC_GATEWAY_DATA = "gw-event/received_data/#";

        /// <summary>
        /// Raised on the broker client's thread with each packet received.
        /// </summary>
        public event WirepasReportDataEventHandler evReportdata;

        private readonly Dictionary<string, MqttClient> m_dicFlows = new Dictionary<string, MqttClient>();

        public WirepasMicroservice(string strName) : base(strName)
        {
        }

        /// <summary>
        /// Starts the data flow from the broker at this host and port; false when the broker cannot
        /// be reached.
        /// </summary>
        public bool startDataFlow(string strHostname, int iPort)
        {
            string strKey = strHostname + ":" + iPort;
            lock (m_dicFlows)
            {
                if (m_dicFlows.ContainsKey(strKey)) return true;
                try
                {
                    MqttClient client = new MqttClient(strHostname, iPort, false, null, null, MqttSslProtocols.None);
                    client.MqttMsgPublishReceived += Client_MqttMsgPublishReceived;
                    if (client.Connect(Guid.NewGuid().ToString()) != 0) return false;
                    client.Subscribe(new[] { STR_TOPIC_GATEWAY_DATA }, new byte[] { 0 });
                    m_dicFlows.Add(strKey, client);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Ends the data flow from the broker at this host and port; false when none runs.
        /// </summary>
        public bool stopDataFlow(string strHostname, int iPort)
        {
            string strKey = strHostname + ":" + iPort;
            MqttClient client;
            lock (m_dicFlows)
            {
                if (!m_dicFlows.TryGetValue(strKey, out client)) return false;
                m_dicFlows.Remove(strKey);
            }
            client.MqttMsgPublishReceived -= Client_MqttMsgPublishReceived;
            client.Disconnect();
            return true;
        }

        private void Client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            DataPacket packet;
            try
            {
                packet = WirepasFlow.Parser.ParseFrom(e.Message).FlowData?.DataPacket;
            }
            catch (InvalidProtocolBufferException)
            {
                return;
            }
            if (packet != null)
            {
                evReportdata?.Invoke(this, packet);
            }
        }
    }
}
