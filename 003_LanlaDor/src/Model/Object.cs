
/*
 * Lists the available technologies, with Unknown as the explicit zero default, and an interface
 * for objects that render themselves as CSV text.
 */
namespace LanlaDor.Model
{
    public enum EnuAvailableTechno
    {
        Unknown = 0,
        Radio,
        Bluetooth,
        Nfc,
        Mqtt,
        TcpService,
        Quuppa,
        Wirepas,
        Lora,
        Url
    }

    public interface IObjectCsv
    {
        string toCsv();
    }
}
