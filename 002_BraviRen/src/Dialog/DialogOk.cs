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
            setCancelButtonVisible(Visibility.Hidden);
            // Only one button is left visible: Ok is shown and Cancel is hidden.
            setOkButtonVisible(Visibility.Visible);
            // OK is the only button, so it closes the dialog even when the content gives no values.
            setSimpleOk(true);
        }

    }
}
