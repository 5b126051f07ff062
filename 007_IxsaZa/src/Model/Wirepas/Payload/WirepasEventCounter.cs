using System;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// NorneZa event counter sensor decodage class
    /// </summary>
    public class WirepasEventCounter
    {
        public WirepasEventCounterDataItem EventResult
        {
            get
            {
                return m_eventCounter;
            }
        }

        private WirepasEventCounterDataItem m_eventCounter = new WirepasEventCounterDataItem();

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasEventCounter() { }

        /// <summary>
        /// constructor with base64 payload conversion
        /// </summary>
        public WirepasEventCounter(String payload)
        {
            update(payload);
        }

        /// <summary>
        /// Perform a item processing from the payload array
        /// </summary>
        private void ItemProcessing(byte[] _ba, ParserBlock _parser)
        {
            Int32 offset = 0;
            UInt32 magnetic_status = 0;
            UInt32 magnetic_counter = 0;
            UInt32 type = 0;
            UInt32 length = 0;
            UInt32 sensor_battery = 0;
            UInt32 type_batt = 0;
            UInt32 length_batt = 0;

            foreach (ParserItem item in _parser.Items)
            {
                byte[] temp = new byte[item.blockSize];
                Buffer.BlockCopy(_ba, offset, temp, 0, item.blockSize);
                item.updateData(temp);
                offset += item.blockSize;

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_EVENT_STATUS)) && (NumberConversion.IsNumber(item.result)))
                {
                    magnetic_status = (UInt16)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_EVENT_COUNTER)) && (NumberConversion.IsNumber(item.result)))
                {
                    magnetic_counter = (UInt32)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_LENGTH)) && (NumberConversion.IsNumber(item.result)))
                {
                    length = (UInt16)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_TYPE)) && (NumberConversion.IsNumber(item.result)))
                {
                    type = (UInt16)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_BATT_VAL)) && (NumberConversion.IsNumber(item.result)))
                {
                    sensor_battery = (UInt32)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_BATT_LENGTH)) && (NumberConversion.IsNumber(item.result)))
                {
                    length_batt = (UInt16)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_BATT_TYPE)) && (NumberConversion.IsNumber(item.result)))
                {
                    type_batt = (UInt16)NumberConversion.toInt(item.result);
                }
            }

            m_eventCounter.magnetic_status = magnetic_status;
            m_eventCounter.magnetic_counter = magnetic_counter;
            m_eventCounter.type = type;
            m_eventCounter.length = length;
            m_eventCounter.type_batt = type_batt;
            m_eventCounter.length_batt = length_batt;
            m_eventCounter.sensor_battery = sensor_battery;
        }

        /// <summary>
        /// update the event counter result with a payload conversion using the event counter parser
        /// </summary>
        public bool update(String payload)
        {
            try
            {
                if (null != payload)
                {
                    byte[] ba_result = Convert.FromBase64String(payload);

                    ParserBlock parser = ParserFactory.getInstance().getEventCounter();
                    if (null != parser)
                    {
                        ItemProcessing(ba_result, parser);
                    }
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
