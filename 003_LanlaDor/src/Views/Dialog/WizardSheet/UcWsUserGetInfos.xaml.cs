/*
 * A wizard step that edits a user's role, first name and last name, then saves them. start fills
 * the three fields from an ExtendedUser and keeps a copy of it, taking the password from the
 * keystore when the copy's password is empty. getResult writes the field values back onto that
 * copy and returns it. The action button updates the user through UsersToolbox and serializes the
 * profile. For the session's own user it also serializes the session settings. Only if every save
 * succeeded does it refresh the trusted user and raise evFinish. The entry controls are created in
 * code and stacked into the XAML panel.
 */
using SyvoMex.Model.Users;
using SyvoMex.Model.Themes;
using SyvoMex.Crypto;
using LanlaDor.Configuration;
using LanlaDor.Tools;
using BraviRen.Components.Basics;
using BraviRen.Tools;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsUserGetInfos.xaml
    /// </summary>
    public partial class UcWsUserGetInfos : System.Windows.Controls.UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IWizardBase
    {
        #region private attributes

        // GUI
        private LabelizedCombobox m_cbbRoles = new LabelizedCombobox();
        private LabelizedTextbox m_firstName = new LabelizedTextbox();
        private LabelizedTextbox m_lastName = new LabelizedTextbox();

        // Result
        private ExtendedUser currentUser = new SyvoMex.Model.Users.ExtendedUser();

        #endregion

        #region constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public UcWsUserGetInfos()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region IUserControlBase

        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        public void initializeInternalComponents()
        {
            this.m_cbbRoles.Margin = new System.Windows.Thickness(5);
            this.m_firstName.Margin = new System.Windows.Thickness(5);
            this.m_lastName.Margin = new System.Windows.Thickness(5);

            // The role list is built from the role of the session's current user, not from the
            // user being edited.
            this.m_cbbRoles.addValues(UserRoles.getTranslatedRoles(DmConfiguration.getInstance().CfgUser.CurrentUser.ERole));
            this.stackedEntries.Children.Add(this.m_cbbRoles);
            this.stackedEntries.Children.Add(this.m_firstName);
            this.stackedEntries.Children.Add(this.m_lastName);

            this.btnActionFunction.evClick += BtnActionFunction_evClick;

            // set default user theme
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.m_cbbRoles.setDisplayLabel(LanlaDor.Properties.Resources.UcWsUserGetInfos_cbbRole_displayLabel);
            this.m_firstName.setDisplayLabel(LanlaDor.Properties.Resources.UcWsUserGetInfos_m_firstName_displayLabel);
            this.m_lastName.setDisplayLabel(LanlaDor.Properties.Resources.UcWsUserGetInfos_m_lastName_displayLabel);
            this.btnActionFunction.setButtonText(LanlaDor.Properties.Resources.UcWsUserGetInfos_btnAction_Next);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            this.m_cbbRoles.updateUserTheme(uitheme);
            this.m_firstName.updateUserTheme(uitheme);
            this.m_lastName.updateUserTheme(uitheme);
        }

        public object getResult()
        {
            // The combobox holds translated text, so the selection is mapped back to a role. Each
            // call overwrites these fields on currentUser and returns that same object, not a new
            // one.
            this.currentUser.ERole = UserRoles.getRole(this.m_cbbRoles.getSelectedValue());
            this.currentUser.StrFirstName = this.m_firstName.getValue();
            this.currentUser.StrLastName = this.m_lastName.getValue();
            return this.currentUser;
        }

        public void start(object o)
        {
            // For any other argument, including null, the fields stay blank and currentUser stays
            // the empty user from the field initializer.
            if (o is ExtendedUser)
            {
                ExtendedUser u = o as ExtendedUser;

                // The role is turned into its translated string because the combobox selects by
                // displayed text.
                this.m_cbbRoles.setSelectedValue(UserRoles.getTranslatedString(u.ERole));
                this.m_firstName.setValue(u.StrFirstName);
                this.m_lastName.setValue(u.StrLastName);

                // do not erase object password
                this.currentUser.clone(u);
                // When the password is empty, it is read from the user keystore by login.
                // StrUserPassword must not be null here, since Equals is called on it.
                if (this.currentUser.StrUserPassword.Equals(""))
                {
                    this.currentUser.StrUserPassword = Keystore.getPassword(DmConfiguration.getInstance().getUserKeystore(), this.currentUser.StrLogin);
                }
            }
        }

        public void release()
        {
        }

        #endregion

        /// <summary>
        /// Save the user informations and settings, then finish the wizard
        /// </summary>
        /// <param name="sender"></param>
        private void BtnActionFunction_evClick(object sender)
        {
            // connect result
            bool bAllRight = UsersToolbox.updateUser(this.getResult() as ExtendedUser);
            // &= keeps bAllRight false once any step fails, yet the later saves still run. The
            // path is the users folder, then the login, then "/" and the file name, with no
            // separator added before the login, so StrUsersFolder must end with one.
            bAllRight &= this.currentUser.serialize(DmConfiguration.getInstance().StrUsersFolder + this.currentUser.StrLogin + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG);
            // The current session's settings are saved only when the edited user is the session's
            // user.
            if (this.currentUser.StrLogin == DmConfiguration.getInstance().CfgUser.CurrentUser.StrLogin)
            {
                bAllRight &= DmConfiguration.getInstance().CfgUser.CurrentSettings.serialize(DmConfiguration.getInstance().StrUsersFolder + this.currentUser.StrLogin + "/" + ConfigurationUser.FILE_USER_SETTINGS_CONFIGURATION);
            }
            // If any save failed, nothing else happens here and the wizard stays on this step.
            if (bAllRight)
            {
                DmConfiguration.getInstance().updateTrustedUser();
                this.evFinish?.Invoke(this, null);
            }
        }
    }
}
