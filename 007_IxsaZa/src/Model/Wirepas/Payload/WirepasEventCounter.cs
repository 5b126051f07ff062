using System;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// NorneZa event counter sensor decodage class: the magnetic status and counter of the
    /// event counter payload
    /// </summary>
    public class WirepasEventCounter
    {
        public WirepasEventCounterDataItem EventResult { get; } = new WirepasEventCounterDataItem();

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasEventCounter() { }

        /// <summary>
        /// constructor with base64 payload conversion; a payload that does not decode leaves 0
        /// </summary>
        public WirepasEventCounter(String payload)
        {
            // Any failure, such as invalid base64 or a payload shorter than the summed block
            // sizes, is caught and only its message is printed. The constructor never throws.
            try
            {
                byte[] ba_result = Convert.FromBase64String(payload);
                Int32 offset = 0;
                UInt32 magnetic_status = 0;
                UInt32 magnetic_counter = 0;
                // Blocks are read back to back in the order the parser lists them, so that order
                // fixes the byte layout. With block sizes 1 and 4, bytes 0 and 1..4 are read and
                // any bytes after that are ignored.
                foreach (ParserItem item in ParserFactory.getInstance().getEventCounter().Items)
                {
                    byte[] temp = new byte[item.blockSize];
                    Buffer.BlockCopy(ba_result, offset, temp, 0, item.blockSize);
                    item.updateData(temp);
                    offset += item.blockSize;

                    if (item.blockName.Equals(ParserFactory.KEY_SENSOR_EVENT_STATUS))
                    {
                        magnetic_status = (UInt32)NumberConversion.toInt(item.result);
                    }
                    else if (item.blockName.Equals(ParserFactory.KEY_SENSOR_EVENT_COUNTER))
                    {
                        magnetic_counter = (UInt32)NumberConversion.toInt(item.result);
                    }
                }
                // Both values are stored only once every block has been read. If a block name
                // repeats, its last occurrence wins.
                EventResult.magnetic_status = magnetic_status;
                EventResult.magnetic_counter = magnetic_counter;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
    }
}
