/*
 * Shows a parameter's name, description and constraints in a themed panel. On construction the
 * XAML is loaded, then the two caption blocks are filled from the localization dictionary in the
 * current thread's culture. Callers then push values through updateInformations and colours
 * through updateUserTheme, which uses the main part of a UserTheme.
 */
#region

using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

#endregion


namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour ParameterInformations.xaml
    /// </summary>
    public partial class ParameterInformations : UserControl, IUserControlBase, IUserTheme
    {

        #region Constructor

        public ParameterInformations()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        /// <summary>
        /// initialize the contents of the components
        /// </summary>
        public void initializeInternalComponents()
        {

        }

        /// <summary>
        /// Localize all text contents of the component
        /// </summary>
        public void localizeComponents()
        {
            // The dictionary's locale is set from the culture name, for example "fr-FR", before
            // any lookup, so both captions below come out in that culture.
            String szCulture = Thread.CurrentThread.CurrentCulture.Name;
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(szCulture);

            // Only the static captions are localized; the tbDisplay blocks hold caller data and
            // are left to updateInformations.
            tbMainDescription.Text = LibLocalization.getInstance().TranslationDictionnary.get("ParameterInformations_tbMainDescription");
            tbParameterConstraint.Text = LibLocalization.getInstance().TranslationDictionnary.get("ParameterInformations_tbParameterConstraint");
        }

        /// <summary>
        /// update user theme on components
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// update color theme
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            // All text blocks and the three separator rectangles share text_main, so one theme
            // colour drives every foreground element against the background brush.
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            tbDisplayMainDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbDisplayParameterConstraint.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbMainDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbParameterConstraint.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbParamName.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            rectSep01.Fill = ColorAdapter.getBrush(uitheme.text_main);
            rectSep02.Fill = ColorAdapter.getBrush(uitheme.text_main);
            rectSep03.Fill = ColorAdapter.getBrush(uitheme.text_main);
        }

        /// <summary>
        /// update informations on display
        /// </summary>
        public void updateInformations(String name, String mainDescription, String constraints)
        {
            // Values are shown exactly as passed, with no translation or formatting, and each call
            // replaces what the previous one set.
            tbParamName.Text = name;
            tbDisplayMainDescription.Text = mainDescription;
            tbDisplayParameterConstraint.Text = constraints;
        }
    }
}
