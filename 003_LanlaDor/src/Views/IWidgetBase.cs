/*
 * Contract for widgets refreshed from an untyped object passed to updateComponent.
 */
namespace LanlaDor.Views
{
    public interface IWidgetBase
    {
        void updateComponent(object o);
    }
}
