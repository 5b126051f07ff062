/*
 * Decodes a base64 angular sensor payload into signed X, Y and Z values plus sensor and battery
 * type, length and value. These are stored in the single WirepasAngularDataItem returned by
 * AngularResult. update decodes the string and fetches the angular ParserBlock from ParserFactory.
 * ItemProcessing then slices the bytes in parser order, hands the three axis blocks to
 * updateDataBigEndian and every other block to updateData, and matches results by block name. Axis
 * readings pass through NumberConversion.twosComplement so raw 16-bit words become signed numbers,
 * and results are assigned only after the whole payload has been walked.
 */
using System;
using System.Linq;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// NorneZa Angular sensor decodage class
    /// </summary>
    public class WirepasAngular
    {
        /// <summary>
        /// Returns the same instance on every call, so later updates show through a reference taken
        /// earlier.
        /// </summary>
        public WirepasAngularDataItem AngularResult
        {
            get
            {
                return m_angular;
            }
        }

        private WirepasAngularDataItem m_angular = new WirepasAngularDataItem();

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasAngular() { }

        /// <summary>
        /// constructor with base64 payload conversion
        /// </summary>
        public WirepasAngular(String payload)
        {
            // Ignores update's return value; on failure the result keeps the values of a freshly
            // created data item.
            update(payload);
        }

        /// <summary>
        /// Perform a item processing from the payload array
        /// </summary>
        /// <param name="_ba">payload</param>
        /// <param name="_parser">parser</param>
        private void ItemProcessing(byte[] _ba, ParserBlock _parser)
        {
            // Running byte position. Each item consumes blockSize bytes from here, so the parser's
            // item order must follow the payload layout.
            Int32 offset = 0;
            Int32 x_value = 0;
            Int32 y_value = 0;
            Int32 z_value = 0;
            UInt32 type = 0;
            UInt32 length = 0;
            UInt32 sensor_battery = 0;
            UInt32 type_batt = 0;
            UInt32 length_batt = 0;

            foreach (ParserItem item in _parser.Items)
            {
                byte[] temp = new byte[item.blockSize];
                // Throws when the payload is shorter than the block sizes require. update catches
                // this and returns false without touching m_angular.
                Buffer.BlockCopy(_ba, offset, temp, 0, item.blockSize);

                // Only the three axis blocks are read with updateDataBigEndian; the sensor and
                // battery blocks use updateData, as in the analog input decoder.
                if ((item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_Z)) ||
                    (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_Y)) ||
                    (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_X)))
                {
                    item.updateDataBigEndian(temp);
                }
                else
                {
                    item.updateData(temp);
                }

                offset += item.blockSize;

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_Z)) && (NumberConversion.IsNumber(item.result)))
                {
                    // twosComplement reads the value as a UInt16: 65336 becomes -200, 100 stays
                    // 100, and anything outside 0 to 65535 gives 0. A null or non-numeric result
                    // skips this and leaves the axis at 0.
                    z_value = NumberConversion.twosComplement(NumberConversion.toInt(item.result));
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_Y)) && (NumberConversion.IsNumber(item.result)))
                {
                    y_value = NumberConversion.twosComplement(NumberConversion.toInt(item.result));
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_ANG_X)) && (NumberConversion.IsNumber(item.result)))
                {
                    x_value = NumberConversion.twosComplement(NumberConversion.toInt(item.result));
                }

                if ((null != item.result) && (item.blockName.Equals(ParserFactory.KEY_SENSOR_LENGTH)) && (NumberConversion.IsNumber(item.result)))
                {
                    // The UInt16 cast keeps only the low 16 bits of the parsed value, for example
                    // 70000 becomes 4464.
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

            // Results are written together here, so an exception earlier in the loop leaves every
            // field of the previous reading unchanged.
            m_angular.x_value = x_value;
            m_angular.y_value = y_value;
            m_angular.z_value = z_value;
            m_angular.type = type;
            m_angular.length = length;
            m_angular.type_batt = type_batt;
            m_angular.length_batt = length_batt;
            m_angular.sensor_battery = sensor_battery;
        }

        /// <summary>
        /// update the angular result with a payload conversion using the angular parser
        /// </summary>   
        public bool update(String payload)
        {
            // A null payload or a null parser returns true with nothing decoded. Invalid base64 or
            // a too short payload is logged to the console and returns false.
            try
            {
                if (null != payload)
                {
                    byte[] ba_result = Convert.FromBase64String(payload);

                    ParserBlock parser = ParserFactory.getInstance().getAngular();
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
