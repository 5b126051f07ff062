/*
 * Shows a localized warning text next to an icon, coloured from a theme, and serves as dialog
 * content whose value is always true. Construction builds the XAML tree, applies a default
 * UserTheme, then loads the text for the current thread culture; a later setUserMessage call
 * replaces that text.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour UserWarningMessage.xaml
    /// </summary>
    public partial class UserWarningMessage : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public UserWarningMessage()
        {
            // Must precede the next two calls, which write to tbUserDisplayMessage and picto
            // created here.
            this.InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // Switches the dictionary from LibLocalization.getInstance() to the current culture
            // name, such as fr-FR, so the following get resolves in that locale; the change is
            // made on that shared instance, not kept local to this control.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            setUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UserWriteAcceptance_UserMessage"));
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbUserDisplayMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            picto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        public void setUserMessage(string message)
        {
            tbUserDisplayMessage.Text = message;
        }
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            return true;
        }

        public void setValues(object values)
        {
            // Not Used
        }

        public void onNotifyUpdate(object target)
        {
            // Handlers receive this control and true whatever target is passed.
            evObjectUpdated?.Invoke(this, getValues());
        }
    }
}
