using System;
using System.Windows;
using System.Windows.Controls;

using SyvoMex.Model.Themes;

namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Modal window telling the user a title and a message, closed by its button. Used as:
    /// using (window) { setTitle(...); setMessage(...); notifyUser(); }.
    /// </summary>
    public class NotificationWindow : Window, IDisposable
    {
        private readonly EnuNotificationLevel m_eLevel;
        private readonly TextBlock m_tbTitle = new TextBlock();
        private readonly TextBlock m_tbMessage = new TextBlock();
        private readonly Button m_btnClose = new Button();

        public NotificationWindow(EnuNotificationLevel level)
        {
            m_eLevel = level;

            UITheme theme = new UserTheme().main;
            this.Width = 400;
            // The width stays at 400 and the height follows the content, so a long wrapped message
            // makes the window taller rather than being cut off.
            this.SizeToContent = SizeToContent.Height;
            this.ResizeMode = ResizeMode.NoResize;
            // The window is centred on its owner only if a caller sets Owner before notifyUser;
            // this class sets none.
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;
            this.Background = theme.background.getBrush();

            m_tbTitle.FontSize = 16;
            m_tbTitle.FontWeight = FontWeights.Bold;
            m_tbTitle.Margin = new Thickness(10);
            m_tbTitle.TextWrapping = TextWrapping.Wrap;
            m_tbTitle.Foreground = theme.text_main.getBrush();

            m_tbMessage.Margin = new Thickness(10);
            m_tbMessage.TextWrapping = TextWrapping.Wrap;
            // Only the Error level takes the error colour; every other level shows the message in
            // the main text colour.
            m_tbMessage.Foreground = (m_eLevel.Equals(EnuNotificationLevel.Error) ? theme.level_error : theme.text_main).getBrush();

            m_btnClose.Content = "OK";
            m_btnClose.Width = 80;
            m_btnClose.Margin = new Thickness(10);
            m_btnClose.HorizontalAlignment = HorizontalAlignment.Right;
            // As the default button it is clicked by Enter, which closes the window through the
            // handler below.
            m_btnClose.IsDefault = true;
            m_btnClose.Click += (sender, e) => this.Close();

            StackPanel panel = new StackPanel();
            panel.Children.Add(m_tbTitle);
            panel.Children.Add(m_tbMessage);
            panel.Children.Add(m_btnClose);
            this.Content = panel;
        }

        public void setTitle(string strTitle)
        {
            // The same text fills both the window caption and the bold header line.
            this.Title = strTitle;
            m_tbTitle.Text = strTitle;
        }

        public void setMessage(string strMessage)
        {
            m_tbMessage.Text = strMessage;
        }

        /// <summary>
        /// Shows the window and waits until the user closes it
        /// </summary>
        public void notifyUser()
        {
            // This blocks until the window closes. A WPF window cannot be shown again once closed,
            // so each instance notifies only once.
            this.ShowDialog();
        }

        /// <summary>
        /// Closes the window if it is still open
        /// </summary>
        public void Dispose()
        {
            // After notifyUser returns, the window is already closed and hidden, so this only
            // closes a window still open, for example if leaving the using block early.
            if (this.IsVisible)
                this.Close();
        }
    }
}
