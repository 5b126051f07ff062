/*
 * Contract for dialogs that exchange values as untyped objects. They raise evObjectUpdated with a
 * target when notified of an update.
 */
namespace SyvoMex.Interfaces
{
    public delegate void NotifyObjectUpdatedEventHandler(object sender, object target);

    public interface IDialogInterface
    {
        event NotifyObjectUpdatedEventHandler evObjectUpdated;

        object getValues();
        void setValues(object values);
        void onNotifyUpdate(object target);
    }
}
