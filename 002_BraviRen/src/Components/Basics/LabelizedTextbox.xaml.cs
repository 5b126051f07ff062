using BraviRen.Tools;
using SyvoMex.Icons;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedTextbox.xaml
    /// </summary>
    public partial class LabelizedTextbox : UserControl, IUserTheme
    {
        /// <summary>
        /// Handlers are attached to the inner TextBox, so the sender they receive is that box.
        /// </summary>
        public event System.Windows.Controls.TextChangedEventHandler evTextChanged 
        {
            add { lock(lockThis) { tbValue.TextChanged += value; } }
            remove { lock (lockThis) { tbValue.TextChanged -= value; } }
        }

        /// <summary>
        /// The same separator is added by setDisplayLabel and removed by getDisplayLabel; keep both
        /// in step.
        /// </summary>
        private const string KEY_GUI_SEPARATOR = " : ";
        /// <summary>
        /// Starts empty, so only the empty-string rule applies until a list is set.
        /// </summary>
        private List<string> m_lStrBlackList = new List<string>();
        private object lockThis = new object();

        public LabelizedTextbox()
        {
            InitializeComponent();
            initializeInternalComponents();
        }

        public LabelizedTextbox( string _strDisplayValue)
        {
            // Display Label Intialization should be called after
            InitializeComponent();
            setDisplayLabel(_strDisplayValue);
            initializeInternalComponents();
        }

        private void initializeInternalComponents()
        {
            // Default columns to non visible
            setColumHelpVisible(false);
            setColumValidityVisible(false);
        }

        /* Parse a string to edit according to blacklist clean up */
        private bool bCheckValidityFromBlackList(string input)
        {
            // If empty unvalid
            if(input.Equals(string.Empty))
            {
                // An empty value is always invalid, even with no blacklist entries.
                return false;
            }
           
            // Default
            bool bReturnValue = true;

            // Parse the list
            foreach(string obj in m_lStrBlackList)
            {
                // The compare is exact and case-sensitive: with "admin" on the list, "Admin" and
                // "admin " still pass.
                if(obj.Equals(input))
                {
                    bReturnValue = false;
                    break;
                }
            }

            return bReturnValue;
        }

        /// <summary>
        /// Sets the display label
        /// </summary>
        /// <param name="_strValue">The display string</param>
        public void setDisplayLabel(string _strValue)
        {
            lblDisplaytext.Content = _strValue;
            if (!(lblDisplaytext.Content as string).Contains(":"))
            {
                // "Name" becomes "Name : ", while a label that already holds a colon, such as
                // "Name:", is left unchanged.
                lblDisplaytext.Content = _strValue + KEY_GUI_SEPARATOR;
            }
        }

        /// <summary>
        /// Gets the display string
        /// </summary>
        /// <returns>The display string</returns>
        public string getDisplayLabel()
        {
            string strDisplayLabel = lblDisplaytext.Content as string;
            if (strDisplayLabel.Contains(KEY_GUI_SEPARATOR))
            {
                // Removes the last three characters, the length of the separator: "Name : " (7
                // characters) gives Substring(0, 4), which is "Name".
                strDisplayLabel = strDisplayLabel.Substring(0, Math.Abs(strDisplayLabel.Length - (KEY_GUI_SEPARATOR.Length)));
            }
            return strDisplayLabel;
        }

        /// <summary>
        /// Gets the value of the control
        /// </summary>
        /// <returns>The control value</returns>
        public string getValue()
        {
            return tbValue.Text;
        }

        /// <summary>
        /// Sets the value of the control
        /// </summary>
        /// <param name="_strValue">The control value</param>
        public void setValue(string _strValue)
        {
            tbValue.Text = _strValue;
        }

        /// <summary>
        /// Set the validity column to specified display mode
        /// </summary>
        /// <param name="_bVisible">If true, shows a third column for showing a validity mark</param>
        public void setColumValidityVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength newVal = new GridLength(20, GridUnitType.Pixel);
                colValidity.Width = newVal;
            }
            else
            {
                GridLength newVal = new GridLength(0, GridUnitType.Pixel);
                colValidity.Width = newVal;
            }
        }

        /// <summary>
        /// Set the helper column to specified display mode
        /// </summary>
        /// <param name="_bVisible">If true, shows a fourth column for showing a helper mark</param>
        public void setColumHelpVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength newVal = new GridLength(20, GridUnitType.Pixel);
                colHelp.Width = newVal;
            }
            else
            {
                GridLength newVal = new GridLength(0, GridUnitType.Pixel);
                colHelp.Width = newVal;
            }
        }

        /// <summary>
        /// Sets the validation blacklist according to a list
        /// </summary>
        /// <param name="_lBlackList">A List of strings to be forbidden during validation</param>
        public void setValidationBlacklist(List<string> _lBlackList)
        {
            setColumValidityVisible(true);
            // The list is copied, so later changes to the caller's list do not affect validation.
            m_lStrBlackList = new List<string>(_lBlackList);
            // The handler is added before the first check so that every later edit re-runs the
            // check.
            tbValue.TextChanged+=TbValue_TextChanged;
            // The mark is set right away from the text already in the box, so it is correct before
            // any edit.
            setValidationState(bCheckValidityFromBlackList(tbValue.Text));
        }

        /// <summary>
        /// Sets the validation state
        /// </summary>
        /// <param name="_bValid">If true shows a green check othewise shows a red cross</param>
        public void setValidationState(bool _bValid)
        {
            if (_bValid)
            {
                lblInputState.Content = SegeoPictogram.StatusCircleCheckmark.StrValue;
                lblInputState.Foreground = Brushes.Green;
            }
            else
            {
                lblInputState.Content = SegeoPictogram.StatusCircleErrorX.StrValue;
                lblInputState.Foreground = Brushes.Red;
            }
        }

        /// <summary>
        /// Gets the current tate of the control
        /// </summary>
        /// <returns>True if the control is valid according to a potential blacklist</returns>
        public bool getValidationState()
        {
            // The state is read back from the shown glyph, so it keeps the last result, including
            // after clearValidationBlacklist.
            if (!lblInputState.Content.Equals(SegeoPictogram.StatusCircleCheckmark.StrValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clear the validation blacklist pattern to allow everything
        /// </summary>
        public void clearValidationBlacklist()
        {
            // Remove the validity column
            setColumValidityVisible(false);

            // Remove the blocking pattern
            m_lStrBlackList.Clear();

            // Once this handler is removed, edits no longer change the mark.
            tbValue.TextChanged-=TbValue_TextChanged;
        }

        /// <summary>
        /// Puts the inner textbox in read or write mode
        /// </summary>
        /// <param name="bEnableState">Set the control state to read (false) or write (true)</param>
        public void setEnable(bool bEnableState)
        {
            // This has the same effect as disabling only the TextBox; the label stays enabled.
            tbValue.IsEnabled = bEnableState;
        }

        /// <summary>
        /// Sets the font size of the user control and its components
        /// </summary>
        /// <param name="_dSize">The new font size</param>
        public void setFontSize(double _dSize)
        {
            // The validity mark and help label keep their own font size.
            lblDisplaytext.FontSize = _dSize;
            tbValue.FontSize = _dSize;
        }

        private void TbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool bIsValid = bCheckValidityFromBlackList(tbValue.Text);


            setValidationState(bIsValid);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme applies to this control.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
