using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Service;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace DeviceManager.Tests.Service
{
    /// <summary>
    /// A single ServiceFixture is built for all classes in the "Service" collection, and their
    /// tests run one at a time.
    /// </summary>
    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }

    /// <summary>
    /// Runs the tests by name: a SUBMIT during the first discovery drops the gateway tasks that
    /// discovery found, so Discovery_* runs before Submit_*.
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            // Sorted by method name, the order is BlePush, Connect, Discovery, MqttProxy,
            // StartStop, Submit.
            return testCases.OrderBy(t => t.TestMethod.Method.Name);
        }
    }

    /// <summary>
    /// Starts mosquitto on 1883, the port the service reaches brokers on (with retained Wirepas and
    /// LoRa gateway topics for discovery), writes a configuration folder pointing at it, and starts
    /// the service through OnDebug.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Fixed at 1883 because the service reaches brokers on that port. Another broker already
        /// listening there would clash with mosquitto.
        /// </summary>
        public readonly int BrokerPort = 1883;
        /// <summary>
        /// freePort only finds a port that is free now. Nothing holds it until the service binds.
        /// </summary>
        public readonly int ServicePort = freePort();
        public readonly int MqttProxyPort = freePort();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "dmsvc-" + Guid.NewGuid().ToString("N"));
        public string BleFile => Path.Combine(Folder, "ble.txt");
        /// <summary>
        /// The service (a ServiceBase), used through reflection so the tests need no System.ServiceProcess reference.
        /// </summary>
        private readonly object m_service;
        /// <summary>
        /// The service type is looked up by name in the assembly that holds TcpServiceManagement.
        /// </summary>
        private static readonly Type SERVICE_TYPE = typeof(global::DeviceManagerService.Core.Network.TcpServiceManagement).Assembly.GetType("DeviceManagerService.DeviceManagerService");
        private readonly Process m_mosquitto;

        public ServiceFixture()
        {
            m_mosquitto = Process.Start(new ProcessStartInfo("/usr/sbin/mosquitto", "-p " + BrokerPort) { UseShellExecute = false, RedirectStandardError = true });
            MqttClient publisher = waitBroker();
            // Published with QoS 1 and retain, so discovery still receives them when it subscribes
            // later.
            publisher.Publish("gw-event/received_data/gw1/sink1", Encoding.UTF8.GetBytes("x"), 1, true);
            publisher.Publish("lora/device/dev1", Encoding.UTF8.GetBytes("x"), 1, true);
            // Gives the broker time to take the publishes before the client disconnects.
            Thread.Sleep(200);
            publisher.Disconnect();

            Directory.CreateDirectory(Folder);
            // The task ports run from range to range + 100; with range 40000 that is 40000 to
            // 40100. Ports other than the first are not checked as free.
            int range = freePort();
            File.WriteAllText(Path.Combine(Folder, "ServerConfiguration.ini"), string.Format(
                "[ServerConfiguration]\nServerIpAdress=127.0.0.1\nEnrollmentPort={0}\nPortRangeStart={1}\nPortRangeEnd={2}\nMaxConnection=20\nBleLoggerEnable=1\n", ServicePort, range, range + 100));
            File.WriteAllText(Path.Combine(Folder, "MqttBrokerConfiguration.ini"), string.Format(
                "[MqttBrokerConfiguration]\nmqttBroker.numberHost=1\nmqttBroker.host0.proxyAddress=127.0.0.1\nmqttBroker.host0.proxyPort={0}\nmqttBroker.host0.address=127.0.0.1\nmqttBroker.host0.brokerName=local\nmqttBroker.host0.numberTopics=0\n", MqttProxyPort));
            File.WriteAllText(BleFile, string.Empty);
            // Set before the service is created and started, so it reads this folder and file.
            // These are process-wide and are cleared in Dispose.
            Environment.SetEnvironmentVariable("DM_SERVICE_CONFIG_DIR", Folder);
            Environment.SetEnvironmentVariable("DM_BLE_ADVERTISEMENT_FILE", BleFile);

            m_service = Activator.CreateInstance(SERVICE_TYPE);
            Start();
        }

        /// <summary>
        /// The service's own start path (OnDebug runs OnStart).
        /// </summary>
        public void Start()
        {
            SERVICE_TYPE.GetMethod("OnDebug").Invoke(m_service, null);
        }

        public void Stop()
        {
            // OnStop is not public, so it is found with NonPublic | Instance.
            SERVICE_TYPE.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_service, null);
        }

        public MqttClient waitBroker()
        {
            // Up to 51 attempts 100 ms apart (about 5 s). On the last one the filter is false and
            // the SocketException propagates.
            for (int i = 0; ; i++)
            {
                try
                {
                    MqttClient client = new MqttClient("127.0.0.1", BrokerPort, false, null, null, MqttSslProtocols.None);
                    client.Connect(Guid.NewGuid().ToString());
                    return client;
                }
                catch (SocketException) when (i < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static DmClientInformation client(string name)
        {
            return new DmClientInformation { StrDeviceManagerComputerName = name, StrDeviceManagerConnectionIpAdress = "127.0.0.1", StrDeviceManagerVersion = "1.0" };
        }

        /// <summary>
        /// Sends one request to the service on its own connection and reads the answer.
        /// </summary>
        public DmServiceResponse send(DmClientInformation client, EnuServiceFunction function, EnuServiceApplications application = EnuServiceApplications.APP_HOST, string configuration = "")
        {
            DmClientRequest request = new DmClientRequest { EServiceFunction = function, EServiceApplication = application, ClientInformation = client, StrConfigurationObject = configuration };
            // Each request uses a new connection.
            using (TcpClient tcp = new TcpClient("127.0.0.1", ServicePort))
            {
                // ASCII encoding turns any non-ASCII character into '?'.
                byte[] bytes = Encoding.ASCII.GetBytes(request.serialize());
                tcp.GetStream().Write(bytes, 0, bytes.Length);
                // After 10 s without data, Read throws instead of blocking forever.
                tcp.ReceiveTimeout = 10000;
                StringBuilder text = new StringBuilder();
                byte[] buffer = new byte[65536];
                // The response may arrive in several chunks, so reading goes on until the closing
                // tag. A read of 0 means the service closed the connection.
                while (!text.ToString().Contains("</DmServiceResponse>"))
                {
                    int n = tcp.GetStream().Read(buffer, 0, buffer.Length);
                    if (n <= 0) break;
                    text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                }
                DmServiceResponse response = new DmServiceResponse();
                response.deserialize(text.ToString());
                return response;
            }
        }

        public static int freePort()
        {
            // Port 0 lets the OS pick a free port. It is released on Stop, so another process
            // could take it first.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // Each step is wrapped so a failure in one does not skip the rest of the cleanup.
            try { Stop(); } catch { }
            try { m_mosquitto.Kill(); m_mosquitto.WaitForExit(5000); } catch { }
            Environment.SetEnvironmentVariable("DM_SERVICE_CONFIG_DIR", null);
            Environment.SetEnvironmentVariable("DM_BLE_ADVERTISEMENT_FILE", null);
        }
    }

    /// <summary>
    /// A client listener the service connects to; collects what it is sent.
    /// </summary>
    public class Listener : IDisposable
    {
        private readonly TcpListener m_listener;
        private readonly StringBuilder m_text = new StringBuilder();

        public Listener(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            // AcceptTcpClient throws once Dispose stops the listener, which ends this loop.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = m_listener.AcceptTcpClient();
                        // Each connection gets its own reader thread, and all of them append to
                        // the same text.
                        new Thread(() => read(c)) { IsBackground = true }.Start();
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();
        }

        private void read(TcpClient c)
        {
            byte[] buffer = new byte[65536];
            int n;
            try
            {
                while ((n = c.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Locked because waitFor reads the text from another thread.
                    lock (m_text) m_text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                }
            }
            catch { }
        }

        /// <summary>
        /// Waits up to the timeout for the received text to contain the value; returns the text.
        /// </summary>
        public string waitFor(string value, int timeoutMs = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (true)
            {
                string text;
                lock (m_text) text = m_text.ToString();
                // On timeout the text is returned even without the value, so callers must assert
                // Contains themselves.
                if (text.Contains(value) || sw.ElapsedMilliseconds > timeoutMs) return text;
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            m_listener.Stop();
        }
    }
}
