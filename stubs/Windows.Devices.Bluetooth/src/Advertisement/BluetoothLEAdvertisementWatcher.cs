// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher (the
// BLE radio). While started it raises Received for each advertisement line of a plain text file:
//     <address> <rssi> <raw advertisement bytes in hex>      for example   01:23:45:67:89:AB -60 0201060909...
// (fields separated by spaces, tabs or commas; lines starting with # are skipped, and so are the lines
// "<address> firmware <version> [LED] [Buzzer]" that the Bluetooth microservice stand-in reads). The file is
// read from its start and then followed for appended lines. Its path is the DM_BLE_ADVERTISEMENT_FILE
// environment variable, else the BleAdvertisementFile appSetting of the program's configuration file.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisementWatcher
    {
        public const string ENV_ADVERTISEMENT_FILE = "DM_BLE_ADVERTISEMENT_FILE";
        public const string SETTING_ADVERTISEMENT_FILE = "BleAdvertisementFile";
        private const int POLL_INTERVAL_MS = 200;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

        public BluetoothLEScanningMode ScanningMode { get; set; }
        public BluetoothLEAdvertisementFilter AdvertisementFilter { get; set; }

        private volatile bool m_bRunning;
        private Thread m_reader;

        public BluetoothLEAdvertisementWatcher() : this(new BluetoothLEAdvertisementFilter()) { }

        public BluetoothLEAdvertisementWatcher(BluetoothLEAdvertisementFilter advertisementFilter)
        {
            AdvertisementFilter = advertisementFilter;
        }

        public static string getAdvertisementFile()
        {
            string path = Environment.GetEnvironmentVariable(ENV_ADVERTISEMENT_FILE);
            if (string.IsNullOrEmpty(path))
            {
                path = ConfigurationManager.AppSettings[SETTING_ADVERTISEMENT_FILE];
            }
            return path;
        }

        public void Start()
        {
            if (m_bRunning) return;
            m_bRunning = true;
            m_reader = new Thread(readLoop) { IsBackground = true, Name = "BleAdvertisementFile" };
            m_reader.Start();
        }

        public void Stop()
        {
            if (!m_bRunning) return;
            m_bRunning = false;
            if (m_reader != null && m_reader != Thread.CurrentThread) m_reader.Join();
            Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs());
        }

        private void readLoop()
        {
            string path = getAdvertisementFile();
            long position = 0;
            string pending = string.Empty;
            while (m_bRunning)
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        if (fs.Length < position) position = 0;
                        fs.Seek(position, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            pending += reader.ReadToEnd();
                        }
                        position = new FileInfo(path).Length;
                    }
                    int end;
                    while (m_bRunning && (end = pending.IndexOf('\n')) >= 0)
                    {
                        string line = pending.Substring(0, end).Trim();
                        pending = pending.Substring(end + 1);
                        raise(line);
                    }
                }
                Thread.Sleep(POLL_INTERVAL_MS);
            }
        }

        private void raise(string line)
        {
            if (line.Length == 0 || line.StartsWith("#")) return;
            string[] fields = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 3) return;
            try
            {
                string hex = fields[2];
                byte[] raw = new byte[hex.Length / 2];
                for (int i = 0; i < raw.Length; i++)
                {
                    raw[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
                }
                BluetoothLEAdvertisementReceivedEventArgs args = new BluetoothLEAdvertisementReceivedEventArgs();
                args.BluetoothAddress = Convert.ToUInt64(fields[0].Replace(":", string.Empty).Replace("-", string.Empty), 16);
                args.RawSignalStrengthInDBm = short.Parse(fields[1], CultureInfo.InvariantCulture);
                args.Timestamp = DateTimeOffset.Now;
                args.Advertisement = BluetoothLEAdvertisement.fromRaw(raw);
                if (AdvertisementFilter == null || AdvertisementFilter.accept(args.Advertisement))
                {
                    Received?.Invoke(this, args);
                }
            }
            catch (FormatException)
            {
                // a malformed line is not an advertisement
            }
        }
    }
}
