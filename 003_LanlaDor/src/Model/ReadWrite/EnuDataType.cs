/*
 * Lists the kinds of data read or written; unknown is the zero default.
 */
namespace LanlaDor.Model.ReadWrite
{
    public enum EnuDataType
    {
        unknown,
        rssi,
        temperature,
        rht,
        mag,
        mov,
        ang,
        digi_in,
        analog_in,
        digi_out
    }
}
