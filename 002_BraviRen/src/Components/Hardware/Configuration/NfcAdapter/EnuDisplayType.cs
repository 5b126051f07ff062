/*
 * Lists the kinds a configuration value can take for display: scalars, arrays, dates and
 * specialised arrays.
 */
namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
	public enum EnuDisplayType
	{
		/// <summary>
		/// Value zero, so a default instance is unknown.
		/// </summary>
		type_unknown,
		type_string,
		type_bool,
		type_double,
		type_int,
		type_string_array,
		type_double_array,
		type_int_array,
		type_int_display_bool,
		type_string_display_date,
		type_int_array_calib,
		type_int_array_poly,
		type_int_array_poly_rh,
		type_sensor_lora_array,
		type_elason_array,
		type_date_byte_3,
		type_date_byte_4,
		type_date_byte_9
	}
}
