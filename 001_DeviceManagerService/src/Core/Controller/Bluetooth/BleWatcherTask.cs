/*
 * Wraps a Windows BLE advertisement watcher and turns each received advertisement into a JSON
 * record for subscribers. Watcher_Received rebuilds the advertisement's data sections into
 * length-type-data bytes and hands their string form to InteroperableDeviceFactory. It then stamps
 * the result with MAC address, signal strength, timestamp and provider fields, logs it when BLE
 * logging is on, and raises evNotifyNewData. startListening attaches the watcher handlers and
 * stopListening detaches them, and a watcher stop is forwarded as evNotifyStopped. Both events
 * carry the microservice id, which is set to the empty Guid string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Windows.Foundation;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Storage.Streams;

using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using DmCommonClassLibrary.Model.Bluetooth;
using DeviceManagerService.Core.Configuration;

namespace DeviceManagerService.Core.Controller.Bluetooth
{
    public class BleWatcherTask
    {
        private BluetoothLEAdvertisementWatcher watcher;
        private string m_strServiceHostName;
        private string m_strMicroserviceId;
        /// <summary>
        /// Changed only by startListening and stopListening; filterByBluetoothAdress restarts the
        /// watcher without touching it.
        /// </summary>
        private bool m_isRunning;

        public event NotifyNewData evNotifyNewData;
        public event NotifyStopped evNotifyStopped;


        public BleWatcherTask()
        {
            // The host name is taken once, at construction, from the server IP in the service
            // configuration.
            m_strServiceHostName = DmServiceConfiguration.getInstance().ServerConfiguration.StrIpServer;
            m_strMicroserviceId = Guid.Empty.ToString();
            watcher = new BluetoothLEAdvertisementWatcher();
        }

        public BleWatcherTask(BluetoothLEAdvertisementFilter filter)
        {
            m_strServiceHostName = DmServiceConfiguration.getInstance().ServerConfiguration.StrIpServer;
            m_strMicroserviceId = Guid.Empty.ToString();
            watcher = new BluetoothLEAdvertisementWatcher(filter);
        }

        public bool IsRunning
        {
            get { return m_isRunning; }
        }

        public bool startListening()
        {
            try
            {
                watcher.Received += Watcher_Received;
                watcher.Stopped += Watcher_Stopped;
                // Active scanning also sends scan requests, so data from scan responses arrives
                // through Received as well.
                watcher.ScanningMode = BluetoothLEScanningMode.Active;
                watcher.Start();
                m_isRunning = true;
            }
            catch
            {
                // Any exception from attaching handlers or starting leaves the task marked as not
                // running and makes the method return false.
                m_isRunning = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops the watcher (raising evNotifyStopped) and detaches the handlers startListening attached.
        /// </summary>
        public void stopListening()
        {
            watcher.Stop();
            watcher.Received -= Watcher_Received;
            watcher.Stopped -= Watcher_Stopped;
            m_isRunning = false;
        }

        public void filterByBluetoothAdress(string localname)
        {
            // Stops the watcher, sets the local-name filter and starts it again; m_isRunning is
            // not changed by this.
            watcher.Stop();
            watcher.AdvertisementFilter.Advertisement.LocalName = localname;
            watcher.Start();
        }

        private string getHexBleAdress(UInt64 adress)
        {
            // The X12 format pads the address to 12 uppercase hex digits, and the regex adds a
            // colon after each pair except the last, so 0x001A2B3C4D5E becomes 00:1A:2B:3C:4D:5E.
            return Regex.Replace(String.Format("{0:X12}", adress), "([0-9A-F]{2})(?!$)", "$1:");
        }

        private void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            List<Byte> sectionLightnBytes = new List<byte>();
            List<Byte> sectionManufacturerDataBytes = new List<Byte>();

            BleDevice device = new BleDevice();
            device.LocalName = args.Advertisement != null ? args.Advertisement.LocalName : string.Empty;
            device.MacAdress = getHexBleAdress(args.BluetoothAddress);

            if (args.Advertisement.DataSections.Count > 0)
            {
                int count = 0;

                foreach (BluetoothLEAdvertisementDataSection section in args.Advertisement.DataSections)
                {
                    // Each section is laid out as length, type, data. The type and data bytes are
                    // appended first, and then the length (data bytes plus one for the type) is
                    // inserted at the section's start, which count holds.
                    sectionLightnBytes.Add(section.DataType);
                    Byte[] bytes = new Byte[section.Data.Length];
                    using (DataReader reader = DataReader.FromBuffer(section.Data))
                    {
                        reader.ReadBytes(bytes);

                        foreach (byte b in bytes)
                        {
                            sectionLightnBytes.Add(b);
                        }

                        // For example, a section of type 0x09 with 3 data bytes that starts at
                        // index 0 yields 4, 0x09, d0, d1, d2, and count moves to 5 for the next
                        // section.
                        sectionLightnBytes.Insert(count, (byte)(section.Data.Length + 1));
                        count = sectionLightnBytes.Count;
                    }
                }
            }

            if (args.Advertisement.ManufacturerData.Count > 0)
            {
                foreach (BluetoothLEManufacturerData md in args.Advertisement.ManufacturerData)
                {
                    Byte[] bytes = new Byte[md.Data.Length];
                    using (DataReader reader = DataReader.FromBuffer(md.Data))
                    {
                        reader.ReadBytes(bytes);

                        foreach (byte b in bytes)
                        {
                            sectionManufacturerDataBytes.Add(b);
                        }
                    }
                }
            }

            try
            {
                string payload = ConversionTools.ByteArrayToString(sectionLightnBytes.ToArray());
                // No event is raised when the conversion yields an empty string.
                if (string.IsNullOrEmpty(payload)) { return; }

                // The factory builds the object from the BLE payload string; the lines below then
                // fill in identification, signal, timestamp, version and provider fields.
                JalnotorBaseData ela_object = InteroperableDeviceFactory.getInstance().get(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble, payload);

                // Makes sure an identification object exists before the MAC address is set on it.
                if (ela_object.identification == null)
                { ela_object.identification = new JalnotorIdenficationObject(); }
                ela_object.identification.macaddress = getHexBleAdress(args.BluetoothAddress);
                ela_object.rssi = args.RawSignalStrengthInDBm;
                ela_object.timestamp = args.Timestamp.DateTime.ToString(BleDevice.FORMAT_TIMESTAMP);
                ela_object.techno = JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble;
                ela_object.version = JalnotorModelVersion.get();
                ela_object.provider = new JalnotorProvider();
                ela_object.provider.baseServiceInfos = new MicroserviceInfos();
                ela_object.provider.baseServiceInfos.hostname = m_strServiceHostName;
                ela_object.provider.baseServiceInfos.microserviceGuid = m_strMicroserviceId;
                ela_object.payload = payload;

                device.jalnotor_base_object_json = ela_object.toJson();
                logCurrentBleDevice(device);

                evNotifyNewData?.Invoke(m_strMicroserviceId, device);
            }
            catch (Exception ex)
            {
                // Any failure in conversion, in the factory or in serialisation is logged and the
                // advertisement is dropped, so the exception does not leave the handler.
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }

        private void logCurrentBleDevice(BleDevice device)
        {
            // The JSON is logged only when BLE logging is enabled, and a null JSON is logged as an
            // empty message.
            if (DmServiceConfiguration.getInstance().isBleLoggerEnable())
            {
                string logMsg = device.jalnotor_base_object_json ?? "";
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(logMsg,
                                                                                                                SyvoMex.Log.EnuLogLevel.BLE,
                                                                                                                SyvoMex.Log.EnuLogOrigin.Component));
            }
        }

        private void Watcher_Stopped(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementWatcherStoppedEventArgs args)
        {
            evNotifyStopped?.Invoke(m_strMicroserviceId);
        }
    }
}
