// Stands in for the microservice client of JalnotorCommunicationLibrary: the communication with one
// microservice (BluetoothMicroservice, WirepasMicroservice), by name.
namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public abstract class MsCommunication
    {
        protected MsCommunication(string strName)
        {
            StrName = strName ?? string.Empty;
        }

        public string StrName { get; }
    }
}
