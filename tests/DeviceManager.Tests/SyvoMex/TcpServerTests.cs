using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SyvoMex.Network;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    public class TcpServerTests
    {
        /// <summary>Answers each request with it in upper case; "LEAVE" ends the connection after the answer.</summary>
        private class UpperCaseObject : TcpReceivedObject
        {
            /// <summary>
            /// This is called once per request. A single Receive is taken to hold the whole short
            /// loopback message.
            /// </summary>
            public override int Process(Socket clientSocket)
            {
                byte[] buffer = new byte[1024];
                int iReceived = clientSocket.Receive(buffer);
                string strRequest = Encoding.ASCII.GetString(buffer, 0, iReceived);
                clientSocket.Send(Encoding.ASCII.GetBytes(strRequest.ToUpperInvariant()));
                // The request is compared before upper-casing, so only the exact lowercase "leave"
                // ends the connection.
                if (strRequest == "leave")
                {
                    // This is called after Send, so the client still gets its answer before the
                    // server closes.
                    onTerminated();
                }
                return 0;
            }
        }

        private static int freePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped so the server can
            // bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return iPort;
        }

        private static string exchange(NetworkStream stream, string strRequest)
        {
            byte[] request = Encoding.ASCII.GetBytes(strRequest);
            stream.Write(request, 0, request.Length);
            byte[] buffer = new byte[1024];
            // A single Read is taken to return the whole answer.
            int iRead = stream.Read(buffer, 0, buffer.Length);
            return Encoding.ASCII.GetString(buffer, 0, iRead);
        }

        [Fact]
        public void ServerHandsClientBytesToBoundObjectAndSendsItsAnswerBack()
        {
            int iPort = freePort();
            TCPServer server = new TCPServer(IPAddress.Loopback, iPort);
            server.StrServerName = "test";
            server.BindObject(new UpperCaseObject());
            server.StartServer();
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", iPort))
                {
                    NetworkStream stream = client.GetStream();
                    Assert.Equal("HELLO", exchange(stream, "hello"));
                    Assert.Equal("AGAIN", exchange(stream, "again"));

                    // a terminated exchange still gets its answer, then the server closes the connection
                    Assert.Equal("LEAVE", exchange(stream, "leave"));
                    // A read of 0 bytes means the server closed the connection.
                    Assert.Equal(0, stream.Read(new byte[16], 0, 16));
                }
            }
            finally
            {
                server.StopServer();
            }
        }

        [Fact]
        public void ClientObjectSendsToAServerAndReportsAClosedConnection()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The listener already runs, so this connection waits in its backlog until
                // AcceptSocket takes it.
                TcpClientObject client = new TcpClientObject("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket accepted = listener.AcceptSocket())
                {
                    // A return of 0 means the bytes were sent.
                    Assert.Equal(0, client.Send("<device/>"));
                    byte[] buffer = new byte[64];
                    int iRead = accepted.Receive(buffer);
                    Assert.Equal("<device/>", Encoding.ASCII.GetString(buffer, 0, iRead));
                }
                client.Close();
                // After Close, Send reports a non-zero code instead of throwing.
                Assert.NotEqual(0, client.Send("<device/>"));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
