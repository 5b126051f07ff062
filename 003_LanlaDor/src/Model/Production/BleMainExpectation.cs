/*
 * Holds the acceptance limits for a Bluetooth LE production check. The base class keeps the RSSI
 * bounds and a maximum advertising count. The derived class adds bounds for temperature, humidity
 * temperature, humidity, X/Y/Z, analog and proximity values, plus a magnet movement count. Every
 * bound starts at Double.MinValue or Double.MaxValue, so any limit that is never set accepts every
 * finite value. The classes only store limits and perform no comparisons. The copy constructor
 * builds an independent editable duplicate of another sensor expectation.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// These limits apply to any device. The fields are protected so that the derived copy
    /// constructor can assign them directly.
    /// </summary>
    public class BleMainExpectation
    {
        /// <summary>
        /// The wide defaults make an unset RSSI range open on both sides, for example a reading of
        /// -120 falls inside it.
        /// </summary>
        protected double m_dMinRssi = Double.MinValue;
        protected double m_dMaxRssi = Double.MaxValue;
        /// <summary>
        /// This constant is public and shared by all instances. It gives the initial advertising
        /// limit of 5, and the property can override that limit per instance.
        /// </summary>
        public static readonly UInt16 UI_MAX_ADVERT_DEFAULT = 5;
        protected UInt16 m_uiMaxAdvertisingExpected = UI_MAX_ADVERT_DEFAULT;

        //
        // BleMainExpectation class properties.
        //
        public double DMinRssi { get => m_dMinRssi; set => m_dMinRssi = value; }
        public double DMaxRssi { get => m_dMaxRssi; set => m_dMaxRssi = value; }
        /// <summary>
        /// The property is typed ushort, so the limit range is 0 to 65535.
        /// </summary>
        public ushort UiMaxAdvertisingExpected { get => m_uiMaxAdvertisingExpected; set => m_uiMaxAdvertisingExpected = value; }

    }

    /// <summary>
    /// The derived class adds per-sensor limits. Each quantity is a pair of min and max fields that
    /// are set independently. Nothing here enforces min &lt;= max.
    /// </summary>
    public class BleSensorExpectation: BleMainExpectation 
    {
        private double m_dTempMin = Double.MinValue;
        private double m_dTempMax = Double.MaxValue;
        private double m_dRhTempMin = Double.MinValue;
        private double m_dRhTempMax = Double.MaxValue;
        private double m_dRhumidityMin = Double.MinValue;
        private double m_dRhumidityMax = Double.MaxValue;
        /// <summary>
        /// This private default of 5 is the initial magnet movement count limit. Unlike the base
        /// constant, code outside this class cannot read it.
        /// </summary>
        private static readonly UInt32 UI_MAX_MAG_MOV_COUNT = 5;
        private UInt32 m_uiMagMovMaxCount = UI_MAX_MAG_MOV_COUNT;
        private double m_dXMin = Double.MinValue;
        private double m_dXMax = Double.MaxValue;
        private double m_dYMin = Double.MinValue;
        private double m_dYMax = Double.MaxValue;
        private double m_dZMin = Double.MinValue;
        private double m_dZMax = Double.MaxValue;
        private double m_dAnaMin = Double.MinValue;
        private double m_dAnaMax = Double.MaxValue;
        private double m_dProxirMin = Double.MinValue;
        private double m_dProxirMax = Double.MaxValue;

        //
        // BleSensorExpectation class implementation.
        //
        public BleSensorExpectation()
        {
        }

        /**
         * BleSensorExpectation class constructor from another expectation (copy constructor).
         */
        public BleSensorExpectation(BleSensorExpectation expectation)
        {
            // The copy reads every value through the source's properties, so a null argument
            // throws a NullReferenceException here. All the fields are value types, so later edits
            // to either object do not affect the other. Any field added to either class must also
            // be copied here, or the copy keeps that field's default.
            m_dMinRssi = expectation.DMinRssi;
            m_dMaxRssi = expectation.DMaxRssi;
            m_uiMaxAdvertisingExpected = expectation.UiMaxAdvertisingExpected;
            m_dTempMin = expectation.DTempMin;
            m_dTempMax = expectation.DTempMax;
            m_dRhTempMin = expectation.DRhTempMin;
            m_dRhTempMax = expectation.DRhTempMax;
            m_dRhumidityMin = expectation.DRhumidityMin;
            m_dRhumidityMax = expectation.DRhumidityMax;
            m_uiMagMovMaxCount = expectation.UiMagMovMaxCount;
            m_dXMin = expectation.DXMin;
            m_dXMax = expectation.DXMax;
            m_dYMin = expectation.DYMin;
            m_dYMax = expectation.DYMax;
            m_dZMin = expectation.DZMin;
            m_dZMax = expectation.DZMax;
            m_dAnaMin = expectation.DAnaMin;
            m_dAnaMax = expectation.DAnaMax;
            m_dProxirMin = expectation.DProxirMin;
            m_dProxirMax = expectation.DProxirMax;
        }

        //
        // BleSensorExpectation class properties.
        //
        public double DTempMin { get => m_dTempMin; set => m_dTempMin = value; }
        public double DTempMax { get => m_dTempMax; set => m_dTempMax = value; }
        public double DRhTempMin { get => m_dRhTempMin; set => m_dRhTempMin = value; }
        public double DRhTempMax { get => m_dRhTempMax; set => m_dRhTempMax = value; }
        public double DRhumidityMin { get => m_dRhumidityMin; set => m_dRhumidityMin = value; }
        public double DRhumidityMax { get => m_dRhumidityMax; set => m_dRhumidityMax = value; }
        /// <summary>
        /// This count is uint, while the base advertising limit is ushort.
        /// </summary>
        public uint UiMagMovMaxCount { get => m_uiMagMovMaxCount; set => m_uiMagMovMaxCount = value; }
        public double DXMin { get => m_dXMin; set => m_dXMin = value; }
        public double DXMax { get => m_dXMax; set => m_dXMax = value; }
        public double DYMin { get => m_dYMin; set => m_dYMin = value; }
        public double DYMax { get => m_dYMax; set => m_dYMax = value; }
        public double DZMin { get => m_dZMin; set => m_dZMin = value; }
        public double DZMax { get => m_dZMax; set => m_dZMax = value; }
        public double DAnaMin { get => m_dAnaMin; set => m_dAnaMin = value; }
        public double DAnaMax { get => m_dAnaMax; set => m_dAnaMax = value; }
        public double DProxirMin { get => m_dProxirMin; set => m_dProxirMin = value; }
        public double DProxirMax { get => m_dProxirMax; set => m_dProxirMax = value; }
    }
}
