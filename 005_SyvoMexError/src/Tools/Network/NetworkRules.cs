using System.Net;
using System.Net.Sockets;

namespace SyvoMex.Tools.Network
{
    /// <summary>
    /// Rules that network settings typed by a user must follow
    /// </summary>
    public static class NetworkRules
    {
        /// <summary>
        /// True when the text is an IPv4 address written as four dot separated numbers from 0 to 255
        /// (e.g. "192.168.1.10"), or an IPv6 address; false for a host name, an empty text or null
        /// </summary>
        public static bool checkIpAddress(string strAddress)
        {
            IPAddress address;
            if (string.IsNullOrWhiteSpace(strAddress) || !IPAddress.TryParse(strAddress.Trim(), out address))
            {
                return false;
            }
            // IPAddress also reads short forms such as "10.1" or "1", which are no address a user means
            return address.AddressFamily != AddressFamily.InterNetwork || strAddress.Trim().Split('.').Length == 4;
        }
    }
}
