/*
 * Shows one editable calibration row that pairs a measured value with a target value, and converts
 * between its two text boxes and a CalibrationValues object. setValue fills the row from an
 * existing object, and getValue builds a new one from whatever text the boxes hold. setId numbers
 * the row and decides whether it shows the column headers. The delete button raises evRemove with
 * the row id as text, and the subscriber does the removal.
 */
using BraviRen.Dialog;
using SyvoMex.Icons;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Logique d'interaction pour CalibrationDisplayItem.xaml
    /// </summary>
    public partial class CalibrationDisplayItem : UserControl, IDialogControl
    {

        /// <summary>
        /// Evènement lors de la demande de suppression d'une ligne de calibration.
        /// </summary>
        public event RemoveEventHandler evRemove;

        /// <summary>
        /// Format d'affichage des valeurs de calibration.
        /// </summary>
        private const string FLOAT_CALIB_FORMAT = "0.00";

        /// <summary>
        /// Numéro de l'item.
        /// </summary>
        private int m_iIdValue;

        /// <summary>
        /// Constructeur.
        /// </summary>
        public CalibrationDisplayItem()
        {
            // InitializeComponent creates the named XAML elements, so it must run before the two
            // calls that use btnDelete and the text blocks.
            this.InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }

        /// <summary>
        /// Initialise les composants internes.
        /// </summary>
        public void initializeInternalCompnents()
        {
            this.btnDelete.setPictogram(SegeoPictogram.RemoveFrom);
            this.btnDelete.evCircleButtonClick += this.BtnDelete_evCircleButtonClick;

            // Rows start at zero, so getValue yields 0.0 for both values before any setValue.
            this.tbMeasuredValue.Text = "0";
            this.tbTargetValue.Text = "0";
        }

        /// <summary>
        /// Traduit le controle.
        /// </summary>
        public void localize()
        {
            // The dictionary locale is set from the current thread culture first, so the lookups
            // below return text in that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnDelete.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove"));
            this.btnDelete.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove_Item"));
            this.tbTargetValueHeader.Text = LibLocalization.getInstance().TranslationDictionnary.get("UcCalibrationInputItem_tbTargetValueHeader");
            this.tbMeasuredValueHeader.Text = LibLocalization.getInstance().TranslationDictionnary.get("UcCalibrationInputItem_tbMeasuredValueHeader");
        }

        /// <summary>
        /// Retourne la valeur contenue dans le controle.
        /// </summary>
        public object getValue()
        {
            CalibrationValues result = new CalibrationValues()
            {
                calibrationId = this.m_iIdValue
            };
            // Each field is parsed separately, so unreadable text in one box falls back to 0.0
            // without losing the other value.
            try
            {
                result.measuredValue = CultureToolbox.getDouble(this.tbMeasuredValue.Text);
            }
            catch
            {
                result.measuredValue = 0.0;
            }
            try
            {
                result.targetValue = CultureToolbox.getDouble(this.tbTargetValue.Text);
            }
            catch
            {
                result.targetValue = 0.0;
            }
            return result;
        }

        /// <summary>
        /// Ajoute une valeur au controle.
        /// </summary>
        public void setValue(object value)
        {
            // A value of any other type is ignored and leaves the row unchanged.
            if (value is CalibrationValues)
            {
                CalibrationValues calVal = value as CalibrationValues;

                this.setId(calVal.calibrationId);
                // Values are shown with two decimals, so 1.236 displays as 1.24, and getValue
                // later reads back the rounded text.
                this.tbMeasuredValue.Text = calVal.measuredValue.ToString(FLOAT_CALIB_FORMAT);
                this.tbTargetValue.Text = calVal.targetValue.ToString(FLOAT_CALIB_FORMAT);
            }
        }

        /// <summary>
        /// Ajoute un identifiant au valeurs display.
        /// </summary>
        public void setId(int iIdValue, int iMaxValues = -1)
        {
            // The label number is one-based, so id 0 shows as item 1; iMaxValues is not used here.
            this.tbDisplayName.Text = string.Format(LibLocalization.getInstance().TranslationDictionnary.get("UcCalibrationInputItem_Display_Item"), iIdValue + 1);
            this.m_iIdValue = iIdValue;
            // Only the first row shows the headers. Hidden, unlike Collapsed, keeps their layout
            // space, so the rows keep the same layout.
            if (this.m_iIdValue == 0)
            {
                this.tbTargetValueHeader.Visibility = Visibility.Visible;
                this.tbMeasuredValueHeader.Visibility = Visibility.Visible;
            }
            else
            {
                this.tbTargetValueHeader.Visibility = Visibility.Hidden;
                this.tbMeasuredValueHeader.Visibility = Visibility.Hidden;
            }
        }

        #region Event handlers

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // Subscribers receive the row id as a string and decide which row to remove.
            this.evRemove?.Invoke(this, this.m_iIdValue.ToString());
        }

        #endregion
    }
}
