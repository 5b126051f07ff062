/*
 * Describes a named, showable data record with a data type and up to three series of doubles. The
 * wrapper creates a record from a BleDevice.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen;
using System.Collections.Generic;

namespace LanlaDor.Model.ReadWrite
{
    public class TagDataRecord
    {
        public EnuDataType type { get; set; }
        public string name { get; set; }
        public bool bVisible { get; set; }

        public List<double> yDatas { get; set; }
        public List<double> yDatas02 { get; set; }
        public List<double> yDatas03 { get; set; }
    }

    public class TagDataRecordWrapper
    {
        public static TagDataRecord getFromBleDevice(BleDevice device)
        {
            // The wrapper sets only the MAC address as the name and makes the record visible. The
            // type keeps its default, and all three lists stay null until assigned.
            return new TagDataRecord() { name = device.MacAdress, bVisible = true };
        }


    }

}
