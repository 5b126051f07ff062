using System;
using System.Net.Sockets;

namespace SyvoMex.Network
{
    /// <summary>
    /// Handler bound to a TCPServer : the server calls Process each time a client connection has bytes to read.
    /// The handler reads the request on the socket and writes its answer on the same socket.
    /// </summary>
    public abstract class TcpReceivedObject
    {
        /// <summary>
        /// Set by onTerminated on the thread that serves the current client connection
        /// </summary>
        [ThreadStatic]
        private static bool s_bTerminated;

        protected TcpReceivedObject()
        {
        }

        /// <summary>
        /// Handle the bytes available on a client connection
        /// </summary>
        /// <param name="clientSocket">socket of the client connection</param>
        /// <returns>status of the processing</returns>
        public abstract int Process(Socket clientSocket);

        /// <summary>
        /// Ask the server to close the client connection being processed once Process returns
        /// </summary>
        protected void onTerminated()
        {
            s_bTerminated = true;
        }

        /// <summary>
        /// Read and clear the termination request of the current client connection
        /// </summary>
        internal static bool takeTerminated()
        {
            bool bTerminated = s_bTerminated;
            s_bTerminated = false;
            return bTerminated;
        }
    }
}
