using DmCommonClassLibrary.Client;
using System;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    public static class BleDeviceTools
    {
        /// <summary>
        /// Reads every BleDevice element of an XML text.
        /// </summary>
        public static List<BleDevice> getFromXml(string xml)
        {
            List<BleDevice> devices = new List<BleDevice>();
            foreach (string item in BluetoothObjectFactory.extractMultipleBleDevice(xml))
            {
                devices.Add(XmlTools.deserialize<BleDevice>(item));
            }
            return devices;
        }

        /// <summary>
        /// "01:23:45:67:89:AB" (colons optional) to its 48-bit value.
        /// </summary>
        public static ulong macAdressHexaToLong(string macAdress)
        {
            return Convert.ToUInt64(macAdress.Replace(":", string.Empty).Replace("-", string.Empty), 16);
        }
    }
}
