using System;
using System.Net;
using System.Net.Sockets;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// Builds the client information of the running computer; given the client's connection to
    /// the service, its address is the local one of that connection, where the service reaches it.
    /// </summary>
    public static class ClientTools
    {
        public static DmClientInformation get(string version, Socket connection = null)
        {
            DmClientInformation client = new DmClientInformation();
            client.StrDeviceManagerComputerName = Environment.MachineName;
            client.StrDeviceManagerConnectionIpAdress = IPAddress.Loopback.ToString();
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    client.StrDeviceManagerConnectionIpAdress = ip.ToString();
                    break;
                }
            }
            if (connection != null)
                client.StrDeviceManagerConnectionIpAdress = ((IPEndPoint)connection.LocalEndPoint).Address.ToString();
            client.StrDeviceManagerVersion = version ?? string.Empty;
            return client;
        }
    }
}
