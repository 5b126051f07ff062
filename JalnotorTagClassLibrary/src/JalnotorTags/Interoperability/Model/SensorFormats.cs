using System;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Sensor formats a tag firmware can run; one bit per format, so several may be combined.
    /// </summary>
    [Flags]
    public enum SensorFormats
    {
        EYE = 1 << 0,
        ILITAG = 1 << 1,
        EYEI = 1 << 2,
        ID1 = 1 << 3,
        ID2 = 1 << 4,
        ID3 = 1 << 5,
        IBC = 1 << 6,
        BTC = 1 << 7,
        IDE = 1 << 8,
        IWM = 1 << 9,
        IWES = 1 << 10,
        BT1 = 1 << 11,
        MBLAD = 1 << 12,
        MBEN = 1 << 13,
        ITAG = 1 << 14,
        MLAD2 = 1 << 15,
        MLEN2 = 1 << 16,
        QP = 1 << 17,
    }
}
