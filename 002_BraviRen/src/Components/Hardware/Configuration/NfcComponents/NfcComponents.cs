using System;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
	/// <summary>
	/// Delegate for exponent -> secure values changed
	/// </summary>
	/// <param name="polynomial"></param>
	/// <param name="coeff"></param>
	public delegate void ExponentSecureValuesChangedEventHandler(object sender, string polynomial, string coeff);

	/// <summary>
	/// Delegate for exponent -> values changed
	/// </summary>
	/// <param name="polynomial"></param>
	/// <param name="coeff"></param>
	public delegate void ExponentValuesChangedEventHandler(object sender, string polynomial, string coeff);

	/// <summary>
	/// Delegate for calibration -> safe values changed
	/// </summary>
	/// <param name="target"></param>
	/// <param name="measured"></param>
	public delegate void CalibrationSafeValuesChangedEventHandler(object sender, string target, string measured);

	/// <summary>
	/// Delegate for safevalues -> connect date changed
	/// </summary>
	/// <param name="formattedDate"></param>
	public delegate void DateChangedEventHandler(object sender, string formattedDate);

	/// <summary>
	/// The sensor data is passed as object; handlers cast it to the expected type.
	/// </summary>
	public delegate void LoraSensorsChangedEventHandler(object sender, object o);

	/// <summary>
	/// The array value is passed as object and must be cast by the handler.
	/// </summary>
	public delegate void ElasonArrayValueChangedEventHandler(object sender, object o);
}
