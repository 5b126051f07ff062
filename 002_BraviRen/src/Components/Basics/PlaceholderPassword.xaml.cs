/*
 * Gives a password entry a grey hint by stacking two controls built in code, a TextBox for the
 * hint and a PasswordBox for the secret, with one visible at a time. Gaining focus reveals the
 * PasswordBox and moves focus into it; losing focus brings the hint back only when the password is
 * empty or whitespace. Callers can change the hint and padding, read the password and reset it.
 */
#region

using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour PlaceholderPassword.xaml
    /// </summary>
    public partial class PlaceholderPassword : UserControl, IUserControlBase, IUserTheme
    {

        #region internal members
        /// <summary>
        /// Displays only the hint; focusing it hides it again through RemoveComponent.
        /// </summary>
        private TextBox tbPlaceholderTextbox = new TextBox();
        private PasswordBox pbPlaceholderPassword = new PasswordBox();
        private String m_strPlaceholderValue = "Your placeholder here ...";
        #endregion

        #region Constructor
        public PlaceholderPassword()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it adds both fields to gridMain, which
            // exists only once the XAML is loaded.
            initializeInternalComponents();
        }
        #endregion

        /// <summary>
        /// initialize internal contents
        /// </summary>
        public void initializeInternalComponents()
        {
            tbPlaceholderTextbox.HorizontalAlignment = HorizontalAlignment.Stretch;
            tbPlaceholderTextbox.VerticalAlignment = VerticalAlignment.Stretch;
            pbPlaceholderPassword.HorizontalAlignment = HorizontalAlignment.Stretch;
            pbPlaceholderPassword.VerticalAlignment = VerticalAlignment.Stretch;
            // Both start with the same 5-unit padding so the hint and the typed dots line up;
            // setPadding later overwrites both together.
            tbPlaceholderTextbox.Padding = new Thickness(5.0);
            pbPlaceholderPassword.Padding = new Thickness(5.0);
            tbPlaceholderTextbox.Foreground = Brushes.Gray;
            pbPlaceholderPassword.Foreground = Brushes.Black;

            gridMain.Children.Add(tbPlaceholderTextbox);
            // Added second, so the PasswordBox sits above the TextBox where they overlap in the
            // grid.
            gridMain.Children.Add(pbPlaceholderPassword);

            // The password is empty at this point, so this shows the hint and hides the
            // PasswordBox.
            checkPlaceholder();

            this.GotFocus += RemoveComponent;
            this.LostFocus += AddComponent;

            updateUserTheme(new UserTheme());
        }

        /// <summary>
        /// localize contents of the components
        /// </summary>
        public void localizeComponents()
        {

        }

        /// <summary>
        /// update user theme
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// update theme contents
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            
        }

        /// <summary>
        /// Check if placeholder is already used
        /// </summary>
        private void checkPlaceholder()
        {
            // Whitespace-only passwords count as empty, so such a password sits behind the hint
            // while getPassword still returns it. Nothing here switches back to the PasswordBox;
            // that is left to RemoveComponent on focus.
            if(String.IsNullOrWhiteSpace(pbPlaceholderPassword.Password))
            {
                tbPlaceholderTextbox.Visibility = Visibility.Visible;
                pbPlaceholderPassword.Visibility = Visibility.Hidden;
                tbPlaceholderTextbox.Text = m_strPlaceholderValue;
                this.Foreground = Brushes.Gray;
            }
        }

        /// <summary>
        /// Change placeholder value
        /// </summary>
        public void setPlaceholderValue(String _strValue)
        {
            m_strPlaceholderValue = _strValue;

            // The text changes even when a password is present; the hint then stays hidden until
            // checkPlaceholder finds the password empty.
            tbPlaceholderTextbox.Text = m_strPlaceholderValue;

            checkPlaceholder();
        }

        /// <summary>
        /// Get the current password
        /// </summary>
        public String getPassword()
        {
            return pbPlaceholderPassword.Password;
        }

        /// <summary>
        /// Reset the password of this placeholder
        /// </summary>
        public void clearPassword()
        {
            // Once the password is emptied, checkPlaceholder brings the hint back, even if the
            // control still has focus.
            pbPlaceholderPassword.Password = String.Empty;

            checkPlaceholder();
        }

        /// <summary>
        /// Add a custom padding for texboxes
        /// </summary>
        public void setPadding(Thickness padding)
        {
            tbPlaceholderTextbox.Padding    = padding;
            pbPlaceholderPassword.Padding   = padding;
        }

        /// <summary>
        /// Remove the placeholder if the textbox is on the foreground
        /// </summary>
        public void RemoveComponent(object sender, EventArgs e)
        {
                tbPlaceholderTextbox.Visibility = Visibility.Hidden;
                pbPlaceholderPassword.Visibility = Visibility.Visible;
            // Moving focus into the PasswordBox makes typing start there even when the click
            // landed on the hint TextBox.
            pbPlaceholderPassword.Focus();
        }

        /// <summary>
        /// Check component placeholder
        /// </summary>
        public void AddComponent(object sender, EventArgs e)
        {
            checkPlaceholder();
        }

    }
}
