/*
 * Dialog sheet that asks for a password: it shows a localized prompt, which setDisplayText can
 * replace, above a password box whose content getValues returns as a string. Values passed to
 * setValues are not stored, and onNotifyUpdate forwards its own argument to listeners rather than
 * the password.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for UcAskUserPassword.xaml
    /// </summary>
    public partial class UcAskUserPassword : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region EVENT REGION

        public event NotifyObjectUpdatedEventHandler? evObjectUpdated;

        #endregion

        #region INITIALIZATION REGION

        public UcAskUserPassword()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }


        public void initializeInternalComponents()
        {
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }


        public void localizeComponents()
        {
            this.tbQuestion.Text = Properties.Resources.UcAskUserPassword_tbQuestionPassword;
        }


        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }


        public void updateUserTheme(UITheme uitheme)
        {
            this.tbQuestion.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion

        #region PUBLIC REGION

        public void setDisplayText(string message)
        {
            // A null or empty message keeps the current prompt, so callers can pass an optional
            // text without blanking the localized default.
            if (message != null && !message.Equals(string.Empty))
            {
                this.tbQuestion.Text = message;
            }
        }


        #endregion


        public object getValues()
        {
            // Read on each call, so it reflects whatever the user has typed at that moment.
            return this.passwordBox.Password;
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        public void setValues(object values)
        {

        }
    }
}
