namespace BraviRen.Model.Elason
{
	/// <summary>
	/// ID2 Format
	/// </summary>
	public enum EnuID2Format
	{
		/// <summary>
		/// Members have no explicit values, so reordering them changes their ordinals.
		/// </summary>
		tab_u8,
		u8,
		u16,
		tab_char,
		u32,
		tab_i8,
		i8,
		i16,
		tab_i16
	}

	/// <summary>
	/// ID2 Type
	/// </summary>
	public enum EnuID2Type
	{
		/// <summary>
		/// Values start at 0x01 and are explicit, so 0 is not a defined member.
		/// </summary>
		value = 0x01, // Presetvalue
		minimum = 0x02, // minValue
		maximum = 0x03, // maxValue
		items = 0x04, // Items of an enum
		unknown = 0x05
	}
}
