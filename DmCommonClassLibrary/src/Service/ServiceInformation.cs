using System.Collections.Generic;

namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// What the service tells its clients about itself: host, version, enrollment address and its tasks.
    /// </summary>
    public class ServiceInformation
    {
        public string StrPublicKey { get; set; } = string.Empty;
        public string StrServiceComputerName { get; set; } = string.Empty;
        public string StrServiceVersion { get; set; } = string.Empty;
        public string StrServiceComputerIpAdress { get; set; } = string.Empty;
        public string StrCommunicationIpAdress { get; set; } = string.Empty;
        public int IServiceAllowedCommunicationPort { get; set; }
        public List<ServiceTaskInformation> LRunningOptions { get; set; } = new List<ServiceTaskInformation>();
        public List<EnuServiceOptions> LAvailableOptions { get; set; } = new List<EnuServiceOptions>();

        public ServiceInformation() { }

        /// <summary>
        /// Copy constructor. Tasks are copied one by one through their copy constructor. Both lists
        /// are new, never shared with the source.
        /// </summary>
        public ServiceInformation(ServiceInformation other)
        {
            StrPublicKey = other.StrPublicKey;
            StrServiceComputerName = other.StrServiceComputerName;
            StrServiceVersion = other.StrServiceVersion;
            StrServiceComputerIpAdress = other.StrServiceComputerIpAdress;
            StrCommunicationIpAdress = other.StrCommunicationIpAdress;
            IServiceAllowedCommunicationPort = other.IServiceAllowedCommunicationPort;
            foreach (ServiceTaskInformation task in other.LRunningOptions)
            {
                LRunningOptions.Add(new ServiceTaskInformation(task));
            }
            // Enum values are copied by value, so AddRange alone gives an independent list.
            LAvailableOptions.AddRange(other.LAvailableOptions);
        }
    }
}
