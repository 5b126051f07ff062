/*
 * A labelled text box for a file path, with a browse button that opens a single-selection
 * OpenFileDialog. The chosen path goes into the text box and is then reported through
 * evInputChange. Typing in the box raises no event here.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using Microsoft.Win32;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedFileInput.xaml
    /// </summary>
    public partial class LabelizedFileInput : UserControl, IUserTheme
    {
        /// <summary>
        /// setDisplayLabel appends this separator and getDisplayLabel trims it off again.
        /// </summary>
        private const string KEY_GUI_SEPARATOR = " : ";

        public event InputChangedEventHandler evInputChange;

        /// <summary>
        /// Empty means no filter is set, so the dialog keeps its default filter.
        /// </summary>
        string m_strFileFilter = string.Empty;
        public LabelizedFileInput()
        {
            this.InitializeComponent();
            this.updateUserTheme(new UserTheme());
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.btnBrowse.Background = ColorAdapter.getBrush(uitheme.background);
            this.lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnBrowse.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnBrowse.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
        }
        public void setDisplayLabel(string _strValue)
        {
            this.lblDisplaytext.Content = _strValue;
            // Only a colon is checked, not the full separator, so "Path:" is kept without " : ".
            if (!(this.lblDisplaytext.Content as string).Contains(":")) { this.lblDisplaytext.Content = _strValue + KEY_GUI_SEPARATOR; }
        }
        public string getDisplayLabel()
        {
            string strLabel = this.lblDisplaytext.Content as string;
            // If the separator appears anywhere, the last three characters are cut, which assumes
            // it sits at the end where setDisplayLabel puts it; e.g. "Source : " (9 characters)
            // becomes Substring(0, 6), giving "Source".
            if (strLabel.Contains(KEY_GUI_SEPARATOR)) { strLabel = strLabel.Substring(0, Math.Abs(strLabel.Length - KEY_GUI_SEPARATOR.Length)); }
            return strLabel;
        }
        public string getValue()
        {
            return this.tbValue.Text;
        }
        public void setValue(string _strValue)
        {
            this.tbValue.Text = _strValue;
        }
        /// <summary>
        /// Only the text box is switched. Browsing stays available, so a path can still be chosen
        /// through the dialog.
        /// </summary>
        public void setEnable(bool bEnableState)
        {
            this.tbValue.IsEnabled = bEnableState;
        }
        public void setEnableAll(bool bEnableState)
        {
            this.tbValue.IsEnabled = bEnableState;
            this.btnBrowse.IsEnabled = bEnableState;
        }
        public void setEnableBrowse(bool bEnableState)
        {
            this.btnBrowse.IsEnabled = bEnableState;
        }
        public void setFilter(string _strFilter)
        {
            this.m_strFileFilter = _strFilter;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            if (!m_strFileFilter.Equals(string.Empty))
            {
                openFileDialog.Filter = m_strFileFilter;
            }

            openFileDialog.Multiselect = false;

            // ShowDialog returns a nullable bool. Comparing it to true treats both false and null
            // as a cancel, which leaves the value and event untouched.
            if (openFileDialog.ShowDialog() == true)
            {
                // The text box is updated before subscribers run, so getValue inside a handler
                // already returns the new path.
                setValue(openFileDialog.FileName);
                if (this.evInputChange != null) { this.evInputChange(this, openFileDialog.FileName); }
            }
        }

    }
}
