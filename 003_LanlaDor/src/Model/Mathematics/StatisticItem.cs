/*
 * Accumulates a stream of doubles in one pass without storing them. It keeps the latest value, the
 * minimum, the maximum, the sum and a running sum of deviation products, so the average and
 * population standard deviation can be read at any time. addValue updates all of these together,
 * and clear resets the accumulators for a new series.
 */
using System;

namespace LanlaDor.Model.Mathematics
{
    public class StatisticItem
    {
        private double m_dCurrentValue = 0;
        /// <summary>
        /// Starts at the largest double so the first addValue replaces it through Math.Min (and
        /// MinValue likewise for the maximum); until a value arrives, DMinValue and DMaxValue
        /// return these sentinels.
        /// </summary>
        private double m_dMinValue = double.MaxValue;
        private double m_dMaxValue = double.MinValue;
        private double m_dSumForAverage = 0;
        private double m_dSumOfSquaresOfDifferences = 0;
        private int m_iCounterData = 0;

        public StatisticItem()
        {

        }
        public double DMinValue
        {
            get { return m_dMinValue; }
        }
        public double DMaxValue
        {
            get { return m_dMaxValue; }
        }
        public double DAverage
        {
            get { return getAverage(); }
        }
        public double DStdev
        {
            get { return getStdev(); }
        }
        public double DCurrentValue
        {
            get { return m_dCurrentValue; }
        }
        public void addValue(double val)
        {
            m_iCounterData++;
            m_dMinValue = Math.Min(m_dMinValue, val);
            m_dMaxValue = Math.Max(m_dMaxValue, val);
            // Average of the values added before this one; on the first value it is set to val, so
            // the first deviation term is zero.
            double prevAvg = m_iCounterData > 1 ? m_dSumForAverage / (m_iCounterData - 1) : val;
            m_dSumForAverage += val;
            m_dCurrentValue = val;
            // The deviation term multiplies the distances to the average before and after the current
            // value, which yields the exact population deviation. For 2 then 4: terms are 0 and
            // (4-2)*(4-3)=2, giving sqrt(2/2)=1.
            double avg = m_dSumForAverage / m_iCounterData;
            m_dSumOfSquaresOfDifferences += (val - prevAvg) * (val - avg);
        }
        public void clear()
        {
            m_dMinValue = double.MaxValue;
            m_dMaxValue = double.MinValue;
            m_dSumForAverage = 0;
            m_dSumOfSquaresOfDifferences = 0;
            m_iCounterData = 0;
        }
        public double getAverage()
        {
            // With no values this is 0.0/0, which gives NaN rather than throwing; getStdev behaves
            // the same way.
            return m_dSumForAverage / m_iCounterData;
        }
        public double getStdev()
        {
            return Math.Sqrt(m_dSumOfSquaresOfDifferences / m_iCounterData);
        }
    }
}
