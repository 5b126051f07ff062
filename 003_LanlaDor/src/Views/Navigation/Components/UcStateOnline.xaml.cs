using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Online / offline state of a hardware or service: a coloured dot and its label.
    /// </summary>
    public partial class UcStateOnline : UserControl, IUserTheme
    {
        /// <summary>
        /// Offline until setOnlineState is called, so a new control shows the offline label on the
        /// error colour.
        /// </summary>
        private bool m_bOnline = false;

        /// <summary>
        /// Default theme, replaced in the constructor by the user's theme before anything is shown.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        public UcStateOnline()
        {
            InitializeComponent();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void setOnlineState(bool bOnline)
        {
            m_bOnline = bOnline;
            updateDisplay();
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Stored before refreshing, because updateDisplay reads its colours from
            // m_currentTheme.
            m_currentTheme = new UITheme(uitheme);
            updateDisplay();
        }

        private void updateDisplay()
        {
            // The label, its colour and the dot are always set together, so the dot (state_valid
            // online, state_error offline) never disagrees with the text.
            tbState.Text = m_bOnline ? Properties.Resources.UcStateOnline_Label_Online : Properties.Resources.UcStateOnline_Label_Offline;
            tbState.Foreground = ColorAdapter.getBrush(m_currentTheme.text_main);
            elState.Fill = ColorAdapter.getBrush(m_bOnline ? m_currentTheme.state_valid : m_currentTheme.state_error);
        }
    }
}
