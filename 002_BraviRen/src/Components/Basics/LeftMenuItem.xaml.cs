/*
 * A left-menu entry showing a pictogram, a name and a next-level label. Pressing its grid raises
 * evClick, and clicking the next-level label raises evClickNextLevel. A press also paints the
 * hover brush at once; a background worker then waits 100 ms and hands back the earlier
 * background, which the completion handler puts back, giving a short flash. Theme updates set the
 * background, all three label foregrounds and the hover brush, and shortDisplay switches the item
 * between its narrow and full widths.
 */
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Resizing;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Threading;
using BraviRen.Tools;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LeftMenuItem.xaml
    /// </summary>
    public partial class LeftMenuItem : UserControl, IUserTheme, IResizeApplication
    {
        public event ClickEventHandler evClick;
        public event ClickNextLevelEventHandler evClickNextLevel;

        /// <summary>
        /// Only carries the pre-press background through a 100 ms pause; RunWorkerCompleted is
        /// raised on the thread that started the worker, so setting Background there is allowed.
        /// </summary>
        private BackgroundWorker m_refresh = new BackgroundWorker();
        /// <summary>
        /// Default of semi-transparent white (alpha 125 of 255), replaced by the theme's
        /// hover_effect brush in updateUserTheme.
        /// </summary>
        private Brush hover = new SolidColorBrush(Color.FromArgb(125, 255, 255, 255));
        private string m_strAssociatedSection = ""; // key menu to section
        /// <summary>
        /// Remembered so that shortDisplay(false) brings the next-level label back to the last
        /// requested state instead of always showing it.
        /// </summary>
        private bool m_bNextMenuLevelVisible = true;

        public LeftMenuItem()
        {
            InitializeComponent();
            initializeWorker();

            // initialize color
            this.updateUserTheme(new UserTheme().menu);
        }

        public LeftMenuItem(SegeoPictogram _picto, string _strDisplayName, bool _bVisible)
        {
            InitializeComponent();
            setPicto(_picto);
            setName(_strDisplayName);
            this.setVisibleNextMenuLevel(_bVisible);
            initializeWorker();

            // initialize color
            this.updateUserTheme(new UserTheme().menu);
        }

        public void shortDisplay(bool bShortDisplayState)
        {
            // In the narrow state the width is pinned to the minimum and the name and next-level
            // labels collapse, leaving lblPicto as the only label shown.
            if (bShortDisplayState)
            {
                this.MinWidth = LeftMenu.LEFT_MENU_MIN_WITDTH;
                this.MaxWidth = LeftMenu.LEFT_MENU_MIN_WITDTH;
                this.Width = LeftMenu.LEFT_MENU_MIN_WITDTH;
                lblName.Visibility = Visibility.Collapsed;
                lblMenuNextLevel.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.MinWidth = LeftMenu.LEFT_MENU_MAX_WITDTH;
                this.MaxWidth = LeftMenu.LEFT_MENU_MAX_WITDTH;
                this.Width = LeftMenu.LEFT_MENU_MAX_WITDTH;
                lblName.Visibility = Visibility.Visible;
                // Hidden rather than Collapsed, so the label keeps its layout space even when it
                // is not shown.
                lblMenuNextLevel.Visibility = m_bNextMenuLevelVisible ? Visibility.Visible : Visibility.Hidden;
            }

            // The next-level column is 40 px in the full state and 0 px in the narrow state, so it
            // takes no room when narrowed.
            if (bShortDisplayState == false)
            {
                GridLength gl = new GridLength(40, GridUnitType.Pixel);
                colMenuLevel2.Width = gl;
            }
            else
            {
                GridLength gl = new GridLength(0, GridUnitType.Pixel);
                colMenuLevel2.Width = gl;
            }
        }

        /// <summary>
        /// Empty: the item ignores screen-size and font-coefficient changes.
        /// </summary>
        public void updateScreenSize(eApplicationSize appSize)
        {
        }

        public void updateFontCoefficient(double coefficient)
        {
        }

        public string getKey()
        {
            // The key is the shown name, so it follows the last setName; Content must hold a
            // string or null for this cast.
            return (string)lblName.Content;
        }

        /// <summary>
        /// Called once per constructor so each handler is attached exactly once.
        /// </summary>
        private void initializeWorker()
        {
            m_refresh.DoWork += M_refresh_DoWork;
            m_refresh.RunWorkerCompleted += M_refresh_RunWorkerCompleted;
        }

        public void setPicto(SegeoPictogram _picto)
        {
            lblPicto.Content = _picto.StrValue;
        }

        public void setName(String _strName)
        {
            lblName.Content = _strName;
        }

        public void setAssociatedSection(String _strAssociatedSection)
        {
            // Only stored here; the item itself never reads it apart from the getter.
            this.m_strAssociatedSection = _strAssociatedSection;
        }

        public String getAssociatedSection()
        {
            return m_strAssociatedSection;
        }

        public void setColor(Brush _brushColor)
        {
            this.lblName.Foreground = _brushColor;
            this.lblPicto.Foreground = _brushColor;
            this.lblMenuNextLevel.Foreground = _brushColor;
        }

        public void setVisibleNextMenuLevel(bool _bVisible)
        {
            m_bNextMenuLevelVisible = _bVisible;
            if (!_bVisible)
            {
                this.lblMenuNextLevel.Visibility = Visibility.Hidden;
            }
            else
            {
                this.lblMenuNextLevel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The null check lets the item be clicked with no subscribers.
        /// </summary>
        protected void onNotifyClickEvent()
        {
            if (null != evClick)
            {
                evClick(this);
            }
        }

        private void lbl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Background = hover;
        }

        private void lbl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clears to fully transparent, not back to the theme background.
            this.Background = new SolidColorBrush(Color.FromArgb(0,0,0,0));
        }

        private void gridMouseCatchMenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The background is captured before the hover paint so the restore returns to it. If a
            // second press comes while the worker is busy (say at 0 ms and 50 ms), no new restore
            // is queued, yet evClick still fires for both; the single restore near 100 ms brings
            // back the colour captured at the first press.
            Brush backgroundColor = this.Background;
            this.Background = hover;

            if (!m_refresh.IsBusy)
            {
                m_refresh.RunWorkerAsync(backgroundColor);
            }

            onNotifyClickEvent();
        }

        private void M_refresh_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sleeps on the worker thread, so the UI is not blocked during the flash.
            Thread.Sleep(100);
            e.Result = e.Argument;
        }

        private void M_refresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Background = (Brush)e.Result;
        }

        private void lblMenuNextLevel_Click(object sender, RoutedEventArgs e)
        {
            evClickNextLevel?.Invoke(this);
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.menu);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.Background = uitheme.background.getBrush();
            this.lblName.Foreground = uitheme.text_main.getBrush();
            this.lblPicto.Foreground = uitheme.text_main.getBrush();
            this.lblMenuNextLevel.Foreground = uitheme.text_main.getBrush();
            // The new hover brush takes effect at the next mouse enter or press.
            this.hover = uitheme.hover_effect.getBrush();
        }
    }
}
