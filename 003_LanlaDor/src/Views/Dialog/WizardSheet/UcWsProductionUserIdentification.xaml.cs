/*
 * Collects a login and password and decides whether the wizard may continue to
 * UcWsProductionTagInformations. On sign-in the credentials are first checked against the
 * configured administrator, then against the regular user check. A valid regular user must also
 * have a profile whose role is Administrator or Supervisor; every other outcome shows an error
 * label instead. getResult rebuilds the user from the current field values: it looks up the
 * profile by login and, when there is none but the admin check passes, builds an Administrator
 * user.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Tools;
using SyvoMex.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using SyvoMex.Model.Users;
using LanlaDor.Properties;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsProductionUserIdentification.xaml
    /// </summary>
    public partial class UcWsProductionUserIdentification : UserControl, IWizardBase, IUserControlBase, IUserTheme
    {
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        private Window m_owner;

        public UcWsProductionUserIdentification(Window parent = null)
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            m_owner = parent;
        }

        public void initializeInternalComponents()
        {
            this.phLogin.setPadding(new Thickness(5, 5, 5, 5));
            this.phPassword.setPadding(new Thickness(5, 5, 5, 5));
            this.btnSignIn.setDefault(true);
            this.btnSignIn.evClick += BtnSignIn_evClick;
            this.btnCancelFunction.evClick += BtnCancelFunction_evClick;
            // Applies the configured user theme to the labels and the child controls at
            // construction.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            btnCancelFunction.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnCancelFunction);
            phLogin.setPlaceholderValue(LanlaDor.Properties.Resources.UcUserLogin_phLogin);
            phPassword.setPlaceholderValue(LanlaDor.Properties.Resources.UcUserLogin_phPassword);
            btnSignIn.setButtonText(LanlaDor.Properties.Resources.UcUserLogin_btnConnection);
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            ellipsePicto.Stroke = ColorAdapter.getBrush(uitheme.text_main);
            lblUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblSubtitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            phLogin.updateUserTheme(uitheme);
            phPassword.updateUserTheme(uitheme);
            btnSignIn.updateUserTheme(uitheme);
            btnCancelFunction.updateUserTheme(uitheme);
        }

        public object getResult() 
        {   
            // The profile is looked up by login alone; null means no profile exists for that
            // login.
            ExtendedUser oUser = UsersToolbox.getUserProfile(phLogin.getValue());

            //If it is an administrator, it is not in the meteor DB (hardcoded)
            if(oUser == null && DmConfiguration.getInstance().isAdmin(phLogin.getValue(), phPassword.getPassword()))
            {
                // With no stored profile, an admin login yields a new ExtendedUser that carries
                // the typed login and password and has the Administrator role.
                oUser = new ExtendedUser();
                oUser.StrLogin = phLogin.getValue();
                oUser.StrUserPassword = phPassword.getPassword();
                oUser.ERole = SyvoMex.Model.Users.EnuUserType.Administrator;
            }

            // Null when the login has no profile and does not pass the admin check.
            return oUser;
        }

        public void start(object o) 
        {
            // Hides any error left from an earlier attempt, so a returning visit starts without
            // the last message.
            lblError.Visibility = Visibility.Hidden;
        }

        public void release() 
        {
        }

        #region EVENT
        private void BtnSignIn_evClick(object sender)
        {
            //Connection automatique si c'est l'administrateur
            UserBase oUser = new UserBase();
            // The UserBase only carries the typed values into isValidUser and the profile lookup.
            oUser.StrLogin = phLogin.getValue();
            oUser.StrUserPassword = phPassword.getPassword();

            // The admin check runs first and skips the role check, so the configured administrator
            // passes without a stored profile.
            if (DmConfiguration.getInstance().isAdmin(phLogin.getValue(), phPassword.getPassword()))
            {
                this.evNextStep?.Invoke(this, typeof(UcWsProductionTagInformations));
            }
            else if (DmConfiguration.getInstance().isValidUser(oUser.StrLogin, oUser.StrUserPassword))
            {
                // A second lookup by login is needed because passing isValidUser says nothing
                // about the user's role.
                ExtendedUser oExtUser = UsersToolbox.getUserProfile(oUser.StrLogin);

                //2 erreurs possibles:
                if (oExtUser == null)
                {
                    // Valid credentials with no profile get the same InvalidLogin message as a
                    // failed credential check.
                    lblError.Visibility = Visibility.Visible;
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionUserIdentification_BtnSignIn_InvalidLogin;
                }
                else if (oExtUser.ERole.Equals(EnuUserType.Administrator) || (oExtUser.ERole.Equals(EnuUserType.Supervisor)))
                {
                    // Only Administrator and Supervisor profiles may continue; a valid user with
                    // any other role falls to the InvalidUser message.
                    evNextStep?.Invoke(this, typeof(UcWsProductionTagInformations));
                }
                else
                {
                    lblError.Visibility = Visibility.Visible;
                    lblError.Content = LanlaDor.Properties.Resources.UcWsProductionUserIdentification_BtnSignIn_InvalidUser;
                }
            }
            else
            {
                // Credentials that fail both the admin check and the user check end here.
                lblError.Visibility = Visibility.Visible;
                lblError.Content = LanlaDor.Properties.Resources.UcWsProductionUserIdentification_BtnSignIn_InvalidLogin;
            }
        }

        private void BtnCancelFunction_evClick(object sender)
        {
            // Cancellation goes to the wizard host; nothing is reset locally.
            this.evCancellation?.Invoke(this);
        }
        #endregion EVENT

    }
}
