// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using System;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    /// <summary>
    /// The response holds the device id, the command and the answer.
    /// </summary>
    public delegate void CommandCompletedEventHandler(object sender, Tuple<string, string, string> response);
}
