using DeviceManagerService.Core.Configuration;
using DeviceManagerService.Core.Controller;
using DeviceManagerService.Core.Network;
using DmCommonClassLibrary.Client;

using SyvoMex.Error;
using SyvoMex.Log;
using SyvoMex.Network;
using SyvoMex.Tools.Windows.Services;

using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace DeviceManagerService
{
    /// <summary>
    /// Windows service that hosts the TCP request server; the constructor sets up logging, the
    /// event log and the service state before the service manager calls OnStart.
    /// </summary>
    public class DeviceManagerService : ServiceBase
    {
        /// <summary>
        /// Window message and command values for SendMessage, which takes a window handle found
        /// with FindWindow.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;

        //-------------------------------
        // Api dll import region
        //-------------------------------
        #region Dll Imports

        [DllImport("user32.dll")]
        public static extern int FindWindow(string ClassName, string WindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        #endregion

        //-------------------------------
        // Members region
        //------------------------------- 
        #region Members

        private const string DEFAULT_EVENT_SOURCE = @"C:\Windows\System32\winevt\Logs\DeviceManagerServiceSource.evtx";
        /// <summary>
        /// Log name passed with the event source when the source has to be created.
        /// </summary>
        private const string DEFAULT_LOG_SOURCE = "DeviceManagerServiceNewLog";

        //the source name by which the service is registered in the event log
        private const string KEY_DEVICE_MANAGER_SERVICE = "DeviceManagerService";

        /// <summary>
        /// Created in initializeService; if that step throws, it stays null and the status calls in
        /// OnStart and OnStop throw into their catch blocks.
        /// </summary>
        private ServiceState serviceStatus;
        /// <summary>
        /// Set only in OnStart and cleared in OnStop; OnStop throws into its catch if OnStart did
        /// not get far enough to create it.
        /// </summary>
        private TCPServer server;

        //flag to detect if the event log was created successfully
        private bool m_bEventLogInitialized = false;

        private System.ComponentModel.IContainer components;
        private EventLog DmServiceeventLog;
        #endregion

        public DeviceManagerService()
        {
            // Must run first: it assigns DmServiceeventLog and sets ServiceName before the event
            // log is set up.
            InitializeComponent();
            // Turns on auto flush to the configured log file before anything else is logged, so
            // the later initialization messages reach the file.
            initializeLogger();

            LoggerHandler.getInstance().Logger.add(new LogItem("[initializeService]\tUsing default constructor", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
            initializeService(DEFAULT_EVENT_SOURCE, DEFAULT_LOG_SOURCE);
        }

        /// <summary>
        /// Registers the event source if it is missing and binds the EventLog to it. Creating a
        /// source needs administrator rights, so a failure here only clears the flag and the
        /// service runs on without event log writes.
        /// </summary>
        private void initializeEventLog(string eventSourceName, string logName)
        {
            try
            {
                DmServiceeventLog = new EventLog();
                if (!EventLog.SourceExists(eventSourceName))
                {
                    System.Diagnostics.EventLog.CreateEventSource(eventSourceName, logName);
                }
                DmServiceeventLog.Source = eventSourceName;
                // An empty Log leaves the log to be resolved from the registered source.
                DmServiceeventLog.Log = "";

                // writeEventLog checks this flag, so entries are written only after this point is
                // reached without an exception.
                m_bEventLogInitialized = true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                m_bEventLogInitialized = false;
            }
        }

        //----------------------------------
        // This function writes to the registered event log
        // @param: strMessage the text that will be written to the application log
        //----------------------------------
        private void writeEventLog(string _strMessage)
        {
            //write to the log
            if (m_bEventLogInitialized)
                DmServiceeventLog.WriteEntry(_strMessage);
        }

        //---------------------------------
        // This function initializes the service. Perform all startup initialization 
        // required by the service class in this function.
        // @param: eventSourceName - the source name by which the service is registered in the event log
        // @param: logName - the name of the event log
        //---------------------------------
        private void initializeService(string eventSourceName, string logName)
        {
            //log the service initialization
            LoggerHandler.getInstance().Logger.add(new LogItem("[initializeService]\tInitialization parameter eventSourceName : " + eventSourceName, EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
            LoggerHandler.getInstance().Logger.add(new LogItem("[initializeService]\tInitialization parameter logName : " + logName, EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));

            // A failure here is logged but not rethrown, so the success message below is still
            // written.
            try
            {
                //initialize the event log
                initializeEventLog(eventSourceName, logName);

                //initialize the null service state
                serviceStatus = new ServiceState();

            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            //log the service initialization  is successful
            LoggerHandler.getInstance().Logger.add(new LogItem("[initializeService]\tInitialization is successful", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
        }
        /// <summary>
        /// The log file path comes from DmServiceConfiguration, so that configuration must be
        /// readable when the service is constructed.
        /// </summary>
        private void initializeLogger()
        {
            LoggerHandler.getInstance().Logger.setAutoFlush(true, DmServiceConfiguration.getInstance().getLogFile());
            LoggerHandler.getInstance().Logger.add(new LogItem("[init]\t-------------------------", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
            LoggerHandler.getInstance().Logger.add(new LogItem("[init]\tCreating new device manager service", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
        }

        //----------------------------------
        // This function starts the Service. Perform here custom start code if required.
        //----------------------------------
        public void OnDebug()
        {
            // Runs the normal start path with no arguments, for running outside the service
            // control manager.
            OnStart(null);
        }

        //----------------------------------
        // This function starts the Service. Perform here custom start code if required.
        // @param: args - the arguments for the OnStart() function
        //----------------------------------
        protected override void OnStart(string[] args)
        {
            //let everyone know we are starting
            writeEventLog("In OnStart");

            // Any exception is logged and swallowed, so the service control manager still sees the
            // start return normally even when the server did not start.
            try
            {
                //let everyone know we are starting
                writeEventLog("In OnStart for ServiceLoadBalancer");
                LoggerHandler.getInstance().Logger.add(new LogItem("[OnStart]\t-------------------------", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
                LoggerHandler.getInstance().Logger.add(new LogItem("[OnStart]\tStarting service ServiceLoadBalancer", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));

                // Subscribes to the controller's disconnect notification; the handler does
                // nothing.
                Controller.getInstance().Enrollment.evNotifyDisconnect += new NotifyDisconnectionSuccessEventHandler(this.Enrollment_evNotifyDisconnect);

                // Reports a pending start before the server setup and a running state after
                // StartServer returns.
                serviceStatus.setServicePending(this.ServiceHandle);

                // The server name is set and the request handler bound before StartServer, so
                // incoming connections are handled by TcpServiceManagement.
                ServerConfiguration serverConfiguration = DmServiceConfiguration.getInstance().ServerConfiguration;
                server = new TCPServer(IPAddress.Parse(serverConfiguration.StrIpServer), serverConfiguration.IPortEnrollementServer);
                server.StrServerName = KEY_DEVICE_MANAGER_SERVICE;

                TcpServiceManagement tcpServiceManagement = new TcpServiceManagement();

                server.BindObject(tcpServiceManagement);
                server.StartServer();
                serviceStatus.setServiceRunning(this.ServiceHandle);


            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
        }

        //----------------------------------
        // Event arising when tcpserver loses connection
        //----------------------------------
        private void Enrollment_evNotifyDisconnect()
        {
        }

        //----------------------------------
        // This function restarts the paused Service. Perform here custom start code if required.
        //----------------------------------
        protected override void OnContinue()
        {
            writeEventLog("In OnContinue");
        }

        //----------------------------------
        // This function pause the running Service. Perform here custom pause code if required.
        //----------------------------------
        protected override void OnPause()
        {
            writeEventLog("In OnPause");
        }

        //----------------------------------
        // This function stops the Service. Perform here custom stop code if required.
        //----------------------------------
        protected override void OnStop()
        {
            // Order matters: report stop pending, stop the server, then report stopped.
            try
            {
                //let everyone know we are stopping
                writeEventLog("In OnStop for ServiceLoadBalancer");
                LoggerHandler.getInstance().Logger.add(new LogItem("[OnStop]\tStopping service ServiceLoadBalancer", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));

                serviceStatus.setServiceStopPending(this.ServiceHandle);

                //stop the main application
                server.StopServer();
                // Cleared so a later start creates a fresh server.
                server = null;

                serviceStatus.setServiceStopped(this.ServiceHandle);

            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the full exception.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex.Message));
            }
        }

        //----------------------------------
        // This function is executed when the system is shutting down. 
        // Perform here any specific code that should occur before system shut down.
        //----------------------------------
        protected override void OnShutdown()
        {
            writeEventLog("In OnShutdown");
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components before the base service resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ServiceName set here is replaced by the installer's service name when the service is
        /// registered.
        /// </summary>
        private void InitializeComponent()
        {
            this.DmServiceeventLog = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.DmServiceeventLog)).BeginInit();
            // DeviceManagerService
            this.ServiceName = "Service1";
            ((System.ComponentModel.ISupportInitialize)(this.DmServiceeventLog)).EndInit();

        }
    }
}
