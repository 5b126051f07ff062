/*
 * A removable list row that shows a localized label built from a numeric id, together with a value
 * text. setId formats that label and stores the id, and setValue and getValue read and write the
 * value text. When the delete button is clicked, the row raises evRemove with the stored id as a
 * string, so the owner can tell which row to drop. The constructor calls InitializeComponent
 * first, because the named elements only exist after that call.
 */
namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Interaction logic for LoraSensorsDisplayItem.xaml
    /// </summary>
    public partial class LoraSensorsDisplayItem : System.Windows.Controls.UserControl, BraviRen.Dialog.IDialogControl
    {
        /// <summary>
        /// Holds the id last passed to setId, and is sent back through evRemove; it is 0 if setId
        /// has never been called.
        /// </summary>
        private int m_iIdValue;

        public LoraSensorsDisplayItem()
        {
            this.InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }

        #region IDialogControl Members

        public event Dialog.RemoveEventHandler evRemove;

        public object getValue()
        {
            return this.tbTargetValue.Text;
        }

        public void setId(int iIdValue, int iMaxValues = -1)
        {
            // The localized entry is a format string whose first placeholder receives the id, so
            // an id of 3 appears in the label as the text 3.
            this.tbDisplayName.Text = string.Format(
                LibLocalization.getInstance().TranslationDictionnary.get("LoraSensorsInputItem_Display_Item"),
                iIdValue);

            this.m_iIdValue = iIdValue;
        }

        public void setValue(object value)
        {
            // A null value throws here, because ToString is called on it.
            this.tbTargetValue.Text = value.ToString();
        }

        #endregion

        #region public methods
        public void initializeInternalCompnents()
        {
            this.btnDelete.setPictogram(SyvoMex.Icons.SegeoPictogram.RemoveFrom);
            this.btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;
        }

        public void localize()
        {
            // Sets the locale from the thread's culture name before the lookups below, so that the
            // tooltips are resolved in that culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(
                System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            this.btnDelete.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get(
                "Generic_Remove"));

            this.btnDelete.setTooltipExplanation(
                LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove_Item"));
        }
        #endregion
        #region Events
        private void BtnDelete_evCircleButtonClick(object sender)
        {
            this.evRemove?.Invoke(this, this.m_iIdValue.ToString());
        }
        #endregion
    }
}
