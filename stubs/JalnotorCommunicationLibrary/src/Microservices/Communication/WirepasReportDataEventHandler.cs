// Stands in for the microservice client of JalnotorCommunicationLibrary: what a microservice reports.
using IxsaZa;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public delegate void WirepasReportDataEventHandler(object sender, DataPacket data);
}
