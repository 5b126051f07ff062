
/*
 * Delegate announcing a new core map item, passed untyped as object.
 */
namespace LanlaDor.Views.Dialog
{
    public delegate void NotifyNewCoreMapItemEventHandler(object item);
}
