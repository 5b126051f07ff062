namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger
{
    /// <summary>
    /// One term of a data logger's correction polynomial: coefficient and exponent.
    /// </summary>
    public class PolynomialValues
    {
        public int polynomialId;
        public double polynomialCoeff;
        public double polynomialExponent;
    }
}
