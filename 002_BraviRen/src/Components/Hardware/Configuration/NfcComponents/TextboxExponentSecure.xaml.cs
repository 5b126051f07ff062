/*
 * A user control that pairs a text box with a button opening the exponent dialog, and holds
 * polynomial terms as text of the form [coefficients];[exponents]. setValue(object) builds that
 * text from a list of PolynomialValues and keeps both bracketed halves, which popDialog passes to
 * the dialog with the control's owner window. The update handler reformats the text from the
 * returned object and raises evExponentChanged with coefficients then exponents. The cancel
 * handler empties the text box and raises the event with empty strings. Because the fields, the
 * handlers and the virtual popDialog are open to subclasses, a subclass can replace how the dialog
 * is shown.
 */
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Globalization;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Interaction logic for TextboxExponentSecure.xaml
    /// </summary>
    public partial class TextboxExponentSecure : UserControl
    {
        // Format -  TEXT[v1,v2,...,vn;e1,e2,...,en]
        public static readonly string OPEN_CARET = "[";
        public static readonly string CLOSE_CARET = "]";
        public static readonly string FIRM_CALIB_SEP = ",";
        public static readonly string SOFT_CALIB_SEP = ";";

        /// <summary>
        /// The last bracketed lists built by setValue(object). A cancel clears only the text box,
        /// so these are kept and used as the next dialog's starting values.
        /// </summary>
        protected string m_strExponent = string.Empty;
        protected string m_strCoeff = string.Empty;

        public event ExponentSecureValuesChangedEventHandler evExponentChanged;

        /// <summary>
        /// Owner passed to the dialog; it is null when no parent was given to the constructor.
        /// </summary>
        protected Window m_owner;

        public TextboxExponentSecure(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }

        public void setPadding(Thickness t)
        {
            this.tbContent.Padding = t;
        }

        public void setMargin(Thickness t)
        {
            this.tbContent.Margin = t;
        }

        public string getValue()
        {
            return this.tbContent.Text;
        }

        public void setValue(string value)
        {
            tbContent.Text = value;
        }

        public void setValue(object value)
        {
            // Other argument types leave the text and fields unchanged, and elements that are not
            // PolynomialValues are skipped. Example: coefficients 1.25 and 4 with exponents 1 and
            // 3 give "[1.25,4];[1,3]".
            if (value is List<PolynomialValues> || value is List<object>)
            {
                m_strExponent = OPEN_CARET;
                m_strCoeff = OPEN_CARET;

                foreach (var val in value as System.Collections.IEnumerable)
                {
                    // Parse to PolynomialValues
                    if (val is PolynomialValues)
                    {
                        // Converted with the invariant culture's format, so a decimal separator is
                        // always a dot.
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
                this.tbContent.Text = string.Format("{0}{1}{2}", m_strCoeff, SOFT_CALIB_SEP, m_strExponent);
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how the dialog is opened. It passes the stored
        /// coefficients first and the exponents second.
        /// </summary>
        public virtual void popDialog()
        {
            DialogFactory.getExponentValues(ValuesUpdated_evObjectUpdated, Dialog_evDialogCancelled, m_strCoeff, m_strExponent, m_owner).ShowDialog();
        }

        protected void Dialog_evDialogCancelled(object sender)
        {
            // string.Empty binds to the string overload, so the stored coefficient and exponent
            // strings are not reset.
            this.setValue(string.Empty);
            // Call event on not null
            if (evExponentChanged != null)
                evExponentChanged(this, string.Empty, string.Empty);
        }

        protected void ValuesUpdated_evObjectUpdated(object sender, object target)
        {
            // target is typed object, so the list overload runs and refreshes both fields before
            // they are sent with the event.
            this.setValue(target);
            // Call event on not null
            if (evExponentChanged != null)
                evExponentChanged(this, m_strCoeff, m_strExponent);
        }

        private void TextboxExponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.tbContent.Equals(string.Empty))
            {
                popDialog();
            }
        }

        private void TextboxExponent_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!this.tbContent.Equals(string.Empty))
            {
                popDialog();
            }
        }

        /// <summary>
        /// Methods initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Applies the default theme's component colours to the dialog button at construction.
            updateUserTheme(new UserTheme().component);
        }

        public void localizeComponents()
        {

        }

        private void btnPopExponentDialog_Click(object sender, RoutedEventArgs e)
        {
            popDialog();
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnPopExponentDialog.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
