/*
 * Delegate that passes the sender and the tree display item when the designer tree selection
 * changes.
 */
using System.Windows.Controls;
using System.Windows;
using LanlaDor.Controller.Mapping;
using LanlaDor.Views.GuiFactory.Wrapper;

namespace LanlaDor.Views.Designer
{
    public delegate void SelectedTreeDisplayItemChangedEventHandler(object sender, TreeDisplayItem item);
}
