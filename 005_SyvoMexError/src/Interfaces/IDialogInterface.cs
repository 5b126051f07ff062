namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Dialog that exchanges untyped values and reports edits through evObjectUpdated.
    /// </summary>
    public interface IDialogInterface
    {
        event NotifyObjectUpdatedEventHandler evObjectUpdated;

        object getValues();
        void setValues(object values);
        void onNotifyUpdate(object target);
    }
}
