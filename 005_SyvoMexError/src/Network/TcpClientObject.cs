using System.Net.Sockets;
using System.Text;
using SyvoMex.Error;

namespace SyvoMex.Network
{
    /// <summary>
    /// Connection to a TCP server, used to send messages to it
    /// </summary>
    public class TcpClientObject
    {
        private TcpClient m_oClient;
        private readonly string m_strHost;
        private bool m_bClosed = false;
        private int m_iCounterClientSendExceptionOccurs = 0;

        /// <summary>
        /// Connect to the server; while the server is not listening yet, the connection is made on the next Send
        /// </summary>
        /// <param name="strHost">host name or address of the server</param>
        /// <param name="iPort">port of the server</param>
        public TcpClientObject(string strHost, int iPort)
        {
            m_strHost = strHost;
            Port = iPort;
            connect();
        }

        private void connect()
        {
            try
            {
                m_oClient?.Close();
                m_oClient = new TcpClient(m_strHost, Port);
            }
            catch (SocketException)
            {
                m_oClient = null;
            }
        }

        /// <summary>
        /// Port of the server the connection goes to
        /// </summary>
        public int Port { get; }

        /// <summary>
        /// Free object the owner attaches to the connection
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Identifier of the connection
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Key of the client the connection belongs to
        /// </summary>
        public string StrClientKey { get; set; }

        /// <summary>
        /// Number of exceptions counted while sending to the server
        /// </summary>
        public int CounterClientSendExceptionOccurs => m_iCounterClientSendExceptionOccurs;

        /// <summary>
        /// Send a message to the server
        /// </summary>
        /// <returns>ERR_OK when sent, ERR_CLIENT_NOT_CONNECTED when the connection is closed or cannot be made</returns>
        public int Send(string strMessage)
        {
            if (!m_bClosed && (m_oClient?.Client == null || !m_oClient.Client.Connected))
            {
                connect();
            }
            Socket socket = m_oClient?.Client;
            if (socket == null || !socket.Connected)
            {
                return (int)ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED;
            }
            byte[] buffer = Encoding.ASCII.GetBytes(strMessage);
            m_oClient.GetStream().Write(buffer, 0, buffer.Length);
            return (int)ErrorServiceHandlerBase.ERR_OK;
        }

        /// <summary>
        /// Count one more send exception
        /// </summary>
        public void incrementExceptionCounter()
        {
            m_iCounterClientSendExceptionOccurs++;
        }

        /// <summary>
        /// Reset the send exception counter
        /// </summary>
        public void resetExceptionCounter()
        {
            m_iCounterClientSendExceptionOccurs = 0;
        }

        /// <summary>
        /// Close the connection; Send does not reconnect after it
        /// </summary>
        public void Close()
        {
            m_bClosed = true;
            m_oClient?.Close();
        }
    }
}
