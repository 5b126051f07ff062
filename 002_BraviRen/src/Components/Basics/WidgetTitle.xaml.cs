using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Title bar of a widget: pictogram, title, optional subtitle and an unpin button that
    /// raises evUnpin.
    /// </summary>
    public partial class WidgetTitle : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Raised when the unpin button is clicked, with this title as sender.
        /// </summary>
        public event UnpinComponentEventHandler evUnpin;

        public WidgetTitle()
        {
            InitializeComponent();
            initializeInternalComponents();
            // Localization runs after initialization because it sets the tooltips on the button
            // set up there.
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            picto.setPictoSize(40);
            btnUnpin.setPictogram(SegeoPictogram.Unpin);
            btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            // The default theme applies until a caller passes another.
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // This sets the locale of the shared dictionary, which also affects every later lookup
            // outside this control.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        public void setTitle(string strTitle)
        {
            tbTitle.Text = strTitle;
        }

        public string getTitle()
        {
            return tbTitle.Text;
        }

        /// <summary>
        /// An empty subtitle hides its line.
        /// </summary>
        public void setSubtitle(string strSubtitle)
        {
            tbSubtitle.Text = strSubtitle;
            // A null subtitle hides the line too.
            tbSubtitle.Visibility = string.IsNullOrEmpty(strSubtitle) ? Visibility.Collapsed : Visibility.Visible;
        }

        public void setPictogram(SegeoPictogram picto)
        {
            this.picto.setPictogram(picto);
        }

        public void setUnpinButtonVisible(bool bVisible)
        {
            // Collapsed frees the button's layout space, not just its pixels.
            btnUnpin.Visibility = bVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the theme's main part is used.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbSubtitle.Foreground = ColorAdapter.getBrush(uitheme.text_subtitle);
            picto.updateUserTheme(uitheme);
            btnUnpin.updateUserTheme(uitheme);
        }

        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // The sender is this title, not the button.
            evUnpin?.Invoke(this);
        }
    }
}
