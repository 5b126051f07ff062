/*
 * Placeholder panel shown when a hardware page has nothing to display: three text lines tell the
 * user what to do, the first naming the page kind through a translated label, and all text and
 * pictograms take their colors from the user theme. Both constructors apply the stored theme
 * before localizing the text.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Interaction logic for UcEmptyController.xaml
    /// </summary>
    public partial class UcEmptyController : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Translated page-kind label put into the first text line; it stays empty when the
        /// parameterless constructor is used.
        /// </summary>
        private String m_strTranslatedName = String.Empty;
        public UcEmptyController()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }
        /// <summary>
        /// The label must be set before localizeComponents, which formats it in lower case into
        /// lblInformationMain.
        /// </summary>
        public UcEmptyController(EnuGuiAllowedFunction e)
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.m_strTranslatedName=
                ConfigurationKeys.getTranslatedLabelEnu(e);
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            this.lblInformationMain.Text = String.Format(LanlaDor.Properties.Resources.UcEmptyController_lblInformationMain, m_strTranslatedName.ToLower());
            this.lblInformationPlay.Text = LanlaDor.Properties.Resources.UcEmptyController_lblInformationPlay;
            this.lblInformationFav.Text = LanlaDor.Properties.Resources.UcEmptyController_lblInformationFav;
        }

        /// <summary>
        /// Only the component part of the user theme is applied.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Background and border take the same color, and every text and pictogram label uses
        /// text_main.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            bakcground.Background = ColorAdapter.getBrush(uitheme.background_empty_components);
            bakcground.BorderBrush = ColorAdapter.getBrush(uitheme.background_empty_components);
            lblInformationMain.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblInformationPlay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblInformationFav.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblPictoInformation.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblPictoPlay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblPictoFavorites.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
