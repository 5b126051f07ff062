/*
 * Delegates for hardware info pages. They cover deleting an object by key, notifying features or
 * general events with a key and an associated object, and size updates with width and height.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.User;
using SyvoMex.Model.Users;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware
{
    public delegate void NotifyDeleteObjectEventHandler(object sender, string key);
    public delegate void NotifyFeaturesEventHandler(object sender, string key, object associatedObject);
    public delegate void UpdateSizeEventHandler(object sennder, double width, double height);
    public delegate void NotifyEventHandler(object sender, string key, object associatedObject);
}
