/*
 * Process-wide singleton that creates the Bluetooth, Wirepas, Lora and monitoring controllers
 * once, and tracks the TCP connections the service opened to its clients. Each connection is
 * stamped with its client's key when it is added, and its Tag carries the service option it
 * serves, so lookups match on key plus Tag. Client information sits in a dictionary by key next to
 * the connection list, and locking the list guards both collections. The removal methods close
 * connections before dropping them. ClearClientServer closes every connection and empties both
 * collections.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Tools.Files.Ini;
using System.Runtime.InteropServices.WindowsRuntime;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using SyvoMex.Network;
using System.Collections.Generic;
using System.Linq;

namespace DeviceManagerService.Core.Controller
{
    public delegate void NotifyDisconnectionSuccessEventHandler();
    public delegate void notifyAutoDisconnectEventHandler(string targetClientKey);

    /// <summary>
    /// Holds the service's controllers and the connections the service opened towards its clients'
    /// listeners, each tagged with the option it serves and keyed by its client.
    /// </summary>
    public class Controller
    {
        /// <summary>
        /// Created lazily by getInstance under m_lock and never replaced afterwards.
        /// </summary>
        private static Controller m_instance;
        private static readonly object m_lock = new object();

        /// <summary>
        /// Keyed by getKey(). Adding another connection for the same key replaces the stored
        /// information, while the list keeps both connections. The removeClient overloads leave
        /// this dictionary untouched.
        /// </summary>
        private readonly Dictionary<string, DmClientInformation> m_clients = new Dictionary<string, DmClientInformation>();
        private readonly List<TcpClientObject> m_clientServers = new List<TcpClientObject>();

        public MonitoringController Enrollment { get; private set; }
        public BluetoothController BluetoothController { get; private set; }
        public WirepasController WirepasController { get; private set; }
        public LoraController LoraController { get; private set; }

        /// <summary>
        /// Private, so the only instance comes from getInstance, and the four sub-controllers are
        /// built exactly once.
        /// </summary>
        private Controller()
        {
            BluetoothController = new BluetoothController();
            WirepasController = new WirepasController();
            LoraController = new LoraController();
            Enrollment = new MonitoringController();
        }

        public static Controller getInstance()
        {
            // Every call takes the lock, so concurrent first calls still produce a single
            // instance.
            lock (m_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new Controller();
                }
                return m_instance;
            }
        }

        public void AddClientServer(DmClientInformation clientInformation, TcpClientObject clientServer)
        {
            lock (m_clientServers)
            {
                // The key stamped here is what getClient, ClientExists and the option-based
                // removeClient later match against.
                clientServer.StrClientKey = clientInformation.getKey();
                m_clients[clientServer.StrClientKey] = clientInformation;
                m_clientServers.Add(clientServer);
            }
        }

        public bool ClientExists(DmClientInformation clientInformation, EnuServiceOptions option)
        {
            return getClient(clientInformation.getKey(), option) != null;
        }

        public List<TcpClientObject> getBluetoothClients()
        {
            lock (m_clientServers)
            {
                // The Tag is compared through Equals against the boxed enum, so connections with
                // another option or a null Tag are skipped. The returned list is a copy, which
                // callers can iterate outside the lock.
                return m_clientServers.Where(c => EnuServiceOptions.BLUETOOTH_NOTIFY.Equals(c.Tag)).ToList();
            }
        }

        public TcpClientObject getClient(string clientKey, EnuServiceOptions option)
        {
            lock (m_clientServers)
            {
                // Returns only the first match, or null when no connection has both this key and
                // this option.
                return m_clientServers.FirstOrDefault(c => c.StrClientKey == clientKey && option.Equals(c.Tag));
            }
        }

        public DmClientInformation getClientInformations(string clientKey)
        {
            lock (m_clientServers)
            {
                DmClientInformation client;
                return m_clients.TryGetValue(clientKey, out client) ? client : null;
            }
        }

        /// <summary>
        /// Closes and forgets the connections of a client that serve the given option.
        /// </summary>
        public void removeClient(DmClientInformation clientInformation, EnuServiceOptions option)
        {
            lock (m_clientServers)
            {
                string key = clientInformation.getKey();
                // ToList takes a snapshot first, because removing from m_clientServers while
                // enumerating the lazy Where over it would throw InvalidOperationException.
                foreach (TcpClientObject c in m_clientServers.Where(c => c.StrClientKey == key && option.Equals(c.Tag)).ToList())
                {
                    c.Close();
                    m_clientServers.Remove(c);
                }
            }
        }

        /// <summary>
        /// Closes and forgets the connection with this id.
        /// </summary>
        public void removeClient(string clientId)
        {
            lock (m_clientServers)
            {
                // Matches only on ClientId, regardless of the client key or option, and uses the
                // same snapshot pattern as the overload above.
                foreach (TcpClientObject c in m_clientServers.Where(c => c.ClientId == clientId).ToList())
                {
                    c.Close();
                    m_clientServers.Remove(c);
                }
            }
        }

        public void ClearClientServer()
        {
            lock (m_clientServers)
            {
                // Every connection is closed before the list is cleared, so no open connection is
                // dropped unreferenced.
                foreach (TcpClientObject c in m_clientServers)
                {
                    c.Close();
                }
                m_clientServers.Clear();
                m_clients.Clear();
            }
        }
    }
}
