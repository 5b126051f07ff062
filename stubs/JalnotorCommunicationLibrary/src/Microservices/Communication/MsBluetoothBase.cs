// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using JalnotorBluetooth;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public abstract class MsBluetoothBase : MicroserviceBase
    {
        public abstract bool StartListening(JalnotorBluetoothFilter filter);
    }
}
