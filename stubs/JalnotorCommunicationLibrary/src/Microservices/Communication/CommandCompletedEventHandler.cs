// Stands in for the microservice client of JalnotorCommunicationLibrary: what a microservice reports.
using System;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    /// <summary>
    /// The response holds the device id, the command and the answer.
    /// </summary>
    public delegate void CommandCompletedEventHandler(object sender, Tuple<string, string, string> response);
}
