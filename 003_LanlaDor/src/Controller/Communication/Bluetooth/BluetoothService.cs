using DmCommonClassLibrary.Model.Bluetooth;
using LanlaDor.Error;
using SyvoMex.Log;
using SyvoMex.Network;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LanlaDor.Controller.Communication.Bluetooth
{
    public class BluetoothService : BaseCommunication
    {
        #region To Be Externalized

        //Constants
        private const string KEY_SERVER_NAME = "BluetoothService_TeltaBex";
        private const string KEY_TCP_OBJECT = "TcpBluetoothObject";
        private const int MAX_TIMEOUT_MS = 5000;
        private const int WAIT_TIME_MS = 50;
        #endregion  Constants

        //Internal components
        private TcpBluetooth tcpBluetooth;
        /// <summary>
        /// Replaced by a new server bound to StrIpAdress and ICommunicationPort when the worker
        /// starts; this first instance only holds the server name.
        /// </summary>
        private TCPServer serverBluetoothConnection = new TCPServer();
        private BackgroundWorker workerBluetooth = new BackgroundWorker();

        /// <summary>
        /// Used to synchronosed shared seulement part
        /// </summary>
        Mutex synchroBleMutex = new Mutex();

        /// <summary>
        /// One queue of received devices per subscriber id; every received device is added to all
        /// queues until the subscriber reads it.
        /// </summary>
        private Dictionary<uint, List<BleDevice>> m_treeReceivedBleItems = new Dictionary<uint, List<BleDevice>>();
      
        /// <summary>
        /// the name of the current bluetooth manager to get the disconnect message
        /// </summary>
        private string m_strBluetoothReceiverName = string.Empty;
        public string StrBluetoothReceiverName
        {
            get { return m_strBluetoothReceiverName; }
            set { m_strBluetoothReceiverName = value; }
        }

        /// <summary>
        /// Number of subscribed communications
        /// </summary>
        public ushort UiCounterCommunicationSubscribed
        {
            get { return m_uiCounterCommunicationSubscribed; }
        }


        public BluetoothService() : base()
        {
            serverBluetoothConnection.StrServerName = KEY_SERVER_NAME;
        }

        /// <summary>
        /// Close the communication
        /// </summary>
        public override bool close()
        {
            return false;
        }

        /// <summary>
        /// Asynchronous open communication
        /// </summary>
        public override bool asyncOpen()
        {
            //Sanity check
            if (workerBluetooth != null && workerBluetooth.IsBusy)
            {
                return false;
            }

            //New worker
            workerBluetooth = new BackgroundWorker();
            workerBluetooth.WorkerSupportsCancellation = true;
            workerBluetooth.WorkerReportsProgress = true;

            //Init worker methods
            workerBluetooth.DoWork += WorkerBluetooth_DoWork;
            workerBluetooth.ProgressChanged += WorkerBluetooth_ProgressChanged;
            workerBluetooth.RunWorkerCompleted += WorkerBluetooth_RunWorkerCompleted;

            //Start new worker
            workerBluetooth.RunWorkerAsync();

            return true;
        }

        /// <summary>
        /// Stop asynchronous communication
        /// </summary>
        public override void asyncClose()
        {
            //Clean up server
            if (BIsCommunicationActive)
            {
                serverBluetoothConnection.StopServer();
            }

            //Stop worker
            workerBluetooth?.CancelAsync();
        }

        /// <summary>
        /// In async mode subscribe to additionnal informations received  
        /// </summary>
        public uint asyncSubscribe()
        {
            if (tcpBluetooth == null)
            {
                // Waits in 50 ms steps until the worker has created tcpBluetooth, and throws after
                // more than 5000 ms.
                int iTimeOutMs = 0;
                bool bReadTreeCreated = false;

                do
                {
                    if (tcpBluetooth != null)
                    {
                        bReadTreeCreated = true;
                    }
                    if (iTimeOutMs > MAX_TIMEOUT_MS)
                    {
                        throw new Exception(Properties.Resources.Exception_tcpBluetooth_NullReferenceException);
                    }
                    Thread.Sleep(WAIT_TIME_MS);
                    iTimeOutMs += (WAIT_TIME_MS);
                }
                while (!bReadTreeCreated);
            }


            synchroBleMutex.WaitOne();
            try
            {
                // Add throws if the id is already in the dictionary, which gets reported as an id
                // that is already in use.
                uint TaskId = m_absSubscriptionBluetoothReceived++;
                m_treeReceivedBleItems.Add(TaskId, new List<BleDevice>());
                m_uiCounterCommunicationSubscribed++;
                return TaskId;
            }
            catch
            {
                throw new Exception("The identifiant is already associated");
            }
            finally
            {
                synchroBleMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// In async mode unsubscribe to worker event.
        /// </summary>
        /// <returns></returns>
        public bool asyncUnsubscribe(uint uiBleId)
        {
            synchroBleMutex.WaitOne();
            try
            {
                // Remove returns false for an unknown id without throwing, yet the counter is
                // still decremented.
                m_treeReceivedBleItems.Remove(uiBleId);
                m_uiCounterCommunicationSubscribed--;
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                synchroBleMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Another way to handle the bluetooth server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WorkerBluetooth_DoWork(object sender, DoWorkEventArgs e)
        {
            // The server, the receiver object and its event handler are created on the worker
            // thread, which asyncSubscribe waits for.
            serverBluetoothConnection = new TCPServer(IPAddress.Parse(StrIpAdress), ICommunicationPort);
            tcpBluetooth = new TcpBluetooth();
            tcpBluetooth.StrObjectName = KEY_TCP_OBJECT;
            tcpBluetooth.evBleReceived += TcpBluetooth_workerAsync_evBleReceived;
            serverBluetoothConnection.BindObject(tcpBluetooth);
            serverBluetoothConnection.StartServer();
            BIsCommunicationActive = true;

            //Watch the stat; 
            do
            {
                //Is the current worker asked (from external) for a cancel ? 
                if (workerBluetooth.CancellationPending)
                {
                    // Once cancelled, the server is stopped and the handler removed in this same
                    // pass, and the loop then ends.
                    e.Cancel = true;
                }

                if (e.Cancel)
                {
                    try
                    {
                        //Stop server and remove event handler
                        if (BIsCommunicationActive)
                        {
                            serverBluetoothConnection.StopServer();
                        }
                        tcpBluetooth.evBleReceived -= TcpBluetooth_workerAsync_evBleReceived;
                        BIsCommunicationActive = false;
                    }
                    catch (Exception ex)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs when trying to close BluetoothService : " + ex.Message, EnuLogLevel.Error, EnuLogOrigin.MICROSERVICE));
                    }
                   
                }

                //Lets others works
                Thread.Sleep(10);
            }
            while (!e.Cancel);
        }

        void WorkerBluetooth_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
                    }

        void WorkerBluetooth_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerHandler.getInstance().Logger.add(new LogItem("Bluetooth worker stop", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.MICROSERVICE));
            if (e.Error != null)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e.Error));
            }
            //Finalize all worker
            workerBluetooth.DoWork               -= WorkerBluetooth_DoWork;
            workerBluetooth.ProgressChanged      -= WorkerBluetooth_ProgressChanged;
            workerBluetooth.RunWorkerCompleted   -= WorkerBluetooth_RunWorkerCompleted;
            workerBluetooth = null;
        }

        void TcpBluetooth_workerAsync_evBleReceived(BleDevice bleReceived)
        {
            // Runs on the receiving side; the mutex keeps adds from running during a read and
            // clear in getLastResultAync.
            if (synchroBleMutex.WaitOne())
            {
                foreach (KeyValuePair<uint,List<BleDevice>> subscriber in m_treeReceivedBleItems)
                {
                    subscriber.Value.Add(bleReceived);
                }
                synchroBleMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// asynchronous way to get last result.
        /// </summary>
        /// <returns></returns>
        public List<BleDevice> getLastResultAync(uint uiConnectionId)
        {
            List<BleDevice> lAdditionalDevice = new List<BleDevice>();
            if (synchroBleMutex.WaitOne())
            {
                if (m_treeReceivedBleItems.Count > 0 && m_treeReceivedBleItems.ContainsKey(uiConnectionId))
                {
                    try
                    {
                        //On none static element, do not return the pointer but create a new object.
                        foreach (BleDevice bleDevice in m_treeReceivedBleItems[uiConnectionId])
                        {
                            // Copies are returned so callers never share device objects with the
                            // queues, which are cleared right after.
                            BleDevice newBle = new BleDevice();
                            newBle.clone(bleDevice);
                            lAdditionalDevice.Add(newBle);
                        }
                        m_treeReceivedBleItems[uiConnectionId].Clear();
                    }
                    catch(Exception e)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("An exception occurs in get async results bluetooth : " + e.Message, EnuLogLevel.Error, EnuLogOrigin.MICROSERVICE));
                    }

                }
                synchroBleMutex.ReleaseMutex();
            }

            return lAdditionalDevice;

        }
        #region Inheritance

        public override bool open()
        {
            return false;
        }

        /// <summary>
        /// Assume that it is a BleDevice  (but can be anything for now).
        /// </summary>
        /// <returns></returns>
        public override List<Object> getLastResults()
        {
            List<Object> reader = new List<Object>();
            return reader;
        }
        #endregion

    }

    /// <summary>
    /// Server side classes, receive notification from hardware connectors layer (named bluetooth)
    /// </summary>
    class TcpBluetooth : TcpReceivedObject
    {
        /// <summary>
        /// Used to count all the received events (n_trame)
        /// </summary>
        private int iCounterReceive = 0;

        /// <summary>
        /// Used to count all the Decoded Xml for DeviceItem
        /// </summary>
        private int iCounterDecodeXml = 0;

        /// <summary>
        /// used to count all the received communication object from all hardware connectors.
        /// </summary>
        private int iCounterSendToServer = 0;

        //Constants
        private int MAX_SIZE = DmCommonClassLibrary.Configuration.DmCommonConstants.MAX_BUFFER_TCP_SIZE;
        private string m_strObjectName = string.Empty;
        public string StrObjectName
        {
            get { return m_strObjectName; }
            set { m_strObjectName = value; }
        }

        /// <summary>
        /// Declare received ble event (yeah.)
        /// </summary>
        public event BleDeviceReceived evBleReceived;

        public TcpBluetooth() : base()
        {
        }

        public override int Process(Socket clientSocket)
        {
            if (clientSocket == null)
            {
                //Do not do anything for now
                return 0;
            }

            //Max size MAX_SIZE
            byte[] buffer = new byte[MAX_SIZE];
            // One Receive call reads at most MAX_SIZE bytes; any longer message is cut off and the
            // rest is not read here.
            int n = clientSocket.Receive(buffer);
            if (n > 0)
            {
                string strDevice = Encoding.ASCII.GetString(buffer, 0, n);

                try
                {
                    //Count all the received events (n_trame).
                    iCounterReceive++;

                    //Try to divide parts if needed (2019-May-7).
                    List<string> lBleDevices = new List<string>();
                    // A single buffer can hold several devices, which are split apart before each
                    // one is checked.
                    if (BluetoothObjectFactory.quickCountBleDevice(strDevice) > 1)
                    {
                        lBleDevices = BluetoothObjectFactory.extractMultipleBleDevice(strDevice);
                    }
                    else
                    {
                        lBleDevices.Add(strDevice);
                    }

                    foreach ( string strSingleDevice in lBleDevices)
                    {
                        //Check 
                        if (BluetoothObjectFactory.quickCheckBleDeviceObject(strSingleDevice))
                        {
                            //Only xml strings are handled.
                            if (BluetoothObjectFactory.isXmlBleDeviceObject(strSingleDevice))
                            {
                                //Xml String === BluetoothGateway.
                                foreach (BleDevice bleDevice in BleDeviceTools.getFromXml(strSingleDevice))
                                {
                                    iCounterDecodeXml++;

                                    // Devices whose JSON has no "macaddress" text are decoded and
                                    // counted but not raised.
                                    if (bleDevice.jalnotor_base_object_json.Contains("macaddress"))
                                    {
                                        iCounterSendToServer++;
                                        evBleReceived?.Invoke(bleDevice);
                                    }
                                }
                            }
                        }
                    }

                }
                catch
                {
                    //Do nothing for now
                    return 0;
                }
            }

            //No processing latter on
            return 0;

        }

        /// <summary>
        /// Highlight the decoded Xml stuff
        /// </summary>
        /// <returns></returns>
        public double getPurcentDecodedFromServer()
        {
            // Before anything is received this is 0/0, which gives NaN.
            return ((double)iCounterDecodeXml / iCounterReceive) * 100;
        }

        /// <summary>
        /// returns the purcent between received event and all events.
        /// </summary>
        /// <returns></returns>
        public double getPurcentReportedEvents()
        {
            // Uses the same ratio as getPurcentDecodedFromServer.
            return ((double)iCounterDecodeXml / iCounterReceive) * 100;
        }
    }

}
