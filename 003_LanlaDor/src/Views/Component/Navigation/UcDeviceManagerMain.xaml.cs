/*
 * Hosts the main application shell: a left menu, a content area that shows one page at a time, and
 * a sliding second-level menu panel. At construction it builds the left menu items, creates one
 * page per item and registers each item–page pair with the shared Controller, then applies the
 * user theme and shows the Home page. Menu clicks, dashboard and page quick-start results, wizard
 * results and tag-association notifications all lead to updateMainAppView, which swaps the single
 * page in gridMainApp and refreshes it from configuration. The Controller's registered pages are
 * the shared state that theme, role and navigation updates loop over, and most navigations also
 * bump a counter in the user analytics. A mouse hook, started when m_bActivateHookForDebug is set,
 * hides the second-level panel on clicks outside it, and Dispose stops it.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model;
using LanlaDor.Model.Communication;
using LanlaDor.Model.User;
using LanlaDor.Views.Component.Navigation;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Navigation.Pages;
using LanlaDor.Views.Navigation.Wiki;
using LanlaDor.Views.Production;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Pages = LanlaDor.Views.Navigation.Pages;
using WizardSheet = LanlaDor.Views.Dialog.WizardSheet;

namespace LanlaDor.Views.Component.Navigation
{
    public partial class UcDeviceManagerMain : UserControl, IDisposable, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Uniform margin around each separator in the left menu, so each separator gets 10 units
        /// on every side.
        /// </summary>
        private const int MARGIN_MENU = 10;

        /// <summary>
        /// True while the second-level panel is shown; set and cleared by
        /// MiComponent_evClickNextLevel, and also cleared when a click outside the panel hides it.
        /// </summary>
        private bool m_bMenuLevel2Visible;

        /// <summary>
        /// Window handed to every page built in initializeController; stays null when the
        /// constructor gets no parent.
        /// </summary>
        private Window m_owner;

        /// <summary>
        /// Set when a second-level item is clicked and cleared in Sb_Completed; while it is true
        /// the mouse hook handler returns without hiding the panel, so a click during the slide
        /// animation leaves the panel alone.
        /// </summary>
        private bool m_bMenuLevel2Animated;

        /// <summary>
        /// Gates both starting the mouse hook in initializeInternalComponents and stopping it in
        /// Dispose; it starts as true, so the hook runs unless this value is changed.
        /// </summary>
        private bool m_bActivateHookForDebug = true;

        /// <summary>
        /// Serialises the add and remove accessors of the forwarded events below; it guards only
        /// those accessors, not the target events themselves.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Subscriptions are forwarded to evLoginRequest of the profile page that the Controller
        /// holds for the Profile key, so subscribing relies on initializeController having
        /// registered that page, which the constructor does.
        /// </summary>
        public event Pages.LoginRequestedEventHandler evLoginRequired
        {
            add
            {
                lock (lockThis)
                {
                    ((Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Profile) as Pages.UcUserProfile)).evLoginRequest += value;
                }
            }
            remove
            {
                lock (lockThis)
                {
                    ((Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Profile) as Pages.UcUserProfile)).evLoginRequest -= value;
                }
            }
        }

        /// <summary>
        /// Raised only on logout, after the default user has been loaded, with that default user as
        /// the argument.
        /// </summary>
        public event UserSignedInEventHandler evUserSignIn;

        /// <summary>
        /// Subscriptions pass straight through to the left menu's own evProfileClicked; this
        /// control never raises it itself.
        /// </summary>
        public event ClickProfileEventHandler evProfileClicked
        {
            add
            {
                lock (lockThis)
                {
                    ucLeftMenu.evProfileClicked += value;
                }
            }
            remove
            {
                lock (lockThis)
                {
                    ucLeftMenu.evProfileClicked -= value;
                }
            }
        }

        /// <summary>
        /// True means the short menu; this initial value is replaced by the stored configuration
        /// state in initializeController and then flipped on each resize request.
        /// </summary>
        private bool m_bMenuCollapseState = true;

        /// <summary>
        /// Key of the left menu item whose second-level panel is shown, or empty when the panel is
        /// hidden; compared to tell a repeat click on the same item from a switch to another item.
        /// </summary>
        String m_strCurrentDisplayKeyMenuLevel2 = String.Empty;

        public UcDeviceManagerMain(Window parent = null)
        {
            // Runs first so that the XAML elements such as ucLeftMenu, gridMain and colMenu exist
            // before the setup code touches them.
            InitializeComponent();
            // Stored before initialization because every page created in initializeController
            // receives this owner.
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// initializeInternalComponents
        /// </summary>
        public void initializeInternalComponents()
        {

            // Runs before the try block so the pages are registered before the theme loop and the
            // Home lookup below; its own failures are caught and logged inside it.
            initializeController();
            try
            {
                // The theme is applied before the Home page is shown, so the dashboard is already
                // themed when it appears.
                updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Home));

                if (m_bActivateHookForDebug)
                {
                    // The hook is started and subscribed only under the flag; Dispose undoes both
                    // under the same flag.
                    MouseHook.Start();
                    MouseHook.MouseAction += new LeftMouseClickEventHandler(MouseHook_MouseAction);
                }

                DeviceController.getInstance().getUserFavorites();
            }
            catch (Exception e)
            {
                // Any failure in this block is logged and swallowed, so the control still finishes
                // constructing with whatever steps had completed, and the later steps are skipped.
                LoggerHandler.getInstance()
                            .Logger.add(new LogItem($"Exception occurs when starting UcDeviceManagerMain : {e.Message}", EnuLogLevel.Error));
            }
        }

        /// <summary>
        /// localizeComponents
        /// </summary>
        public void localizeComponents()
        {

        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // The background uses only the main part of the theme, while the left menu receives
            // only the component part.
            gridMain.Background = ColorAdapter.getBrush(theme.main.background);

            ucLeftMenu.updateUserTheme(theme.component);

            // Every registered page that implements IUserTheme gets the full theme; pages that do
            // not implement it are left as they are.
            foreach (Tuple<LeftMenuItem, UserControl> pair in Controller.Controller.getInstance().getControls())
            {
                if ((pair.Item2) is IUserTheme)
                {
                    (pair.Item2 as IUserTheme).updateUserTheme(theme);
                }
            }
        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            //Do nothing for this component 
        }

        #region private

        /// <summary>
        /// initializeController
        /// </summary>
        private void initializeController()
        {
            try
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Initialize instance of Device Manager Main : Enter initializeController()", EnuLogLevel.VERBOSE));
                // Each item gets a pictogram, the resource string that serves as its key, and a
                // flag; the three built with true, Readers, Programmers and Tags, are the same
                // three wired to evClickNextLevel below.
                LeftMenuItem itemHome = new LeftMenuItem(SegeoPictogram.Home, Properties.Resources.MenuLeft_Button_Home, false);
                LeftMenuItem itemUserProfile = new LeftMenuItem(SegeoPictogram.Contact, Properties.Resources.MenuLeft_Button_Profile, false);
                LeftMenuItem itemSettings = new LeftMenuItem(SegeoPictogram.Settings, Properties.Resources.MenuLeft_Button_Settings, false);
                LeftMenuItem miReader = new LeftMenuItem(SegeoPictogram.HardDrive, Properties.Resources.MenuLeft_Button_Readers, true);
                LeftMenuItem miProgrammer = new LeftMenuItem(SegeoPictogram.Code, Properties.Resources.MenuLeft_Button_Programmers, true);
                LeftMenuItem miTags = new LeftMenuItem(SegeoPictogram.Tag, Properties.Resources.MenuLeft_Button_Tags, true);
                LeftMenuItem miConnectedApp = new LeftMenuItem(SegeoPictogram.ConnectApp, Properties.Resources.MenuLeft_Button_ConnectedApp, false);
                LeftMenuItem miMicroServices = new LeftMenuItem(SegeoPictogram.Processing, Properties.Resources.MenuLeft_Button_MicroServices, false);
                LeftMenuItem miAbout = new LeftMenuItem(SegeoPictogram.StatusCircleQuestionMark, Properties.Resources.MenuLeft_Button_About, false);
                LeftMenuItem miAdmin = new LeftMenuItem(SegeoPictogram.Admin, Properties.Resources.MenuLeft_Button_Admin, false);
                LeftMenuItem miProduction = new LeftMenuItem(SegeoPictogram.ProvisioningPackage, Properties.Resources.MenuLeft_Button_Production, false);

                // Every item routes plain clicks to MenuItem_evClick, which picks the page by the
                // item's key.
                itemHome.evClick += new ClickEventHandler(MenuItem_evClick);
                itemUserProfile.evClick += new ClickEventHandler(MenuItem_evClick);
                itemSettings.evClick += new ClickEventHandler(MenuItem_evClick);
                miReader.evClick += new ClickEventHandler(MenuItem_evClick);
                miProgrammer.evClick += new ClickEventHandler(MenuItem_evClick);
                miTags.evClick += new ClickEventHandler(MenuItem_evClick);
                miConnectedApp.evClick += new ClickEventHandler(MenuItem_evClick);
                miMicroServices.evClick += new ClickEventHandler(MenuItem_evClick);
                miAbout.evClick += new ClickEventHandler(MenuItem_evClick);
                miAdmin.evClick += new ClickEventHandler(MenuItem_evClick);
                miProduction.evClick += new ClickEventHandler(MenuItem_evClick);
                // Only these three items open the second-level panel.
                miReader.evClickNextLevel += new ClickNextLevelEventHandler(MiComponent_evClickNextLevel);
                miProgrammer.evClickNextLevel += new ClickNextLevelEventHandler(MiComponent_evClickNextLevel);
                miTags.evClickNextLevel += new ClickNextLevelEventHandler(MiComponent_evClickNextLevel);

                // Clearing first keeps a repeated run from adding the items twice.
                ucLeftMenu.clearItems();
                // Resulting order: separator, Home, Profile, Settings, separator, Programmers,
                // Readers, Tags, Connected App, Micro Services, separator, About, separator,
                // Admin, Production; Programmers is added before Readers although it was built
                // after it.
                LeftMenuSeparator menuSeparatorMainMenu = new LeftMenuSeparator();
                menuSeparatorMainMenu.Margin = new Thickness(MARGIN_MENU);
                ucLeftMenu.addItem(menuSeparatorMainMenu);
                ucLeftMenu.addItem(itemHome);
                ucLeftMenu.addItem(itemUserProfile);
                ucLeftMenu.addItem(itemSettings);
                LeftMenuSeparator miSeparatorAppMenu = new LeftMenuSeparator();
                miSeparatorAppMenu.Margin = new Thickness(MARGIN_MENU);
                ucLeftMenu.addItem(miSeparatorAppMenu);
                ucLeftMenu.addItem(miProgrammer);
                ucLeftMenu.addItem(miReader);
                ucLeftMenu.addItem(miTags);
                ucLeftMenu.addItem(miConnectedApp);
                ucLeftMenu.addItem(miMicroServices);
                LeftMenuSeparator miSeparatorFunctionMenu = new LeftMenuSeparator();
                miSeparatorFunctionMenu.Margin = new Thickness(MARGIN_MENU);
                ucLeftMenu.addItem(miSeparatorFunctionMenu);
                ucLeftMenu.addItem(miAbout);
                LeftMenuSeparator miSeparatorFunctionMenu2 = new LeftMenuSeparator();
                miSeparatorFunctionMenu2.Margin = new Thickness(MARGIN_MENU);
                ucLeftMenu.addItem(miSeparatorFunctionMenu2);
                ucLeftMenu.addItem(miAdmin);
                ucLeftMenu.addItem(miProduction);

                ucLeftMenu.evLogoutClicked += new ClickLogoutEventHandler(UcLeftMenu_evLogoutClicked);
                ucLeftMenu.evNotifyResize += new NotifyUpdateMenuEventHandler(UcLeftMenu_evNotifyResize);
                // Passes the configured login permission on to the left menu.
                ucLeftMenu.allowUserLogin(DmConfiguration.getInstance().CfgUser.BAllowUserLogin);
                LoggerHandler.getInstance()
                             .Logger.add(new LogItem($"Initialize left menu successfully", EnuLogLevel.VERBOSE));


                // Reads the stored short-menu state and applies it at once, before any page
                // exists.
                m_bMenuCollapseState = DmConfiguration.getInstance().CfgUser.BShortMenuState;
                displayShortMenu(m_bMenuCollapseState);

                // One page instance per menu item, all sharing the owner window; these instances
                // are reused for every later navigation rather than rebuilt.
                UcDashboard dashboard = new UcDashboard(m_owner);
                Pages.UcUserProfile userprofile = new Pages.UcUserProfile(m_owner);
                UcUserSettings ucUserSettings = new UcUserSettings(m_owner);
                UcProgrammerDisplay ucProgramming = new UcProgrammerDisplay(m_owner);
                UcReaderDisplay ucReaders = new UcReaderDisplay(m_owner);
                UcTagsDisplay ucTags = new UcTagsDisplay(m_owner);
                UcApplicationDisplay ucConnectedApp = new UcApplicationDisplay(m_owner);
                UcMicroServiceManagement ucMicroSvcMgt = new UcMicroServiceManagement(m_owner);
                UcAdministration ucAdministration = new UcAdministration(m_owner);
                UcProductionManagement ucProduction = new UcProductionManagement(m_owner);

                // Only the dashboard, profile, settings, programmer, reader and tag pages get
                // navigation handlers here; the other pages raise nothing this control listens to.
                dashboard.evQuickStartSettings += new QuickStartSettingsEventHandler(Dashboard_evQuickStartSettings);
                dashboard.evQuickStartFunction += new QuickStartFunctionEventHandler(Dashboard_evQuickStartFunction);

                userprofile.evBackPage += new Pages.BackPageEventHandler(UserProfile_evBackPage);

                ucUserSettings.evBackPage += new BackPageEventHandler(Settings_evBackPage);
                ucUserSettings.evApplyUserThem += new ApplyUserThemeEventHandler(Settings_evApplyUserThem);

                // All three quick-start finish events end in updateFromNewResult, each under its
                // own analytics key.
                ucProgramming.evQuickStartFinish += new Pages.QuickStartFinishedEventHandler(Programmers_evQuickStartFunction);

                ucReaders.evQuickStartFinish += new Pages.QuickStartFinishedEventHandler(Readers_evQuickStartFinish);

                ucTags.evQuickStartFinish += new Pages.QuickStartFinishedEventHandler(Tags_evQuickStartFinish);

                // Each pair becomes a Controller entry, which getUIComponent, getControls and
                // getLeftMenuItem read later; the About page comes from WikiFactory instead of
                // being built here.
                Controller.Controller.getInstance().add(itemHome, dashboard);
                Controller.Controller.getInstance().add(itemUserProfile, userprofile);
                Controller.Controller.getInstance().add(itemSettings, ucUserSettings);
                Controller.Controller.getInstance().add(miProgrammer, ucProgramming);
                Controller.Controller.getInstance().add(miReader, ucReaders);
                Controller.Controller.getInstance().add(miTags, ucTags);
                Controller.Controller.getInstance().add(miConnectedApp, ucConnectedApp);
                Controller.Controller.getInstance().add(miMicroServices, ucMicroSvcMgt);
                Controller.Controller.getInstance().add(miAbout, WikiFactory.getInstance().getAbout());
                Controller.Controller.getInstance().add(miAdmin, ucAdministration);
                Controller.Controller.getInstance().add(miProduction, ucProduction);

                LoggerHandler.getInstance()
                             .Logger.add(new LogItem(String.Format($"Initialize controller successfully"), EnuLogLevel.VERBOSE));

                // With the CfgWhiteMark setting off, the left menu uses its default image;
                // otherwise it shows the configured logo.
                if (DmConfiguration.getInstance().CfgWhiteMark.BIsEnable == false)
                {
                    ucLeftMenu.updateDefaultUserJalnotor();
                }
                else
                {
                    ucLeftMenu.updateDefaultUserImage(DmConfiguration.getInstance().CfgWhiteMark.Logo);
                }

                // Tag association notifications from DeviceController become a navigation to the
                // Tags page through updateFromNewResult.
                DeviceController.getInstance().evNotifyTagAssociated += new NotifyTagAssociationEventHandler(UcDeviceManagerMain_evNotifyTagAssociated);

                // Applies role-based menu visibility for a fresh ExtendedUser, whatever role that
                // object starts with, and passes it to every page that manages users.
                this.loadFromUserRole(new ExtendedUser());

                LoggerHandler.getInstance()
                             .Logger.add(new LogItem("Initialize instance of Device Manager Main : Leaving initializeController()", EnuLogLevel.VERBOSE));
            }
            catch (Exception e)
            {
                // A failure logs its message and skips all remaining setup, so later items or
                // pages may be left unregistered.
                LoggerHandler.getInstance()
                             .Logger.add(new LogItem($"Exception occurs when starting UcDeviceManagerMain : initializeController() = {e.Message}", EnuLogLevel.Error));
            }
            // This log line is written whether or not the try block failed.
            LoggerHandler.getInstance().Logger.add(new LogItem("Initialize instance of Device Manager Main : Leaving initializeController()", EnuLogLevel.VERBOSE));
        }

        /// <summary>
        /// displayShortMenu
        /// </summary>
        /// <param name="display"></param>
        public void displayShortMenu(bool display)
        {
            // false gives the wide column and true the narrow one; e.g. displayShortMenu(true)
            // sets colMenu to LEFT_MENU_MIN_WITDTH pixels and asks the menu to draw its short
            // form.
            if (display == false)
            {
                System.Windows.GridLength gl = new System.Windows.GridLength(LeftMenu.LEFT_MENU_MAX_WITDTH, GridUnitType.Pixel);
                colMenu.Width = gl;
            }
            else
            {
                GridLength gl = new System.Windows.GridLength(LeftMenu.LEFT_MENU_MIN_WITDTH, GridUnitType.Pixel);
                colMenu.Width = gl;
            }

            // The column width and the menu's own layout are changed together so they stay in
            // step.
            ucLeftMenu.shortDisplay(display);
        }

        /// <summary>
        /// updateMenuVisibility
        /// </summary>
        /// <param name="key"></param>
        /// <param name="v"></param>
        private void updateMenuVisibility(String key, Visibility v)
        {
            // Both the Controller's item and the left menu are updated; the key has to be
            // registered, since the lookup result is dereferenced directly.
            Controller.Controller.getInstance().getLeftMenuItem(key)!.Visibility = v;
            ucLeftMenu.updatevisibility(key, v);
        }

        /// <summary>
        /// loadFromUserRole
        /// </summary>
        /// <param name="user"></param>
        public void loadFromUserRole(UserBase user)
        {
            // Only five items are role dependent; Home, Settings, Programmers, Readers, Tags and
            // About are never touched here. E.g. an OPERATOR sees Micro Services and Profile but
            // not Connected App, Admin or Production.
            if (user.ERole.Equals(EnuUserType.Administrator))
            {
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Admin, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Production, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_ConnectedApp, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_MicroServices, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Profile, Visibility.Visible);
            }
            else if (user.ERole.Equals(EnuUserType.OPERATOR))
            {
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_ConnectedApp, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_MicroServices, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Admin, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Production, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Profile, Visibility.Visible);
            }
            else if (user.ERole.Equals(EnuUserType.Developer) ||
                     user.ERole.Equals(EnuUserType.OPERATOR_R_D))
            {
                // Developer and OPERATOR_R_D differ from OPERATOR only in also seeing Production.
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_ConnectedApp, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_MicroServices, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Admin, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Production, Visibility.Visible);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Profile, Visibility.Visible);
            }
            else
            {
                // Any other role hides all five role-dependent items, Profile included.
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_ConnectedApp, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_MicroServices, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Admin, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Production, Visibility.Collapsed);
                updateMenuVisibility(Properties.Resources.MenuLeft_Button_Profile, Visibility.Collapsed);
            }

            // After visibility is set, every registered page that implements IUserManagement
            // receives the same user.
            foreach (Tuple<LeftMenuItem, UserControl> pair in Controller.Controller.getInstance().getControls())
            {
                if (pair.Item2 is IUserManagement)
                {
                    (pair.Item2 as IUserManagement).updateUser(user);
                }
            }

            // The left menu shows the user's name last, after the pages have been updated.
            ucLeftMenu.setUserName(user);
            LoggerHandler.getInstance()
                         .Logger.add(new LogItem($"Updated from user role successfully", EnuLogLevel.VERBOSE));
        }

        /// <summary>
        /// forceUpdateSoftwareMessage
        /// </summary>
        public void forceUpdateSoftwareMessage()
        {
            // Adds a new UcUpdateVersion on each call; nothing here removes an earlier one, so
            // repeated calls stack them in gridUpdateDisplay.
            gridUpdateDisplay.Children.Add(new UcUpdateVersion());
        }

        /// <summary>
        /// Re-reads configuration into the page currently on screen, if there is one.
        /// </summary>
        public void update()
        {
            // Only the first child is refreshed. `updateMainAppView` keeps a single page there.
            if (gridMainApp.Children.Count > 0)
            {
                // A page that does not implement IBasePage is left untouched; an empty grid does
                // nothing.
                UIElement ui = gridMainApp.Children[0];
                if (ui is Pages.IBasePage)
                {
                    ((Pages.IBasePage)ui).updatePageFromConfiguration();
                }
            }
        }

        /// <summary>
        /// updateMainAppView
        /// </summary>
        /// <param name="ui"></param>
        private void updateMainAppView(UserControl ui)
        {
            // Clearing before adding keeps exactly one page in gridMainApp, which update and the
            // mass production lookups rely on.
            gridMainApp.Children.Clear();
            gridMainApp.Children.Add(ui);

            // A page implementing IBasePage is refreshed from configuration every time it is
            // shown, not only the first time.
            if (ui is Pages.IBasePage)
            {
                ((Pages.IBasePage)ui).updatePageFromConfiguration();
            }
        }

        /// <summary>
        /// updateFromNewResult
        /// </summary>
        /// <param name="analyticsOrigin"></param>
        /// <param name="result"></param> 
        private void updateFromNewResult(String analyticsOrigin, Object result)
        {
            // Null and unrecognised result types do nothing, not even an analytics count.
            if (result != null)
            {
                // A mapping can match both checks; it then counts twice and ends on the Readers
                // page, because that check runs second.
                if (result is WizardSheet.WizardStepByStepMapping)
                {
                    if (((result as WizardSheet.WizardStepByStepMapping)!).isFunctionProgrammer())
                    {
                        DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(analyticsOrigin);
                        updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Programmers));
                    }

                    if (((result as WizardSheet.WizardStepByStepMapping)!).isFunctionReader())
                    {
                        DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(analyticsOrigin);
                        // When the Readers page is a UcBaseHardwareDisplay, its StrReaderName
                        // takes the mapping's additional configuration input as text before the
                        // page is shown.
                        if ((Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Readers) is UcBaseHardwareDisplay))
                        {
                            (Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Readers) as UcBaseHardwareDisplay)!.StrReaderName = (result as WizardSheet.WizardStepByStepMapping)!.AdditionnalConfigurationInput.ToString();
                        }
                        updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Readers));
                    }
                }
                // A tuple counts only when its first item is Nfc, and then opens the Programmers
                // page; any other transport is ignored.
                if (result is Tuple<EnumCommAvailable, String>)
                {
                    if ((result as Tuple<EnumCommAvailable, String>)!.Item1.Equals(EnumCommAvailable.Nfc))
                    {
                        DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(analyticsOrigin);
                        updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Programmers));
                    }
                }
                // An ExternTagMapItem, such as the one sent with a tag association notification,
                // always opens the Tags page.
                if (result is Controller.Mapping.ExternTagMapItem)
                {
                    DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(analyticsOrigin);
                    updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Tags));
                }
            }
        }

        #endregion private

        #region event

        /// <summary>
        /// UcLeftMenu_evLogoutClicked
        /// </summary>
        /// <param name="sender"></param>
        private void UcLeftMenu_evLogoutClicked(object sender)
        {
            // Resets to the default user first, so listeners receive that default user as the
            // signed-in one.
            DmConfiguration.getInstance().CfgUser.loadDefaultUser();

            this.evUserSignIn?.Invoke(this, DmConfiguration.getInstance().CfgUser.CurrentUser);
        }

        /// <summary>
        /// UcLeftMenu_evNotifyResize
        /// </summary>
        private void UcLeftMenu_evNotifyResize(object sender)
        {
            // Flip, apply, then persist; e.g. starting short (true), a resize request sets false,
            // widens the column to LEFT_MENU_MAX_WITDTH and stores false for the next start.
            m_bMenuCollapseState = !m_bMenuCollapseState;
            displayShortMenu(m_bMenuCollapseState);
            DmConfiguration.getInstance().CfgUser.updateShortMenuState(m_bMenuCollapseState);
        }

        /// <summary>
        /// MenuItem_evClick
        /// </summary>
        /// <param name="sender"></param>
        private void MenuItem_evClick(object sender)
        {
            // The sender is taken as a LeftMenuItem; its key both forms the analytics key (the
            // menu prefix followed by that key) and selects the registered page.
            String strKey = (sender as LeftMenuItem)!.getKey();
            DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(UserAnalytics.STR_KEY_MENU + strKey);
            updateMainAppView(Controller.Controller.getInstance().getUIComponent(strKey));
        }


        /// <summary>
        /// Dashboard_evQuickStartFunction
        /// </summary>
        /// <param name="sender"></param>
        private void Dashboard_evQuickStartFunction(object sender, Object result)
        {
            // The quick-start handlers differ only in the literal appended to the button prefix in
            // the analytics key.
            updateFromNewResult(UserAnalytics.STR_KEY_BUTTON + "Dashboard_Quick_startfunction", result);
        }

        /// <summary>
        /// Programmers_evQuickStartFunction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        private void Programmers_evQuickStartFunction(object sender, Object result)
        {
            updateFromNewResult(UserAnalytics.STR_KEY_BUTTON + "Programmers_evQuickStartFunction", result);
        }

        /// <summary>
        /// Readers_evQuickStartFinish
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        private void Readers_evQuickStartFinish(object sender, Object result)
        {
            updateFromNewResult(UserAnalytics.STR_KEY_BUTTON + "Readers_evQuickStartFinish", result);
        }

        /// <summary>
        /// Tags_evQuickStartFinish
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        private void Tags_evQuickStartFinish(object sender, Object result)
        {
            updateFromNewResult(UserAnalytics.STR_KEY_BUTTON + "Tags_evQuickStartFinish", result);
        }

        /// <summary>
        /// UcDeviceManagerMain_evNotifyTagAssociated
        /// </summary>
        /// <param name="strTagID"></param>
        /// <param name="externTag"></param>
        private void UcDeviceManagerMain_evNotifyTagAssociated(string strTagID, Controller.Mapping.ExternTagMapItem externTag)
        {
            // The tag ID is not used; only the mapped tag item drives the navigation.
            updateFromNewResult(UserAnalytics.STR_KEY_BUTTON + "UcDeviceManagerMain_evNotifyTagAssociated", externTag);
        }




        /// <summary>
        /// Dashboard_evQuickStartSettings
        /// </summary>
        /// <param name="sender"></param>
        private void Dashboard_evQuickStartSettings(object sender)
        {
            // Counts the click, then opens the registered Settings page directly, without going
            // through updateFromNewResult.
            DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(UserAnalytics.STR_KEY_BUTTON + "Dashboard_Quick_startsettings");
            updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Settings));
        }

        /// <summary>
        /// UserProfile_evBackPage
        /// </summary>
        /// <param name="sender"></param>
        private void UserProfile_evBackPage(object sender)
        {
            DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(UserAnalytics.STR_KEY_BUTTON + "UserProfile_BackPage");
            // The page to return to is the Controller's last navigation entry, used as a page key.
            var id = (Controller.Controller.getInstance().getLastNavigationPage()!);
            updateMainAppView(Controller.Controller.getInstance().getUIComponent(id));
        }

        /// <summary>
        /// Settings_evBackPage
        /// </summary>
        /// <param name="sender"></param>
        private void Settings_evBackPage(object sender)
        {
            DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(UserAnalytics.STR_KEY_BUTTON + "UserSettings_BackPage");
            // Same return path as the profile page, counted under its own analytics key.
            var id = (Controller.Controller.getInstance().getLastNavigationPage()!);
            updateMainAppView(Controller.Controller.getInstance().getUIComponent(id));
        }

        /// <summary>
        /// updateMenu
        /// </summary>
        /// <param name="_strKey"></param>
        private void updateMenu(string _strKey)
        {
            // A new MenuLevel2 is built on every call and added to gridMenuLevel2; the caller
            // clears the grid and unhooks the previous menu beforehand.
            MenuLevel2 ucTitle = new MenuLevel2();

            ucTitle.setMenuTitle(_strKey);
            ucTitle.evMenuItemClicked += new MenuItemClickEventHandler(Menu_evMenuItemClicked);

            gridMenuLevel2.Children.Add(ucTitle);

            // Defaults for any key other than the three handled below: the question mark pictogram
            // and two empty lists, giving a titled menu with no entries.
            SegeoPictogram sp = SegeoPictogram.StatusCircleQuestionMark;
            List<LanlaDor.Controller.Mapping.ObjectMapItem> cmis = new();
            List<LanlaDor.Controller.Mapping.ObjectMapItem> fmis = new();

            // Only Programmers lists current devices; Readers and Tags show favourites only.
            if (_strKey.Equals(Properties.Resources.MenuLeft_Button_Programmers))
            {
                cmis = LanlaDor.Controller.DeviceController.getInstance().getProgrammers();
                fmis = LanlaDor.Controller.DeviceController.getInstance().getFavoritesProgrammers();
                sp = SegeoPictogram.Code;
            }
            else if (_strKey.Equals(Properties.Resources.MenuLeft_Button_Readers))
            {
                fmis = LanlaDor.Controller.DeviceController.getInstance().getFavoritesReaders();
                sp = SegeoPictogram.HardDrive;
            }
            else if (_strKey.Equals(Properties.Resources.MenuLeft_Button_Tags))
            {
                fmis = LanlaDor.Controller.DeviceController.getInstance().getFavoritesTags();
                sp = SegeoPictogram.Tag;
            }

            // The explicit element type in each foreach casts every item at run time, so these
            // lists have to hold CoreMapItem and FavoriteMapItem objects respectively, or the loop
            // throws InvalidCastException.
            foreach (LanlaDor.Controller.Mapping.CoreMapItem cmi in cmis)
            {
                // Entries are grouped by section key, with the Current section added before
                // Favorites.
                ucTitle.addMenuItem(Properties.Resources.UcMenuLevel2_Key_Current, cmi.StrObjectName);
            }

            foreach (LanlaDor.Controller.Mapping.FavoriteMapItem fmi in fmis)
            {
                ucTitle.addMenuItem(Properties.Resources.UcMenuLevel2_Key_Favorites, fmi.StrObjectName);
            }

            ucTitle.setPictogram(sp);

            ucTitle.updateGUI();
        }

        /// <summary>
        /// MiComponent_evClickNextLevel
        /// </summary>
        /// <param name="sender"></param>
        private void MiComponent_evClickNextLevel(object sender)
        {
            // Set before anything else so the mouse hook ignores clicks until Sb_Completed clears
            // it.
            this.m_bMenuLevel2Animated = true;

            String strKey = (sender as LeftMenuItem)!.getKey();
            // An item without a key leaves the panel as it is.
            if (strKey.Equals(String.Empty))
            {
                return;
            }

            // The old menu's handler is removed before the grid is cleared, so the discarded
            // MenuLevel2 no longer routes clicks here.
            if ((gridMenuLevel2.Children.Count > 0) && gridMenuLevel2.Children[0] is MenuLevel2)
            {
                (gridMenuLevel2.Children[0] as MenuLevel2)!.evMenuItemClicked -= Menu_evMenuItemClicked;
            }
            gridMenuLevel2.Children.Clear();
            // The menu is rebuilt even when this click is about to hide the panel.
            updateMenu(strKey);

            // A second click on the shown item hides the panel; any other case shows it for the
            // new key. E.g. Readers then Readers hides it again; Readers then Tags keeps it
            // visible, replays the show storyboard and records Tags.
            if (m_bMenuLevel2Visible && strKey.Equals(m_strCurrentDisplayKeyMenuLevel2))
            {
                ShowHideMenu("sbHideLeftMenu", pnlLeftMenuLevel2);
                m_bMenuLevel2Visible = false;
                m_strCurrentDisplayKeyMenuLevel2 = String.Empty;
            }
            else
            {
                ShowHideMenu("sbShowLeftMenu", pnlLeftMenuLevel2);
                m_bMenuLevel2Visible = true;
                m_strCurrentDisplayKeyMenuLevel2 = strKey;
            }
        }

        /// <summary>
        /// MouseHook_MouseAction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseHook_MouseAction(object? sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clicks during the panel animation are ignored.
            if (m_bMenuLevel2Animated)
            {
                return;
            }

            if (m_bMenuLevel2Visible)
            {
                // Top-left corner of the panel in this control's coordinates; adding its actual
                // size gives the bottom-right corner.
                System.Windows.Point absolutePos = pnlLeftMenuLevel2.TransformToAncestor(this).Transform(new System.Windows.Point(0, 0));

                System.Windows.Point absolutePosBelowDisplayed = new System.Windows.Point(absolutePos.X + pnlLeftMenuLevel2.ActualWidth,
                                                                                          absolutePos.Y + pnlLeftMenuLevel2.ActualHeight);

                // The hook's coordinates are treated as screen coordinates, and PointFromScreen
                // converts them into the same space as the panel corners.
                System.Windows.Point mousePos = this.PointFromScreen(new System.Windows.Point(e.X, e.Y));

                // Inclusive bounds test; e.g. a panel at (60,0) sized 250 by 700 covers X from 60
                // to 310, so a click at (400,100) is outside and hides the panel.
                bool bIsInBounds = mousePos.X >= absolutePos.X &&
                                   mousePos.X <= absolutePosBelowDisplayed.X &&
                                   mousePos.Y >= absolutePos.Y &&
                                   mousePos.Y <= absolutePosBelowDisplayed.Y;

                if (!bIsInBounds)
                {
                    ShowHideMenu("sbHideLeftMenu", pnlLeftMenuLevel2);
                    m_bMenuLevel2Visible = false;
                    m_strCurrentDisplayKeyMenuLevel2 = String.Empty;
                }
            }
        }

        private void Menu_evMenuItemClicked(object sender,
                                            String menuKeyName,
                                            String sectionKeyName,
                                            String targetName)
        {
            // Every second-level click counts under one shared key, whatever item was chosen.
            DmConfiguration.getInstance().CfgUser.UserAnalytics.incrementKey(UserAnalytics.STR_KEY_BUTTON + "Menu_evMenuItemClicked");
            goToNextState(menuKeyName, sectionKeyName, targetName);
        }

        /// <summary>
        /// Wiz_evNotifyCoreMapItemAvailable
        /// </summary>
        /// <param name="item"></param>
        private void Wiz_evNotifyCoreMapItemAvailable(Object item)
        {
            // Only wizard mappings are passed on, under the wizard analytics prefix; other results
            // are dropped.
            if (item is WizardSheet.WizardStepByStepMapping)
            {
                updateFromNewResult(UserAnalytics.STR_KEY_WIZARD + "Wiz_evNotifyCoreMapItemAvailable", item as WizardStepByStepMapping);
            }
        }

        /// <summary>
        /// goToNextState
        /// </summary>
        /// <param name="keyFunction"></param>
        /// <param name="keyOption"></param>
        /// <param name="keyTargetName"></param>
        private void goToNextState(String keyFunction, String keyOption, String keyTargetName)
        {
            // Current entries open the function's registered page; Favorites act only for
            // Programmers, so a favourite reader or tag does nothing here.
            if (keyOption.Equals(Properties.Resources.UcMenuLevel2_Key_Current))
            {
                if (keyFunction.Equals(Properties.Resources.MenuLeft_Button_Programmers))
                {
                    updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Programmers));
                }
                else if (keyFunction.Equals(Properties.Resources.MenuLeft_Button_Readers))
                {
                    updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Readers));
                }
                else if (keyFunction.Equals(Properties.Resources.MenuLeft_Button_Tags))
                {
                    updateMainAppView(Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Tags));
                }
            }
            else if (keyOption.Equals(Properties.Resources.UcMenuLevel2_Key_Favorites))
            {
                if (keyFunction.Equals(Properties.Resources.MenuLeft_Button_Programmers))
                {
                    // The favourite's name is mapped to a technology; Unknown opens the programmer
                    // quick start without a preset technology, and any other value is passed in as
                    // the preset.
                    EnuAvailableTechno eTechno = Configuration.ConfigurationKeys.getEnuFromName(keyTargetName);
                    if (eTechno.Equals(EnuAvailableTechno.Unknown))
                    {
                        // ShowDialog blocks until the wizard closes; the wizard is given
                        // Wiz_evNotifyCoreMapItemAvailable as its callback for results.
                        WizardFactory.getInstance().getQuickStartProgrammers(Wiz_evNotifyCoreMapItemAvailable,
                                                                             EnuGuiAllowedFunction.Programmers).ShowDialog();
                    }
                    else
                    {
                        WizardFactory.getInstance().getQuickStartProgrammers(Wiz_evNotifyCoreMapItemAvailable,
                                                                             EnuGuiAllowedFunction.Programmers,
                                                                             eTechno).ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// ShowHideMenu
        /// </summary>
        /// <param name="Storyboard"></param>
        /// <param name="pnl"></param>
        private void ShowHideMenu(String Storyboard, Grid pnl)
        {
            // The storyboard is looked up by key in this control's resources and started against
            // the given panel; the key has to exist, since the result is dereferenced directly.
            System.Windows.Media.Animation.Storyboard? sb = (this.Resources[Storyboard] as System.Windows.Media.Animation.Storyboard);
            sb!.Begin(pnl);
        }

        /// <summary>
        /// Sb_Completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Sb_Completed(object sender, EventArgs e)
        {
            // Clearing the flag lets MouseHook_MouseAction hide the panel again on outside clicks.
            this.m_bMenuLevel2Animated = false;
        }

        /// <summary>
        /// Settings_evApplyUserThem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="theme"></param>
        private void Settings_evApplyUserThem(object sender, UserTheme theme)
        {
            updateUserTheme(theme);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Stops and unsubscribes the hook only when the flag started it; nothing else is
            // released here.
            if (m_bActivateHookForDebug)
            {
                MouseHook.stop();
                MouseHook.MouseAction -= MouseHook_MouseAction;
            }
        }

        /// <summary>
        /// Returns the mass production view of the production page only while that page is on
        /// screen.
        /// </summary>
        public UcMassProduction getMassProduction()
        {
            UcProductionManagement? ucProduction = null;
            // Scans only the direct visual children of gridMainApp, which holds a single page, so
            // this finds the production page only when it is the current page.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(gridMainApp); i++)
            {
                if (VisualTreeHelper.GetChild(gridMainApp, i) is UcProductionManagement)
                {
                    ucProduction = (VisualTreeHelper.GetChild(gridMainApp, i) as UcProductionManagement);
                    break;
                }
            }

            if (ucProduction != null)
            {
                return ucProduction.getMassProduction();
            }
            // Null when the production page is not currently shown.
            return null;
        }

        /// <summary>
        /// Makes sure a production page is shown, then asks it to create a mass production.
        /// </summary>
        public void createMassProduction()
        {
            UcProductionManagement? ucProduction = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(gridMainApp); i++)
            {
                if (VisualTreeHelper.GetChild(gridMainApp, i) is UcProductionManagement)
                {
                    ucProduction = (VisualTreeHelper.GetChild(gridMainApp, i) as UcProductionManagement);
                    break;
                }
            }

            // When the production page is not on screen, the instance registered for the
            // Production menu item is shown in place of the current page.
            if (ucProduction == null)
            {
                // Prefers the registered Production page; a new, unregistered instance is used
                // only when the lookup gives none or a different type.
                ucProduction = (Controller.Controller.getInstance().getUIComponent(Properties.Resources.MenuLeft_Button_Production) as UcProductionManagement) ?? new UcProductionManagement();
                updateMainAppView(ucProduction);
            }
            // Runs on whichever instance was found on screen or shown just above.
            ucProduction.createMassProduction();
        }

        #endregion
    }
}
