/*
 * Login page that reads a login and password and first compares them with the administrator
 * credentials from Keystore, then with the user store in DmConfiguration. On a match it fills a
 * UserBase, clears the form and raises evUserSignIn. On a mismatch it shows the error label. The
 * back button raises the same event with the configuration's current user, and the hyperlink opens
 * the user enrollment wizard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Crypto;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Navigation.Pages
{
    public partial class UcUserLogin : UserControl, IUserControlBase, IUserTheme
    {
        private Window m_owner;
        public event UserSignedInEventHandler evUserSignIn;
        
        //### CONSTRUCTOR ###
        public UcUserLogin(Window parent = null)
        {
            // Must run before the next two calls, which set text, handlers and theme on controls
            // declared in XAML.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_owner = parent;
        }

        //### PUBLIC METHOD ###
        public void cleanLoginInformations()
        {
            // Called before every evUserSignIn raise, so the page is blank and the error is hidden
            // when it is shown again.
            lblError.Visibility = Visibility.Hidden;
            phLogin.clearValue();
            phPassword.clearPassword();
        }

        public void setHyperlink(string displayValue)
        {
            try
            {
                // Replaces any earlier link text rather than appending to it. Exceptions are
                // caught, so a failure here does not stop construction.
                hyperlinkValue.Inlines.Clear();
                Run hyperlinkText = new Run(displayValue);
                hyperlinkValue.Inlines.Add(hyperlinkText);
            }
            catch (Exception ex)
            {
                var exception = ex.Message;
            }
        }

        #region Interface implementation
        public void initializeInternalComponents()
        {
            phLogin.setPlaceholderValue(LanlaDor.Properties.Resources.UcUserLogin_phLogin);
            phPassword.setPlaceholderValue(LanlaDor.Properties.Resources.UcUserLogin_phPassword);
            btnConnection.setButtonText(LanlaDor.Properties.Resources.UcUserLogin_btnConnection);
            phLogin.setPadding(new Thickness(5, 5, 5, 5));
            phPassword.setPadding(new Thickness(5, 5, 5, 5));
            lblError.Visibility = Visibility.Hidden;
            btnConnection.setDefault(true);
            btnConnection.evClick += BtnConnection_evClick;
            btnBack.setPictogram(SegeoPictogram.Back);
            btnBack.evCircleButtonClick += BtnBack_evCircleButtonClick;
            // Applies the theme stored in configuration at start-up. Later theme changes arrive
            // through updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblIdentification.Content = LanlaDor.Properties.Resources.UcUserLogin_lblIdentification;
            lblError.Text = LanlaDor.Properties.Resources.UcUserLogin_lblError;
            btnBack.setTooltipTitle(LanlaDor.Properties.Resources.UcUserLogin_btnBack_title);
            btnBack.setTooltipExplanation(LanlaDor.Properties.Resources.UcUserLogin_btnBack_explain);
            setHyperlink(LanlaDor.Properties.Resources.UcUserLogin_huperlinkCreateNewAccount);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main sub-theme of the user theme is used by this page.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            btnBack.updateUserTheme(uitheme);
            //- Picto and label
            pictoUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblIdentification.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnConnection.updateUserTheme(uitheme);
        }
        #endregion


        //### PRIVATE METHOD ###
        private void BtnConnection_evClick(object sender)
        {
            // A new UserBase is built on every click, so nothing from an earlier attempt carries
            // over.
            UserBase userLogin = new UserBase();
            userLogin.StrLogin = phLogin.getValue();
            userLogin.StrUserPassword = phPassword.getPassword();

            // Check for admin login
            if (userLogin.StrLogin.Equals(Keystore.getAdministratorUserLogin()) && 
                userLogin.StrUserPassword.Equals(Keystore.getAdministratorUserPassword()))
            {
                // An administrator match gets its role directly and never touches the user store,
                // so first and last name stay unset.
                userLogin.ERole = EnuUserType.Administrator;
                cleanLoginInformations();
                evUserSignIn?.Invoke(this, userLogin);
            }
            else // for normal user
            {
                
                if (DmConfiguration.getInstance().isValidUser(userLogin.StrLogin, userLogin.StrUserPassword))
                {
                    // loadCurrentUser returns false when no stored profile is loaded. Name and
                    // role are then copied from CurrentUser.
                    if (DmConfiguration.getInstance().CfgUser.loadCurrentUser(userLogin.StrLogin))
                    {
                        userLogin.StrFirstName = DmConfiguration.getInstance().CfgUser.CurrentUser.StrFirstName;
                        userLogin.StrLastName = DmConfiguration.getInstance().CfgUser.CurrentUser.StrLastName;
                        userLogin.ERole = DmConfiguration.getInstance().CfgUser.CurrentUser.ERole;
                    }
                    else
                    {
                        // A valid user without a profile directory gets one created, and the
                        // profile is loaded again. The result of this second load is not checked
                        // before CurrentUser is read.
                        DmConfiguration.getInstance().CreateUserDirectory(userLogin.StrLogin);
                        DmConfiguration.getInstance().CfgUser.loadCurrentUser(userLogin.StrLogin);
                        userLogin.StrFirstName = DmConfiguration.getInstance().CfgUser.CurrentUser.StrFirstName;
                        userLogin.StrLastName = DmConfiguration.getInstance().CfgUser.CurrentUser.StrLastName;
                        userLogin.ERole = DmConfiguration.getInstance().CfgUser.CurrentUser.ERole;
                    }
                    cleanLoginInformations();
                    evUserSignIn?.Invoke(this, userLogin);
                }
                else
                {
                    // The error stays visible until cleanLoginInformations runs, through a
                    // successful login or the back button.
                    lblError.Visibility = Visibility.Visible;
                }

            }
        }

        private void BtnBack_evCircleButtonClick(object sender)
        {
            cleanLoginInformations();
            // No credentials are checked here. Listeners receive whichever user the configuration
            // currently holds.
            evUserSignIn?.Invoke(this, DmConfiguration.getInstance().CfgUser.CurrentUser);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The enrollment wizard is opened modally with no owner window.
            WizardFactory.getInstance().getUserEnrollment(null).ShowDialog();
        }

    }
}
