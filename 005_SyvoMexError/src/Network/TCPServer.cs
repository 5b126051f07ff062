using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SyvoMex.Log;

namespace SyvoMex.Network
{
    /// <summary>
    /// TCP server : accepts client connections and hands the bytes of each client to the bound TcpReceivedObject,
    /// which answers on the same connection. Each client connection is served by its own thread.
    /// </summary>
    public class TCPServer
    {
        private const int DEFAULT_CHECK_TIME_DISCONNECTION_MS = 100;

        private readonly IPAddress m_oAddress;
        private readonly int m_iPort;
        private readonly object m_oLock = new object();
        private readonly List<Socket> m_lClients = new List<Socket>();

        private TcpListener m_oListener = null;
        private Thread m_oAcceptThread = null;
        private TcpReceivedObject m_oBoundObject = null;
        private volatile bool m_bRunning = false;
        private string m_strServerName = string.Empty;
        private int m_iTimerCheckTimeDisconnection = DEFAULT_CHECK_TIME_DISCONNECTION_MS;

        /// <summary>
        /// Server listening on the loopback address, on a port chosen by the system
        /// </summary>
        public TCPServer() : this(IPAddress.Loopback, 0)
        {
        }

        /// <summary>
        /// Server listening on the given address and port
        /// </summary>
        public TCPServer(IPAddress address, int iPort)
        {
            m_oAddress = address;
            m_iPort = iPort;
        }

        /// <summary>
        /// Name of the server, used in the log
        /// </summary>
        public string StrServerName
        {
            get { return m_strServerName; }
            set { m_strServerName = value; }
        }

        /// <summary>
        /// Milliseconds a client connection stays silent before the server checks whether the client disconnected
        /// </summary>
        public int ITimerCheckTimeDisconnection
        {
            get { return m_iTimerCheckTimeDisconnection; }
            set { m_iTimerCheckTimeDisconnection = value; }
        }

        /// <summary>
        /// Bind the object that processes the bytes received from the clients
        /// </summary>
        public void BindObject(TcpReceivedObject receivedObject)
        {
            m_oBoundObject = receivedObject;
        }

        /// <summary>
        /// Start listening and accepting clients
        /// </summary>
        public void StartServer()
        {
            m_oListener = new TcpListener(m_oAddress, m_iPort);
            m_oListener.Start();
            m_bRunning = true;

            m_oAcceptThread = new Thread(acceptClients);
            m_oAcceptThread.IsBackground = true;
            m_oAcceptThread.Name = m_strServerName;
            m_oAcceptThread.Start();

            LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("[TCPServer]\t{0} listening on {1}", m_strServerName, m_oListener.LocalEndpoint), EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.COMMUNICATION));
        }

        /// <summary>
        /// Stop listening and close every client connection
        /// </summary>
        public void StopServer()
        {
            m_bRunning = false;
            m_oListener?.Stop();

            lock (m_oLock)
            {
                foreach (Socket client in m_lClients)
                {
                    client.Close();
                }
                m_lClients.Clear();
            }
            m_oAcceptThread?.Join();
        }

        private void acceptClients()
        {
            while (m_bRunning)
            {
                Socket client;
                try
                {
                    client = m_oListener.AcceptSocket();
                }
                catch (SocketException)
                {
                    // the listener is stopped
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }

                lock (m_oLock)
                {
                    m_lClients.Add(client);
                }
                Thread clientThread = new Thread(() => serveClient(client));
                clientThread.IsBackground = true;
                clientThread.Start();
            }
        }

        private void serveClient(Socket client)
        {
            try
            {
                while (m_bRunning)
                {
                    if (!client.Poll(m_iTimerCheckTimeDisconnection * 1000, SelectMode.SelectRead))
                    {
                        continue;
                    }
                    // readable with nothing to read : the client closed the connection
                    if (client.Available == 0)
                    {
                        break;
                    }
                    m_oBoundObject?.Process(client);
                    if (TcpReceivedObject.takeTerminated())
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_bRunning)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex, EnuLogOrigin.COMMUNICATION));
                }
            }
            finally
            {
                lock (m_oLock)
                {
                    m_lClients.Remove(client);
                }
                client.Close();
            }
        }
    }
}
