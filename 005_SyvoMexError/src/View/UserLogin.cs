using System;
using System.Windows;
using System.Windows.Controls;

using SyvoMex.Crypto;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;

namespace SyvoMex.View
{
    /// <summary>
    /// Sign-in page: a login, a password and a button. The administrator login of the keystore signs
    /// in as Administrator; any other login signs in with the role the user keystore holds for it
    /// when the password matches. The user keystore is the file of the appSettings key
    /// UserKeystorePath, by default users.keystore beside the program.
    /// </summary>
    public class UserLogin : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Raised with the signed-in user
        /// </summary>
        public event EventHandler<UserBase> evUserSignIn;

        private readonly StackPanel m_stackMain = new StackPanel();
        private readonly TextBlock m_lblLogin = new TextBlock();
        private readonly TextBox m_tbLogin = new TextBox();
        private readonly TextBlock m_lblPassword = new TextBlock();
        private readonly PasswordBox m_pbPassword = new PasswordBox();
        private readonly Button m_btnConnection = new Button();
        private readonly TextBlock m_lblError = new TextBlock();

        public UserLogin()
        {
            initializeInternalComponents();
            localizeComponents();
            updateUserTheme(new UserTheme());
        }

        public void initializeInternalComponents()
        {
            m_stackMain.Width = 300;
            m_stackMain.HorizontalAlignment = HorizontalAlignment.Center;
            m_stackMain.VerticalAlignment = VerticalAlignment.Center;
            foreach (FrameworkElement element in new FrameworkElement[] { m_lblLogin, m_tbLogin, m_lblPassword, m_pbPassword, m_btnConnection, m_lblError })
            {
                element.Margin = new Thickness(5);
                m_stackMain.Children.Add(element);
            }
            m_btnConnection.IsDefault = true;
            m_btnConnection.Click += BtnConnection_Click;
            m_lblError.Visibility = Visibility.Hidden;
            this.Content = m_stackMain;
        }

        public void localizeComponents()
        {
            m_lblLogin.Text = "Login";
            m_lblPassword.Text = "Password";
            m_btnConnection.Content = "Sign in";
            m_lblError.Text = "Invalid login or password";
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.Background = uitheme.background.getBrush();
            m_lblLogin.Foreground = uitheme.text_main.getBrush();
            m_lblPassword.Foreground = uitheme.text_main.getBrush();
            m_tbLogin.Foreground = uitheme.text_input.getBrush();
            m_pbPassword.Foreground = uitheme.text_input.getBrush();
            m_lblError.Foreground = uitheme.level_error.getBrush();
        }

        /// <summary>
        /// The user of the typed credentials, null when they are refused
        /// </summary>
        private UserBase getSignedInUser(string strLogin, string strPassword)
        {
            if (strLogin.Equals(Keystore.getAdministratorUserLogin()) && strPassword.Equals(Keystore.getAdministratorUserPassword()))
            {
                return new UserBase() { StrLogin = strLogin, StrUserPassword = strPassword, ERole = EnuUserType.Administrator };
            }

            Tuple<string, EnuUserType> credentials = Keystore.getSignInCredentials(strLogin);
            if (!string.IsNullOrEmpty(credentials.Item1) && credentials.Item1.Equals(strPassword))
            {
                return new UserBase() { StrLogin = strLogin, StrUserPassword = strPassword, ERole = credentials.Item2 };
            }
            return null;
        }

        private void BtnConnection_Click(object sender, RoutedEventArgs e)
        {
            UserBase user = getSignedInUser(m_tbLogin.Text, m_pbPassword.Password);
            if (user == null)
            {
                // A refused attempt keeps the typed login and only shows the error
                m_lblError.Visibility = Visibility.Visible;
                return;
            }
            m_lblError.Visibility = Visibility.Hidden;
            m_tbLogin.Clear();
            m_pbPassword.Clear();
            evUserSignIn?.Invoke(this, user);
        }
    }
}
