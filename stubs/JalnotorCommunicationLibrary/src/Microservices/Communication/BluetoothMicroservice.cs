// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class BluetoothMicroservice : MsCommunication
    {
        // Raised for the advertisements the microservice reports; with no microservice, never.
#pragma warning disable CS0067
        public event BleReportProgressEventHandler evReportProgress;
#pragma warning restore CS0067

        public BluetoothMicroservice(string strName) : base(strName)
        {
        }

        public string getMicroserviceName()
        {
            return StrName;
        }

        /// <summary>
        /// Starts listening to the microservice; false, as none is reachable.
        /// </summary>
        public bool startListeningAsync()
        {
            return false;
        }
    }
}
