namespace BraviRen.Dialog
{
    using System.Windows;

    /// <summary>
    /// DialogOk
    /// </summary>
    public class DialogOk : DialogOkCancel
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public DialogOk(Window parent = null) : base(parent)
        {
            // This runs after the base constructor, so it overrides the base button visibility.
            updateDialog();
        }

        /// <summary>
        /// Update Dialog
        /// </summary>
        private void updateDialog()
        {
            setCancelButtonVisible(Visibility.Visible);
            // Only one button is left visible: Ok is hidden and Cancel is shown.
            setOkButtonVisible(Visibility.Hidden);
        }

    }
}
