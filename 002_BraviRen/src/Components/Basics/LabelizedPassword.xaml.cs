using BraviRen.Tools;
using SyvoMex.Icons;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Text.RegularExpressions;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedPassword.xaml
    /// </summary>
    public partial class LabelizedPassword : UserControl, IUserTheme
    {
        /// <summary>
        /// Handlers are attached to the inner PasswordBox, so the sender they receive is that box,
        /// not this control.
        /// </summary>
        public event RoutedEventHandler PasswordChanged 
        {
            add { lock(lockThis) { pwdValue.PasswordChanged += value; } }
            remove { lock (lockThis) { pwdValue.PasswordChanged -= value; } }
        }

        private Regex m_regexPattern;
        private object lockThis = new object();

        /// <summary>
        /// The label column stays empty until setDisplayLabel is called.
        /// </summary>
        public LabelizedPassword()
        {
            // Must run before the helpers below, because the named parts such as colHelp and
            // pwdValue are null until the XAML is loaded.
            InitializeComponent();
            initializeInternalComponents();
        }

        public LabelizedPassword( string _strDisplayValue)
        {
            // Display Label Intialization should be called after
            InitializeComponent();
            // Any non-null label string is accepted; a null label throws at the Contains check.
            setDisplayLabel(_strDisplayValue);
            initializeInternalComponents();
        }

        private void initializeInternalComponents()
        {
            // Default columns to non visible
            setColumHelpVisible(false);
            setColumValidityVisible(false);
        }

        /* Check a string against the validation regex pattern */
        private bool checkValidityRegex(string input)
        {
            // With no pattern set, every password counts as valid, including an empty one.
            if (m_regexPattern == null)
            {
                return true;
            }
            // Match succeeds if the pattern matches anywhere in the input, so "\d" accepts "ab1";
            // anchor with ^ and $ to test the whole password.
            Match result = m_regexPattern.Match(input);

            return (result.Success);
        }

        /// <summary>
        /// Sets the display label
        /// </summary>
        /// <param name="_strValue">The display string</param>
        public void setDisplayLabel(string _strValue)
        {
            // A separator is added only when the text has no colon: "Password" becomes "Password :
            // ", while "Password:" is kept as given.
            lblDisplaytext.Content = _strValue;
            if (!(lblDisplaytext.Content as string).Contains(":"))
            {
                lblDisplaytext.Content = _strValue + " : ";
            }
        }

        /// <summary>
        /// Gets the value of the control
        /// </summary>
        /// <returns>The control value</returns>
        public string getValue()
        {
            return pwdValue.Password;
        }

        /// <summary>
        /// Sets the value of the control
        /// </summary>
        /// <param name="password">The control value</param>
        public void setValue(string password)
        {
            pwdValue.Password = password;
        }

        /// <summary>
        /// Set the validity column to specified display mode
        /// </summary>
        /// <param name="_bVisible">If true, shows a third column for showing a validity mark</param>
        public void setColumValidityVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                // The 20-pixel width matches the width that column has in the XAML.
                GridLength newVal = new GridLength(20, GridUnitType.Pixel);
                colValidity.Width = newVal;
            }
            else
            {
                // A width of zero hides the column but keeps its label in the tree, so the mark
                // can still be set and read while hidden.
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
        /// Sets a regex pattern
        /// </summary>
        /// <param name="expression">The regex pattern the password must match</param>
        public bool setValidationRegex(string expression)
        {
            try
            {
                // If the pattern does not compile, or the expression is null, control jumps to the
                // catch before the handler is added, and the earlier pattern and column state stay
                // as they were.
                m_regexPattern = new Regex(expression);
                pwdValue.PasswordChanged += PwdValue_PasswordChanged;
                // The mark is not drawn here; it first appears on the next password change.
                setColumValidityVisible(true);

                return true;
            }
            catch
            {
                // A false result means the pattern was rejected and nothing changed.
                return false;
            }
        }

        /// <summary>
        /// Clear the stored regex pattern
        /// </summary>
        public void clearValidationRegex()
        {
            // Removing a handler that was never added does nothing, so this is safe to call
            // without a prior setValidationRegex.
            pwdValue.PasswordChanged -= PwdValue_PasswordChanged;
            m_regexPattern = null;
            setColumValidityVisible(false);
        }

        /// <summary>
        /// Sets the validation state
        /// </summary>
        /// <param name="_bValid">If true shows a green check othewise shows a red cross</param>
        public void setValidationState(bool _bValid)
        {
            if (_bValid)
            {
                // The glyph strings are shown through the Segoe MDL2 Assets font set on this label
                // in the XAML.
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
        /// <returns>True if the control is valid according to the alidity regex pattern</returns>
        public bool getValidationState()
        {
            // The state is read back from the shown glyph, so it reflects the last
            // setValidationState call, not a new check of the password.
            if (!lblInputState.Content.Equals(SegeoPictogram.StatusCircleCheckmark.StrValue))
            {
                return false;
            }
            return true;
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme applies to this control.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Help and label text share the main text colour; the PasswordBox keeps its own
            // default colours.
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        private void PwdValue_TextInput(object sender, TextCompositionEventArgs e)
        {
            bool bIsValid = checkValidityRegex(pwdValue.Password);
            setValidationState(bIsValid);
        }

        private void PwdValue_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Runs only while a pattern is set, because setValidationRegex adds this handler and
            // clearValidationRegex removes it.
            bool bIsValid = checkValidityRegex(pwdValue.Password);
            setValidationState(bIsValid);
        }
    }
}
