namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// A task of the service: its option, state, and the address and port of its link with the client.
    /// </summary>
    public class ServiceTaskInformation
    {
        public string StrTaskName { get; set; } = string.Empty;
        /// <summary>
        /// Name of the hardware the client registers for this task: the task name.
        /// </summary>
        public string StrAssociatedHardware => StrTaskName;
        public string StrTaskIpAdress { get; set; } = string.Empty;
        /// <summary>
        /// Address of the real host behind the task (the broker for a proxy task).
        /// </summary>
        public string StrTaskIpRealAddress { get; set; } = string.Empty;
        public int ITaskCommunicationPort { get; set; }
        public EnuServiceOptions ETaskOption { get; set; }
        /// <summary>
        /// Option of the task that carries this one (MQTT_HOST for a gateway found on a broker).
        /// </summary>
        public EnuServiceOptions EProxyTechno { get; set; }
        public EnuServiceTaskState ETaskStatus { get; set; }

        public ServiceTaskInformation() { }

        public ServiceTaskInformation(ServiceTaskInformation other)
        {
            StrTaskName = other.StrTaskName;
            StrTaskIpAdress = other.StrTaskIpAdress;
            StrTaskIpRealAddress = other.StrTaskIpRealAddress;
            ITaskCommunicationPort = other.ITaskCommunicationPort;
            ETaskOption = other.ETaskOption;
            EProxyTechno = other.EProxyTechno;
            ETaskStatus = other.ETaskStatus;
        }
    }
}
