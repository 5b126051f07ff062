/*
 * Decodes a base64 analog input sensor payload into a WirepasAnalogInputDataItem. update turns the
 * string into bytes and fetches the analog input ParserBlock from the ParserFactory singleton.
 * ItemProcessing then slices the bytes item by item in parser order and picks out the voltage, the
 * sensor type and length, and the battery value, type and length by block name. The values go into
 * the single m_analogInput instance that AnalogInputResult exposes, so each successful update
 * overwrites the previous reading in place.
 */
using System;
using System.Linq;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// NorneZa Analog Input sensor decodage class
    /// </summary>
    public class WirepasAnalogInput
    {
        /// <summary>
        /// Returns the same instance on every call, so a caller holding it also sees later updates.
        /// </summary>
        public WirepasAnalogInputDataItem AnalogInputResult
        {
            get
            {
                return m_analogInput;
            }
        }

        private WirepasAnalogInputDataItem m_analogInput = new WirepasAnalogInputDataItem();

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasAnalogInput() { }

        /// <summary>
        /// constructor with base64 payload conversion
        /// </summary>
        public WirepasAnalogInput(String payload)
        {
            // The success flag from update is dropped here; a bad payload leaves the result at the
            // values of a freshly created data item.
            update(payload);
        }

        /// <summary>
        /// Perform a item processing from the payload array
        /// </summary>
        /// <param name="_ba">payload</param>
        /// <param name="_parser">parser</param>
        private void ItemProcessing(byte[] _ba, ParserBlock _parser)
        {
            // offset walks the payload, and each item takes the next blockSize bytes, so the
            // parser's item order must match the byte layout. With block sizes 2, 1 and 1 the
            // items read bytes 0-1, 2 and 3.
            Int32 offset = 0;
            UInt32 voltage_raw = 0;
            UInt32 type = 0;
            UInt32 length = 0;
            UInt32 sensor_battery = 0;
            UInt32 type_batt = 0;
            UInt32 length_batt = 0;

            foreach (ParserItem item in _parser.Items)
            {
                byte[] temp = new byte[item.blockSize];

                // This throws if the payload is shorter than the summed block sizes. update
                // catches that and returns false, and the previous reading stays intact because
                // the result fields are only assigned after the loop.
                Buffer.BlockCopy(_ba, offset, temp, 0, item.blockSize);
                item.updateData(temp);
                offset += item.blockSize;

                // An item whose result is null or not a numeric type is skipped, so its field
                // keeps 0. If two items share a name, the later one wins. toInt gives 0 when the
                // value does not parse as an Int32.
                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANALOG_IN)) && (NumberConversion.IsNumber(item.result)))
                {
                    voltage_raw = (UInt32)NumberConversion.toInt(item.result);
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_LENGTH)) && (NumberConversion.IsNumber(item.result)))
                {
                    // The UInt16 cast keeps only the low 16 bits, so a parsed 70000 becomes 4464.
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

            m_analogInput.voltage_raw = voltage_raw;
            m_analogInput.type = type;
            m_analogInput.length = length;
            m_analogInput.type_batt = type_batt;
            m_analogInput.length_batt = length_batt;
            m_analogInput.sensor_battery = sensor_battery;
        }

        /// <summary>
        /// update the analog input result with a payload conversion using the analog input parser
        /// </summary>   
        public bool update(String payload)
        {
            // A null payload or a null parser still returns true, with nothing decoded. Only
            // invalid base64 or a too short payload returns false, after its message is written to
            // the console.
            try
            {
                if (null != payload)
                {
                    byte[] ba_result = Convert.FromBase64String(payload);

                    ParserBlock parser = ParserFactory.getInstance().getAnalogInput();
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
