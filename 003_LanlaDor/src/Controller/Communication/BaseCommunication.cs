using System.Collections.Generic;

namespace LanlaDor.Controller.Communication
{
    /// <summary>
    /// A communication the program holds (a listener the service sends to, an HTTP server):
    /// its name, address and port, and whether it is active. DeviceController registers it and
    /// gives it its id.
    /// </summary>
    public abstract class BaseCommunication
    {
        // Next subscription id, and the number of subscriptions in force, of the subclasses
        // that hand their received data to several readers.
        protected uint m_absSubscriptionBluetoothReceived = 0;
        protected ushort m_uiCounterCommunicationSubscribed = 0;

        public string StrCommunicationName { get; set; } = string.Empty;

        public string StrIpAdress { get; set; } = string.Empty;

        public int ICommunicationPort { get; set; }

        public bool BIsCommunicationActive { get; set; }

        public ulong UiAbsoluteId { get; set; }

        public abstract bool open();

        public abstract bool close();

        public abstract bool asyncOpen();

        public abstract void asyncClose();

        public abstract List<object> getLastResults();
    }
}
