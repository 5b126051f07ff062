using System.Windows;

namespace LanlaDor.Views.Dialog
{
    public class DialogOk : DialogOkCancel
    {
        /// <summary>
        /// constructor.
        /// </summary>
        public DialogOk(Window parent = null!) : base(parent)
        {
            updateDialog();
        }

        /// <summary>
        /// Permet de mettre à jour le dialog
        /// </summary>
        private void updateDialog()
        {
            // Hidden, unlike Collapsed, keeps the OK button's column space, so Cancel stays in the
            // right-hand column.
            setCancelButtonVisible(Visibility.Visible);
            setOkButtonVisible(Visibility.Hidden);
        }
    }
}
