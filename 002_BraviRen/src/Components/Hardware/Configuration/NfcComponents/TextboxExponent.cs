/*
 * A text box that holds polynomial terms as text of the form [coefficients];[exponents] and opens
 * the exponent dialog from the dialog factory when it gains focus or its text changes while not
 * empty. setValue(object) builds that text from a list of PolynomialValues and keeps both
 * bracketed halves, which popDialog passes to the dialog with no owner window. The update handler
 * reformats the text from the dialog's result and raises evExponentChanged. The cancel handler
 * empties the text and raises the event with empty strings.
 */
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    public class TextboxExponent : TextBox, IUserControlBase
    {
        // Format -  TEXT[v1,v2,...,vn;e1,e2,...,en]
        public static readonly string OPEN_CARET = "[";
        public static readonly string CLOSE_CARET = "]";
        public static readonly string FIRM_CALIB_SEP = ",";
        public static readonly string SOFT_CALIB_SEP = ";";

        /// <summary>
        /// Bracketed exponent and coefficient lists from the last setValue(object). In the text,
        /// the coefficients come before the exponents.
        /// </summary>
        private string m_strExponent = string.Empty;
        private string m_strCoeff = string.Empty;

        public event ExponentValuesChangedEventHandler evExponentChanged;

        /// <summary>
        /// Class constructor
        /// </summary>
        public TextboxExponent() : base()
        {
            initializeInternalComponents();

            // Both handlers open the dialog only for non-empty text, so clearing the text on
            // cancel does not reopen it.
            this.GotFocus += TextboxExponent_GotFocus;
            this.TextChanged += TextboxExponent_TextChanged;
        }

        public string getValue()
        {
            return this.Text;
        }

        /// <summary>
        /// This overload does not detach the handlers, so assigning non-empty text here raises
        /// TextChanged and opens the dialog.
        /// </summary>
        public void setValue(string value)
        {
            this.Text = value;
        }

        public void setValue(object value)
        {
            // The handlers are detached while Text is rewritten, so formatting the dialog's result
            // does not raise TextChanged and reopen the dialog. They are attached again at the end
            // whatever the argument type.
            this.GotFocus -= TextboxExponent_GotFocus;
            this.TextChanged -= TextboxExponent_TextChanged;

            // Example: coefficient 0.5 with exponent 2 and coefficient 3 with exponent 0 give
            // "[0.5,3];[2,0]", and an empty list gives "[];[]". Other argument types leave the
            // text and fields unchanged.
            if (value is List<PolynomialValues> || value is List<object>)
            {
                m_strExponent = OPEN_CARET;
                m_strCoeff = OPEN_CARET;

                foreach (var val in value as System.Collections.IEnumerable)
                {
                    // Parse to PolynomialValues
                    if (val is PolynomialValues)
                    {
                        // Uses the invariant number format, so the decimal separator never
                        // comes out as a comma, the same sign as the list separator.
                        m_strExponent += Convert.ToString((val as PolynomialValues).polynomialExponent, CultureInfo.InvariantCulture) + FIRM_CALIB_SEP;
                    }
                    if (val is PolynomialValues)
                    {
                        m_strCoeff += Convert.ToString((val as PolynomialValues).polynomialCoeff, CultureInfo.InvariantCulture) + FIRM_CALIB_SEP;
                    }
                }

                // Strips the separator only after at least one value. For an empty list the fields
                // stay "[" and then close to "[]".
                if (m_strExponent.EndsWith(FIRM_CALIB_SEP)) m_strExponent = m_strExponent.Remove(m_strExponent.Length - 1, 1);
                if (m_strCoeff.EndsWith(FIRM_CALIB_SEP)) m_strCoeff = m_strCoeff.Remove(m_strCoeff.Length - 1, 1);

                // Close
                m_strExponent += CLOSE_CARET;
                m_strCoeff += CLOSE_CARET;

                // Set value
                this.Text = string.Format("{0}{1}{2}", m_strCoeff, SOFT_CALIB_SEP, m_strExponent);
            }

            this.GotFocus += TextboxExponent_GotFocus;
            this.TextChanged += TextboxExponent_TextChanged;
        }

        public void popDialog()
        {
            DialogFactory.getExponentValues(ValuesUpdated_evObjectUpdated, Dialog_evDialogCancelled, m_strCoeff, m_strExponent, null).ShowDialog();
        }

        private void Dialog_evDialogCancelled(object sender)
        {
            this.setValue(string.Empty);
            // Call event on not null
            if (evExponentChanged != null)
                evExponentChanged(this, string.Empty, string.Empty);
        }

        private void ValuesUpdated_evObjectUpdated(object sender, object target)
        {
            // target is typed object, so the guarded list overload runs and refreshes both fields
            // before they are sent with the event.
            this.setValue(target);
            // Call event on not null
            if (evExponentChanged != null)
                evExponentChanged(this, m_strCoeff, m_strExponent);
        }

        private void TextboxExponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.Text.Equals(string.Empty))
            {
                popDialog();
            }
        }

        private void TextboxExponent_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!this.Text.Equals(string.Empty))
            {
                popDialog();
            }
        }

        /// <summary>
        /// Methods initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {

        }

        public void localizeComponents()
        {

        }
    }
}
