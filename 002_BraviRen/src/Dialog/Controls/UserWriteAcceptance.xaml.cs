/*
 * Shows a fixed localized message next to an icon, coloured from a theme. Unlike the two message
 * controls above, it has no dialog value, event or setter: the constructor builds the XAML tree,
 * applies a default UserTheme, and writes the translated text straight into tbUserDisplayMessage.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour UserWriteAcceptance.xaml
    /// </summary>
    public partial class UserWriteAcceptance : UserControl, IUserControlBase, IUserTheme
    {
        public UserWriteAcceptance()
        {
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
            // Sets the shared dictionary's locale to the current thread culture before the lookup,
            // so the key resolves for that culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            tbUserDisplayMessage.Text = LibLocalization.getInstance().TranslationDictionnary.get("UserWriteAcceptance_UserMessage");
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
    }
}
