/*
 * Declares the contract for sensor items: a prefix setter, formatted data text and a unit string.
 */
namespace IxsaZa.Model.Synovio.Payload.DataItems
{
    interface ISynovioSensor
    {
        void setPrefix(string prefix);
        string getFormattedSensorData();
        string getDataUnit();
    }
}
