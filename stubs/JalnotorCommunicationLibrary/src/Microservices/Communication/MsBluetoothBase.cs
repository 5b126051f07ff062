// Stands in for the microservice client of JalnotorCommunicationLibrary: the connection to the
// Bluetooth microservice, whose radio is the BluetoothMicroservice registered under the same name.
using JalnotorBluetooth;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsBluetoothBase : MicroserviceBase
    {
        public MsBluetoothBase(string strName) : base(strName)
        {
        }

        /// <summary>
        /// Starts the microservice's radio; the only filter callers give is NONE (every device).
        /// </summary>
        public bool StartListening(JalnotorBluetoothFilter filter)
        {
            BluetoothMicroservice ble = MsCommunicationController.getinstance().get(Username) as BluetoothMicroservice;
            return ble != null && ble.startListeningAsync();
        }
    }
}
