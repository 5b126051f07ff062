/*
 * Each class is one startup step behind IInitProcess. A step offers a translated splash text, a
 * process call that reports success or failure, getResult and getResultType for its outcome, and
 * callback accessors. The steps log the startup banner, compare the local software version with a
 * web listing, and read the current user from configuration. Others connect to the device manager
 * service, open Bluetooth, MQTT, LoRa or Wirepas listeners through START_APPLICATION requests, and
 * connect the microservices. They share state only through singletons: DmConfiguration,
 * DeviceController, ConnectionController, LoggerHandler and MicroserviceConnector. No process
 * method reads its object argument, and InitGUI is the only step that keeps the callback it is
 * given.
 */
using System;
using System.Diagnostics;
using System.Threading;
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Service;
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Bluetooth;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Controller.Mapping;
using LanlaDor.Error;
using LanlaDor.Model;
using LanlaDor.Model.Settings;
using LanlaDor.Properties;
using SyvoMex.Log;
using SyvoMex.Model.Versionning;
using SyvoMex.Network.Web;
using System.Runtime.CompilerServices;
using JalnotorCommunicationLibrary.Microservices.Communication;

namespace LanlaDor.Controller.Initialization
{
    /// <summary>
    /// Startup step that writes a block of startup lines to the log. Its result is not computed by
    /// process: it is the IsFileSystemInitialized flag, read live from DmConfiguration each time
    /// getResult is called.
    /// </summary>
    public class InitMainConfiguration : IInitProcess
    {
        public object getResult()
        {
            return DmConfiguration.getInstance().IsFileSystemInitialized;
        }

        public Type getResultType()
        {
            return typeof(bool);
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_LoadingMainConfiguration;
        }

