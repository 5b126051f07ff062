using System;
using System.Net;
using System.Net.Sockets;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// Builds the client information of the running computer.
    /// </summary>
    public static class ClientTools
    {
        public static DmClientInformation get(string version)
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
            client.StrDeviceManagerVersion = version ?? string.Empty;
            return client;
        }
    }
}
