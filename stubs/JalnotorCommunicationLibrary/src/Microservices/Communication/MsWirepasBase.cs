// Stands in for the microservice client of JalnotorCommunicationLibrary: the connection to the
// Wirepas microservice, whose data flow is the WirepasMicroservice registered under the same name.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsWirepasBase : MicroserviceBase
    {
        public MsWirepasBase(string strName) : base(strName)
        {
        }
    }
}
