/*
 * Contract for a production configuration step that holds a state machine step key. It exposes its
 * values as an untyped object and raises an event when its component changes.
 */
using LanlaDor.Views.Production.Definition;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    public delegate void NotifyComponentChangedEventHandler(object sender);

    public interface IProdConfiguration
    {
        event NotifyComponentChangedEventHandler evNotifyComponentChange;
        string getSMStepKey();
        void setSMStepKey(string key);

        object getValues();
        void setValues(object o);
    }
}
