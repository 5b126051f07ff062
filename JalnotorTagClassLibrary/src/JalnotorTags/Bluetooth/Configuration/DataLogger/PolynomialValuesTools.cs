using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger
{
    public static class PolynomialValuesTools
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
        public static List<object> getPolynomial(string values)
        {
            return DataLoggerValuesParser.parse(values).ConvertAll(d => (object)d);
        }

        /// <summary>
        /// The polynomial terms of an exponent list and a coefficient list, paired by position; a
        /// term missing from the shorter list is 0.
        /// </summary>
        public static List<PolynomialValues> getPolynomialValues(string exponents, string coefficients)
        {
            return DataLoggerValuesParser.pair(exponents, coefficients,
                (i, e, c) => new PolynomialValues { polynomialId = i, polynomialExponent = e, polynomialCoeff = c });
        }
    }
}
