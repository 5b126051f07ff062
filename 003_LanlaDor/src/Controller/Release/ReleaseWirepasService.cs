/*
 * Asks the device manager service to stop the Wirepas proxy application and reports whether the
 * Wirepas gateway task is down. process returns false for an error response, or for a response
 * without service information. It returns true only when no Wirepas gateway task is listed with a
 * status other than STOPPED. The argument is not used.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Service;
using LanlaDor.Configuration;
using LanlaDor.Error;
using System;

namespace LanlaDor.Controller.Release
{
    public class ReleaseWirepasService : LanlaDor.Controller.Release.IReleaseProcess
    {
        public string getTranslatedComment()
        {
            return LanlaDor.Properties.Resources.ReleaseWirepasService_TranslatedComment;
        }

        public bool process(object o)
        {
            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.STOP_APPLICATION;
            request.EServiceApplication = EnuServiceApplications.WIREPAS_PROXY;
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
                        // A gateway task still counts as released if its status is STOPPED. Any
                        // other status fails the release.
                        if (taskInfo.ETaskOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY) && !taskInfo.ETaskStatus.Equals(EnuServiceTaskState.STOPPED))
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
