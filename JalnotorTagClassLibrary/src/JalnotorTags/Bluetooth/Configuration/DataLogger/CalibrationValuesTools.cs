using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger
{
    public static class CalibrationValuesTools
    {
        /// <summary>
        /// The number of values in a list "[v1,v2,...]".
        /// </summary>
        public static int count(string values)
        {
            return DataLoggerValuesParser.parse(values).Count;
        }

        /// <summary>
        /// The values of a list "[v1,v2,...]", as written in the configuration.
        /// </summary>
        public static List<object> getCalibrations(string values)
        {
            return DataLoggerValuesParser.parse(values).ConvertAll(d => (object)d);
        }

        /// <summary>
        /// The calibration points of a target list and a measured list, paired by position; a
        /// point missing from the shorter list is 0.
        /// </summary>
        public static List<CalibrationValues> getCalibrationValues(string target, string measured)
        {
            return DataLoggerValuesParser.pair(target, measured,
                (i, t, m) => new CalibrationValues { calibrationId = i, targetValue = t, measuredValue = m });
        }
    }
}
