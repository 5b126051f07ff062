/*
 * Edits an NFC password and pack pair. Every text change in either field reruns checkValidity.
 * That check tests both values against NfcSecureElementRules, marks each field valid or invalid,
 * and writes one error line per failing field. getValues repeats the check and returns a new
 * NfcSecurityInfos only when both values pass, otherwise null. setValues loads an existing
 * NfcSecurityInfos without validating it.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcNfcPassword.xaml
    /// </summary>
    public partial class UcNfcPassword : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region Constructeur & Initialisation

        public UcNfcPassword()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }

        #endregion

        #region MyRegion

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public void initializeInternalComponents()
        {
            // Both fields share one handler, so editing either one revalidates both.
            ltbPassword.evTextChanged += Ltb_evTextChanged;
            ltbPack.evTextChanged += Ltb_evTextChanged;

            ltbPassword.setColumValidityVisible(true);
            ltbPack.setColumValidityVisible(true);

            tbErrorDisplay.Text = string.Empty;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            ltbPassword.setDisplayLabel(Properties.Resources.UcNfcPassword_password);
            ltbPack.setDisplayLabel(Properties.Resources.UcNfcPassword_pack);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            ltbPassword.updateUserTheme(uitheme);
            ltbPack.updateUserTheme(uitheme);

            tbErrorDisplay.Foreground = ColorAdapter.getBrush(uitheme.level_error);
        }

        /// <summary>
        /// Both rules are evaluated on every call, so each field gets its own state and message
        /// even when the other one fails.
        /// </summary>
        public bool checkValidity()
        {
            bool lb_passwordCheck = NfcSecureElementRules.matchRulesPassword(ltbPassword.getValue());
            bool lb_packCheck = NfcSecureElementRules.matchRulesPack(ltbPack.getValue());

            ltbPassword.setValidationState(lb_passwordCheck);
            ltbPack.setValidationState(lb_packCheck);

            // The text is cleared before appending, so it lists only current failures, each ending
            // in CRLF. When both fail, password and pack errors appear on two lines in that order.
            tbErrorDisplay.Text= string.Empty;
            if(!lb_passwordCheck) tbErrorDisplay.Text += string.Format("{0}\r\n", Properties.Resources.UcNfcPassword_error_password);
            if (!lb_packCheck) tbErrorDisplay.Text += string.Format("{0}\r\n", Properties.Resources.UcNfcPassword_error_pack);

            // Both checks are already computed, so the non-short-circuit & gives true only when
            // both pass.
            return (lb_passwordCheck & lb_packCheck);
        }
        #endregion

        #region Méthodes Privées 

        public object getValues()
        {
            if (!checkValidity())
            {
                return null;
            }

            // The values are reread from the fields after the check that just passed.
            return new NfcSecurityInfos() { sPassword = ltbPassword.getValue(), sPack = ltbPack.getValue() };
        }

        public void setValues(object values)
        {
            // The type test also rejects null, leaving the fields as they were.
            if(values is NfcSecurityInfos)
            {
                NfcSecurityInfos sInfos = values as NfcSecurityInfos;
                ltbPassword.setValue(sInfos.sPassword);
                ltbPack.setValue(sInfos.sPack);
            }
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        private void Ltb_evTextChanged(object sender, TextChangedEventArgs e)
        {
            checkValidity();
        }


        #endregion
    }
}
