/*
 * Asks the device manager service to stop the Bluetooth device manager application and reports
 * whether it stopped. process returns false for an error response, and for any response that is
 * not a DmServiceResponse carrying service information. It also returns false while a Bluetooth
 * server task is listed among the running options, and true otherwise. The argument is not used.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Service;
using LanlaDor.Configuration;
using LanlaDor.Error;
using System;

namespace LanlaDor.Controller.Release
{
    public class ReleaseBluetoothService : LanlaDor.Controller.Release.IReleaseProcess
    {
        public string getTranslatedComment()
        {
            return LanlaDor.Properties.Resources.ReleaseBluetoothService_TranslatedComment;
        }

        public bool process(object o)
        {
            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.STOP_APPLICATION;
            request.EServiceApplication = EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER;
            object response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);

            if (response is BaseError)
            {
                return false;
            }

            if (response is DmServiceResponse && (response as DmServiceResponse).ServiceInformation != null)
            {
                ServiceInformation info = (response as DmServiceResponse).ServiceInformation;
                if (info.LRunningOptions.Count > 0)
                {
                    foreach (ServiceTaskInformation taskInfo in info.LRunningOptions)
                    {
                        // The task's status is not checked here, so any listed Bluetooth server
                        // task makes the release fail.
                        if (taskInfo.ETaskOption.Equals(EnuServiceOptions.BLUETOOTH_SERVER))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            return false;
        }
    }
}
