/*
 * A WPF control that shows a tag-read error message beside an icon. The constructor loads the
 * XAML, then fills the message from the localization dictionary for the current thread culture.
 * Callers can replace the text with their own message and recolour the control from a theme.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;

namespace BraviRen.Components.Hardware.Configuration {
    /// <summary>
    /// Interaction logic for TagReadError.xaml
    /// </summary>
    public partial class TagReadError : UserControl, IUserControlBase, IUserTheme {

        public void initializeInternalComponents() {

        }

        public void localizeComponents() {
            // The locale is set from the current thread culture before the lookup, so the default
            // message follows the running culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.tbDisplayMessage.Text = LibLocalization.getInstance().TranslationDictionnary.get("TagReadError_Message");
        }

        public void updateErrorMessage(string errorMessage) {
            // Overwrites the localized default text; calling localizeComponents again restores it.
            this.tbDisplayMessage.Text = errorMessage;
        }

        public TagReadError() {
            InitializeComponent();
            initializeInternalComponents();
            // Must run after InitializeComponent, because that call creates tbDisplayMessage.
            localizeComponents();
        }

        public void updateUserTheme(UserTheme theme) {
            // Only the theme's component colours are applied.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme) {
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            // The message and the icon share the text_main colour.
            this.tbDisplayMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbDisplayIcon.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
