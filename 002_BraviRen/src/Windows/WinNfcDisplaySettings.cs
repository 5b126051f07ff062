using System.Windows;

using BraviRen.Components.Hardware.Configuration;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Tools;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Windows
{
    /// <summary>
    /// Window in which the user edits how the NFC configuration entries are displayed, per
    /// technology, section and entry (UIWrapperManager).
    /// </summary>
    public class WinNfcDisplaySettings : Window, IUserTheme
    {
        private const int I_WIDTH = 900;
        private const int I_HEIGHT = 650;

        private readonly UIWrapperManager m_manager = new UIWrapperManager();

        public WinNfcDisplaySettings(Window parent = null)
        {
            Owner = parent;
            Width = I_WIDTH;
            Height = I_HEIGHT;
            Title = LibLocalization.getInstance().TranslationDictionnary.get("Nfc_Mapping_Display_Settings");
            m_manager.setOwner(this);
            Content = m_manager;
        }

        public bool update(NfcDisplaySettings settings)
        {
            return m_manager.update(settings);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// A null theme keeps the current colours.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            if (uitheme == null)
            {
                return;
            }
            Background = ColorAdapter.getBrush(uitheme.background);
            m_manager.updateUserTheme(uitheme);
        }
    }
}
