// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using System;
using System.Collections.Generic;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class MsBluetoothSendCommand
    {
        // Raised for each answer of the microservice; with no microservice, never.
#pragma warning disable CS0067
        public event CommandCompletedEventHandler evCommandCompleted;
#pragma warning restore CS0067

        /// <summary>
        /// Subscribes to the Bluetooth microservice registered under this name, if there is one.
        /// </summary>
        public bool subscribeConnection(string strHardwareName)
        {
            return MsCommunicationController.getinstance().get(strHardwareName) is BluetoothMicroservice;
        }

        public void unsubscribeConnection()
        {
        }

        /// <summary>
        /// Each command holds the device id, the command, the password, the data and the raw data
        /// flag. They go through the subscribed microservice; none is found here, so nothing is sent.
        /// </summary>
        public bool executeCommands(List<Tuple<string, string, string, string, bool>> lCommands)
        {
            return false;
        }
    }
}
