/*
 * Shares one BLE watcher among all clients enrolled for Bluetooth notifications and pushes each
 * device update to them. enrollBluetoothMode starts the watcher on first use and hooks its events.
 * It then registers a TCP connection back to the client through the Controller singleton. release
 * stops the watcher and unhooks the events. Each new-data event is serialized once and sent to
 * every Bluetooth client the Controller lists. Repeated send exceptions for a client end with it
 * being closed and evAutoDisconnect raised.
 */
using DmCommonClassLibrary.Client;

using SyvoMex.Log;
using SyvoMex.Network;
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Service;

using System;

using DeviceManagerService.Core.Controller.Bluetooth;
using DeviceManagerService.Core.Configuration;

using System.Net.Sockets;
using DmCommonClassLibrary.Error;

namespace DeviceManagerService.Core.Controller
{
    /*
     * Class to manage bluetooth capability.
     * there is only one BLE Scanner for all clients
     * then notifications are sent to all clients
    */
    public class BluetoothController
    {
        public BleWatcherTask BleWatcher
        {
            get
            {
                return (this.bleWatcher);
            }
        }

        /// <summary>
        /// A client is closed only once its exception counter is above this value, so at 11 if each
        /// failure adds one. A successful send resets the counter.
        /// </summary>
        private const int MAX_SEND_EXCEPTION = 10;
        public event notifyAutoDisconnectEventHandler evAutoDisconnect;

        /// <summary>
        /// Created with the controller and reused across start and stop cycles; IsRunning decides
        /// whether enrollment starts it again.
        /// </summary>
        private BleWatcherTask bleWatcher = new BleWatcherTask();

        public BluetoothController()
        {

        }

        /// <summary>
        /// Returns true only when a new connection was registered. It returns false if the client
        /// already has a Bluetooth entry, if no port is free (zero or negative), or on any
        /// exception. An exception thrown after the watcher started leaves the watcher running.
        /// </summary>
        public bool enrollBluetoothMode(DmClientInformation clientInformation)
        {
            try
            {
                if (Controller.getInstance().ClientExists(clientInformation, EnuServiceOptions.BLUETOOTH_NOTIFY))
                {
                    /*
                     * If client already exists, he already has a bluetooth connexion
                     * nothing has to be done, as by possiblities already has one port
                     */ 
                    return false;
                }
                
                int portBluetooth = ConnexionManager.getInstance().getNextPortAllowed();
                if (portBluetooth <= 0)
                {
                    // There is no port available
                    return false;
                }


                // Start the ble notification thread if it is not running
                if (!bleWatcher.IsRunning)
                {
                    // Handlers are attached only when the watcher is started here, matching the
                    // detach in release, so repeated enrollments while it runs never subscribe
                    // twice.
                    bleWatcher.startListening();
                    bleWatcher.evNotifyNewData += BleWatcher_evNotifyNewData;
                    bleWatcher.evNotifyStopped += BleWatcher_evNotifyStopped;
                }

                // To open a tcp connection with Host
                TcpClientObject tcpClient = new TcpClientObject(
                    clientInformation.StrDeviceManagerConnectionIpAdress,
                    portBluetooth);
                // The tag lets Controller find this connection by option, as getClient does with
                // BLUETOOTH_NOTIFY in the exception path below.
                tcpClient.Tag = EnuServiceOptions.BLUETOOTH_NOTIFY;

                Controller.getInstance().AddClientServer(clientInformation, tcpClient);
                
                return (true);
            }
            catch
            {
                return false;
            }
        }

        public void release()
        {
            // Manage there is no ble notification thread running then do nothing
            if (bleWatcher.IsRunning)
            {
                bleWatcher.stopListening();
                bleWatcher.evNotifyNewData -= BleWatcher_evNotifyNewData;
                bleWatcher.evNotifyStopped -= BleWatcher_evNotifyStopped;
                
            }
        }

        /// <summary>
        /// The device is serialized to XML once and the same text goes to each client. A non-zero
        /// Send status only flags a client-list refresh, while a zero status clears that client's
        /// exception counter.
        /// </summary>
        private void BleWatcher_evNotifyNewData(string deviceId, BleDevice bledata)
        {
            bool bMustRefreshConnexion = false;
            string clientKey = string.Empty;
            try
            {
                string sMessage = bledata.xmlSerialize();

                foreach (TcpClientObject tcpClient in Controller.getInstance().getBluetoothClients())
                {
                    // Assigned outside the loop so the catch knows which client was being served.
                    // An exception ends the loop, so later clients miss this update; one raised
                    // before the loop leaves the key empty.
                    clientKey = tcpClient.StrClientKey;
                    int status = tcpClient.Send(sMessage);
                    if (status != 0)
                    {
                        bMustRefreshConnexion = true;
                    }
                    else
                    {
                        tcpClient.resetExceptionCounter();
                    }
                }

                if (DmServiceConfiguration.getInstance().isBleLoggerEnable())
                {
                    LoggerHandler.getInstance().Logger.add(
                        new LogItem(">>>[Client]>>>Xml send : " + sMessage,
                                    EnuLogLevel.EnuDEBUG,
                                    EnuLogOrigin.APPLICATION));
                }

                // The refresh feeds a LIST_CLIENTS request, issued as the host application with
                // this service's version, directly into the enrollment processor; its response is
                // not used.
                if (bMustRefreshConnexion)
                {
                    DmClientRequest request = new DmClientRequest();
                    request.EServiceApplication = EnuServiceApplications.APP_HOST;
                    request.EServiceFunction = EnuServiceFunction.LIST_CLIENTS;
                    request.ClientInformation = ClientTools.get(Versions.getVersion());

                    Controller.getInstance().Enrollment.processRequest(request);

                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format("Exception occurs in ble notification for client {0} : {1}", clientKey, ex.Message);
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));

                // Only the client whose key was current when the exception occurred is charged;
                // the Close below leaves it in the Controller's list.
                TcpClientObject tmp = Controller.getInstance().getClient(clientKey, EnuServiceOptions.BLUETOOTH_NOTIFY);
                if(tmp != null)
                {
                    tmp.incrementExceptionCounter();

                    if(tmp.CounterClientSendExceptionOccurs > MAX_SEND_EXCEPTION)
                    {
                        tmp.Close();
                        if (evAutoDisconnect != null)
                            evAutoDisconnect(clientKey);

                        LoggerHandler.getInstance().Logger.add(
                            new LogItem( string.Format("Auto disconnect client {0} because this one is misssing.",clientKey),
                                EnuLogLevel.EnuDEBUG,
                                EnuLogOrigin.APPLICATION));

                        // client is not removed completely from list. This part will be done
                        // if client wants to reconnect and then send a new request to tcp server
                        
                    }
                }
            }
        }

        private void BleWatcher_evNotifyStopped(string deviceId)
        {
        }
    }
}
