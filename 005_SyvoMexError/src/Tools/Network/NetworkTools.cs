using System.Net;
using System.Net.Sockets;

namespace SyvoMex.Tools.Network
{
    /// <summary>
    /// Network information of this computer
    /// </summary>
    public static class NetworkTools
    {
        /// <summary>
        /// First IPv4 address of this computer, or the loopback address when it has none
        /// </summary>
        public static string GetLocalIPAddress()
        {
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address.ToString();
                }
            }
            return IPAddress.Loopback.ToString();
        }
    }
}
