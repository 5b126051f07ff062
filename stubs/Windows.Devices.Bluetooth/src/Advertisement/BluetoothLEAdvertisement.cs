// Stands in for the Windows Runtime Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisement: the
// sections of one advertisement, parsed from its raw bytes ([length, type, data...] repeated).
using System.Collections.Generic;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public class BluetoothLEAdvertisement
    {
        private const byte TYPE_SHORT_NAME = 0x08;
        private const byte TYPE_COMPLETE_NAME = 0x09;
        private const byte TYPE_MANUFACTURER = 0xFF;

        public string LocalName { get; set; } = string.Empty;
        public IList<BluetoothLEAdvertisementDataSection> DataSections { get; } = new List<BluetoothLEAdvertisementDataSection>();
        public IList<BluetoothLEManufacturerData> ManufacturerData { get; } = new List<BluetoothLEManufacturerData>();

        public BluetoothLEAdvertisement() { }

        public static BluetoothLEAdvertisement fromRaw(byte[] raw)
        {
            BluetoothLEAdvertisement adv = new BluetoothLEAdvertisement();
            int pos = 0;
            while (pos < raw.Length && raw[pos] > 0)
            {
                int length = raw[pos];
                if (pos + 1 + length > raw.Length) break;
                byte type = raw[pos + 1];
                byte[] data = new byte[length - 1];
                System.Array.Copy(raw, pos + 2, data, 0, data.Length);
                adv.DataSections.Add(new BluetoothLEAdvertisementDataSection(type, new ByteBuffer(data)));
                if (type == TYPE_SHORT_NAME || type == TYPE_COMPLETE_NAME)
                {
                    adv.LocalName = Encoding.UTF8.GetString(data);
                }
                else if (type == TYPE_MANUFACTURER && data.Length >= 2)
                {
                    // The two company ID bytes are dropped here, unlike Windows, whose
                    // manufacturer data keeps them as CompanyId.
                    byte[] md = new byte[data.Length - 2];
                    System.Array.Copy(data, 2, md, 0, md.Length);
                    adv.ManufacturerData.Add(new BluetoothLEManufacturerData(new ByteBuffer(md)));
                }
                pos += 1 + length;
            }
            return adv;
        }
    }
}
