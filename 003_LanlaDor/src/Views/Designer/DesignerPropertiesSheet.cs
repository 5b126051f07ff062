/*
 * Delegate that passes the sender and a list of GUI wrapper items for a designer property change.
 */
using LanlaDor.Views.GuiFactory.Wrapper;
using System.Collections.Generic;

namespace LanlaDor.Views.Designer
{
    public delegate void GuiPropertyChanged(object sender, List<GuiWrapperItem> items);
}
