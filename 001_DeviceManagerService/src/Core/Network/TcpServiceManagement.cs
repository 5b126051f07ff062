using DeviceManagerService.Core.Controller;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Configuration;
using DmCommonClassLibrary.Error;
using DmCommonClassLibrary.Service;

using SyvoMex.Error;
using SyvoMex.Log;
using SyvoMex.Network;

using System;
using System.Net.Sockets;
using System.Text;

namespace DeviceManagerService.Core.Network
{
    /// <summary>
    /// Handles one client request per call: reads it, passes it to the enrollment controller and
    /// writes the serialized reply on the same socket.
    /// </summary>
    public class TcpServiceManagement : TcpReceivedObject
    {
        private int MAX_SIZE = DmCommonConstants.MAX_BUFFER_TCP_SIZE;
        private const string STR_END_OF_REQUEST = "</DmClientRequest>";

        public TcpServiceManagement() : base()
        {

        }
        public override int Process(Socket clientSocket)
        {
            if (clientSocket != null)
            {
                try
                {

                    byte[] buffer = new byte[MAX_SIZE];
                    Int32 iAvailability =0;
                    try
                    {
                        // If Available throws, the count stays 0 and the call returns success
                        // without reading anything.
                        iAvailability = clientSocket.Available;
                    }
                    catch(Exception ex)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                    }


                    // A request coming from Host will be received by service Manager TCP and decode 
                    // in string format 
                    // Once the string is decoded it will be deserializated to get the application's request
                    if (iAvailability > 0)
                    {
                        // The request is read until its closing element, as the clients send it
                        // (a request can be larger than MAX_SIZE or come in several segments).
                        // Decoded as ASCII; bytes above 127 become '?'.
                        StringBuilder sbReceived = new StringBuilder();
                        Int32 iReceived;
                        while (!sbReceived.ToString().Contains(STR_END_OF_REQUEST) && (iReceived = clientSocket.Receive(buffer)) > 0)
                        {
                            sbReceived.Append(System.Text.Encoding.ASCII.GetString(buffer, 0, iReceived));
                        }
                        DmServiceResponse DmService_response = new DmServiceResponse();

                        try
                        {
                            string received = sbReceived.ToString();
                            DmClientRequest request = new DmClientRequest();
                            request.deserialize(received);

                            // ----------------------
                            // Processing request
                            // ----------------------
                            DmService_response = Controller.Controller.getInstance().Enrollment.processRequest(request);

                            // ----------------------
                            // Sending response
                            // ----------------------
                            string sXMLResponse = DmService_response.serialize();
                            // The reply is sent before checking for LEAVE_SERVICE, so the client
                            // still gets a response to its leave request.
                            clientSocket.Send(Encoding.ASCII.GetBytes(sXMLResponse));

                            if (request.EServiceFunction.Equals(EnuServiceFunction.LEAVE_SERVICE))
                            {
                                this.onTerminated();
                            }

                        }
                        catch (System.Exception ex)
                        {
                            // On failure the client still gets a response carrying the error code
                            // and message instead of an empty reply.
                            DmService_response.ILastErrorCode = ConnectionErrors.ERROR_CONNECTION_EXCEPTION;
                            DmService_response.StrLastErrorMessage = ex.Message;
                            /*
                             *  A DmServiceResponse is initializated with SERVICE_RESPONSE_OK,
                             *  it just needs to set last error code and last error message
                             */
                            string sXMLResponse = DmService_response.serialize();
                            clientSocket.Send(Encoding.ASCII.GetBytes(sXMLResponse));
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                }
            }
            else
            {
                // A null socket is the only path that returns an error code; other failures are
                // logged and return OK.
                return ConnectionErrors.ERROR_CONNECTION_INVALID_OBJECT;
            }

            return ConnectionErrors.ERROR_CONNECTION_OK;
        }
    }
}
