// Stands in for the microservice client of JalnotorCommunicationLibrary; no microservice runs on
// this machine, so none is ever found and callers take their other paths.
using System.Collections.Generic;
using DmCommonClassLibrary.Model.Bluetooth;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public delegate void BleReportProgressEventHandler(object sender, List<BleDevice> ldevices);
}
