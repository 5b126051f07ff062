using System.Windows;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Dialog asking one text per expected entry; the texts come back as a List of string.
    /// </summary>
    public class DevelopperEntry : DialogSheet
    {
        public DevelopperEntry(Window parent = null) : base(parent)
        {
        }
    }
}
