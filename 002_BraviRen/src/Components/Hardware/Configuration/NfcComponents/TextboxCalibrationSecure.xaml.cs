/*
 * Holds calibration pairs as text of the form [targets];[measured] and edits them through a modal
 * dialog from the dialog factory. setValue(object) turns a list of CalibrationValues into that
 * text and keeps the two bracketed halves in fields, which popDialog hands back to the dialog as
 * its starting values. The update handler reformats the text from the returned object and raises
 * evCalibrationChanged with both halves. The cancel handler clears the text box and raises the
 * event with empty strings.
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

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Interaction logic for TextboxCalibrationSecure.xaml
    /// </summary>
    public partial class TextboxCalibrationSecure : UserControl, IUserControlBase, IUserTheme
    {
        public static readonly string OPEN_CARET = "[";
        public static readonly string CLOSE_CARET = "]";
        public static readonly string FIRM_CALIB_SEP = ",";
        public static readonly string SOFT_CALIB_SEP = ";";

        /// <summary>
        /// Bracketed, comma-separated target and measured values built by setValue(object). They
        /// keep their last contents when the text is set through the string overload.
        /// </summary>
        private string m_strTargetValues = string.Empty;
        private string m_strMeasuredValues = string.Empty;

        public event CalibrationSafeValuesChangedEventHandler evCalibrationChanged;

        private Window m_owner;

        public TextboxCalibrationSecure(Window parent = null)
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
            // Any other argument type leaves the text and both fields unchanged, and any element
            // that is not CalibrationValues is skipped. Example: targets 1.5 and 20 with measured
            // 1.48 and 19.9 produce "[1.50,20.00];[1.48,19.90]", and an empty list produces
            // "[];[]".
            if (value is List<CalibrationValues> || value is List<object>)
            {
                m_strTargetValues = OPEN_CARET;
                m_strMeasuredValues = OPEN_CARET;

                foreach (var val in value as System.Collections.IEnumerable)
                {
                    // Parse to CalibrationValues
                    if (val is CalibrationValues)
                    {
                        // Formats with two decimals and turns a comma decimal separator from the
                        // current culture into a dot, so it cannot be mistaken for the list
                        // separator.
                        m_strTargetValues += (val as CalibrationValues).targetValue.ToString("0.00").Replace(",", ".") + FIRM_CALIB_SEP;
                    } 
                    if (val is CalibrationValues)
                    {
                        m_strMeasuredValues += (val as CalibrationValues).measuredValue.ToString("0.00").Replace(",", ".") + FIRM_CALIB_SEP;
                    }
                }

                // Remove last character
                if (m_strTargetValues.EndsWith(FIRM_CALIB_SEP)) m_strTargetValues = m_strTargetValues.Remove(m_strTargetValues.Length - 1, 1);
                // Strips the separator only after at least one value, because the opening bracket
                // alone does not end with a comma.
                if (m_strMeasuredValues.EndsWith(FIRM_CALIB_SEP)) m_strMeasuredValues = m_strMeasuredValues.Remove(m_strMeasuredValues.Length - 1, 1);

                // Close
                m_strTargetValues += CLOSE_CARET;
                m_strMeasuredValues += CLOSE_CARET;

                // Set value
                this.tbContent.Text = string.Format("{0}{1}{2}", m_strTargetValues, SOFT_CALIB_SEP, m_strMeasuredValues);
            }
        }

        private void btnPopCalibrationDialog_Click(object sender, RoutedEventArgs e)
        {
            popDialog();
        }

        public void popDialog()
        {
            DialogFactory.getCalibrationValues(ValuesUpdated_evObjectUpdated, DialoGCancelled_evObjectUpdated, m_strTargetValues, m_strMeasuredValues, m_owner).ShowDialog();
        }
        private void ValuesUpdated_evObjectUpdated(object sender, object target)
        {
            // target is typed object, so this call takes the list-formatting overload and fills
            // both fields before the event reads them.
            this.setValue(target);
            // Call event on not null
            if (evCalibrationChanged != null)
                evCalibrationChanged(this, m_strTargetValues, m_strMeasuredValues);
        }
        private void DialoGCancelled_evObjectUpdated(object sender)
        {
            // string.Empty binds to the string overload, so only the text is cleared. The stored
            // target and measured strings remain and are passed to the next dialog.
            this.setValue(string.Empty);
            // Call event on not null
            if (evCalibrationChanged != null)
                evCalibrationChanged(this, string.Empty, string.Empty);
        }

        public void initializeInternalComponents()
        {
            // Applies the default theme's component colours to the dialog button at construction.
            updateUserTheme(new UserTheme().component);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnPopCalibrationDialog.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
