using BraviRen.Tools;
using SyvoMex.Icons;
using System;
using System.Windows;
using System.Windows.Controls;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedTextboxInput.xaml
    /// </summary>
    public partial class LabelizedTextboxInput : UserControl, IUserTheme
    {
        public event RoutedEventHandler evClick 
        {
            // Handlers are attached to the inner button, so the sender they receive is btnInput.
            add { lock(lockThis) { btnInput.Click += value; } }
            remove { lock (lockThis) { btnInput.Click -= value; } }
        }

        private const string KEY_GUI_SEPARATOR = " : ";
        private object lockThis = new object();

        public LabelizedTextboxInput()
        {
            InitializeComponent();
            initializeInternalComponents();
        }

        public LabelizedTextboxInput( string _strDisplayValue)
        {
            // Display Label Intialization should be called after
            InitializeComponent();
            setDisplayLabel(_strDisplayValue);
            initializeInternalComponents();
        }

        /// <summary>
        /// This control has no validity column; only the help column is hidden at start.
        /// </summary>
        private void initializeInternalComponents()
        {
            // Default columns to non visible
            setColumHelpVisible(false);
            // The text box starts disabled, so by default the value can only be set through
            // setValue or the button handlers, while the button itself stays clickable.
            setInputEnable(false);
        }

        #region Public methods

        /// <summary>
        /// Enables or disables the inner textbox
        /// </summary>
        /// <param name="bEnable">True to enable the inner textbox</param>
        public void setInputEnable(bool bEnable)
        {
            // This has the same effect as setEnable; both change only the text box.
            tbValue.IsEnabled = bEnable;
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
                // "Path" becomes "Path : ", while a label that already holds a colon is left
                // unchanged.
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
                // The last three characters, the separator length, are cut off: "Path : " gives
                // "Path".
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
            // setValue still works while the text box is disabled.
            tbValue.Text = _strValue;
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
        /// Sets the font size of the user control and its components
        /// </summary>
        /// <param name="_dSize">The new font size</param>
        public void setFontSize(double _dSize)
        {
            lblDisplaytext.FontSize = _dSize;
            tbValue.FontSize = _dSize;
        }

        /// <summary>
        /// Puts the inner textbox in read or write mode
        /// </summary>
        /// <param name="bEnableState">Set the control state to read (false) or write (true)</param>
        public void setEnable(bool bEnableState)
        {
            tbValue.IsEnabled = bEnableState;
        }

        #endregion

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Unlike the other labelled controls, this one leaves the grid background unchanged, so
        /// the parent's background shows through.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnInput.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
