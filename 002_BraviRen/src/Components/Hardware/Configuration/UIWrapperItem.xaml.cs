/*
 * Shows one technology's settings as a vertical stack of collapsible sections and reads them back.
 * update clears the stack and builds, for each SectionSettings, an ExpanderContainer wrapping a
 * UIWrapperItemSection, styled with the last stored theme. get walks the same stack in order and
 * collects each section's values, together with the technology key and override flag kept from
 * update. Theme changes restyle existing themed children and are remembered for sections built
 * later.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;

#endregion

namespace BraviRen.Components.Hardware.Configuration
{
    public partial class UIWrapperItem : UserControl, IUserTheme, IUserControlBase
    {
        private bool m_bOverrideJalnotorSection;
        /// <summary>
        /// Fallback theme for sections built before any theme update; the constructor replaces it
        /// through updateUserTheme.
        /// </summary>
        private UITheme m_currentUiTheme = new UserTheme().main;
        private string m_keyTechnology = string.Empty;
        private Window m_owner;

        public UIWrapperItem(Window parent = null)
        {
            InitializeComponent();

            m_owner = parent;

            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // Besides painting the control, this stores the theme in m_currentUiTheme.
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);

            // Children that don't implement IUserTheme are left unstyled.
            foreach (UIElement element in stackedSections.Children)
            {
                if (element is IUserTheme)
                    (element as IUserTheme).updateUserTheme(uitheme);
            }

            // Kept so sections created by a later update match the current theme.
            m_currentUiTheme = new UITheme(uitheme);
        }

        public bool update(TechnologySettings settings)
        {
            try
            {
                // Clearing first makes repeated calls replace the sections instead of appending.
                // If an exception occurs mid-loop, the sections already added stay and false is
                // returned.
                stackedSections.Children.Clear();
                m_keyTechnology = settings.technology;
                // The key and flag aren't shown in the UI; they are held only so get can return
                // them unchanged.
                m_bOverrideJalnotorSection = settings.bOverrideJalnotorSection;

                foreach (SectionSettings setting in settings.settings)
                {
                    var section = new ExpanderContainer();
                    section.updateUserTheme(m_currentUiTheme);

                    section.setTitles(setting.SectionKey, setting.SectionDisplayUserValue);

                    section.updateUserTheme(m_currentUiTheme);

                    var display = new UIWrapperItemSection(m_owner);

                    display.updateUserTheme(m_currentUiTheme);

                    display.update(setting);

                    section.addUIElement(display);

                    stackedSections.Children.Add(section);
                }

                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));

                return false;
            }
        }

        public TechnologySettings get()
        {
            var settings = new TechnologySettings();
            settings.technology = m_keyTechnology;
            settings.bOverrideJalnotorSection = m_bOverrideJalnotorSection;
            settings.settings = new List<SectionSettings>();

            foreach (UIElement element in stackedSections.Children)
            {
                // Only containers whose first element is a UIWrapperItemSection contribute, so the
                // result follows stack order and skips anything else.
                if (element is ExpanderContainer && (element as ExpanderContainer).getCurrentUIElements().Count > 0 &&
                    (element as ExpanderContainer).getCurrentUIElements()[0] is UIWrapperItemSection)
                {
                    SectionSettings setting = ((element as ExpanderContainer).getCurrentUIElements()[0] as UIWrapperItemSection).get();
                    settings.settings.Add(setting);
                }
            }

            return settings;
        }
    }
}
