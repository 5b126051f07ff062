namespace BraviRen.Dialog
{
	/// <summary>
	/// The id matches the one set through setId and names the control to remove.
	/// </summary>
	public delegate void RemoveEventHandler(object sender, string id);

	public interface IDialogControl
	{
		/// <summary>
		/// Remove event
		/// </summary>
		event RemoveEventHandler evRemove;

		/// <summary>
		/// Set the id incorporating the iIdValue
		/// </summary>
		/// <param name="iIdValue"></param>
		/// <param name="iMaxValues"></param>
		void setId(int iIdValue, int iMaxValues = -1);

		/// <summary>
		/// Set the value
		/// </summary>
		/// <param name="value"></param>
		void setValue(object value);

		/// <summary>
		/// Get the value
		/// </summary>
		/// <returns></returns>
		object getValue();
	}
}
