/*
 * Contract for a dialog sheet item that takes an int id, gets and sets a boxed value, and raises
 * evRemove with a string id.
 */
namespace LanlaDor.Views.Dialog.DialogSheet.DialogSheetItem
{
    public delegate void RemoveEventHandler(object sender, string id);

    public interface IDialogSheetItem
    {
        event RemoveEventHandler evRemove;

        void setId(int iIdValue, int iMaxValues = -1);
        void setValue(object value);
        object getValue();
    }
}
