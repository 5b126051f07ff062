/*
 * Shows one editable polynomial term, made of a coefficient box and an exponent box, and converts
 * between them and a PolynomialValues object. Any edit to either box reruns matchValue. It checks
 * both integers against their ranges, shows a green check or a red cross, and previews the term as
 * text such as 5e-3. setId labels the row with a single character computed from its id, optionally
 * counting down from a maximum, and shows the headers only on row 0. getValue parses the boxes
 * back into integers, and the delete button raises evRemove with the row id.
 */
using BraviRen.Dialog;
using SyvoMex.Icons;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Logique d'interaction pour ExponentDisplayItem.xaml
    /// </summary>
    public partial class ExponentDisplayItem : UserControl, IDialogControl
    {

        /// <summary>
        /// Coefficient minimum du polynome.
        /// </summary>
        private const int I_COEFF_MIN = -32000;

        /// <summary>
        /// Coefficient maximum du polynome.
        /// </summary>
        private const int I_COEFF_MAX = 32000;

        /// <summary>
        /// Exposant minimum du polynome.
        /// </summary>
        private const int I_EXPO_MIN = -127;

        /// <summary>
        /// Exposant maximum du polynome.
        /// </summary>
        private const int I_EXPO_MAX = 127;

        /// <summary>
        /// This is the starting value for both boxes, so a new row holds the valid term 1e1.
        /// </summary>
        private const int INIT_VALUE = 1;
        /// <summary>
        /// Zero-based row id, sent with evRemove and copied into getValue's result.
        /// </summary>
        private int m_iIdValue;

        /// <summary>
        /// Constructeur.
        /// </summary>
        public ExponentDisplayItem()
        {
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

            this.tbExponentValue.Text = INIT_VALUE.ToString();
            this.tbCoeffValue.Text = INIT_VALUE.ToString();
            // The text is set before the TextChanged handlers are attached, so this explicit call
            // computes the first status and preview.
            this.matchValue(this.tbCoeffValue.Text, this.tbExponentValue.Text);

            // From here on, any change to either box refreshes the status, including changes made
            // by setValue.
            this.tbExponentValue.TextChanged += this.TbValue_TextChanged;
            this.tbCoeffValue.TextChanged += this.TbValue_TextChanged;
        }

        /// <summary>
        /// Traduit le controle.
        /// </summary>
        public void localize()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnDelete.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove"));
            this.btnDelete.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove_Item"));
        }

        /// <summary>
        /// Evènement lors de la demande de suppression d'une ligne de coefficient.
        /// </summary>
        public event RemoveEventHandler evRemove;

        /// <summary>
        /// Retourne les valeurs de coefficient et exposant du polynome.
        /// </summary>
        public object getValue()
        {

            PolynomialValues result = new PolynomialValues()
            {
                polynomialId = this.m_iIdValue
            };
            // Parsing does not apply the range limits, so an out-of-range number such as 40000 is
            // returned as is, while unreadable text becomes 0.
            try
            {
                result.polynomialCoeff = Int32.Parse(this.tbCoeffValue.Text);
            }
            catch
            {
                result.polynomialCoeff = 0;
            }
            try
            {
                result.polynomialExponent = Int32.Parse(this.tbExponentValue.Text);
            }
            catch
            {
                result.polynomialExponent = 0;
            }
            return result;
        }

        /// <summary>
        /// Ajoute un identifiant au valeurs display.
        /// </summary>
        public void setId(int iIdValue, int iMaxValues = -1)
        {
            // The character code is 96 plus the one-based position, masked to one byte: id 0 gives
            // 97 and id 1 gives 98.
            int iValue = (96 + (iIdValue + 1)) & 0xFF;
            // With a positive maximum the codes count down instead: for iMaxValues 3, ids 0, 1 and
            // 2 give 99, 98 and 97.
            if (iMaxValues > 0)
            {
                iValue = (96 + (iMaxValues - iIdValue)) & 0xFF;
            }

            // Only the first byte of the int is decoded below, which is the low byte on a
            // little-endian machine. ASCII decoding turns any code above 127 into a question mark.
            byte[] baValue = BitConverter.GetBytes(iValue);

            this.tbDisplayName.Text = string.Format(LibLocalization.getInstance().TranslationDictionnary.get("ExponentInputItem_Display_Item"), Encoding.ASCII.GetString(baValue, 0, 1));

            this.m_iIdValue = iIdValue;
            // As in the other rows, only row 0 shows the four headers, and Hidden keeps their
            // layout space.
            if (this.m_iIdValue == 0)
            {
                this.tbExponentValueHeader.Visibility = Visibility.Visible;
                this.tbCoeffValueHeader.Visibility = Visibility.Visible;
                this.tbValueHeader.Visibility = Visibility.Visible;
                this.tbStatusHeader.Visibility = Visibility.Visible;
            }
            else
            {
                this.tbExponentValueHeader.Visibility = Visibility.Hidden;
                this.tbCoeffValueHeader.Visibility = Visibility.Hidden;
                this.tbValueHeader.Visibility = Visibility.Hidden;
                this.tbStatusHeader.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets a caller-supplied label and id, leaving the header visibility and the values
        /// untouched.
        /// </summary>
        public void setDisplayValue(int iIdValue, string display)
        {
            this.tbDisplayName.Text = display;

            this.m_iIdValue = iIdValue;
        }

        /// <summary>
        /// Ajoute une valeur au controle.
        /// </summary>
        public void setValue(object value)
        {
            if (value is PolynomialValues)
            {
                var polynomialValue = value as PolynomialValues;
                // A plain PolynomialValues gets an ascending label, while the tuple form below
                // passes its second item as iMaxValues so that labels count down. A value of any
                // other type is ignored.
                this.setId(polynomialValue.polynomialId);
                // Each text assignment fires TextChanged, so matchValue runs after each box is
                // filled, and the final status reflects both new values.
                this.tbCoeffValue.Text = polynomialValue.polynomialCoeff.ToString();
                this.tbExponentValue.Text = polynomialValue.polynomialExponent.ToString();

            }
            if (value is Tuple<PolynomialValues, int>)
            {
                var test = value as Tuple<PolynomialValues, int>;
                var polynomialValue = test.Item1;
                var maxiter = test.Item2;

                this.setId(polynomialValue.polynomialId, maxiter);
                this.tbCoeffValue.Text = polynomialValue.polynomialCoeff.ToString();
                this.tbExponentValue.Text = polynomialValue.polynomialExponent.ToString();
            }
        }

        /// <summary>
        /// Permet de savoir si l'utilisateur peut effectuer une suppression.
        /// </summary>
        public void AllowDeletion(bool allow)
        {
            this.btnDelete.enable(allow);
        }

        #region Match values methods

        /// <summary>
        /// vérifie que les valeurs de coefficient et exposant soient valides ou non.
        /// </summary>
        /// <param name="coeff">Coefficient.</param>
        /// <param name="exponent">Exposant.</param>
        private void matchValue(string coeff, string exponent)
        {
            // Both flags start false, so text that does not parse as an int marks the term
            // invalid.
            bool bCoeff = false;
            bool bExponent = false;
            try
            {
                int iCoeffValue = 0;
                if (int.TryParse(coeff, out iCoeffValue))
                {
                    // Coefficients from -32000 to 32000 inclusive are accepted.
                    if (iCoeffValue < I_COEFF_MIN)
                    {
                        bCoeff = false;
                    }
                    else if (iCoeffValue > I_COEFF_MAX)
                    {
                        bCoeff = false;
                    }
                    else
                    {
                        bCoeff = true;
                    }
                }
                else
                {
                    bCoeff = false;
                }
            }
            catch
            {
                bCoeff = false;
            }
            try
            {
                int iExponentValue = 0;
                // Exponents from -127 to 127 inclusive are accepted.
                if (int.TryParse(exponent, out iExponentValue))
                {
                    if (iExponentValue < I_EXPO_MIN)
                    {
                        bCoeff = false;
                    }
                    else if (iExponentValue > I_EXPO_MAX)
                    {
                        bExponent = false;
                    }
                    else
                    {
                        bExponent = true;
                    }
                }
                else
                {
                    bExponent = false;
                }
            }
            catch
            {
                bExponent = false;
            }
            // The term counts as valid only when both checks passed; for example, coefficient 5
            // with exponent 200 shows the red cross.
            if (bCoeff & bExponent)
            {
                this.tbValidStatus.Text = SegeoPictogram.CheckMark.StrValue;
                this.tbValidStatus.Foreground = Brushes.DarkGreen;
            }
            else
            {
                this.tbValidStatus.Text = SegeoPictogram.StatusCircleErrorX.StrValue;
                this.tbValidStatus.Foreground = Brushes.Red;
            }


            // The preview uses the raw text, so it appears even for invalid input: coefficient 5
            // and exponent -3 give 5e-3.
            this.tbCoeffDisplayValue.Text = string.Format("{0}e{1}", coeff, exponent);
        }
        #endregion


        #region Event handlers

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // The id is sent as a string, and the subscriber decides which row to drop.
            this.evRemove?.Invoke(this, this.m_iIdValue.ToString());
        }

        private void TbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both boxes are rechecked whichever one changed, because validity depends on the
            // pair.
            this.matchValue(this.tbCoeffValue.Text, this.tbExponentValue.Text);
        }

        #endregion

    }
}
