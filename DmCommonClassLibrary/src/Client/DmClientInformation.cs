namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// Identifies a dm_client (computer, address it listens on, version) to the service.
    /// </summary>
    public class DmClientInformation
    {
        public string StrDeviceManagerComputerName { get; set; } = string.Empty;
        public string StrDeviceManagerConnectionIpAdress { get; set; } = string.Empty;
        public string StrDeviceManagerVersion { get; set; } = string.Empty;

        public DmClientInformation() { }

        public DmClientInformation(DmClientInformation other)
        {
            if (other == null) return;
            StrDeviceManagerComputerName = other.StrDeviceManagerComputerName;
            StrDeviceManagerConnectionIpAdress = other.StrDeviceManagerConnectionIpAdress;
            StrDeviceManagerVersion = other.StrDeviceManagerVersion;
        }

        /// <summary>
        /// Key under which the service stores an enrolled client.
        /// </summary>
        public string getKey()
        {
            return string.Format("{0}@{1}:{2}", StrDeviceManagerComputerName, StrDeviceManagerConnectionIpAdress, StrDeviceManagerVersion);
        }
    }
}
