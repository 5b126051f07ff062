using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

using DeviceManager.Tests.Service;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;

using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Controller.Initialization;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Release;
using LanlaDor.Error;
using LanlaDor.Model.Settings;

using uPLibrary.Networking.M2Mqtt;

using Xunit;

namespace DeviceManager.Tests.LanlaDorClient
{
    /// <summary>
    /// LanlaDor's client of the Device Manager Service against the real service on loopback
    /// (svc's ServiceFixture): the start steps connect and open the listeners, a BLE
    /// advertisement of the radio stand-in, an MQTT message and Wirepas gateway traffic reach
    /// them (the service pushing to the address the program reaches it from), the release steps
    /// stop the application and disconnect.
    /// </summary>
    [Collection("Service")]
    public class ServiceClientTests
    {
        /// <summary>
        /// LanlaDor's DeviceManager.ini for the tests: the service application, with debug
        /// connection (no Windows service here); its port is set to the test service's.
        /// </summary>
        public static readonly string STR_SETTINGS = string.Format(
            "[dashboard]\nnumsection=0\n[applications]\nnumItems=1\napplications0={0}\n[{0}]\nipAdress=127.0.0.1\nenrollmentPort=0\ndebugConnect=1\nloggerEnable=0\n",
            ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);

        private readonly ServiceFixture m_service;

        public ServiceClientTests(ServiceFixture service)
        {
            m_service = service;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(DmConfiguration.KEY_ENV_ROOT_FOLDER)))
            {
                string root = Path.Combine(service.Folder, "lanlador") + "/";
                Directory.CreateDirectory(root);
                File.WriteAllText(root + DmConfiguration.FILE_MAIN_CONFIGURATION, STR_SETTINGS);
                Environment.SetEnvironmentVariable(DmConfiguration.KEY_ENV_ROOT_FOLDER, root);
            }
            // as the settings page sets the service's address and port
            ApplicationSettingItem settings = DmConfiguration.getInstance().CfgApplications.getSettings(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
            settings.StrApplicationIpAdress = "127.0.0.1";
            settings.IApplicationPort = service.ServicePort;
        }

        private static List<T> waitResults<T>(Func<List<T>> read)
        {
            List<T> results = new List<T>();
            Stopwatch sw = Stopwatch.StartNew();
            while (results.Count == 0 && sw.ElapsedMilliseconds < 10000)
            {
                results.AddRange(read());
                Thread.Sleep(100);
            }
            return results;
        }

        [Fact]
        public void StartStepsConnectAndListenersReceiveBleAndMqtt()
        {
            Assert.True(new InitDeviceManagerService().process(null));
            ApplicationMapItem application = (ApplicationMapItem)DeviceController.getInstance().getApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
            Assert.True(application.BIsOnline);

            // request out, answer back
            DmClientRequest status = new DmClientRequest { EServiceFunction = EnuServiceFunction.STATUS, EServiceApplication = EnuServiceApplications.APP_HOST };
            DmServiceResponse response = (DmServiceResponse)ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, status);
            Assert.Equal(m_service.ServicePort, response.ServiceInformation.IServiceAllowedCommunicationPort);

            // BLE: the listener of the started application receives the radio's advertisement
            Assert.True(new InitBluetoothService().process(null));
            BluetoothService ble = (BluetoothService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.BLUETOOTH_SERVER);
            // the service pushes to the address the program reaches it from
            Assert.Equal("127.0.0.1", ble.StrIpAdress);
            uint uiBle = ble.asyncSubscribe();
            File.AppendAllText(m_service.BleFile, "C0:FF:EE:00:00:01 -60 020106050950205431\n");
            Assert.Contains(waitResults(() => ble.getLastResultAync(uiBle)), d => d.MacAdress == "C0:FF:EE:00:00:01");

            // MQTT: a topic targeted for the listener is proxied to it
            Assert.True(new InitMqttService().process(null));
            MqttService mqtt = (MqttService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.MQTT_HOST);
            // the listener's worker creates its receiver before the first subscription
            SpinWait.SpinUntil(() => mqtt.BIsCommunicationActive, 5000);
            uint uiMqtt = mqtt.asyncSubscribe();
            MqttConfigurationObject cfg = new MqttConfigurationObject { EMqttFunction = EnuMqttFunction.TOPIC_ADD };
            cfg.HostConfiguration.StrBrokerHost = mqtt.StrHostName;
            cfg.HostConfiguration.MqttTopics.Add(new MqttTopic { StrTopic = "lanlador/test", StrBrokerAdress = mqtt.StrHostName });
            ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE,
                new DmClientRequest { EServiceFunction = EnuServiceFunction.TARGET, EServiceApplication = EnuServiceApplications.MQTT_PROXY, StrConfigurationObject = cfg.serialize() });
            MqttClient publisher = m_service.waitBroker();
            publisher.Publish("lanlador/test", Encoding.UTF8.GetBytes("hello"), 0, false);
            Assert.Contains(waitResults(() => mqtt.getLastResultAync(uiMqtt)), m => m.Topic == "lanlador/test");

            // Wirepas: the gateway traffic reaches the listener once the topic is targeted, as the dashboard does
            Assert.True(new InitWirepasService().process(null));
            WirepasService wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(EnuServiceOptions.WIREPAS_GATEWAY);
            SpinWait.SpinUntil(() => wirepas.BIsCommunicationActive, 5000);
            uint uiWirepas = wirepas.asyncSubscribe();
            MqttConfigurationObject cfgWirepas = new MqttConfigurationObject { EMqttFunction = EnuMqttFunction.TOPIC_ADD };
            cfgWirepas.HostConfiguration.StrBrokerHost = wirepas.StrHostName;
            cfgWirepas.HostConfiguration.MqttTopics.Add(new MqttTopic { StrTopic = "#", StrBrokerAdress = wirepas.StrHostName, Role = EnuMqttTopicRole.Final });
            ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE,
                new DmClientRequest { EServiceFunction = EnuServiceFunction.TARGET, EServiceApplication = EnuServiceApplications.WIREPAS_PROXY, StrConfigurationObject = cfgWirepas.serialize() });
            publisher.Publish("gw-event/received_data/gw1/sink1", new byte[] { 1, 2 }, 0, false);
            Assert.Contains(waitResults(() => wirepas.getLastResultAync(uiWirepas)), m => m.Topic == "gw-event/received_data/gw1/sink1");
            publisher.Disconnect();

            // release: the applications stop (MQTT and Wirepas tasks stay listed, STOPPED), the program leaves the service
            Assert.True(new ReleaseBluetoothService().process(null));
            Assert.True(new ReleaseMqtt().process(null));
            Assert.True(new ReleaseWirepasService().process(null));
            Assert.True(new ReleaseDeviceManagerService().process(null));
            Assert.False(application.BIsOnline);
        }

        [Fact]
        public void RequestToAnApplicationNotConnectedIsAnError()
        {
            DmClientRequest status = new DmClientRequest { EServiceFunction = EnuServiceFunction.STATUS };
            object response = ConnectionController.getInstance().sendApplicationRequest("no such application", status);
            Assert.Equal(ConnectionError.CE_ERR_CANNOT_FOUND_APP, (response as BaseError).IErrorCode);
        }
    }
}
