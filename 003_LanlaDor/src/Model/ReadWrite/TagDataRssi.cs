/*
 * Holds a named RSSI history as integer readings, matching timestamps, a count, a visibility flag
 * and min/max values. Both lists start null, and nothing here keeps the fields consistent.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen;
using System.Collections.Generic;

namespace LanlaDor.Model.ReadWrite
{
    public class TagDataRssi
    {
        public int count { get; set; }
        public string name { get; set; }
        public bool bVisible { get; set; }

        public List<int> rssiDatas { get; set; }
        public List<System.DateTime> timeDatas { get; set; }

        public int rssimax { get; set; }
        public int rssimin { get; set; }


    }
}
