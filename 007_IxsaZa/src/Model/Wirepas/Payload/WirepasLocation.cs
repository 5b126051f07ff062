using System;
using System.Collections.Generic;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// Location measurement decodage class: one node address and rssi per record heard by the tag.
    /// </summary>
    public class WirepasLocation
    {
        public List<WirepasLocationDataItem> LocationResults { get; } = new List<WirepasLocationDataItem>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasLocation() { }

        /// <summary>
        /// constructor with base64 payload conversion
        /// </summary>
        public WirepasLocation(String payload)
        {
            update(payload);
        }

        /// <summary>
        /// Perform a item processing of one record starting at the offset
        /// </summary>
        private WirepasLocationDataItem ItemProcessing(byte[] _ba, int _offset, ParserBlock _parser)
        {
            WirepasLocationDataItem location = new WirepasLocationDataItem();
            foreach (ParserItem item in _parser.Items)
            {
                byte[] temp = new byte[item.blockSize];
                Buffer.BlockCopy(_ba, _offset, temp, 0, item.blockSize);
                item.updateData(temp);
                _offset += item.blockSize;

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_LOCATION_NODE_ADDRESS)) && (NumberConversion.IsNumber(item.result)))
                {
                    location.node_address = (UInt32)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_LOCATION_RSSI)) && (NumberConversion.IsNumber(item.result)))
                {
                    location.rssi = (UInt16)NumberConversion.toInt(item.result);
                }
            }
            return location;
        }

        /// <summary>
        /// update the location results with a payload conversion using the location parser; a
        /// trailing part shorter than a record is ignored
        /// </summary>
        public bool update(String payload)
        {
            try
            {
                if (null != payload)
                {
                    byte[] ba_result = Convert.FromBase64String(payload);
                    List<WirepasLocationDataItem> results = new List<WirepasLocationDataItem>();

                    ParserBlock parser = ParserFactory.getInstance().getLocation();
                    int size = 0;
                    parser.Items.ForEach(x => size += x.blockSize);
                    for (int offset = 0; offset + size <= ba_result.Length; offset += size)
                    {
                        results.Add(ItemProcessing(ba_result, offset, parser));
                    }

                    LocationResults.Clear();
                    LocationResults.AddRange(results);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return false;
            }
            return true;
        }
    }
}
