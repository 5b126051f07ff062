using System;

using BraviRen.Components.Basics;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of a new user: login, password and its confirmation. getValues gives
    /// Tuple&lt;login, password&gt; once the login is not empty and both passwords are the same
    /// and not empty; otherwise null, so the dialog stays open.
    /// </summary>
    public class CreateNewUser : GetEntry
    {
        private readonly LabelizedTextbox m_ltbLogin = new LabelizedTextbox();
        private readonly LabelizedPassword m_lpwPassword = new LabelizedPassword();
        private readonly LabelizedPassword m_lpwConfirmation = new LabelizedPassword();

        public CreateNewUser()
        {
            addEntry(m_ltbLogin);
            addEntry(m_lpwPassword);
            addEntry(m_lpwConfirmation);

            m_ltbLogin.setDisplayLabel(translate("NewUser_Login"));
            m_lpwPassword.setDisplayLabel(translate("NewUser_Password"));
            m_lpwConfirmation.setDisplayLabel(translate("NewUser_PasswordConfirmation"));
        }

        public override object getValues()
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
    }
}
