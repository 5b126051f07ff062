/*
 * Keeps the device manager service's view of which clients are enrolled and which service tasks it
 * offers, and answers each client request by sending it through processRequest. processRequest
 * picks a private handler by the request's function, and those handlers call the Bluetooth,
 * Wirepas, LoRa and MQTT broker controllers to start or stop proxies. The handlers share three
 * pieces of state: the enrolled-client map, the one ServiceInformation object that every response
 * points to, and the list of MQTT discoveries still running. Discovery events arrive later and add
 * tasks to that same ServiceInformation. When the last client disconnects, or a Bluetooth link
 * drops, disconnectService releases every underlying controller.
 */
using DeviceManagerService.Core.Controller.Mqtt;
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Model;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Network;
using SyvoMex.Tools.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.ServiceProcess;


namespace DeviceManagerService.Core.Controller
{
    /// <summary>
    /// Endpoint monitoring controller
    /// </summary>
    public class MonitoringController
    {
        #region EVENTS

        /// <summary>
        /// Thrown when a disconnection request has been accepted successfully
        /// </summary>
        public event NotifyDisconnectionSuccessEventHandler evNotifyDisconnect;

        #endregion

        #region FIELDS
        
        /// <summary>
        /// Store information about dm_client that have sent the enrollment request
        /// </summary>
        private Dictionary<string, DmClientInformation> m_mapClientEnrolled = new Dictionary<string, DmClientInformation>();

        /// <summary>
        /// Store DmServiceInformations
        /// </summary>
        private ServiceInformation m_currentServiceInformation = new ServiceInformation();

        /// <summary>
        /// Discoveries started by updateTaskInformationForMqttHost and not yet finished. While it
        /// holds any entry, a rebuild of the MQTT tasks starts no new discovery.
        /// Discover_evDiscoverFinished empties it.
        /// </summary>
        private List<MqttDiscover> m_oDiscover = new List<MqttDiscover>();
        #endregion

        #region METHODS

        /// <summary>
        /// Field initializers run before this body, so m_oDiscover already exists when
        /// initializeServiceInformation goes on to start discoveries.
        /// </summary>
        public MonitoringController()
        {
            m_currentServiceInformation = initializeServiceInformation();
        }

        /// <summary>
        /// initialize a ServiceInformation object
        /// </summary>
        /// <returns></returns>
        private ServiceInformation initializeServiceInformation()
        {
            // The extra braces only group the setup lines and add no scope of any use; si is
            // returned after all of them have run.
            ServiceInformation si = new ServiceInformation();
            {
                si.StrPublicKey = string.Empty;
                si.StrServiceComputerName = Environment.MachineName;
                si.StrServiceVersion = Versions.getVersion();
                si.StrServiceComputerIpAdress = NetworkTools.GetLocalIPAddress();
                // The enrollment port and server IP are read from the service configuration
                // singleton when the service is built, so later changes to that configuration do
                // not reach this object.
                si.IServiceAllowedCommunicationPort = Configuration.DmServiceConfiguration.getInstance().ServerConfiguration.IPortEnrollementServer;
                si.StrCommunicationIpAdress = Configuration.DmServiceConfiguration.getInstance().ServerConfiguration.StrIpServer;
                // Fills LRunningOptions with one MQTT_HOST task per configured broker and, if no
                // discovery is running, starts discovering each broker's extra technologies.
                si = updateTaskInformationForMqttHost(si);
                // The three base options are appended with no duplicate check. Bluetooth is added
                // later, only when a Bluetooth session starts.
                si.LAvailableOptions.Add(EnuServiceOptions.MQTT_HOST);
                si.LAvailableOptions.Add(EnuServiceOptions.WIREPAS_SERVER);
                si.LAvailableOptions.Add(EnuServiceOptions.LORA_SERVER);
            }
            return si;
        }
        /// <summary>
        /// return current DM_Service informations
        /// </summary>
        /// <returns></returns>
        public ServiceInformation getCurrentServiceInformations()
        {
            // Returns the shared live instance and not a copy, so every response and caller sees
            // later changes made by the handlers and by discovery events.
            return m_currentServiceInformation;
        }

