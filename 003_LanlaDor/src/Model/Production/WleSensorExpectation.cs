using System;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// What a Wirepas record step expects from the data a tag sends, sensor by sensor: a value
    /// within bounds (temperature, humidity, angles, analog input) or at least a number of
    /// events (magnet, movement, PIR, digital in/out) or a status above a level (AT, touch).
    /// Unset bounds accept every value.
    /// </summary>
    [Serializable]
    public class WleSensorExpectation : BleMainExpectation
    {
        /// <summary>
        /// Each minimum starts at Double.MinValue and each maximum at Double.MaxValue, so a bound
        /// left unset excludes no finite reading.
        /// </summary>
        private double m_dTempMin = Double.MinValue;
        private double m_dTempMax = Double.MaxValue;
        /// <summary>
        /// The temperature read with the humidity has its own pair of bounds, separate from
        /// DTempMin and DTempMax.
        /// </summary>
        private double m_dRhTempMin = Double.MinValue;
        private double m_dRhTempMax = Double.MaxValue;
        private double m_dRhumidityMin = Double.MinValue;
        private double m_dRhumidityMax = Double.MaxValue;
        /// <summary>
        /// Counts and status levels start at 0, so an unset one asks for at least zero events or a
        /// status of at least zero, which every tag meets.
        /// </summary>
        private uint m_uiMagCount = 0;
        private uint m_uiAtStatus = 0;
        private uint m_uiMovCount = 0;
        /// <summary>
        /// The X, Y and Z bounds are independent. Setting one axis leaves the other two accepting
        /// every value.
        /// </summary>
        private double m_dAngXMin = Double.MinValue;
        private double m_dAngXMax = Double.MaxValue;
        private double m_dAngYMin = Double.MinValue;
        private double m_dAngYMax = Double.MaxValue;
        private double m_dAngZMin = Double.MinValue;
        private double m_dAngZMax = Double.MaxValue;
        private double m_dAnalogInMin = Double.MinValue;
        private double m_dAnalogInMax = Double.MaxValue;
        private uint m_uiDICount = 0;
        private uint m_uiDOCount = 0;
        private uint m_uiPirCount = 0;
        private uint m_uiTouchStatus = 0;

        public WleSensorExpectation()
        {
        }

        public double DTempMin { get => m_dTempMin; set => m_dTempMin = value; }
        public double DTempMax { get => m_dTempMax; set => m_dTempMax = value; }
        public double DRhTempMin { get => m_dRhTempMin; set => m_dRhTempMin = value; }
        public double DRhTempMax { get => m_dRhTempMax; set => m_dRhTempMax = value; }
        public double DRhumidityMin { get => m_dRhumidityMin; set => m_dRhumidityMin = value; }
        public double DRhumidityMax { get => m_dRhumidityMax; set => m_dRhumidityMax = value; }
        public uint UiMagCount { get => m_uiMagCount; set => m_uiMagCount = value; }
        public uint UiAtStatus { get => m_uiAtStatus; set => m_uiAtStatus = value; }
        public uint UiMovCount { get => m_uiMovCount; set => m_uiMovCount = value; }
        public double DAngXMin { get => m_dAngXMin; set => m_dAngXMin = value; }
        public double DAngXMax { get => m_dAngXMax; set => m_dAngXMax = value; }
        public double DAngYMin { get => m_dAngYMin; set => m_dAngYMin = value; }
        public double DAngYMax { get => m_dAngYMax; set => m_dAngYMax = value; }
        public double DAngZMin { get => m_dAngZMin; set => m_dAngZMin = value; }
        public double DAngZMax { get => m_dAngZMax; set => m_dAngZMax = value; }
        public double DAnalogInMin { get => m_dAnalogInMin; set => m_dAnalogInMin = value; }
        public double DAnalogInMax { get => m_dAnalogInMax; set => m_dAnalogInMax = value; }
        public uint UiDICount { get => m_uiDICount; set => m_uiDICount = value; }
        public uint UiDOCount { get => m_uiDOCount; set => m_uiDOCount = value; }
        public uint UiPirCount { get => m_uiPirCount; set => m_uiPirCount = value; }
        public uint UiTouchStatus { get => m_uiTouchStatus; set => m_uiTouchStatus = value; }
    }
}
