/*
 * A dialog page for editing an NFC password and its PACK value. Both text fields share one change
 * handler, so editing either field reruns checkValidity. That check tests each field against
 * NfcSecureElementRules, marks each field valid or invalid, and rebuilds the error text with one
 * localized line for each failing field. getValues validates again and builds an NfcSecurityInfos
 * only when both fields pass. setValues fills the fields from such an object, and onNotifyUpdate
 * passes its target on to evObjectUpdated subscribers.
 */
using SyvoMex.Interfaces;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Interaction logic for NfcPassword.xaml
    /// </summary>
    public partial class NfcPassword : System.Windows.Controls.UserControl, IUserControlBase, IDialogInterface
    {
        public NfcPassword()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        #region public methods
        public void initializeInternalComponents()
        {
            // One handler for both fields means any edit revalidates the password and the pack
            // together, not just the field that changed.
            this.ltbPassword.evTextChanged += this.Ltb_evTextChanged;
            this.ltbPack.evTextChanged += this.Ltb_evTextChanged;
            this.ltbPassword.setColumValidityVisible(true);
            this.ltbPack.setColumValidityVisible(true);
            // Start with no error text until the first validation runs.
            this.tbErrorDisplay.Text = string.Empty;
        }

        public void localizeComponents()
        {
            this.ltbPassword.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcPassword_password"));
            this.ltbPack.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcPassword_pack"));
        }
        #endregion

        #region IDialogInterface Implementation
        /// <summary>
        /// To check validity of components of this dialog
        /// </summary>
        public bool checkValidity()
        {
            // Each rule returns a bool for the current text of its field, and these flags drive
            // both the field markers and the messages below.
            bool bValidPassword = JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecureElementRules.matchRulesPassword(this.ltbPassword.getValue());
            bool bValidPack = JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecureElementRules.matchRulesPack(this.ltbPack.getValue());

            this.ltbPassword.setValidationState(bValidPassword);
            this.ltbPack.setValidationState(bValidPack);

            // The text is cleared before messages are appended, so messages from earlier runs do
            // not build up; with both fields invalid, the result is two lines, each ending in a
            // carriage return and line feed.
            this.tbErrorDisplay.Text = string.Empty;

            if(!bValidPassword)
                this.tbErrorDisplay.Text += string.Format("{0}\r\n",
                    LibLocalization.getInstance().TranslationDictionnary.get("UcNfcPassword_error_password"));

            if (!bValidPack)
                this.tbErrorDisplay.Text += string.Format("{0}\r\n",
                    LibLocalization.getInstance().TranslationDictionnary.get("UcNfcPassword_error_pack"));

            return bValidPassword && bValidPack;
        }

        /// <summary>
        /// To retrieve Objects shown in this dialog
        /// </summary>
        /// <returns>Security infos object or null</returns>
        public object getValues()
        {
            // An invalid form yields null rather than a partial object, so callers must check for
            // null; this call also refreshes the error display.
            if (!this.checkValidity())
                return null;

            return new JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecurityInfos(
                )
            {
                sPassword = this.ltbPassword.getValue(), sPack = this.ltbPack.getValue()
            };
        }

        /// <summary>
        /// To initialize object shown in this dialog with given objects
        /// </summary>
        /// <param name="values">Object(s) to set</param>
        public void setValues(object values)
        {
            // Anything that is not an NfcSecurityInfos, including null, leaves both fields
            // unchanged.
            if (values is JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecurityInfos)
            {
                JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecurityInfos
                    privateData = values as JalnotorTagClassLibrary.JalnotorTags.Nfc.NfcSecurityInfos;

                this.ltbPassword.setValue(privateData.sPassword);
                this.ltbPack.setValue(privateData.sPack);
            }
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;
        public void onNotifyUpdate(object target)
        {
            // Raised only when this method is called, and only if there are subscribers.
            this.evObjectUpdated?.Invoke(this, target);
        }

        #endregion

        #region events
        private void Ltb_evTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // The validity result is discarded here; only the field markers and the error text are
            // updated.
            this.checkValidity();
        }
        #endregion
    }
}
