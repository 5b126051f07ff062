/*
 * Delegates for production definition views. They cover object updates with a map item, item
 * deletion, group deletion by name, up or down moves, and clicks on a state machine entry.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.Configurable;
using LanlaDor.Model.Production;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.Definition
{
    public delegate void NotifyObjecUpdateEventHandler(object sender, ObjectMapItem item);
    public delegate void DeleteItem(object sender);
    public delegate void NotifyDeletion(object sender, string groupName);
    public delegate void NotifyItemMove(object sender, bool bUpIt);
    public delegate void ViewClickedEventHandler(object sender, StateMachineEntry entry);
}
