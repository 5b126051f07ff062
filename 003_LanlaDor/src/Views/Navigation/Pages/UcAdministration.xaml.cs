/*
 * Builds an administration page that shows one child control at a time beneath a tab strip and a
 * top bar. At construction it creates two tabs, tags each with its localized label, and maps that
 * same label to a child control in a dictionary. Clicking a tab looks up the child by the tab's
 * tag and swaps it into the display panel. Theme and configuration updates are forwarded to each
 * child that implements the matching interface.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Tests;
using SyvoMex.Interfaces;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TabItem = BraviRen.Components.Basics.TabItem;


namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Logique d'interaction pour UcAdministration.xaml
    /// </summary>
    public partial class UcAdministration : UserControl, IUserControlBase, IUserTheme, IBasePage
    {
        private const string KEY_USERS = "Users";

        private Window m_owner;

        /// <summary>
        /// Keys are the localized tab labels, so each tab's Tag, its dictionary key and the
        /// argument to setActiveTabItem must be the same string; two labels with identical text
        /// would make Add throw.
        /// </summary>
        private Dictionary<string, UserControl> m_controller = new Dictionary< string, UserControl>();
        
        public UcAdministration(Window parent = null)
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            m_owner = parent;
        }

        public void initializeInternalComponents()
        {
            TabItem tabuser = new TabItem();
            tabuser.setTabText(Properties.Resources.UcAdministration_tabUser);
            tabuser.evTabClicked += Tab_evTabClicked;
            tabuser.Tag = Properties.Resources.UcAdministration_tabUser;

            TabItem tabtest = new TabItem();
            tabtest.setTabText(Properties.Resources.UcAdministration_tabTests);
            tabtest.evTabClicked += Tab_evTabClicked;
            tabtest.Tag = Properties.Resources.UcAdministration_tabTests;

            tabs.addTab(tabuser);
            tabs.addTab(tabtest);

            // Children must be registered before updateFromkey runs, because its dictionary lookup
            // throws KeyNotFoundException for a missing key.
            m_controller.Add(Properties.Resources.UcAdministration_tabUser, new UcAdminUserManagement());
            m_controller.Add(Properties.Resources.UcAdministration_tabTests, new UcTestsGuiController());

            updateFromkey(Properties.Resources.UcAdministration_tabUser);

            // Runs after the dictionary is filled, so the saved theme also reaches both children.
            shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }


        public void localizeComponents()
        {
           topbar.setTitle(Properties.Resources.UcProgrammersDisplay_lblTitleAdministration);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Only the main part of the user theme is applied.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            topbar.updateUserTheme(uitheme);

            // The tab strip takes a theme converted by ColorAdapter, while the top bar and
            // children receive the UITheme as is.
            tabs.updateUserTheme(ColorAdapter.switchTheme(uitheme));

            rectSep.Fill = ColorAdapter.getBrush(uitheme.text_main);

            foreach (KeyValuePair<string, UserControl> each in m_controller)
            {
                if (each.Value is IUserTheme)
                {
                    (each.Value as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        public void updatePageFromConfiguration()
        {
            foreach (KeyValuePair<string, UserControl> each in m_controller)
            {
                if (each.Value is IBasePage)
                {
                    (each.Value as IBasePage).updatePageFromConfiguration();
                }
            }

            shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        public void shortTopbarDisplay(bool state)
        {
            this.topbar.shortDisplay(state);

            //Update Grid display
            GridLength gridheight = new GridLength(this.topbar.Height, GridUnitType.Pixel);
            // The row is set in pixels from the top bar's height after shortDisplay, so minimizing
            // the bar shrinks the row as well.
            this.colTopBar.Height = gridheight;
        }

        private void updateFromkey(string key)
        {
            // An empty key leaves the active tab and displayed child unchanged.
            if (key.Equals(string.Empty))
            {
                return;
            }

            UserControl control = null;

            control = m_controller[key];

            if (control != null)
            {
                this.tabs.setActiveTabItem(key);

                // Clearing first keeps exactly one child in the panel and detaches the previous
                // one before the new one is added.
                this.displayComponent.Children.Clear();
                this.displayComponent.Children.Add(control);
            }
        }

        private void Tab_evTabClicked(object sender)
        {
            if (sender is TabItem)
            {
                string key = (sender as TabItem).Tag as string;

                updateFromkey(key);
            }
        }
    }
}
