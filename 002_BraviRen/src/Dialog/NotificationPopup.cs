using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using BraviRen.Tools;

using SyvoMex.Model.Themes;

namespace BraviRen.Dialog
{
    /// <summary>
    /// Short message shown to the user in a small window at the bottom right of the screen,
    /// which closes by itself after a few seconds, or when the popup is disposed before it was
    /// shown. Used as: using (popup) { setMessage(...); notifyUser(); }.
    /// </summary>
    public class NotificationPopup : IDisposable
    {
        private const int I_DISPLAY_SECONDS = 3;
        private const double D_WIDTH = 320;
        private const double D_HEIGHT = 90;
        private const double D_MARGIN = 10;

        private readonly EnuPopupNotificationLevel m_eLevel;
        private string m_strMessage = string.Empty;
        private Window m_window;
        private bool m_bShown = false;

        public NotificationPopup(EnuPopupNotificationLevel level)
        {
            m_eLevel = level;
        }

        public void setMessage(string strMessage)
        {
            m_strMessage = strMessage;
        }

        public EnuPopupNotificationLevel getLevel()
        {
            return m_eLevel;
        }

        /// <summary>
        /// Shows the message without blocking the caller; the window closes itself after
        /// I_DISPLAY_SECONDS.
        /// </summary>
        public void notifyUser()
        {
            UITheme theme = new UserTheme().main;
            TextBlock text = new TextBlock
            {
                Text = m_strMessage,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(D_MARGIN),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = ColorAdapter.getBrush(m_eLevel.Equals(EnuPopupNotificationLevel.Information) ? theme.text_main : theme.level_error),
            };

            m_window = new Window
            {
                Content = text,
                Width = D_WIDTH,
                Height = D_HEIGHT,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Background = ColorAdapter.getBrush(theme.background),
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = SystemParameters.WorkArea.Right - D_WIDTH - D_MARGIN,
                Top = SystemParameters.WorkArea.Bottom - D_HEIGHT - D_MARGIN,
            };

            Window shown = m_window;
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(I_DISPLAY_SECONDS) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                shown.Close();
            };
            m_window.Show();
            m_bShown = true;
            timer.Start();
        }

        /// <summary>
        /// A popup already shown stays until its timer closes it; one never shown is dropped.
        /// </summary>
        public void Dispose()
        {
            if (m_window != null && !m_bShown)
            {
                m_window.Close();
            }
            m_window = null;
        }
    }
}