        public bool process(object o)
        {
            bool bErrorWhenLoading = DmConfiguration.getInstance().IsFileSystemInitialized;

            string strApp = AppDomain.CurrentDomain.FriendlyName;
            string strLogStart = string.Format("Starting a new instance of : {0}", strApp);

            // The version comes from the file version resource of the file at the executing
            // assembly's location on disk, not from the assembly's own version attribute.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string strLogVersion = string.Format("{0} version : {1}", strApp, fvi.FileVersion);
            string strLibFCsVersion = string.Format("Csharp library version : {0}", SyvoMex.Version.getVersion());
            string strLibFEcuVersion = "Jalnotor core library version : TODO";

            // The dashed line is written first, marking where this start's entries begin in the
            // log. The start, application version and two library lines follow in that order, all
            // at information level with system origin.
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("------------------------------------------------", SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.FROM_SYSTEM));
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(strLogStart, SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.FROM_SYSTEM));
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(strLogVersion, SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.FROM_SYSTEM));
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(strLibFCsVersion, SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.FROM_SYSTEM));
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(strLibFEcuVersion, SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.FROM_SYSTEM));

            // Reports success in every case; only an exception from the version or logging calls
            // would stop this step.
            return true;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Startup step that asks a web endpoint for published software versions. It sets a flag when
    /// the local build compares as older than the entry listed under the Device Manager name.
    /// </summary>
    public class InitCheckSoftwareVersion : IInitProcess
    {
        private const string KEY_TARGET_SOFWARE = "Device Manager";
        /// <summary>
        /// Stays false when the web request yields nothing or when no entry matches
        /// KEY_TARGET_SOFWARE, so getResult then reports that no update is needed.
        /// </summary>
        private bool m_bNeedToUpdate = false;


        public object getResult()
        {
            return m_bNeedToUpdate;
        }

        public Type getResultType()
        {
            return typeof(bool);
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_InitCheckSoftwareVersion;
        }

        /// <summary>
        /// Parses "major.minor.release[.revision]". Fewer than three parts, or any part that is not
        /// an integer, yields a default JALNOTORVersion rather than throwing. Example: "2.4.1"
        /// gives 2,4,1 with revision 0; "2.4" and "2.x.1" both give the default.
        /// </summary>
        private JALNOTORVersion getVersion(string target)
        {
            JALNOTORVersion output = new JALNOTORVersion();
            string[] splitted = target.Split('.');
            if (splitted.Length >= 3)
            {
                int major = 0;
                int minor = 0;
                int release = 0;
                int revision = 0;
                if (int.TryParse(splitted[0], out major) && int.TryParse(splitted[1], out minor) && int.TryParse(splitted[2], out release) && (splitted.Length < 4 || int.TryParse(splitted[3], out revision)))
                {
                    output = new JALNOTORVersion()
                    {
                        major = major,
                        minor = minor,
                        release = release,
                        revision = revision
                    };
                }
            }
            return output;
        }

        /// <summary>
        /// Both strings go through getVersion, so an unparsable version on either side is compared
        /// as a default JALNOTORVersion. Only a compare result of exactly -1 means an update is
        /// needed; 0, 1 or any other value gives false. Example: local "2.4.1" and web "2.5"
        /// compare 2,4,1,0 against a default version, because the two-part web string does not
        /// parse.
        /// </summary>
        private bool checkNeedUpdates(string webTargetVersion)
        {
            // The local side is the running software's version string, which takes the same
            // parsing path as the web value.
            string localStringVersion = Versions.getSoftwareVersionOnly();

            JALNOTORVersion local = getVersion(localStringVersion);
            JALNOTORVersion webTarget = getVersion(webTargetVersion);

            if (-1 == local.compare(webTarget))
                return true;

            return false;
        }

        /// <summary>
        /// Returns true whatever happens, so a failed or empty web lookup never stops startup. The
        /// outcome lives only in m_bNeedToUpdate and its copy in DmConfiguration.
        /// </summary>
        public bool process(object o)
        {
            WebRequestSoftInfo webInfos = new WebRequestSoftInfo();
            SoftwareVersionsInfos genericInfos = webInfos.getInformations();

            if (genericInfos != null)
            {
                // Every matching entry is evaluated, so with duplicate entries the last one
                // decides both the field and DmConfiguration.BNeedToUpdate.
                foreach (SoftwareVersionInfo target in genericInfos.softwareInfos)
                {
                    // string.Equals compares ordinally and case-sensitively, so the listed name
                    // must match "Device Manager" exactly.
                    if (target.softName.Equals(KEY_TARGET_SOFWARE))
                    {
                        m_bNeedToUpdate = checkNeedUpdates(target.version);
                        DmConfiguration.getInstance().BNeedToUpdate = m_bNeedToUpdate;
                    }
                }
            }

            return true;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }
    /// <summary>
    /// Step with no work of its own: process always succeeds. Its only state is the callback passed
    /// to setCallback, which getCallback returns unchanged.
    /// </summary>
    public class InitGUI : IInitProcess
    {
        Callback m_internalCallback = null;

        public Callback getCallback()
        {
            return m_internalCallback;
        }

        public object getResult()
        {
            // Not used
            return null;
        }

        public Type getResultType()
        {
            // Not used
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.InitGUI_TranslatedComment;
        }

        public bool process(object o)
        {
            return true;
        }

        public void setCallback(Callback callback)
        {
            m_internalCallback = callback;
        }
    }
    /// <summary>
    /// Final step that reports success after a one-second pause; it has no result or callback.
    /// </summary>
    public class InitDone : IInitProcess
    {
        public object getResult()
        {
            // Not used
            return null;
        }

        public Type getResultType()
        {
            // Not used
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_InitDone;
        }

        public bool process(object o)
        {
            // Thread.Sleep blocks whichever thread runs this step for the whole second.
            Thread.Sleep(1000);
            return true;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Step whose result is the current user's last name read from DmConfiguration; getResult
    /// returns string.Empty until process has run.
    /// </summary>
    public class InitLoadUser : IInitProcess
    {
        string m_strUserName = string.Empty;

        public object getResult()
        {
            return m_strUserName;
        }

        public Type getResultType()
        {
            return typeof(string);
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_CfgUserLoading;
        }

        /// <summary>
        /// This assumes CfgUser.CurrentUser is set. A null user raises NullReferenceException.
        /// </summary>
        public bool process(object o)
        {
            m_strUserName = DmConfiguration.getInstance().CfgUser.CurrentUser.StrLastName;
            // Nothing else to do for user loading
            return true;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Step whose process returns true without changing any state. Its splash text is the same
    /// resource InitLoadUser shows.
    /// </summary>
    public class InitMigrateV102ToV103 : IInitProcess
    {
        private bool m_bSuccess;
        public Callback getCallback()
        {
            return null;
        }

        public object getResult()
        {
            return m_bSuccess;
        }

        public Type getResultType()
        {
            return typeof(bool);
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_CfgUserLoading;
        }

        public bool process(object o)
        {
            return true;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Step that opens a Bluetooth listener for the device manager service. Unlike the MQTT, LoRa
    /// and Wirepas steps, it opens the listener at once, with no request, when the local service
    /// information already lists a BLUETOOTH_SERVER task. Only when no such task is listed does it
    /// ask the service to start the Bluetooth application, and then it reads the task from the
    /// reply.
    /// </summary>
    public class InitBluetoothService : IInitProcess
    {

        public object getResult()
        {
            return null;
        }

        public Type getResultType()
        {
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionBluetoothService;
        }

        /// <summary>
        /// Only the first BLUETOOTH_SERVER task is used. Unlike the other listeners, its
        /// communication name is the enum name rather than the task name, and no host name is set.
        /// </summary>
        private bool startDeviveManagerBluetoothListener(DmCommonClassLibrary.Service.ServiceInformation si)
        {
            foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in si.LRunningOptions)
            {
                // Search the Listener task
                if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER))
                {
                    // The listener is opened and then handed to DeviceController; this step keeps
                    // no reference to it afterwards.
                    BluetoothService server = new BluetoothService();
                    server.StrCommunicationName = DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER.ToString();
                    server.StrIpAdress = task.StrTaskIpAdress;
                    server.ICommunicationPort = task.ITaskCommunicationPort;
                    server.asyncOpen();
                    DeviceController.getInstance().addExternalCommunicationItem(server);

                    return true;
                }
            }
            return false;
        }

        public bool process(object o)
        {
            // Get the correct application item
            ApplicationMapItem application = DeviceController.getInstance().getApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE) as ApplicationMapItem;

            if (application != null)
            {
                // just a check
                if (application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation)
                {
                    bool bListenerExist = false;
                    // Search if the Listener exists
                    foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in (application.ODestSoftwareObject as DmCommonClassLibrary.Service.ServiceInformation).LRunningOptions)
                    {
                        DmCommonClassLibrary.Service.EnuServiceOptions enuOption = task.ETaskOption;
                        if (enuOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER))
                        {
                            bListenerExist = true;
                            break;
                        }
                    }
                    // If the Listener exists, start its external communication
                    if (bListenerExist)
                    {
                        // Listed already: the listener is built from the local ServiceInformation
                        // without contacting the service.
                        return startDeviveManagerBluetoothListener(application.ODestSoftwareObject as DmCommonClassLibrary.Service.ServiceInformation);
                    }
                    else
                    {
                        // Not listed locally: the service is asked to start the Bluetooth
                        // application, and the task list in its reply is searched instead of the
                        // local one.
                        DmClientRequest request = new DmClientRequest();
                        request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.START_APPLICATION;
                        request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER;
                        object infos = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                        // A BaseError reply fails the step. A reply that is neither BaseError nor
                        // DmServiceResponse falls through to the final false.
                        if (infos is BaseError)
                        {
                            return false;
                        }
                        else if (infos is DmServiceResponse)
                        {
                            // Still false if the returned service information has no
                            // BLUETOOTH_SERVER task.
                            return startDeviveManagerBluetoothListener((infos as DmServiceResponse).ServiceInformation);
                        }
                    }
                }
            }
            return false;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }
    /// <summary>
    /// Step that opens an MQTT listener when the device manager service reports an MQTT_HOST task.
    /// Unlike the Bluetooth step, a listed task is not enough on its own: a START_APPLICATION
    /// request for the MQTT proxy is always sent, and the listener is built from the task in the
    /// reply.
    /// </summary>
    public class InitMqttService : IInitProcess
    {

        public Callback getCallback()
        {
            return null;
        }

        public object getResult()
        {
            return null;
        }

        public Type getResultType()
        {
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionMqttService;
        }
        /// <summary>
        /// Only the first MQTT_HOST task is opened. StrTaskIpRealAddress becomes the host name
        /// alongside the IP address and port.
        /// </summary>
        private bool startDeviveManagerMqttListener(DmCommonClassLibrary.Service.ServiceInformation si)
        {
            foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in si.LRunningOptions)
            {
                // Search the Listener task
                if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST))
                {
                    MqttService server = new MqttService();
                    server.StrCommunicationName = task.StrTaskName;
                    server.StrIpAdress = task.StrTaskIpAdress;
                    server.ICommunicationPort = task.ITaskCommunicationPort;
                    server.StrHostName = task.StrTaskIpRealAddress;
                    server.asyncOpen();
                    DeviceController.getInstance().addExternalCommunicationItem(server);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If no MQTT_HOST task is known locally, no request is sent and the step returns false.
        /// </summary>
        public bool process(object o)
        {
            // Get the correct application item
            ApplicationMapItem application = DeviceController.getInstance().getApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE) as ApplicationMapItem;

            if (application != null)
            {
                // just a check
                if (application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation && application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation)
                {
                    // The local task list serves only as a presence check; the listener's name,
                    // address, port and host come from the reply.
                    foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in (application.ODestSoftwareObject as DmCommonClassLibrary.Service.ServiceInformation).LRunningOptions)
                    {
                        // Search if the Listener exists
                        if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST))
                        {
                            DmClientRequest request = new DmClientRequest();
                            request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.START_APPLICATION;
                            request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.MQTT_PROXY;
                            object infos = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                            // A reply that is neither an error nor a DmServiceResponse lets the
                            // loop continue, so another MQTT_HOST entry in the local list sends
                            // the request again.
                            if (infos is BaseError)
                            {
                                return false;
                            }
                            else if (infos is DmServiceResponse)
                            {
                                return startDeviveManagerMqttListener((infos as DmServiceResponse).ServiceInformation);
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Startup step for the LoRa listener. It follows the same pattern as MQTT: local presence
    /// check, then a START_APPLICATION request, then opening the first LORA_GATEWAY task.
    /// </summary>
    public class InitLoraService : IInitProcess
    {
        public Callback getCallback()
        {
            return null;
        }

        public object getResult()
        {
            return null;
        }

        public Type getResultType()
        {
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionLoraService;
        }
        /// <summary>
        /// Builds a LoraService from the first LORA_GATEWAY task, with the task name, IP address,
        /// port and real address as host name, then opens it and registers it with
        /// DeviceController. Returns false when the reply's list holds no such task.
        /// </summary>
        private bool startDeviveManagerLoraListener(DmCommonClassLibrary.Service.ServiceInformation si)
        {
            foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in si.LRunningOptions)
            {
                // Search the Listener task
                if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY))
                {
                    LoraService server = new LoraService();
                    server.StrCommunicationName = task.StrTaskName;
                    server.StrIpAdress = task.StrTaskIpAdress;
                    server.ICommunicationPort = task.ITaskCommunicationPort;
                    server.StrHostName = task.StrTaskIpRealAddress;
                    server.asyncOpen();
                    DeviceController.getInstance().addExternalCommunicationItem(server);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when no LORA_GATEWAY task is listed locally or the service answers with an
        /// error.
        /// </summary>
        public bool process(object o)
        {
            // Get the correct application item
            ApplicationMapItem application = DeviceController.getInstance().getApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE) as ApplicationMapItem;

            if (application != null)
            {
                // just a check
                if (application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation)
                {
                    foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in (application.ODestSoftwareObject as DmCommonClassLibrary.Service.ServiceInformation).LRunningOptions)
                    {
                        // Search if the Listener exists
                        if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY))
                        {
                            DmClientRequest request = new DmClientRequest();
                            request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.START_APPLICATION;
                            request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.LORA_PROXY;
                            // Same request shape as the MQTT step, but for LORA_PROXY. An
                            // unexpected reply type moves the loop on to the next LORA_GATEWAY
                            // entry.
                            object infos = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                            if (infos is BaseError)
                            {
                                return false;
                            }
                            else if (infos is DmServiceResponse)
                            {
                                return startDeviveManagerLoraListener((infos as DmServiceResponse).ServiceInformation);
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Startup step for the Wirepas listener, built like the LoRa step. A WIREPAS_GATEWAY task in
    /// the local service information triggers a START_APPLICATION request for WIREPAS_PROXY. The
    /// first WIREPAS_GATEWAY task in the reply becomes an opened WirepasService registered with
    /// DeviceController.
    /// </summary>
    public class InitWirepasService : IInitProcess
    {
        public Callback getCallback()
        {
            return null;
        }

        public object getResult()
        {
            return null;
        }

        public Type getResultType()
        {
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionWirepasService;
        }

        /// <summary>
        /// Opens at most one listener; any later WIREPAS_GATEWAY tasks in the same list are
        /// ignored.
        /// </summary>
        private bool startDeviveManagerWirepasListener(DmCommonClassLibrary.Service.ServiceInformation si)
        {
            foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in si.LRunningOptions)
            {
                // Search the Listener task
                if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY))
                {
                    WirepasService server = new WirepasService();
                    server.StrCommunicationName = task.StrTaskName;
                    server.StrIpAdress = task.StrTaskIpAdress;
                    server.ICommunicationPort = task.ITaskCommunicationPort;
                    server.StrHostName = task.StrTaskIpRealAddress;
                    server.asyncOpen();
                    DeviceController.getInstance().addExternalCommunicationItem(server);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when no WIREPAS_GATEWAY task is listed locally or the service answers with
        /// an error.
        /// </summary>
        public bool process(object o)
        {
            // Get the correct application item
            ApplicationMapItem application = DeviceController.getInstance().getApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE) as ApplicationMapItem;

            if (application != null)
            {
                // just a check
                if (application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation && application.ODestSoftwareObject is DmCommonClassLibrary.Service.ServiceInformation)
                {
                    foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in (application.ODestSoftwareObject as DmCommonClassLibrary.Service.ServiceInformation).LRunningOptions)
                    {
                        // Search if the Listener exists
                        if (task.ETaskOption.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY))
                        {
                            DmClientRequest request = new DmClientRequest();
                            request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.START_APPLICATION;
                            request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.WIREPAS_PROXY;
                            // A reply of another type than BaseError or DmServiceResponse
                            // continues the loop, so each further WIREPAS_GATEWAY entry sends
                            // another request.
                            object infos = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
                            if (infos is BaseError)
                            {
                                return false;
                            }
                            else if (infos is DmServiceResponse)
                            {
                                return startDeviveManagerWirepasListener((infos as DmServiceResponse).ServiceInformation);
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Step that connects to the device manager service when configuration allows it. Whatever
    /// ConnectionController returns becomes the result: an ApplicationMapItem, a BaseError, another
    /// object or null.
    /// </summary>
    public class InitDeviceManagerService : IInitProcess
    {
        private object m_result;

        public object getResult()
        {
            return m_result;
        }

        public Type getResultType()
        {
            // The result type follows m_result's runtime type, so it is null before process runs
            // or when the connection returned null.
            if (m_result != null)
                return m_result.GetType();
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionToDeviceManagerService;
        }

        /// <summary>
        /// Returns true only when the connection yields an ApplicationMapItem. Every other path
        /// gives false: no configured applications, the service name absent from
        /// AllowedApplications, connection not permitted, a null result or an error object.
        /// </summary>
        public bool process(object o)
        {
            bool bOnGoing = false;
            if (DmConfiguration.getInstance().CfgApplications.NumberApplications > 0)
            {
                if (DmConfiguration.getInstance().CfgApplications.AllowedApplications.Count > 0)
                {
                    // A connection is attempted once per occurrence of the service name in
                    // AllowedApplications. If the name appears twice, the second attempt
                    // overwrites m_result and bOnGoing.
                    foreach (string application in DmConfiguration.getInstance().CfgApplications.AllowedApplications)
                    {
                        if (application.Equals(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE))
                        {
                            bool allowed = false;
                            // Connection is permitted when ServiceTools.DoesServiceExist finds
                            // "DeviceManagerService" on this machine. Otherwise the service's
                            // BDebugConnect setting decides, and a missing settings item leaves it
                            // not permitted.
                            if (ServiceTools.DoesServiceExist("DeviceManagerService", Environment.MachineName))
                                allowed = true;
                            else
                            {
                                ApplicationSettingItem settingItem = DmConfiguration.getInstance().CfgApplications.getSettings(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
                                if (settingItem != null)
                                {
                                    if (settingItem.BDebugConnect)
                                        allowed = true;
                                }
                            }



                            if (allowed)
                            {
                                m_result = ConnectionController.getInstance().connectApplication(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE);
                                if (m_result != null)
                                {
                                    if (m_result is ApplicationMapItem)
                                    {
                                        // Success is recorded in configuration as the service
                                        // being installed before the step reports true.
                                        DmConfiguration.getInstance().CfgApplications.setApplicationInstallationState(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, true);
                                        bOnGoing = true;
                                    }
                                    else
                                    {
                                        if (m_result is BaseError)
                                        {
                                            // A BaseError is logged with its own message; any
                                            // other non-null object is logged only by its type
                                            // name.
                                            LoggerHandler.getInstance().Logger.add(new LogItem("An known error occurs when initializing service : " + (m_result as BaseError).StrErrorMessage, EnuLogLevel.Error, EnuLogOrigin.FROM_SYSTEM));
                                        }
                                        else
                                        {
                                            LoggerHandler.getInstance().Logger.add(new LogItem("An unhandled error occurs on InitDeviceManagerService (initialization step) : return object is type : " + m_result.GetType().ToString(), EnuLogLevel.Error, EnuLogOrigin.FROM_SYSTEM));
                                        }

                                        bOnGoing = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bOnGoing;
        }

        public Callback getCallback()
        {
            return null;
        }

        public void setCallback(Callback callback)
        {
        }
    }

    /// <summary>
    /// Step that connects and logs in each microservice MicroserviceConnector returns, in that
    /// order. Each Bluetooth microservice then starts listening with a filter of type NONE.
    /// </summary>
    public class InitMicroService : IInitProcess
    {

        public Callback getCallback()
        {
            return null;
        }

        public object getResult()
        {
            return null;
        }

        public Type getResultType()
        {
            return null;
        }

        public string getTranslatedComment()
        {
            return Resources.Splashscreen_ConnectionMicroService;
        }

        public bool process(object o)
        {
            foreach (MicroserviceBase ms in MicroserviceConnector.getInstance().get())
            {
                // Each service is connected, logged in and, if Bluetooth, set listening before the
                // next one is handled. An exception from any of these calls propagates and leaves
                // the later services untouched.
                ms.connect();
                ms.login();

                if (ms is JalnotorCommunicationLibrary.Microservices.Communication.MsBluetoothBase)
                {
                    JalnotorBluetooth.JalnotorBluetoothFilter filter = new JalnotorBluetooth.JalnotorBluetoothFilter();
                    // Only the filter type is assigned; every other filter field keeps the default
                    // of a new JalnotorBluetoothFilter.
                    filter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.NONE;
                    (ms as JalnotorCommunicationLibrary.Microservices.Communication.MsBluetoothBase).StartListening(filter);
                }
            }


            // Returns true whatever the services did, provided no call threw.
            return true;
        }

        public void setCallback(Callback callback)
        {
        }
    }
}
