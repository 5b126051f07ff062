using System;
using System.Runtime.Serialization.Json;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    ///   <para>
    /// Represent a battery voltage payload.
    /// </para>
    /// </summary>
    /// 
    /// <version>
    ///   <list type="bullet">
    ///   <item>
    ///     <description>v1.0: First official version</description>
    ///   </item>
    ///   </list>
    /// </version>
    public class WirepasBatteryVoltage
    {
        /// <summary>
        /// <para>
        /// The battery voltage related data.
        /// </para>
        /// </summary>
        public WirepasVBatDataItem BatVoltResult { get; } = new WirepasVBatDataItem();

        /// <summary>
        /// <para>
        /// Construct an instance of WirepasBatteryVoltage.
        /// </para>
        /// </summary>
        public WirepasBatteryVoltage()
        {
        }

        /// <summary>
        /// <para>
        /// Construct an instance of WirepasBatteryVoltage.
        /// This constructor also update the object with the given payload.
        /// </para>
        /// </summary>
        /// 
        /// <param name="payload">
        /// The payload to decode.
        /// </param>
        public WirepasBatteryVoltage(String payload)
        {
            update(payload);
        }

        /// <summary>
        /// <para>
        /// Decode the payload according to the right parser.
        /// </para>
        /// </summary>
        /// 
        /// <param name="_ba">
        /// The binary data.
        /// </param>
        /// <param name="_parser">
        /// The expected parser to decode the data.
        /// </param>
        /// 
        private void ItemProcessing(byte[] _ba, ParserBlock _parser)
        {
            // Locals start at zero so that fields absent from the layout, or not numeric, are
            // still written as zero below.
            int _offset = 0;
            UInt32 _inner_batery_voltage_value = 0;
            UInt32 _inner_batery_voltage_length = 0;
            UInt32 _inner_batery_voltage_type = 0;
            foreach (ParserItem _pitem in _parser.Items)
            {
                byte[] _ba_item = new byte[_pitem.blockSize];
                // Fields are copied in layout order from a running offset, so the sum of the block
                // sizes must not exceed the decoded length; a short payload throws here and update
                // returns false.
                Buffer.BlockCopy(_ba, _offset, _ba_item, 0, _pitem.blockSize);
                _pitem.updateData(_ba_item);
                _offset += _pitem.blockSize;

                // A field is taken only when its name matches and its result reads as a number;
                // otherwise the value stays at zero.
                if ((_pitem.result != null) && _pitem.blockName.Equals(ParserFactory.KEY_VOLTBAT_VBAT) && NumberConversion.IsNumber(_pitem.result))
                {
                    _inner_batery_voltage_value = (UInt32)NumberConversion.toInt(_pitem.result);
                }

                if ((_pitem.result != null) && _pitem.blockName.Equals(ParserFactory.KEY_VOLTBAT_LENGTH) && NumberConversion.IsNumber(_pitem.result))
                {
                    // The cast to UInt16 keeps only the low 16 bits before widening back to
                    // UInt32, so a parsed 65537 is stored as 1.
                    _inner_batery_voltage_length = (UInt16)NumberConversion.toInt(_pitem.result);
                }

                if ((_pitem.result != null) && _pitem.blockName.Equals(ParserFactory.KEY_VOLTBAT_TYPE) && NumberConversion.IsNumber(_pitem.result))
                {
                    _inner_batery_voltage_type = (UInt16)NumberConversion.toInt(_pitem.result);
                }
            }
            // All three values are written only after every block parsed, so a throw partway
            // leaves the earlier result untouched.
            BatVoltResult.battery_voltage = _inner_batery_voltage_value;
            BatVoltResult.type = _inner_batery_voltage_type;
            BatVoltResult.length = _inner_batery_voltage_length;
        }

        /// <summary>
        /// <para>
        /// Parse the payload and update the class instance accordingly.
        /// </para>
        /// </summary>
        /// 
        /// <param name="payload">
        /// The payload to decode.
        /// </param>
        public bool update(String payload)
        {
            try
            {
                // A null payload is not an error: nothing is decoded and the call still returns
                // true.
                if (payload != null)
                {
                    // Invalid base64 throws FormatException, which is caught below and reported as
                    // false.
                    byte[] _ba = Convert.FromBase64String(payload);
                    ParserBlock _pb = ParserFactory.getInstance().getBatteryVoltage();
                    // Without a battery voltage layout the bytes are ignored and the result keeps
                    // its previous values.
                    if (_pb != null)
                    {
                        ItemProcessing(_ba, _pb);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
    }
}
