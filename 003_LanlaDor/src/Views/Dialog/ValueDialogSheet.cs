/*
 * Delegates for announcing a new application map item, a closing dialog and finished loading; the
 * last takes no arguments.
 */
using System.Windows;

namespace LanlaDor.Views.Dialog
{
    public delegate void NotifyNewApplicationMapItemEventHandler(Controller.Mapping.ApplicationMapItem item);
    public delegate void DialogClosingEventHandler(object sender);
    public delegate void LoadingComplemteEventHandler();
}
