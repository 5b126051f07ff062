using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Service;

using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Error;
using LanlaDor.Model.Settings;

using SyvoMex.Log;

namespace LanlaDor.Controller
{
    /// <summary>
    /// TCP client of the connected applications (the Device Manager Service): one connection per
    /// application, at the address and enrollment port of its settings. A request (DmClientRequest,
    /// XML) goes out and the service's DmServiceResponse (XML) comes back on the same connection.
    /// Connecting enrolls this computer and registers the application in DeviceController.
    /// </summary>
    public class ConnectionController
    {
        /// <summary>
        /// The timeout applies to both sending and receiving. A read past 5000 ms throws, which
        /// drops the connection.
        /// </summary>
        private const int TIMEOUT_MS = 5000;
        private const string STR_END_OF_RESPONSE = "</DmServiceResponse>";

        private static ConnectionController m_oInstance = null;
        private static readonly object m_oLock = new object();

        /// <summary>
        /// Application names are compared case-insensitively, so "App" and "app" share one
        /// connection.
        /// </summary>
        private readonly Dictionary<string, TcpClient> m_dicConnections = new Dictionary<string, TcpClient>(StringComparer.OrdinalIgnoreCase);

        public static ConnectionController getInstance()
        {
            lock (m_oLock)
            {
                if (m_oInstance == null)
                    m_oInstance = new ConnectionController();
                return m_oInstance;
            }
        }

        private ConnectionController()
        { }

        /// <summary>
        /// Connects to the application and enrolls this computer. Returns the application's map
        /// item (online, holding the service's information), or a BaseError.
        /// </summary>
        public object connectApplication(string strApplicationName)
        {
            ApplicationSettingItem settings = DmConfiguration.getInstance().CfgApplications.getSettings(strApplicationName);
            if (settings == null)
                return new ConnectionError(ConnectionError.CE_ERR_CANNOT_FOUND_APP);

            try
            {
                lock (m_oLock)
                {
                    // Any earlier connection to the application is closed first, so reconnecting
                    // replaces it. The lock is reentrant, so this nested lock does not block.
                    closeConnection(strApplicationName);
                    TcpClient client = new TcpClient();
                    client.ReceiveTimeout = TIMEOUT_MS;
                    client.SendTimeout = TIMEOUT_MS;
                    // The connect happens under the shared lock, so requests to every application
                    // wait until it finishes.
                    client.Connect(settings.StrApplicationIpAdress, settings.IApplicationPort);
                    m_dicConnections[strApplicationName] = client;
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return new ConnectionError(ConnectionError.CE_ERR_CONNECTION_FAILED);
            }

            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.CONNECT;
            request.EServiceApplication = EnuServiceApplications.APP_HOST;
            // The enrollment is sent after the lock is released, and sendApplicationRequest takes
            // it again.
            object response = sendApplicationRequest(strApplicationName, request);
            if (response is DmServiceResponse)
            {
                DmServiceResponse serviceResponse = response as DmServiceResponse;
                // An already enrolled computer is still connected.
                if (serviceResponse.ILastErrorCode != ConnectionErrors.ERROR_CONNECTION_OK
                    && serviceResponse.ILastErrorCode != ConnectionErrors.ERROR_ENROLLEMENT_CLIENT_ALREADY_ENROLLED)
                {
                    closeConnection(strApplicationName);
                    return new ConnectionError(ConnectionError.CE_ERR_CONNECTION_FAILED);
                }
                return updateApplication(strApplicationName, serviceResponse.ServiceInformation, true);
            }
            return response;
        }

        /// <summary>
        /// Leaves the application and closes the connection. Returns the application's map item
        /// (offline), or a BaseError when it was not connected.
        /// </summary>
        public object disconnectApplication(string strApplicationName)
        {
            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.DISCONNECT;
            request.EServiceApplication = EnuServiceApplications.APP_HOST;
            object response = sendApplicationRequest(strApplicationName, request);

            // The connection is closed whether or not the leave request succeeded.
            closeConnection(strApplicationName);

            if (response is BaseError)
                return response;
            return updateApplication(strApplicationName, (response as DmServiceResponse)?.ServiceInformation, false);
        }

        /// <summary>
        /// Sends the request to the connected application and returns its DmServiceResponse, or a
        /// BaseError when the application is not connected or the exchange fails.
        /// </summary>
        public object sendApplicationRequest(string strApplicationName, DmClientRequest request)
        {
            // The lock covers the whole exchange. Requests to all applications run one at a time,
            // so responses cannot interleave on a stream.
            lock (m_oLock)
            {
                TcpClient client;
                // Connected reflects the last socket operation. A dropped peer may still look
                // connected until a read fails below.
                if (!m_dicConnections.TryGetValue(strApplicationName, out client) || !client.Connected)
                    return new ConnectionError(ConnectionError.CE_ERR_CANNOT_FOUND_APP);

                try
                {
                    // request.ClientInformation must not be null. It is filled in only when its
                    // computer name is empty, and a value set by the caller is sent as is.
                    if (string.IsNullOrEmpty(request.ClientInformation.StrDeviceManagerComputerName))
                        request.ClientInformation = ClientTools.get(Versions.getSoftwareVersionOnly(), client.Client);

                    NetworkStream stream = client.GetStream();
                    // ASCII turns any non-ASCII character into '?'.
                    byte[] data = Encoding.ASCII.GetBytes(request.serialize());
                    stream.Write(data, 0, data.Length);

                    // The response is read until its closing element.
                    StringBuilder sb = new StringBuilder();
                    byte[] buffer = new byte[8192];
                    // A response split over several reads is assembled until the closing element
                    // appears. Bytes after that element, received in the same read, stay in the
                    // text handed to deserialize.
                    while (!sb.ToString().Contains(STR_END_OF_RESPONSE))
                    {
                        int iRead = stream.Read(buffer, 0, buffer.Length);
                        // A read of 0 means the peer closed the connection. This throws to the
                        // catch below, which drops the connection.
                        if (iRead <= 0)
                            throw new IOException("Connection closed by " + strApplicationName);
                        sb.Append(Encoding.ASCII.GetString(buffer, 0, iRead));
                    }

                    DmServiceResponse response = new DmServiceResponse();
                    response.deserialize(sb.ToString());
                    return response;
                }
                catch (Exception e)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(e));
                    // Any failure drops the connection, so the caller must connect again.
                    closeConnection(strApplicationName);
                    return new ConnectionError(ConnectionError.CE_ERR_CONNECTION_FAILED);
                }
            }
        }

        private ApplicationMapItem updateApplication(string strApplicationName, ServiceInformation information, bool bIsOnline)
        {
            // An application not yet known is created as a TcpService item.
            ApplicationMapItem application = DeviceController.getInstance().getApplication(strApplicationName) as ApplicationMapItem;
            if (application == null)
            {
                application = new ApplicationMapItem();
                application.StrObjectName = strApplicationName;
                application.EAssociatedtechno = Model.EnuAvailableTechno.TcpService;
            }
            // Null information keeps the service information stored earlier.
            if (information != null)
                application.ODestSoftwareObject = information;
            application.BIsOnline = bIsOnline;
            DeviceController.getInstance().updateApplication(application);
            return application;
        }

        private void closeConnection(string strApplicationName)
        {
            lock (m_oLock)
            {
                TcpClient client;
                if (m_dicConnections.TryGetValue(strApplicationName, out client))
                {
                    client.Close();
                    m_dicConnections.Remove(strApplicationName);
                }
            }
        }
    }
}
