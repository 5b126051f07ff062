using System.Collections.Generic;

namespace DeviceManagerService.Core.Configuration
{
    /// <summary>
    /// Hands out the ports, in the configured range, on which clients listen for the service's
    /// notifications and proxied traffic. A port is handed out or retained once.
    /// </summary>
    public class ConnexionManager
    {
        private static ConnexionManager m_instance;
        private static readonly object m_lock = new object();

        private readonly HashSet<int> m_retainedPorts = new HashSet<int>();

        private ConnexionManager() { }

        public static ConnexionManager getInstance()
        {
            lock (m_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new ConnexionManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Marks a port as used (for example the proxy port of a configured broker).
        /// </summary>
        public void retainPort(int port)
        {
            lock (m_lock)
            {
                m_retainedPorts.Add(port);
            }
        }

        /// <summary>
        /// Returns the first port of the range not yet used and retains it, or -1 when the range is exhausted.
        /// </summary>
        public int getNextPortAllowed()
        {
            ServerConfiguration server = DmServiceConfiguration.getInstance().ServerConfiguration;
            lock (m_lock)
            {
                for (int port = server.IPortRangeConnectionAllowedStart; port <= server.IPortRangeConnectionAllowedEnd; port++)
                {
                    if (m_retainedPorts.Add(port))
                    {
                        return port;
                    }
                }
            }
            return -1;
        }
    }
}
