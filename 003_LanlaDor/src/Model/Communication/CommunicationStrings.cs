/*
 * Defines the communication channels and serial port settings on offer. Each member carries
 * Description text that can be read through reflection for display.
 */
using System.ComponentModel;
using LanlaDor.Model.Communication.OldCoreClassLib;

namespace LanlaDor.Model.Communication
{
    public enum EnumCommAvailable
    {
        [Description("RS 232")]
        Rs232,
        [Description("NFC")]
        Nfc,
        [Description("Bluetooth")]
        Bluetooth,
        [Description("Quuppa")]
        Quuppa,
        [Description("Wirepas")]
        Wirepas,
        [Description("LoRa")]
        LoRa,
        [Description("Mqtt")]
        Mqtt
    }

    /// <summary>
    /// Member values run 0 to 4 and are not baud rates; the rate is only in the Description text,
    /// e.g. Baud115200 has value 4 and text "115200".
    /// </summary>
    public enum EnumRsAvailableSpeed
    {
        [Description("9600")]
        Baud9600,
        [Description("19200")]
        Baud19200,
        [Description("38400")]
        Baud38400,
        [Description("57600")]
        Baud57600,
        [Description("115200")]
        Baud115200,
    }

    /// <summary>
    /// Backed by uint: One is 0, OnePointFive is 1 and Two is 2.
    /// </summary>
    public enum EnumRsAvailableStopBits : uint
    {
        [Description("1 stop bit")]
        One,
        [Description("1.5 stop bits")]
        OnePointFive,
        [Description("2 stop bits")]
        Two,
    }

    /// <summary>
    /// The implicit values match the numbers in the Description text: None 0, Even 1, Odd 2.
    /// </summary>
    public enum EnumRsAvailableParity : uint
    {
        [Description("None = 0")]
        None,
        [Description("Even = 1")]
        Even,
        [Description("Odd = 2")]
        Odd,
    }
}
