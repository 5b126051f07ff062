/*
 * Asks the user for a free-text reason before production is unlocked. getValues returns the typed
 * text only when checkEntry finds it non-empty. Otherwise a localized error is shown and null is
 * returned. onNotifyUpdate ignores its argument and sends listeners that same result.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcProdUnlockReason.xaml
    /// </summary>
    public partial class UcProdUnlockReason : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region Constructeur & Initialisation

        public UcProdUnlockReason()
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
            // Clearing the error here means the control opens without an error message.
            setDisplaytext(Properties.Resources.UcProdUnlockReason_user_message);
            setErrorMessage(string.Empty);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbDisplayUserText.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblErrorDisplay.Foreground = ColorAdapter.getBrush(uitheme.level_error);
        }

        #endregion

        #region Methodes Publiques

        public void setDisplaytext(string displayMessage)
        {
            this.tbDisplayUserText.Text = displayMessage;
        }

        public void setErrorMessage(string errorMessage)
        {
            lblErrorDisplay.Content = errorMessage;
        }

        public bool checkEntry()
        {
            // Only an exactly empty text fails, so spaces or a line break count as a reason.
            if(rtbUserReason.Text.Equals(string.Empty))
            {
                setErrorMessage(Properties.Resources.UcProdUnlockReason_error_message);
                return false;
            }
            // Clears an error left from an earlier failed attempt.
            setErrorMessage(string.Empty);
            return true;
        }

        public object getValues()
        {
            if(checkEntry())
            {
                return rtbUserReason.Text;
            }
            return null;
        }

        public void setValues(object values)
        {
            return;
        }

        #endregion

        #region Methodes Privées

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public void onNotifyUpdate(object target)
        {
            // Goes through getValues, so raising the event also validates and may show the error,
            // and listeners receive null when the reason is empty.
            evObjectUpdated?.Invoke(this, getValues());
        }

        #endregion
    }
}
