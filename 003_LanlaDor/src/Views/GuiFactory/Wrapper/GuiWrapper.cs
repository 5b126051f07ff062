/*
 * Holds a target component name and a list of string items; the constructor creates the list empty
 * and leaves the name null.
 */
using System.Collections.Generic;

namespace LanlaDor.Views.GuiFactory.Wrapper
{
    public class GuiWrapper
    {
        public string targetComponentName
        {
            get;
            set;
        } = null;

        public List<string> items
        {
            get;
            set;
        } = null;

        public GuiWrapper()
        {
            this.items = new List<string>();
        }
    }
}
