using System.Windows;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Ok / Cancel window hosting one dialog sheet item; DialogFactory builds and fills it.
    /// </summary>
    public class DialogSheet : BraviRen.Dialog.DialogOkCancel
    {
        public DialogSheet(Window parent = null) : base(parent)
        {
        }
    }
}
