/*
 * Releases device manager communication in three steps, in this order: disconnect the device
 * manager service application, release the microservice connector, then release the device
 * controller's external communication. process ignores its argument and returns true, since none
 * of these calls' results is checked.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Service;
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Error;
using LanlaDor.Configuration;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;

namespace LanlaDor.Controller.Release
{
    public class ReleaseDeviceManagerService : LanlaDor.Controller.Release.IReleaseProcess
    {
        public string getTranslatedComment()
        {
            return LanlaDor.Properties.Resources.ReleaseBluetoothService_TranslatedComment;
        }

        public bool process(object o)
        {
            ConnectionController.getInstance().disconnectApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
            MicroserviceConnector.getInstance().release();
            DeviceController.getInstance().realeaseExternalCommunication();
            return true;
        }
    }
}
