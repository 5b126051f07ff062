// Stands in for the microservice client of JalnotorCommunicationLibrary: what a microservice reports.
using System.Collections.Generic;
using DmCommonClassLibrary.Model.Bluetooth;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public delegate void BleReportProgressEventHandler(object sender, List<BleDevice> ldevices);
}
