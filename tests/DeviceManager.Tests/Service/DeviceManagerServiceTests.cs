using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

namespace DeviceManager.Tests.Service
{
    [Collection("Service")]
    [TestCaseOrderer("DeviceManager.Tests.Service.ByNameOrderer", "DeviceManager.Tests")]
    public class DeviceManagerServiceTests
    {
        private readonly ServiceFixture m_service;

        public DeviceManagerServiceTests(ServiceFixture service)
        {
            m_service = service;
        }

        private static string topicConfiguration(EnuMqttFunction function, string broker, string topic)
        {
            MqttConfigurationObject cfg = new MqttConfigurationObject { EMqttFunction = function };
            cfg.HostConfiguration.StrBrokerHost = broker;
            cfg.HostConfiguration.StrUserName = "added";
            cfg.HostConfiguration.StrProxyAddress = "127.0.0.1";
            if (topic != null) cfg.HostConfiguration.MqttTopics.Add(new MqttTopic { StrBrokerAdress = broker, StrTopic = topic });
            return cfg.serialize();
        }

        private ServiceTaskInformation waitTask(EnuServiceOptions option)
        {
            for (int i = 0; i < 100; i++)
            {
                ServiceTaskInformation task = m_service.send(ServiceFixture.client("status"), EnuServiceFunction.STATUS).ServiceInformation.LRunningOptions.FirstOrDefault(t => t.ETaskOption == option);
                if (task != null) return task;
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void StartStop_ServesOnConfiguredAddressAndPort()
        {
            DmServiceResponse status = m_service.send(ServiceFixture.client("start"), EnuServiceFunction.STATUS);
            Assert.Equal(m_service.ServicePort, status.ServiceInformation.IServiceAllowedCommunicationPort);

            m_service.Stop();
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", m_service.ServicePort).Close());
            m_service.Start();
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(ServiceFixture.client("start"), EnuServiceFunction.STATUS).ILastErrorCode);
        }

        [Fact]
        public void Connect_Disconnect_Status_Leave()
        {
            DmClientInformation client = ServiceFixture.client("enroll");
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(client, EnuServiceFunction.CONNECT).ILastErrorCode);
            Assert.Equal(ConnectionErrors.ERROR_ENROLLEMENT_CLIENT_ALREADY_ENROLLED, m_service.send(client, EnuServiceFunction.CONNECT).ILastErrorCode);
            DmServiceResponse status = m_service.send(client, EnuServiceFunction.STATUS);
            Assert.Equal("127.0.0.1", status.ServiceInformation.StrCommunicationIpAdress);
            Assert.Contains(status.ServiceInformation.LRunningOptions, t => t.ETaskOption == EnuServiceOptions.MQTT_HOST && t.StrTaskName == "MQTT_HOST:local" && t.StrTaskIpRealAddress == "127.0.0.1");
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(client, EnuServiceFunction.DISCONNECT).ILastErrorCode);
            Assert.Equal(ConnectionErrors.ERROR_ENROLLEMENT_CLIENT_NOT_ENROLLED, m_service.send(client, EnuServiceFunction.DISCONNECT).ILastErrorCode);
            DmServiceResponse leave = m_service.send(client, EnuServiceFunction.LEAVE_SERVICE);
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, leave.ILastErrorCode);
            Assert.Equal(m_service.ServicePort, leave.ServiceInformation.IServiceAllowedCommunicationPort);
        }

        [Fact]
        public void Submit_AddsAndRemovesBroker_OnlyForMqttProxy()
        {
            DmClientInformation client = ServiceFixture.client("submit");
            string added = topicConfiguration(EnuMqttFunction.ADD_BROKER, "localhost", null);
            DmServiceResponse response = m_service.send(client, EnuServiceFunction.SUBMIT, EnuServiceApplications.MQTT_PROXY, added);
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, response.ILastErrorCode);
            Assert.Contains(response.ServiceInformation.LRunningOptions, t => t.StrTaskName == "MQTT_HOST:added" && t.StrTaskIpRealAddress == "localhost");
            Assert.Contains("mqttBroker.host1.address=localhost", File.ReadAllText(Path.Combine(m_service.Folder, "MqttBrokerConfiguration.ini")));
            // the added host proxies on the port its file entry holds
            int port = response.ServiceInformation.LRunningOptions.First(t => t.StrTaskName == "MQTT_HOST:added").ITaskCommunicationPort;
            Assert.Contains("mqttBroker.host1.proxyPort=" + port + "\n", File.ReadAllText(Path.Combine(m_service.Folder, "MqttBrokerConfiguration.ini")).Replace("\r", ""));

            Assert.Equal(ConnectionErrors.ERROR_SUBMIT_NOT_AVAILABLE, m_service.send(client, EnuServiceFunction.SUBMIT, EnuServiceApplications.MQTT_PROXY, added).ILastErrorCode);
            Assert.Equal(ConnectionErrors.ERROR_SUBMIT_NOT_AVAILABLE, m_service.send(client, EnuServiceFunction.SUBMIT, EnuServiceApplications.WIREPAS_PROXY, added).ILastErrorCode);

            response = m_service.send(client, EnuServiceFunction.SUBMIT, EnuServiceApplications.MQTT_PROXY, topicConfiguration(EnuMqttFunction.REMOVE_BROKER, "localhost", null));
            Assert.DoesNotContain(response.ServiceInformation.LRunningOptions, t => t.StrTaskName == "MQTT_HOST:added");
        }

        [Fact]
        public void MqttProxy_StartAndTarget_ProxiesTopicToListener()
        {
            using (Listener listener = new Listener(m_service.MqttProxyPort))
            {
                DmClientInformation client = ServiceFixture.client("mqtt");
                m_service.send(client, EnuServiceFunction.CONNECT);
                Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(client, EnuServiceFunction.START_APPLICATION, EnuServiceApplications.MQTT_PROXY).ILastErrorCode);
                DmServiceResponse target = m_service.send(client, EnuServiceFunction.TARGET, EnuServiceApplications.MQTT_PROXY, topicConfiguration(EnuMqttFunction.TOPIC_ADD, "127.0.0.1", "test/mqtt"));
                Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, target.ILastErrorCode);

                MqttClient publisher = m_service.waitBroker();
                publisher.Publish("test/mqtt", Encoding.UTF8.GetBytes("hello"), 0, false);
                Assert.Contains("<Topic>test/mqtt</Topic>", listener.waitFor("test/mqtt"));
                publisher.Disconnect();
                m_service.send(client, EnuServiceFunction.STOP_APPLICATION, EnuServiceApplications.MQTT_PROXY);
            }
        }

        [Fact]
        public void MqttProxy_PublishLargerThanTcpBuffer_PublishesWholePayload()
        {
            string payload = new string('x', 100000);
            MqttConfigurationObject cfg = new MqttConfigurationObject { EMqttFunction = EnuMqttFunction.PublishTopic };
            cfg.HostConfiguration.StrBrokerHost = "127.0.0.1";
            cfg.HostConfiguration.MqttTopics.Add(new MqttTopic { StrBrokerAdress = "127.0.0.1", StrTopic = "test/large", StrPayload = payload });
            MqttClient subscriber = m_service.waitBroker();
            string received = null;
            subscriber.MqttMsgPublishReceived += (sender, e) => received = Encoding.UTF8.GetString(e.Message);
            subscriber.Subscribe(new[] { "test/large" }, new byte[] { 0 });

            DmServiceResponse response = m_service.send(ServiceFixture.client("large"), EnuServiceFunction.TARGET, EnuServiceApplications.MQTT_PROXY, cfg.serialize());
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, response.ILastErrorCode);
            for (int i = 0; i < 100 && received == null; i++) Thread.Sleep(100);
            Assert.Equal(payload, received);
            subscriber.Disconnect();
        }

        [Fact]
        public void Discovery_FindsWirepasAndLoraGateways_AndProxiesTheirTopics()
        {
            ServiceTaskInformation wirepas = waitTask(EnuServiceOptions.WIREPAS_GATEWAY);
            ServiceTaskInformation lora = waitTask(EnuServiceOptions.LORA_GATEWAY);
            Assert.Equal("MQTT_HOST:WIREPAS_GATEWAY", wirepas.StrTaskName);
            Assert.Equal("127.0.0.1", lora.StrTaskIpRealAddress);

            using (Listener wirepasListener = new Listener(wirepas.ITaskCommunicationPort))
            using (Listener loraListener = new Listener(lora.ITaskCommunicationPort))
            {
                DmClientInformation client = ServiceFixture.client("gateways");
                m_service.send(client, EnuServiceFunction.CONNECT);
                Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(client, EnuServiceFunction.START_APPLICATION, EnuServiceApplications.WIREPAS_PROXY).ILastErrorCode);
                Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(client, EnuServiceFunction.START_APPLICATION, EnuServiceApplications.LORA_PROXY).ILastErrorCode);
                m_service.send(client, EnuServiceFunction.TARGET, EnuServiceApplications.WIREPAS_PROXY, topicConfiguration(EnuMqttFunction.TOPIC_ADD, "127.0.0.1", "gw-event/#"));
                m_service.send(client, EnuServiceFunction.TARGET, EnuServiceApplications.LORA_PROXY, topicConfiguration(EnuMqttFunction.TOPIC_ADD, "127.0.0.1", "lora/#"));

                // the retained gateway messages reach each listener
                Assert.Contains("gw-event/received_data/gw1/sink1", wirepasListener.waitFor("gw1"));
                Assert.Contains("lora/device/dev1", loraListener.waitFor("dev1"));
                m_service.send(client, EnuServiceFunction.STOP_APPLICATION, EnuServiceApplications.WIREPAS_PROXY);
                m_service.send(client, EnuServiceFunction.STOP_APPLICATION, EnuServiceApplications.LORA_PROXY);
            }
        }

        [Fact]
        public void BlePush_StartApplication_AdvertisementReachesClientListener_StopRemovesTask()
        {
            DmClientInformation client = ServiceFixture.client("ble-push");
            m_service.send(client, EnuServiceFunction.CONNECT);
            DmServiceResponse start = m_service.send(client, EnuServiceFunction.START_APPLICATION, EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER);
            Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, start.ILastErrorCode);
            ServiceTaskInformation task = start.ServiceInformation.LRunningOptions.Last(t => t.ETaskOption == EnuServiceOptions.BLUETOOTH_SERVER);
            Assert.Equal("127.0.0.1", task.StrTaskIpAdress);
            using (Listener listener = new Listener(task.ITaskCommunicationPort))
            {
                // flags, complete local name "TEST"
                File.AppendAllText(m_service.BleFile, "01:23:45:67:89:AB -60 020106050954455354\n");
                // a started watcher plays the whole file, so the client test's advertisement may come first
                string text = listener.waitFor("<MacAdress>01:23:45:67:89:AB</MacAdress>");
                Assert.Contains("<MacAdress>01:23:45:67:89:AB</MacAdress>", text);
                Assert.Contains("<LocalName>TEST</LocalName>", text);
                Assert.Contains("macaddress", text);

                // another client leaving keeps this client's push
                DmClientInformation other = ServiceFixture.client("ble-other");
                m_service.send(other, EnuServiceFunction.CONNECT);
                Assert.Equal(ConnectionErrors.ERROR_CONNECTION_OK, m_service.send(other, EnuServiceFunction.DISCONNECT).ILastErrorCode);
                File.AppendAllText(m_service.BleFile, "01:23:45:67:89:AC -60 020106050954455354\n");
                Assert.Contains("<MacAdress>01:23:45:67:89:AC</MacAdress>", listener.waitFor("<MacAdress>01:23:45:67:89:AC</MacAdress>"));
            }
            DmServiceResponse stop = m_service.send(client, EnuServiceFunction.STOP_APPLICATION, EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER);
            Assert.DoesNotContain(stop.ServiceInformation.LRunningOptions, t => t.ETaskOption == EnuServiceOptions.BLUETOOTH_SERVER && t.ITaskCommunicationPort == task.ITaskCommunicationPort);
            Assert.Equal(ConnectionErrors.ERROR_START_APP_UNKNOWN, m_service.send(client, EnuServiceFunction.START_APPLICATION, EnuServiceApplications.NONE).ILastErrorCode);
        }
    }
}
