// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using IxsaZa;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public delegate void WirepasReportDataEventHandler(object sender, DataPacket data);
}
