// Stands in for the Bluetooth microservice and its client in JalnotorCommunicationLibrary. The
// microservice's radio is the BLE radio stand-in (stubs/Windows.Devices.Bluetooth), which plays the
// advertisements of the file DM_BLE_ADVERTISEMENT_FILE (or the BleAdvertisementFile app setting).
// Once listening, each advertisement heard is reported through evReportProgress as a BleDevice (name,
// address and JSON record), and the device it came from is kept, with what it holds, for the
// commands of MsBluetoothSendCommand.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using SyvoMex.Tools;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Storage.Streams;

namespace JalnotorCommunicationLibrary.Microservices.Communication
{
    public class BluetoothMicroservice : MsCommunication
    {
        /// <summary>
        /// How long a command waits for the device it names to be heard, as a connection would.
        /// </summary>
        private const int I_CONNECT_TIMEOUT_MS = 5000;

        /// <summary>
        /// Raised with each advertisement, in the order heard: on the thread of the program's
        /// windows once one of them has listened (the views update themselves from it), else on the
        /// radio's thread.
        /// </summary>
        public event BleReportProgressEventHandler evReportProgress;

        private BluetoothLEAdvertisementWatcher m_watcher;
        private SynchronizationContext m_context;
        private readonly Dictionary<string, MsBluetoothDevice> m_dicDevices = new Dictionary<string, MsBluetoothDevice>(StringComparer.OrdinalIgnoreCase);

        public BluetoothMicroservice(string strName) : base(strName)
        {
        }

        public string getMicroserviceName()
        {
            return StrName;
        }

        /// <summary>
        /// Starts the radio, once; it then keeps listening for every client.
        /// </summary>
        public bool startListeningAsync()
        {
            lock (m_dicDevices)
            {
                m_context = SynchronizationContext.Current ?? m_context;
                if (m_watcher == null)
                {
                    m_watcher = new BluetoothLEAdvertisementWatcher();
                    m_watcher.ScanningMode = BluetoothLEScanningMode.Active;
                    m_watcher.Received += Watcher_Received;
                    m_watcher.Start();
                }
            }
            return true;
        }

        /// <summary>
        /// The device heard with this address ("01:23:45:67:89:AB"), waiting for it up to the
        /// connection timeout; null when it is not heard by then.
        /// </summary>
        internal MsBluetoothDevice getDevice(string strMacAddress)
        {
            DateTime end = DateTime.Now.AddMilliseconds(I_CONNECT_TIMEOUT_MS);
            lock (m_dicDevices)
            {
                MsBluetoothDevice device;
                while (!m_dicDevices.TryGetValue(strMacAddress ?? string.Empty, out device))
                {
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(m_dicDevices, left)) return null;
                }
                return device;
            }
        }

        private void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            // As the service's radio does: what fails on this advertisement is logged, and the
            // radio goes on.
            try
            {
                // The raw advertisement again, as [length, type, data...] sections
                List<byte> raw = new List<byte>();
                foreach (BluetoothLEAdvertisementDataSection section in args.Advertisement.DataSections)
                {
                    byte[] data = new byte[section.Data.Length];
                    using (DataReader reader = DataReader.FromBuffer(section.Data))
                    {
                        reader.ReadBytes(data);
                    }
                    raw.Add((byte)(data.Length + 1));
                    raw.Add(section.DataType);
                    raw.AddRange(data);
                }

                JalnotorBaseData record = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, ConversionTools.ByteArrayToString(raw.ToArray()));
                string strMacAddress = Regex.Replace(args.BluetoothAddress.ToString("X12"), "([0-9A-F]{2})(?!$)", "$1:");
                record.identification.macaddress = strMacAddress;
                record.rssi = args.RawSignalStrengthInDBm;
                record.timestamp = args.Timestamp.DateTime.ToString(BleDevice.FORMAT_TIMESTAMP, CultureInfo.InvariantCulture);

                BleDevice device = new BleDevice();
                device.LocalName = args.Advertisement.LocalName;
                device.MacAdress = strMacAddress;
                device.jalnotor_base_object_json = record.toJson();

                lock (m_dicDevices)
                {
                    MsBluetoothDevice held;
                    if (!m_dicDevices.TryGetValue(strMacAddress, out held))
                    {
                        held = new MsBluetoothDevice();
                        m_dicDevices.Add(strMacAddress, held);
                    }
                    held.hear(record);
                    Monitor.PulseAll(m_dicDevices);
                }
                List<BleDevice> ldevices = new List<BleDevice>() { device };
                SynchronizationContext context = m_context;
                if (context != null) context.Post(_ => evReportProgress?.Invoke(this, ldevices), null);
                else evReportProgress?.Invoke(this, ldevices);
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }
    }
}
