/*
 * Builds the main window's left menu, registers one page control per string key with
 * ViewController, and shows the page for a key in gridDisplay when its menu item is clicked. The
 * constructor runs InitializeComponent, then initializeInternalComponents (which calls
 * initializeMenu, registers the pages and opens the activation page), then the empty
 * localizeComponents. The signed-in user's role decides which menu items are visible. Sign-in and
 * logout change that visibility and store the last login through AppConfiguration. Closing the
 * window releases the NFC reader and ends the process.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Basics;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using SyvoMex.View;
using SelsaVio.Configuration;
using SelsaVio.Controller;
using SelsaVio.Views;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using SyvoMex.Icons;
using System.Windows.Media.Imaging;
using BraviRen.Components.Tools;
using System.Windows.Controls;

namespace SelsaVio
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, SyvoMex.Interfaces.IUserControlBase
    {
        #region variables
        /// <summary>
        /// Each key is passed to its menu item's constructor, set as that item's Tag and used as
        /// the ViewController key for its page, so a menu item and its page stay matched through
        /// one constant.
        /// </summary>
        private const string KEY_SETTINGS = "Settings";
        private const string KEY_ACTIVATION = "TAG Activation";
        private const string KEY_CONFIGURATION = "TAG Configuration";
        private const string KEY_NFC_LOCKER = "TAG Locker";
        private const string KEY_NFC_RAW = "NFC Raw";
        private const string KEY_PRODUCTION_ACTIVATION = "Stock Activation";
        private const string KEY_JSON_UI_DESIGN = "Json UI";
        private const string KEY_ABOUT = "About";
        /// <summary>
        /// The login key has no menu item. Its page is opened from the menu's profile click, and
        /// updateUI never records it as the last page visited.
        /// </summary>
        private const string KEY_LOGIN = "Login";


        /// <summary>
        /// These items are created in initializeMenu, and updateUser sets their Visibility, so
        /// updateUser must not run before initializeMenu.
        /// </summary>
        LeftMenuItem settings;
        LeftMenuItem configuration;
        LeftMenuItem enabling;
        LeftMenuItem locker;
        LeftMenuItem production_enabling;
        LeftMenuItem nfcRaw;
        LeftMenuItem about;

        /// <summary>
        /// The page controls are created together with the window. These same instances are handed
        /// to ViewController in initializeInternalComponents, so updateUI shows these objects.
        /// </summary>
        NfcConfiguration m_nfc_manager = new NfcConfiguration(null);
        NfcTagEnable m_nfc_enable = new NfcTagEnable(null);
        NfcReadRaw m_nfc_raw = new NfcReadRaw(null);
        NfcLocker m_nfc_locker = new NfcLocker(null);
        NfcTagProductionEnable m_nfc_production_enable = new NfcTagProductionEnable();
        ApplicationSettings m_settings = new ApplicationSettings();
        Views.About m_about = new Views.About();
        UserLogin login = new UserLogin();
        /// <summary>
        /// This placeholder item is replaced by the one built in initializeMenu.
        /// </summary>
        LeftMenuItem uiDesigner = new LeftMenuItem();
        LeftMenu menu = new LeftMenu();
        /// <summary>
        /// Holds the last page shown other than login, so that Login_evUserSignIn can return to it.
        /// The first updateUI call sets it to the activation key.
        /// </summary>
        string m_strLastPageVisited = string.Empty;
        #endregion

        #region constructor

        /// <summary>
        /// The order matters because initializeInternalComponents needs the XAML elements gridMenu
        /// and gridDisplay, which InitializeComponent creates.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region private
        void initializeMenu()
        {
            // Each item's click handler only calls updateUI with the same key the item carries as
            // its Tag.
            settings = new LeftMenuItem(SegeoPictogram.Settings, KEY_SETTINGS, false) { Margin = new Thickness(5), Tag = KEY_SETTINGS };
            settings.evClick += Settings_evClick;

            configuration = new LeftMenuItem(SegeoPictogram.Tag, KEY_CONFIGURATION, false) { Margin = new Thickness(5), Tag = KEY_CONFIGURATION };
            configuration.evClick += Configuration_evClick;

            enabling = new LeftMenuItem(SegeoPictogram.PowerButton, KEY_ACTIVATION, false) { Margin = new Thickness(5), Tag = KEY_ACTIVATION };
            enabling.evClick += Enabling_evClick;

            nfcRaw = new LeftMenuItem(SegeoPictogram.More, KEY_NFC_RAW, false) { Margin = new Thickness(5), Tag = KEY_NFC_RAW };
            nfcRaw.evClick += NfcRaw_evClick;

            locker = new LeftMenuItem(SegeoPictogram.Lock, KEY_NFC_LOCKER, false) { Margin = new Thickness(5), Tag = KEY_NFC_LOCKER };
            locker.evClick += Locker_evClick;

            production_enabling = new LeftMenuItem(SegeoPictogram.ProvisioningPackage, KEY_PRODUCTION_ACTIVATION, false) { Margin = new Thickness(5), Tag = KEY_PRODUCTION_ACTIVATION };
            production_enabling.evClick += Production_Enabling_evClick;

            uiDesigner = new LeftMenuItem(SegeoPictogram.AllApps, KEY_JSON_UI_DESIGN, false) { Margin = new Thickness(5), Tag = KEY_JSON_UI_DESIGN };
            uiDesigner.evClick += UiDesigner_evClick;

            about = new LeftMenuItem(SegeoPictogram.StatusCircleQuestionMark, KEY_ABOUT, false) { Margin = new Thickness(5), Tag = KEY_NFC_RAW };
            about.evClick += About_evClick;

            login.Margin = new Thickness(5);
            login.Tag = KEY_LOGIN;
            login.evUserSignIn += Login_evUserSignIn;
            
            // Items are added in this sequence, with separators between the tag tools, the
            // settings/about group and the end of the menu. The login control is not a menu item.
            menu.addItem(new LeftMenuSeparator() { Margin = new Thickness(10)});
            menu.addItem(configuration);
            menu.addItem(enabling);
            menu.addItem(nfcRaw);
            menu.addItem(locker);
            menu.addItem(production_enabling);
            menu.addItem(uiDesigner);
            menu.addItem(new LeftMenuSeparator() { Margin = new Thickness(10) });
            menu.addItem(settings);
            menu.addItem(about);
            menu.addItem(new LeftMenuSeparator() { Margin = new Thickness(10) });
            // The menu gets the menu part of a freshly built UserTheme, not a theme read from
            // settings.
            menu.updateUserTheme(new UserTheme().menu);
            gridMenu.Children.Add(menu);

            menu.evProfileClicked += Menu_evProfileClicked;
            menu.evLogoutClicked += Menu_evLogoutClicked;

            //Init user
           
            updateUser(AppConfiguration.getInstance().CurrentUser);

            // Loading the stored user can throw. In that case the error is logged and the menu
            // keeps the visibility set by the updateUser call before this block.
            try
            {
                AppConfiguration.getInstance().loadUser();
                // The configuration page gets the loaded user before the null check, so it can
                // receive null when no user is stored.
                m_nfc_manager.updateUser(AppConfiguration.getInstance().CurrentUser);
                if (AppConfiguration.getInstance().CurrentUser != null)
                {
                    updateUser(AppConfiguration.getInstance().CurrentUser);
                }
                else 
                {
                    // With no stored user, the menu falls back to the None role, which hides
                    // every restricted page.
                    updateUser(new UserBase() { ERole = EnuUserType.None });
                }
              
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
            }
            // The handler is attached last, after the menu and user state are set up.
            Closing += MainWindow_Closing;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // The reader is released first because Environment.Exit(0) ends the whole process
            // right away, with exit code 0.
            NFCReaderController.getInstance().release();
            Environment.Exit(0);
        }

        private void Menu_evProfileClicked(object sender)
        {
            updateUI(KEY_LOGIN);
        }

        private void Menu_evLogoutClicked(object sender)
        {
            // Logout switches AppConfiguration to its default user, recomputes menu visibility for
            // that user and saves its login as the last user. The page on screen is not changed.
            AppConfiguration.getInstance().logDefaultUser();
            updateUser(AppConfiguration.getInstance().CurrentUser);
            AppConfiguration.getInstance().saveLastUser(AppConfiguration.getInstance().CurrentUser.StrLogin);
        }

        private void Settings_evClick(object sender)
        {
            updateUI(KEY_SETTINGS);
        }

        private void Configuration_evClick(object sender)
        {
            updateUI(KEY_CONFIGURATION);
        }

        private void NfcRaw_evClick(object sender)
        {
            updateUI(KEY_NFC_RAW);
        }

        private void Locker_evClick(object sender)
        {
            updateUI(KEY_NFC_LOCKER);
        }

        private void About_evClick(object sender)
        {
            updateUI(KEY_ABOUT);
        }

        private void Enabling_evClick(object sender)
        {
            updateUI(KEY_ACTIVATION);
        }

        private void Production_Enabling_evClick(object sender)
        {
            updateUI(KEY_PRODUCTION_ACTIVATION);
        }

        private void UiDesigner_evClick(object sender)
        {
            updateUI(KEY_JSON_UI_DESIGN);
        }

        /// <summary>
        /// The current page (at most one child, at index 0) is released before the new one is
        /// looked up. If no view is registered for the key, the grid keeps that already released
        /// child.
        /// </summary>
        private void updateUI(string key)
        {
            // Release previous view
            if (gridDisplay.Children.Count > 0
                && gridDisplay.Children[0] is IUpdateComponent)
            {
                ((IUpdateComponent)gridDisplay.Children[0]).release();
            }

            // Add new UI
            var element = ViewController.getInstance().get(key);
            if (element != null)
            {
                // Clearing before adding keeps at most one page in the grid, which is why the
                // release step looks only at index 0.
                gridDisplay.Children.Clear();
                gridDisplay.Children.Add(element);
                if (element is IUpdateComponent)
                {
                    ((IUpdateComponent)element).update();
                }
            }

            // Skipping the login key means that after sign-in Login_evUserSignIn reopens the page
            // the user came from, not the login page again.
            if(!key.Equals(KEY_LOGIN))
            {
                m_strLastPageVisited = key;
            }
        }

        /// <summary>
        /// Sets menu visibility by role. Administrator and Superuser see everything. client and
        /// COMPANY_USER see configuration and stock activation only. Any other role sees none of
        /// the five items. Activation, settings and about are never hidden here.
        /// </summary>
        private void updateUser(UserBase user)
        {
            menu.setUserName(user);

            // Roles are compared one by one. For example, a client sees configuration and stock
            // activation, while raw NFC, locker and UI designer are collapsed.
            if(user.ERole.Equals(EnuUserType.Superuser) || user.ERole.Equals(EnuUserType.Administrator))
            {
                configuration.Visibility = Visibility.Visible;
                nfcRaw.Visibility = Visibility.Visible;
                locker.Visibility = Visibility.Visible;
                uiDesigner.Visibility = Visibility.Visible;
                production_enabling.Visibility = Visibility.Visible;
            }
            else if (user.ERole.Equals(EnuUserType.client) || user.ERole.Equals(EnuUserType.COMPANY_USER))
            {
                configuration.Visibility = Visibility.Visible;
                nfcRaw.Visibility = Visibility.Collapsed;
                locker.Visibility = Visibility.Collapsed;
                uiDesigner.Visibility = Visibility.Collapsed;
                production_enabling.Visibility = Visibility.Visible;
            }
            else 
            {
                configuration.Visibility = Visibility.Collapsed;
                nfcRaw.Visibility = Visibility.Collapsed;
                locker.Visibility = Visibility.Collapsed;
                uiDesigner.Visibility = Visibility.Collapsed;
                production_enabling.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// A null user skips every update. In both cases the window goes back to
        /// m_strLastPageVisited, which already holds the activation key or a later page because the
        /// constructor opened the activation page.
        /// </summary>
        private void Login_evUserSignIn(object sender, UserBase user)
        {
            if (user != null)
            {
                // The configuration page, the menu and the stored last login are all updated, so
                // the three stay in step for the new user.
                m_nfc_manager.updateUser(user);
                updateUser(user);
                AppConfiguration.getInstance().saveLastUser(user.StrLogin);
            }
            updateUI(m_strLastPageVisited);
        }
        #endregion
        #endregion
        #region implementation of IUserControlBase
        public void initializeInternalComponents()
        {
            // The menu must exist before the pages are registered and before updateUI runs at the
            // end, because the click handlers and the login control are wired up there.
            initializeMenu();

            // Only the configuration page is stretched to fill the display grid. The other pages
            // keep their own alignment.
            m_nfc_manager.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            m_nfc_manager.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            //Customize Interface from config file
            if(AppConfiguration.getInstance().BIsWhiteMark) 
            {
                // The logo, the icon and the title are replaced only when AppConfiguration reports
                // white-mark mode. Otherwise the XAML defaults remain.
                m_about.updateDefaultImage(AppConfiguration.getInstance().SLogoFilepath);
                if (System.IO.File.Exists(AppConfiguration.getInstance().SIconFilepath))
                {
                    try 
                    {
                        // The icon URI is absolute. An unreadable icon file leaves the default
                        // icon in place.
                        Icon = new BitmapImage(new Uri(AppConfiguration.getInstance().SIconFilepath));
                    }
                    catch
                    {

                    }
                }
                // An empty configured title keeps the window title and the About text unchanged. A
                // non-empty one replaces both.
                string title = AppConfiguration.getInstance().SsoftwareTitle;
                if (!title.Equals(string.Empty))
                {
                    Title = title;
                    m_about.updateTile(title);
                }
            }
            // Add UI controls
            ViewController.getInstance().add(KEY_CONFIGURATION, m_nfc_manager);
            // Every key used by a menu click or by the profile click gets a view here. The JSON
            // tree page is created inline and is not kept in a field.
            ViewController.getInstance().add(KEY_ACTIVATION, m_nfc_enable);
            ViewController.getInstance().add(KEY_NFC_RAW, m_nfc_raw);
            ViewController.getInstance().add(KEY_NFC_LOCKER, m_nfc_locker);
            ViewController.getInstance().add(KEY_PRODUCTION_ACTIVATION, m_nfc_production_enable);
            ViewController.getInstance().add(KEY_JSON_UI_DESIGN, new BraviRen.Components.Tools.JsonTree());
            ViewController.getInstance().add(KEY_SETTINGS, m_settings);
            // The login control is registered as an ordinary view, so updateUI(KEY_LOGIN) shows it
            // like any other page.
            ViewController.getInstance().add(KEY_LOGIN, login);
            ViewController.getInstance().add(KEY_ABOUT, m_about);

            // Add default view
            updateUI(KEY_ACTIVATION);
        }

        /// <summary>
        /// Nothing is localized yet. This method is kept to satisfy IUserControlBase.
        /// </summary>
        public void localizeComponents()
        {

        }

       
        #endregion
    }
}
