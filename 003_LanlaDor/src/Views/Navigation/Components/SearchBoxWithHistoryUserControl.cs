/*
 * Delegates for search box events: a clicked tag key, a selected hardware map item, and a hardware
 * change that carries both key and name.
 */
using LanlaDor.Model.User;
using LanlaDor.Model;
using SyvoMex.Model.Users;
using LanlaDor.Controller.Mapping;

namespace LanlaDor.Views.Navigation.Components
{
    public delegate void ClickTagSelectionEventHandler(object sender, string key);
    public delegate void HardwareSelectedEventHandler(object sender, ObjectMapItem item);
    public delegate void HardwareChangedEventHandler(object sender, string key, string name);
}
