// Stands in for the microservice client of JalnotorCommunicationLibrary: commands sent through the
// Bluetooth microservice to the devices it hears (MsBluetoothDevice says how a device answers).
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsBluetoothSendCommand
    {
        /// <summary>
        /// Raised with each answer (the device id, the command and the answer), on the thread that
        /// sent the commands when it is one of the program's windows, else on a thread of its own.
        /// </summary>
        public event CommandCompletedEventHandler evCommandCompleted;

        private BluetoothMicroservice m_bleMs;

        /// <summary>
        /// Subscribes to the Bluetooth microservice registered under this name, if there is one,
        /// and has it listen so that the devices are heard.
        /// </summary>
        public bool subscribeConnection(string strHardwareName)
        {
            m_bleMs = MsCommunicationController.getinstance().get(strHardwareName) as BluetoothMicroservice;
            return m_bleMs != null && m_bleMs.startListeningAsync();
        }

        public void unsubscribeConnection()
        {
            m_bleMs = null;
        }

        /// <summary>
        /// Each command holds the device id (its address), the command, the password, the data and
        /// the raw data flag. They are sent in order on a thread of their own, each answer raising
        /// evCommandCompleted; a device not heard within the connection timeout answers
        /// ACK_COMMAND_FAILED. False when no microservice is subscribed.
        /// </summary>
        public bool executeCommands(List<Tuple<string, string, string, string, bool>> lCommands)
        {
            BluetoothMicroservice ble = m_bleMs;
            if (ble == null) return false;
            List<Tuple<string, string, string, string, bool>> lToSend = new List<Tuple<string, string, string, string, bool>>(lCommands);
            SynchronizationContext context = SynchronizationContext.Current;
            new Thread(() =>
            {
                foreach (Tuple<string, string, string, string, bool> command in lToSend)
                {
                    MsBluetoothDevice device = ble.getDevice(command.Item1);
                    string strAnswer = device == null ? MsBluetoothDevice.STR_ANSWER_FAILED : device.execute(command.Item2, command.Item3, command.Item4);
                    Tuple<string, string, string> response = new Tuple<string, string, string>(command.Item1, command.Item2, strAnswer);
                    if (context != null) context.Post(_ => evCommandCompleted?.Invoke(this, response), null);
                    else evCommandCompleted?.Invoke(this, response);
                }
            }) { IsBackground = true, Name = "BleMicroserviceCommands" }.Start();
            return true;
        }
    }
}
