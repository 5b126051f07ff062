using DmCommonClassLibrary.Model.Bluetooth;
using LanlaDor.Model.Mathematics;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanlaDor.Model.JalnotorTags.Bluetooth
{
    /// <summary>
    /// Statistics Data for a given Ble Device
    /// </summary>
    public class BleStatisticsData
    {
        // Global

        private BleDevice m_device = new BleDevice();

        /// <summary>
        /// Read by BleAdress.
        /// </summary>
        private string m_strBluetoothAddress = string.Empty;

        private DateTime m_dtLastTimestamp = DateTime.Now;

        public string BleAdress { get { return this.m_strBluetoothAddress; } }

        /// <summary>
        /// The DateTime field converts implicitly to DateTimeOffset using the local offset.
        /// </summary>
        public DateTimeOffset LastTimestamp { get { return this.m_dtLastTimestamp; } }

        /// <summary>
        /// Data items in statistics
        /// The string key represents ths STrDataName
        /// </summary>
        private Dictionary<string, StatisticItem> m_StatsItems = new Dictionary<string, StatisticItem>();

        /// <summary>
        /// Simple constructor with nothing
        /// </summary>
        public BleStatisticsData()
        {
            
        }

        /// <summary>
        /// Constructor from a given BleDevice
        /// </summary>
        public BleStatisticsData(BleDevice device)
        {
            // The constructor clones, then update clones again and records the first sample, so a
            // new instance already holds one statistic per available key.
            this.m_device.clone(device);
            this.update(device);
        }

        /// <summary>
        /// Update all internal data using a given BleDevice
        /// Takes the most recent relevant data
        /// </summary>
        /// <param name="device"></param>
        public void update(BleDevice device)
        {
            // The latest device snapshot replaces the stored one, so getValue always reflects the
            // most recent broadcast while statistics accumulate over all of them.
            this.m_device.clone(device);
            this.m_strBluetoothAddress = device.MacAdress;
            this.m_dtLastTimestamp = DateTime.Now;
            // 1. Retreive all available data and...
            JalnotorBaseData myBle = new JalnotorBaseData();
            // The parse result is not checked; a failed parse still feeds whatever rssi and
            // sensors the empty object holds into the statistics.
            myBle.fromJson(device.jalnotor_base_object_json);

            // 2. RSSI
            this.updateKey(AdvertisingTools.getKeyRssi(), myBle.rssi);

            // 3. all available sensors
            List<AdvertisingValue> vList = AdvertisingTools.getAvailableData(myBle);
            foreach (AdvertisingValue sens in vList)
            {
                // Keys are StrDataName values, so two sensors reporting the same name share one
                // StatisticItem.
                this.updateKey(sens.StrDataName, sens.DValue);
            }
        }

        /// <summary>
        /// Returns the current value from the last stored snapshot, not from the statistics; null
        /// when the key is neither RSSI nor a present sensor.
        /// </summary>
        public AdvertisingValue getValue(string key)
        {
            JalnotorBaseData myBle = new JalnotorBaseData();
            myBle.fromJson(this.m_device.jalnotor_base_object_json);

            // RSSI is not among getAvailableData results, so it is built here with a dBm unit.
            if (key.Equals(AdvertisingTools.getKeyRssi()))
            {
                return new AdvertisingValue
                {
                    StrDataName = AdvertisingTools.getKeyRssi(),
                    StrDataUnit = "dBm",
                    StrDataValue = myBle.rssi.ToString(),
                    DValue = myBle.rssi
                };
            }
            else
            {
                List<AdvertisingValue> vList = AdvertisingTools.getAvailableData(myBle);
                foreach (AdvertisingValue sens in vList)
                {
                    if (key.Equals(sens.StrDataName))
                    {
                        return sens;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get Statistcs for a given key, i.e. RSSI, Humidity, etc..
        /// </summary>
        public StatisticItem getStatistics(string key)
        {
            // An unknown key throws KeyNotFoundException, turned into a null return.
            try
            {
                StatisticItem invalid = m_StatsItems[key];
                return invalid;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get available keys for getStatistics()
        /// </summary>
        /// <returns></returns>
        public List<string> getAvailableKeys()
        {
            List<string> kList = new List<string>();
            foreach (var k in m_StatsItems)
            {
                kList.Add(k.Key);
            }
            return kList;
        }

        /// <summary>
        /// Retrieve the list of the statistics item
        /// </summary>
        public Dictionary<string, StatisticItem> getStatistics()
        {
            // The live dictionary is returned, so callers see later updates and can modify it.
            return this.m_StatsItems;
        }

        /// <summary>
        /// Update a given key
        /// </summary>
        private void updateKey(string key, double value)
        {
            // First sighting of a key creates its StatisticItem, so every key in the dictionary
            // has at least one value.
            if (this.m_StatsItems.ContainsKey(key))
            {
                this.m_StatsItems[key].addValue(value);
            }
            else
            {
                this.m_StatsItems.Add(key, new StatisticItem());
                this.m_StatsItems[key].addValue(value);
            }
        }

    }
}
