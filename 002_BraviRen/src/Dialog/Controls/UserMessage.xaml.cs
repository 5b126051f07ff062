/*
 * Shows a caller-supplied message next to an icon, coloured from a theme, and serves as dialog
 * content whose value is always true. The constructor builds the XAML tree, applies a default
 * UserTheme, then runs an empty localization step, so callers supply the text afterwards through
 * setUserMessage.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour UserMessage.xaml
    /// </summary>
    public partial class UserMessage : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public UserMessage()
        {
            // Must run first: tbUserDisplayMessage and picto exist only after it, and the theme
            // step writes to them.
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

            // Do nothing, no internal translation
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

        /// <summary>
        /// The target argument is ignored; handlers receive this control and true, and nothing
        /// happens without subscribers.
        /// </summary>
        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, getValues());
        }
    }
}
