// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class WirepasMicroservice : MsCommunication
    {
        // Raised for the Wirepas packets the microservice reports; with no microservice, never.
#pragma warning disable CS0067
        public event WirepasReportDataEventHandler evReportdata;
#pragma warning restore CS0067

        public WirepasMicroservice(string strName) : base(strName)
        {
        }

        /// <summary>
        /// Starts the data flow from the broker through the microservice; false, as none is reachable.
        /// </summary>
        public bool startDataFlow(string strHostname, int iPort)
        {
            return false;
        }

        public bool stopDataFlow(string strHostname, int iPort)
        {
            return false;
        }
    }
}
