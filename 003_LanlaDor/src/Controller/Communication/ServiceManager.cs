using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Service;

using LanlaDor.Configuration;
using LanlaDor.Error;

using System.Threading;

namespace LanlaDor.Controller.Communication
{
    /// <summary>
    /// Reloads an application of the Device Manager Service: stops it and starts it again for
    /// this computer, then reopens the local listener of the option on the address and port the
    /// service gives in its answer.
    /// </summary>
    public class ServiceManager
    {
        private const int MAX_TIMEOUT_MS = 5000;
        private const int WAIT_TIME_MS = 50;

        private static ServiceManager m_oInstance = null;

        public static ServiceManager getInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new ServiceManager();
            return m_oInstance;
        }

        private ServiceManager()
        { }

        /// <summary>
        /// Returns the service's error code of the start (ConnectionErrors.ERROR_CONNECTION_OK when
        /// the application runs again), or the BaseError's code when the service cannot be reached.
        /// </summary>
        public int reloadServiceApplication(EnuServiceOptions option)
        {
            EnuServiceApplications application = ServiceTools.getServiceApplication(ServiceTools.getTechno(option.ToString()));

            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.STOP_APPLICATION;
            request.EServiceApplication = application;
            object response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (response is BaseError)
                return (response as BaseError).IErrorCode;

            request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.START_APPLICATION;
            request.EServiceApplication = application;
            response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (response is BaseError)
                return (response as BaseError).IErrorCode;

            DmServiceResponse serviceResponse = response as DmServiceResponse;
            BaseCommunication communication = DeviceController.getInstance().getExternalCommunication(option);
            if (serviceResponse.ServiceInformation != null && communication != null)
            {
                foreach (ServiceTaskInformation task in serviceResponse.ServiceInformation.LRunningOptions)
                {
                    if (task.ETaskOption.Equals(option))
                    {
                        communication.asyncClose();
                        communication.StrIpAdress = task.StrTaskIpAdress;
                        communication.ICommunicationPort = task.ITaskCommunicationPort;
                        // The listener's worker ends shortly after the close.
                        int iWaitMs = 0;
                        while (!communication.asyncOpen() && iWaitMs < MAX_TIMEOUT_MS)
                        {
                            Thread.Sleep(WAIT_TIME_MS);
                            iWaitMs += WAIT_TIME_MS;
                        }
                        break;
                    }
                }
            }
            return serviceResponse.ILastErrorCode;
        }
    }
}