        private bool matchClientExist(DmClientInformation client)
        {
            // A linear scan comparing the client key with each enrolled key. Both sides are
            // strings compared ordinally, so the result matches a dictionary key lookup.
            foreach (KeyValuePair<string, DmClientInformation> pair in m_mapClientEnrolled)
            {
                if (client.getKey().Equals(pair.Key))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 
        /// Enroll a dm_client (success or not)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DmServiceResponse enrollClient(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                // Checking first gives a dedicated "already enrolled" code. Without it, Add would
                // throw on the duplicate key and the catch would report only the generic
                // enrollment exception.
                if (matchClientExist(request.ClientInformation) == true)
                {
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_ENROLLEMENT_CLIENT_ALREADY_ENROLLED;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_CLIENT_ALREADY_ENROLLED;
                    return oResponse;
                }
                // Clients are keyed by getKey, so two requests that give the same key count as the
                // same client.
                m_mapClientEnrolled.Add(request.ClientInformation.getKey(), request.ClientInformation);
            }
            catch (Exception e)
            {
                // Also reached when request.ClientInformation is null, because getKey then throws.
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_ENROLLEMENT_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }
        /// <summary>
        /// 
        /// Disconnect an enrolled dm_client
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DmServiceResponse disconnectClient(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                if (matchClientExist(request.ClientInformation) == false)
                {
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_ENROLLEMENT_CLIENT_NOT_ENROLLED;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_CLIENT_NOT_ENROLLED;
                    return oResponse;
                }
                // Only this client's entry is removed. The shared resources stay up while any
                // other client is enrolled.
                m_mapClientEnrolled.Remove(request.ClientInformation.getKey());
                if (m_mapClientEnrolled.Count == 0)  // there is no other client left
                {
                    // The return value is ignored. If the client data fails checkClientValidity,
                    // the map is still emptied but nothing is released and no disconnect event is
                    // raised.
                    disconnectService(request.ClientInformation);
                }
            }
            catch (Exception e)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_ENROLLEMENT_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }
        /// <summary>
        /// 
        /// Starts a dedicated application for a the dm_client that have sent the StartApplication request
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DmServiceResponse startServiceApplication(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                if (request.EServiceApplication.Equals(EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER))
                {
                    // create a bluetooth dedicated tcp client for the right dm_client
                    if (Controller.getInstance().BluetoothController.enrollBluetoothMode(request.ClientInformation) == true)
                    {
                        //linking auto disconnect event to auto disconnect method
                        Controller.getInstance().BluetoothController.evAutoDisconnect += new notifyAutoDisconnectEventHandler(BluetoothController_evAutoDisconnect);
                        // ServiceTaskInformation is a reference type, because a property is set on
                        // a foreach variable below. So the status set after the task is added to
                        // the list still shows in the list.
                        ServiceTaskInformation task = new ServiceTaskInformation();
                        {
                            // The Bluetooth port is taken from the most recently added Bluetooth
                            // client, on the basis that the enrollment just above added it last.
                            task.ITaskCommunicationPort = Controller.getInstance().getBluetoothClients().Last().Port;
                            task.StrTaskIpAdress = request.ClientInformation.StrDeviceManagerConnectionIpAdress;
                            task.StrTaskName = EnuServiceOptions.BLUETOOTH_SERVER.ToString();
                            task.ETaskOption = EnuServiceOptions.BLUETOOTH_SERVER;
                        }
                        m_currentServiceInformation.LRunningOptions.Add(task);
                        // BLUETOOTH_SERVER is added to the available options here and removed
                        // again when the Bluetooth application stops.
                        m_currentServiceInformation.LAvailableOptions.Add(task.ETaskOption);
                        oResponse.ServiceInformation = getCurrentServiceInformations();
                        task.ETaskStatus = EnuServiceTaskState.RUNNING;
                    }
                    else
                    {
                        oResponse.ILastErrorCode = ConnectionErrors.ERROR_START_APP_BLUETOOTH_CANNOT_START;
                        oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_BLUETOOTH_CANNOT_START;
                    }
                }
                else if (request.EServiceApplication.Equals(EnuServiceApplications.MQTT_PROXY))
                {
                    // Error codes from each broker connection are added together. For example,
                    // with two MQTT_HOST tasks returning 0 and 3, ILastErrorCode becomes 3 and the
                    // multiple-error message is set. A nonzero total therefore shows only that at
                    // least one connection failed.
                    int iError = 0;
                    foreach (var task in m_currentServiceInformation.LRunningOptions)
                    {
                        // Only tasks whose option is MQTT_HOST are connected, so discovered
                        // technology tasks (WIREPAS_GATEWAY, LORA_GATEWAY and others) are left
                        // alone here.
                        if (task.ETaskOption.Equals(EnuServiceOptions.MQTT_HOST))
                        {
                            // Finds the broker configuration by the task's real broker address. If
                            // no configured broker matches, null is passed on to
                            // connectMqttBroker.
                            MqttHostConfiguration host = getHostConfiguration(task);
                            iError += MqttBrokerController.getInstance().connectMqttBroker(request.ClientInformation, host);
                            // The task is marked RUNNING whatever the connection returned.
                            task.ETaskStatus = EnuServiceTaskState.RUNNING;
                        }
                    }
                    oResponse.ILastErrorCode = iError;
                    if (oResponse.ILastErrorCode > 0)
                    {
                        oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START;
                    }
                }
                else if (request.EServiceApplication.Equals(EnuServiceApplications.WIREPAS_PROXY))
                {
                    // Same summing scheme as the MQTT branch, but applied to WIREPAS_GATEWAY tasks
                    // created by discovery.
                    int iError = 0;
                    foreach (var task in m_currentServiceInformation.LRunningOptions)
                    {
                        if (task.ETaskOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY))
                        {
                            // The connection settings are rebuilt from the task itself: its port,
                            // proxy address, and its name (for example
                            // "MQTT_HOST:WIREPAS_GATEWAY") used as the user name.
                            MqttHostConfiguration host = new MqttHostConfiguration();
                                host.IProxyPort = task.ITaskCommunicationPort;
                                host.StrProxyAddress = task.StrTaskIpAdress;
                                host.StrUserName = task.StrTaskName;
                            iError += Controller.getInstance().WirepasController.connectWirepasClient(request.ClientInformation, host);
                            task.ETaskStatus = EnuServiceTaskState.RUNNING;
                        }
                    }
                    oResponse.ILastErrorCode = iError;
                    if (oResponse.ILastErrorCode > 0)
                    {
                        // The Wirepas and LoRa branches reuse the MQTT multiple-error message.
                        oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START;
                    }
                }
                else if (request.EServiceApplication.Equals(EnuServiceApplications.LORA_PROXY))
                {
                    // LoRa follows the same path as Wirepas, but matches LORA_GATEWAY tasks and
                    // calls the LoRa controller.
                    int iError = 0;
                    foreach (var task in m_currentServiceInformation.LRunningOptions)
                    {
                        if (task.ETaskOption.Equals(EnuServiceOptions.LORA_GATEWAY))
                        {
                            MqttHostConfiguration host = new MqttHostConfiguration();
                            host.IProxyPort = task.ITaskCommunicationPort;
                            host.StrProxyAddress = task.StrTaskIpAdress;
                            host.StrUserName = task.StrTaskName;
                            iError += Controller.getInstance().LoraController.connectLoraClient(request.ClientInformation, host);
                            task.ETaskStatus = EnuServiceTaskState.RUNNING;
                        }
                    }
                    oResponse.ILastErrorCode = iError;
                    if (oResponse.ILastErrorCode > 0)
                    {
                        oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START;
                    }
                }
                else
                {
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_START_APP_UNKNOWN;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_START_APP_UNKNOWN;
                }
            }
            catch (Exception e)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_START_APP_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }
        /// <summary>
        /// 
        /// Stops a dedicated application for a dm_client that have requested to do so.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DmServiceResponse stopServiceApplication(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                switch (request.EServiceApplication)
                {
                    case EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER:
                        //stopping the tcp bluetooth client
                        Controller.getInstance().BluetoothController.release();
                        #region update taskInformation
                        // i counts the tasks passed over before the first BLUETOOTH_SERVER task,
                        // so it ends at that task's index. For example, with [MQTT_HOST,
                        // BLUETOOTH_SERVER] the loop breaks with i = 1.
                        int i = 0;
                        bool b = false;
                        foreach (ServiceTaskInformation serviceTask in m_currentServiceInformation.LRunningOptions)
                        {
                            if (serviceTask.ETaskOption.Equals(EnuServiceOptions.BLUETOOTH_SERVER))
                            {
                                serviceTask.ETaskStatus = EnuServiceTaskState.STOPPED;
                                b = true;
                                break;
                            }
                            i++;
                        }
                        // The removal happens after the loop because changing a List while
                        // enumerating it throws. If no Bluetooth task exists, both lists stay as
                        // they are.
                        if (b == true)
                        {
                            m_currentServiceInformation.LRunningOptions.RemoveAt(i);
                            // List.Remove removes only the first BLUETOOTH_SERVER entry in the
                            // available options.
                            m_currentServiceInformation.LAvailableOptions.Remove(EnuServiceOptions.BLUETOOTH_SERVER);
                        }
                        #endregion
                        Controller.getInstance().removeClient(request.ClientInformation, EnuServiceOptions.BLUETOOTH_NOTIFY);
                        // Only the Bluetooth branch fills ServiceInformation here. processRequest
                        // fills it for every branch afterwards anyway.
                        oResponse.ServiceInformation = getCurrentServiceInformations();
                        break;
                    case EnuServiceApplications.MQTT_PROXY:
                        // MQTT tasks stay in the list and are only marked STOPPED. removeClient
                        // runs once for each matching task, so two MQTT_HOST tasks mean two calls
                        // for the same client.
                        foreach (ServiceTaskInformation serviceTask in m_currentServiceInformation.LRunningOptions)
                        {
                            if (serviceTask.ETaskOption.Equals(EnuServiceOptions.MQTT_HOST))
                            {
                                serviceTask.ETaskStatus = EnuServiceTaskState.STOPPED;
                                Controller.getInstance().removeClient(request.ClientInformation, EnuServiceOptions.MQTT_HOST);
                            }
                        }                        
                        break;
                    case EnuServiceApplications.WIREPAS_PROXY:
                        foreach (ServiceTaskInformation serviceTask in m_currentServiceInformation.LRunningOptions)
                        {
                            if (serviceTask.ETaskOption.Equals(EnuServiceOptions.WIREPAS_GATEWAY))
                            {
                                serviceTask.ETaskStatus = EnuServiceTaskState.STOPPED;
                                Controller.getInstance().removeClient(request.ClientInformation, EnuServiceOptions.WIREPAS_GATEWAY);
                            }
                        }
                        break;
                    case EnuServiceApplications.LORA_PROXY:
                        foreach (ServiceTaskInformation serviceTask in m_currentServiceInformation.LRunningOptions)
                        {
                            if (serviceTask.ETaskOption.Equals(EnuServiceOptions.LORA_GATEWAY))
                            {
                                serviceTask.ETaskStatus = EnuServiceTaskState.STOPPED;
                                Controller.getInstance().removeClient(request.ClientInformation, EnuServiceOptions.LORA_GATEWAY);
                            }
                        }
                        break;
                    // Any application not listed above gets the Bluetooth stop error code and
                    // message.
                    default:
                        oResponse.ILastErrorCode = ConnectionErrors.ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP;
                        oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP;
                        break;
                }
            }
            catch (Exception e)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_STOP_APP_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }

        private ServiceInformation updateTaskInformationForMqttHost(ServiceInformation si)
        {
            #region update taskInformation
            // Walks backwards so that RemoveAt does not shift the items still to be checked. A
            // forward loop would skip the item after each one removed.
            int j = (si.LRunningOptions.Count() - 1);
            for (int i = j; i >= 0; i--)
            {
                // Removes both the configured broker tasks and the discovered tasks tagged with
                // EProxyTechno MQTT_HOST, so that the rebuild below does not duplicate them.
                if(si.LRunningOptions[i].ETaskOption.Equals(EnuServiceOptions.MQTT_HOST) || si.LRunningOptions[i].EProxyTechno.Equals(EnuServiceOptions.MQTT_HOST))
                {
                    si.LRunningOptions.RemoveAt(i);
                }                
            }
            // Worked out once before the loop, so every broker in this pass gets its own discovery
            // even though m_oDiscover grows inside the loop.
            bool canDiscover = m_oDiscover.Count > 0 ? false : true;
            foreach (MqttHostConfiguration host in Configuration.DmServiceConfiguration.getInstance().MqttBrokerConfiguration.Brokers)
            {
                ServiceTaskInformation task = new ServiceTaskInformation();
                {
                    task.ITaskCommunicationPort = host.IProxyPort;
                    // Reserves each configured proxy port with the connection manager, presumably
                    // so that getNextPortAllowed does not hand it out again for discovered tasks.
                    Configuration.ConnexionManager.getInstance().retainPort(task.ITaskCommunicationPort);
                    task.StrTaskIpAdress = host.StrProxyAddress;
                    task.StrTaskIpRealAddress = host.StrBrokerHost;
                    // The name has the form "MQTT_HOST:" followed by the broker user name.
                    // Discovered MQTT_SERVER tasks use the same form, so the name check in the
                    // discovery handler treats the two as the same task.
                    task.StrTaskName = string.Format("{0}:{1}", EnuServiceOptions.MQTT_HOST.ToString(), host.StrUserName);
                    task.ETaskOption = EnuServiceOptions.MQTT_HOST;
                }
                si.LRunningOptions.Add(task);
                if(canDiscover)
                {
                    MqttDiscover discover = new MqttDiscover();
                    discover.evNewTechnoDetected += MonitoringController_evNewTechnoDetected;
                    discover.evDiscoverFinished += Discover_evDiscoverFinished;
                    // Handlers are attached before discovery starts so that no event raised during
                    // or after this call is lost. Results then arrive through
                    // MonitoringController_evNewTechnoDetected.
                    discover.discoverMqttBrokerOptions(host);
                    m_oDiscover.Add(discover);
                }
            }
            #endregion
            return si;
        }

        /// <summary>
        /// Event catcher on Discover Mqtt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="host"></param>
        /// <param name="option"></param>
        private void MonitoringController_evNewTechnoDetected(object sender, MqttHostConfiguration host, EnuServiceOptions option)
        {
            ServiceTaskInformation task = new ServiceTaskInformation();
            {
                // Each detected technology gets a fresh port from the connection manager. The port
                // is taken even when the task is then dropped as a duplicate.
                task.ITaskCommunicationPort = Configuration.ConnexionManager.getInstance().getNextPortAllowed();
                task.StrTaskIpAdress = host.StrProxyAddress;
                task.StrTaskIpRealAddress = host.StrBrokerHost;
                if(option.Equals(EnuServiceOptions.MQTT_SERVER))
                {
                    task.StrTaskName = string.Format("{0}:{1}", EnuServiceOptions.MQTT_HOST.ToString(), host.StrUserName);
                }
                else
                {
                    // Other technologies are named after the technology instead of the user name,
                    // for example "MQTT_HOST:LORA_GATEWAY". EProxyTechno marks them so that the
                    // next MQTT rebuild removes them.
                    task.StrTaskName = string.Format("{0}:{1}", EnuServiceOptions.MQTT_HOST.ToString(), option.ToString());
                    task.EProxyTechno = EnuServiceOptions.MQTT_HOST;
                }                
                task.ETaskOption = option;
                // New tasks start STOPPED. startServiceApplication marks them RUNNING when the
                // matching proxy is started.
                task.ETaskStatus = EnuServiceTaskState.STOPPED;
            }
            // Despite its name, add is true when a task with the same name already exists, and in
            // that case the new task is dropped. Duplicates are found by name only, not by address
            // or port.
            bool add = false;
            foreach (ServiceTaskInformation s in m_currentServiceInformation.LRunningOptions)
            {
                if(s.StrTaskName.Equals(task.StrTaskName))
                {
                    add = true;
                    break;
                }
            }
            if(!add)
            {
                m_currentServiceInformation.LRunningOptions.Add(task);
            }
        }

        private void Discover_evDiscoverFinished(object sender, MqttHostConfiguration host)
        {

            // The first discovery to finish detaches every discovery, not only the sender, and
            // clears the list. Later results from the others no longer reach this controller, and
            // the next MQTT rebuild may start discovery again.
            foreach (MqttDiscover discover in m_oDiscover)
            {
                discover.evDiscoverFinished -= Discover_evDiscoverFinished;
                discover.evNewTechnoDetected -= MonitoringController_evNewTechnoDetected;
            }
            m_oDiscover.Clear();
        }

        private MqttHostConfiguration getHostConfiguration(ServiceTaskInformation task)
        {
            // Returns the first configured broker whose StrBrokerHost equals the task's real
            // address, or null when none matches.
            foreach(MqttHostConfiguration host in Configuration.DmServiceConfiguration.getInstance().MqttBrokerConfiguration.Brokers)
            {
                if(host.StrBrokerHost.Equals(task.StrTaskIpRealAddress))
                {
                    return host;
                }
            }
            return null;
        }

        private DmServiceResponse submitConfiguration(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                #region new configuration MQTT_CLIENT
                if (request.EServiceApplication.Equals(EnuServiceApplications.MQTT_PROXY))
                {
                    // The handler's response replaces oResponse, and the MQTT tasks are then
                    // rebuilt. That order means the rebuild reads the broker list as it stands
                    // after manageHosts.
                    oResponse = MqttBrokerController.getInstance().manageHosts(request);
                    oResponse.OriginalRequest = new DmClientRequest(request);
                    m_currentServiceInformation = updateTaskInformationForMqttHost(m_currentServiceInformation);
                    // The response gets a copy made through the ServiceInformation constructor,
                    // although processRequest then replaces it with the shared instance.
                    oResponse.ServiceInformation = new ServiceInformation(m_currentServiceInformation);
                }
                #endregion
                else
                {
                    // Only MQTT_PROXY configurations can be submitted; every other application
                    // gets this error.
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_SUBMIT_NOT_AVAILABLE;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_SUBMIT_NOT_AVAILABLE;
                }                
            }
            catch (Exception e)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_SUBMIT_CONFIG_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }
        /// <summary>
        /// 
        /// Make the response verification and submit all wanted updates
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private DmServiceResponse processTargetRequest(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                // All three proxy types go to the same topic handler. Any other application
                // returns an empty response with no error code set.
                if(request.EServiceApplication.Equals(EnuServiceApplications.MQTT_PROXY))
                {
                    oResponse = MqttBrokerController.getInstance().manageTopics(request);
                }
                else if (request.EServiceApplication.Equals(EnuServiceApplications.WIREPAS_PROXY))
                {
                    oResponse = MqttBrokerController.getInstance().manageTopics(request);
                }
                else if (request.EServiceApplication.Equals(EnuServiceApplications.LORA_PROXY))
                {
                    oResponse = MqttBrokerController.getInstance().manageTopics(request);
                }
            }
            catch (Exception e)
            {
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_CONNECTION_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }

        /// <summary>
        /// Main method : It computes all dm_client requests received by the DM_Service
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DmServiceResponse processRequest(DmClientRequest request)
        {
            DmServiceResponse oResponse = new DmServiceResponse();
            try
            {
                // Each branch fills ServiceInformation with the shared live state after its
                // handler runs, so clients always receive the latest task list.
                if (request.EServiceFunction.Equals(EnuServiceFunction.CONNECT))
                {
                    oResponse = enrollClient(request);
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
                else if (request.EServiceFunction.Equals(EnuServiceFunction.DISCONNECT))
                {
                    oResponse = disconnectClient(request);
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
                else if(request.EServiceFunction.Equals(EnuServiceFunction.STATUS) || request.EServiceFunction.Equals(EnuServiceFunction.LIST_CLIENTS) || request.EServiceFunction.Equals(EnuServiceFunction.LEAVE_SERVICE))
                {
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
                else if (request.EServiceFunction.Equals(EnuServiceFunction.SUBMIT))
                {
                    oResponse = submitConfiguration(request);
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
                else if (request.EServiceFunction.Equals(EnuServiceFunction.START_APPLICATION))
                {
                    oResponse = startServiceApplication(request);
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
                else if (request.EServiceFunction.Equals(EnuServiceFunction.STOP_APPLICATION))
                {
                    oResponse = stopServiceApplication(request);
                    oResponse.ServiceInformation = getCurrentServiceInformations();
                }
				else if (request.EServiceFunction.Equals(EnuServiceFunction.TARGET))
				{
					oResponse = processTargetRequest(request);
					oResponse.ServiceInformation = getCurrentServiceInformations();
				}
				else
                {
                    oResponse.ILastErrorCode = ConnectionErrors.ERROR_UNKNOWN_SERVICE_FUNCTION;
                    oResponse.StrLastErrorMessage = ConnectionErrors.STR_ERROR_UNKNOWN_SERVICE_FUNCTION;
                }
                // The request is copied into the response only when no exception escapes. A
                // handler that catches its own exception still gets the copy.
                oResponse.OriginalRequest = new DmClientRequest(request);
            }
            catch (Exception e)
            {
                // Handlers catch their own exceptions, so this mainly covers failures raised here,
                // such as a null request.
                oResponse.ILastErrorCode = ConnectionErrors.ERROR_CONNECTION_EXCEPTION;
                oResponse.StrLastErrorMessage = e.Message;
            }
            return oResponse;
        }
        /// <summary>
        /// Disconnects the service on bluetooth link disconnection. Called automatically
        /// </summary>
        /// <param name="targetClientKey"></param>
        private void BluetoothController_evAutoDisconnect(string targetClientKey)
        {
            // The client is looked up by key. If the lookup gives null, disconnectService rejects
            // it and nothing is released. The enrolled-client map is not changed here.
            disconnectService(Controller.getInstance().getClientInformations(targetClientKey));
        }
        /// <summary>
        /// generic method to disconnect service and all underlying resources
        /// </summary>
        /// <param name="clientInformation"></param>
        /// <returns></returns>
        private bool disconnectService(DmClientInformation clientInformation)
        {
            //if clientInformation is not valid : request is rejected
            if (checkClientValidity(clientInformation) == false)
            {
                // An invalid client stops the teardown before any resource is released or the
                // disconnect event is raised.
                return false;
            }
            // Releases every controller, whichever application this client started, and then
            // clears the shared client server.
            Controller.getInstance().BluetoothController.release();
            Controller.getInstance().WirepasController.release();
            Controller.getInstance().LoraController.release();
            Controller.getInstance().ClearClientServer();
            // Subscribers are told only after all resources have been released. The
            // null-conditional call skips the event when nobody is subscribed.
            evNotifyDisconnect?.Invoke();
            return true;
        }
        /// <summary>
        /// Check if the clientInformation is still valid for disconnecting ressources on service
        /// </summary>
        /// <param name="clientInformation"></param>
        /// <returns></returns>
        private bool checkClientValidity(DmClientInformation clientInformation)
        {
            // A client counts as valid only when it is non-null and its IP address, computer name
            // and version are all non-empty.
            if (clientInformation == null)
            {
                return false;
            }
            if (clientInformation.StrDeviceManagerConnectionIpAdress.Equals(string.Empty))
            {
                return false;
            }
            if (clientInformation.StrDeviceManagerComputerName.Equals(string.Empty))
            {
                return false;
            }
            if (clientInformation.StrDeviceManagerVersion.Equals(string.Empty))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
