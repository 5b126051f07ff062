using System;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Components.Basics;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of a new user: login, password and its confirmation. getValues gives
    /// Tuple&lt;login, password&gt; once the login is not empty and both passwords are the same
    /// and not empty; otherwise null, so the dialog stays open.
    /// </summary>
    public class CreateNewUser : UserControl, IDialogInterface, IUserTheme
    {
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        private readonly LabelizedTextbox m_ltbLogin = new LabelizedTextbox();
        private readonly LabelizedPassword m_lpwPassword = new LabelizedPassword();
        private readonly LabelizedPassword m_lpwConfirmation = new LabelizedPassword();

        public CreateNewUser()
        {
            StackPanel stacked = new StackPanel();
            foreach (FrameworkElement element in new FrameworkElement[] { m_ltbLogin, m_lpwPassword, m_lpwConfirmation })
            {
                element.Margin = new Thickness(5);
                stacked.Children.Add(element);
            }
            Content = stacked;

            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            m_ltbLogin.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NewUser_Login"));
            m_lpwPassword.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NewUser_Password"));
            m_lpwConfirmation.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NewUser_PasswordConfirmation"));
        }

        public object getValues()
        {
            bool bPasswordValid = !string.IsNullOrEmpty(m_lpwPassword.getValue()) &&
                m_lpwPassword.getValue().Equals(m_lpwConfirmation.getValue());
            m_lpwConfirmation.setValidationState(bPasswordValid);
            if (string.IsNullOrEmpty(m_ltbLogin.getValue()) || !bPasswordValid)
            {
                return null;
            }
            return new Tuple<string, string>(m_ltbLogin.getValue(), m_lpwPassword.getValue());
        }

        public void setValues(object values)
        {
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_ltbLogin.updateUserTheme(uitheme);
            m_lpwPassword.updateUserTheme(uitheme);
            m_lpwConfirmation.updateUserTheme(uitheme);
        }
    }
}
