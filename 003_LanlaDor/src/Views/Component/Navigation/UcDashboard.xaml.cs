/*
 * Builds a dashboard page of widget lines from the application configuration and puts a
 * quick-start button and a quick-settings button in its top bar. On construction, one UcWidgetLine
 * is created for each available dashboard function, wired to this control's handlers and
 * registered with the controller under its key. If the user's saved MapDashboard has entries, the
 * stack is rebuilt from that map using the registered lines and the user's role. Moving or
 * unpinning a line rewrites MapDashboard from the current stack order. Quick-start requests open
 * wizards or tool dialogs owned by m_owner, and wizard results and settings clicks are passed on
 * through the two public events.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model;
using LanlaDor.Model.Settings;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Navigation.Pages;
using BraviRen.Components.Basics;
using SyvoMex.Icons;
using System.Windows.Controls;
using Application = LanlaDor.Properties.Resources;


namespace LanlaDor.Views.Component.Navigation
{
    /// <summary>
    /// Logique d'interaction pour UcDashboard.xaml
    /// </summary>
    public partial class UcDashboard : UserControl, IBasePage
    {
        #region Components
        private CircleButton btnQuickStart = new CircleButton();
        private CircleButton btnQuickSettings = new CircleButton();
        /// <summary>
        /// Owner window handed to every wizard and dialog opened from this page; it is assigned
        /// only after the components are built and is read only by the event handlers.
        /// </summary>
        private System.Windows.Window? m_owner;

         /// <summary>
         /// Theme applied to lines when they are re-added or reordered and passed to tool dialogs;
         /// it starts from a default UserTheme and is replaced by each updateUserTheme call.
         /// </summary>
         private UITheme m_currentUitheme = new UserTheme().main;
        #endregion

        #region Ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent">parent form</param>
        public UcDashboard(System.Windows.Window? parent = null)
        {
            // InitializeComponent must come first so that TopBar, stackDisplayWidgets and
            // colTopBar exist before the next two calls use them.
            InitializeComponent();
            localizeComponents();
            initializeInternalComponents();
            m_owner = parent;
        }

        /// <summary>
        /// Initalize le fenêtre de base en paramétrant les événements de
        /// callback sur les composants le nécessitant
        /// </summary>
        public void initializeInternalComponents()
        {
            /**
             * Quickstart things
             */
            btnQuickStart.setPictogram(SegeoPictogram.Play);
            // Both circle buttons get a 5-pixel margin on every side before they are added to the
            // top bar.
            btnQuickStart.Margin = new System.Windows.Thickness(5);


            /**
             * Quicksetting things
             */
            btnQuickSettings.setPictogram(SegeoPictogram.Settings);
            btnQuickSettings.Margin = new System.Windows.Thickness(5);

            // The buttons appear in the top bar in the order they are added: quick start first,
            // then quick settings.
            TopBar.addActionners(btnQuickStart);
            TopBar.addActionners(btnQuickSettings);


            // One line is built for each function listed as available in the dashboard
            // configuration, in that list's order.
            foreach (EnuGuiAllowedFunction item in DmConfiguration.getInstance().CfgDashboard.LstrAvailableItems)
            {
                UcWidgetLine currentLine = new UcWidgetLine(item);
                // When the white-mark option is enabled, each line loads the configured widget
                // image as its default image.
                if (DmConfiguration.getInstance().CfgWhiteMark.BIsEnable)
                {
                    currentLine.loadDefaultImage(DmConfiguration.getInstance().CfgWhiteMark.WidgetImagePath);
                }
                // Each tuple of the item's configuration entry becomes one widget, with Item1 and
                // Item2 passed through unchanged. All widgets in a line share the pictogram that
                // getPictogram chooses from the item's value.
                foreach (System.Tuple<string, string> column in DmConfiguration.getInstance().CfgDashboard.getItemsPrKey(item.Value))
                {
                    currentLine.addWidget(getPictogram(item.Value), column.Item1, column.Item2);
                }
                // The three subscriptions let this page reorder, unpin and quick-start on behalf
                // of the line.
                currentLine.evMoveWidget += ItemsLine_evMoveWidget;
                currentLine.evUnpinWidget += ItemsLine_evUnpinWidget;
                currentLine.evQuickstartRequired += ItemsLine_evQuickstartRequired;
                stackDisplayWidgets.Children.Add(currentLine);
                // Registering the line under its key is what lets updatePageFromConfiguration find
                // it again later; a line that is unpinned stays registered and can be shown again.
                Controller.Controller.getInstance().addFunctions(currentLine.getKey(), currentLine);
            }

            // With an empty saved map, the stack keeps every line in configuration order.
            // Otherwise it is cleared and rebuilt from the user's map.
            if (DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Count > 0)
            {
                updatePageFromConfiguration();
            }


            /**
             * Callback activation
             */
            btnQuickStart.evCircleButtonClick += BtnQuickStart_evCircleButtonClick;
            btnQuickSettings.evCircleButtonClick += BtnQuickSettings_evCircleButtonClick;

            // The theme and top-bar size are applied last, so they reach whichever set of lines
            // ended up in the stack.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }




        public void localizeComponents()
        {
            // Title and tooltip texts come from the resource file, so they follow the
            // application's culture.
            TopBar.setTitle(Application.UcDashboard_lblWelcomeTitle);
            /**
             * Binding
             */
            btnQuickStart.setTooltipTitle(Application.UcDashboard_btnQuickstart_title);
            btnQuickStart.setTooltipExplanation(Application.UcDashboard_btnQuickstart_explanation);
            btnQuickSettings.setTooltipTitle(Application.UcDashboard_btnQuicksettings_title);
            btnQuickSettings.setTooltipExplanation(Application.UcDashboard_btnQuicksettings_explanation);
        }
        #endregion

        #region Events
        public event QuickStartFunctionEventHandler? evQuickStartFunction;
        public event QuickStartSettingsEventHandler? evQuickStartSettings;
        #endregion

        #region Methods
        /// <summary>
        /// Switches the top bar between its short and full display and resizes the grid row that
        /// holds it.
        /// </summary>
        public void shortTopbarDisplay(bool state)
        {
            TopBar.shortDisplay(state);
            // TopBar.Height is read after shortDisplay has run, so the row gets the height for the
            // new state as a fixed pixel size.
            var topBarSize = new System.Windows.GridLength(TopBar.Height, System.Windows.GridUnitType.Pixel);
            colTopBar.Height = topBarSize;
        }



        /// <summary>
        /// Only the main part of the user theme is used by this page.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Pushes a UI theme to the top bar, both buttons and every line currently in the stack,
        /// then keeps a copy for later use.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            TopBar.updateUserTheme(uitheme);
            btnQuickSettings.updateUserTheme(uitheme);
            btnQuickStart.updateUserTheme(uitheme);
            // Only displayed children that implement IUserTheme are updated. Lines that are not in
            // the stack get the stored theme when they are re-added.
            foreach (var item in stackDisplayWidgets.Children)
            {
                if (item is IUserTheme)
                {
                    (item as IUserTheme).updateUserTheme(uitheme);
                }
            }


            // A copy is built through the UITheme constructor instead of keeping the caller's
            // reference.
            m_currentUitheme = new UITheme(uitheme);
        }

        /// <summary>
        /// From string , return empty logo
        /// </summary>
        /// <param name="_strSectionName"></param>
        /// <returns></returns>
        private SegeoPictogram getPictogram(string _strSectionName)
        {
            // The checks run in a fixed order and use Contains, so a name matching several keys
            // gets the first match. A name matching none falls through to the question-mark
            // pictogram.
            if (_strSectionName.Contains(ConfigurationKeys.KEY_PROGRAMMERS))
            {
                return SegeoPictogram.Code;
            }

            if (_strSectionName.Contains(ConfigurationKeys.KEY_READERS))
            {
                return SegeoPictogram.HardDrive;
            }

            if (_strSectionName.Contains(ConfigurationKeys.KEY_TAGS))
            {
                return SegeoPictogram.Tag;
            }

            if (_strSectionName.Contains(ConfigurationKeys.KEY_PRODUCTION))
            {
                return SegeoPictogram.ProvisioningPackage;
            }

            if (_strSectionName.Contains(ConfigurationKeys.KEY_TOOLS))
            {
                return SegeoPictogram.GripperTool;
            }

            return SegeoPictogram.StatusCircleQuestionMark;
        }
        #endregion

        #region Events triggers
        /// <summary>
        /// Event Item's topbar requires to move it
        /// Cause update of the configuration files
        /// </summary>
        /// <param name="sender">Widgetline object</param>
        /// <param name="bMoveDown">Element is going down </param>
        private void ItemsLine_evMoveWidget(object sender, bool bMoveDown)
        {
            // The sender is cast directly, so an event raised by anything other than a
            // UcWidgetLine throws an InvalidCastException.
            var item = (Views.Component.Navigation.UcWidgetLine)sender;
            int indexOf = stackDisplayWidgets.Children.IndexOf(item);

            //index must not be out of bounds
            if (indexOf >= stackDisplayWidgets.Children.Count)
            {
                return;
            }

            // Example with three lines, where the middle one (index 1) moves down: indexToBe is 2,
            // which is below 3, so it is removed at 1 and inserted at 2 and becomes last. The last
            // line moving down gets indexToBe 3, which is not below 3, so nothing moves.
            if (bMoveDown)
            {
                int indexToBe = indexOf + 1;
                //moving down
                if (indexToBe < stackDisplayWidgets.Children.Count)
                {
                    // After the removal the list is one shorter, so inserting at indexOf + 1
                    // places the line just after the neighbour that was below it.
                    stackDisplayWidgets.Children.RemoveAt(indexOf);
                    stackDisplayWidgets.Children.Insert(indexToBe, item);
                }
            }
            else
            {
                int indexToBe = indexOf - 1;
                // Moving up from index 0 gives -1, so the first line stays where it is.
                if (indexToBe >= 0)
                {
                    stackDisplayWidgets.Children.RemoveAt(indexOf);
                    stackDisplayWidgets.Children.Insert(indexToBe, item);
                }
            }
            // The configuration is rewritten after every move request, even one that moved
            // nothing.
            updateConfigurationDisplayedItems();
        }

        /// <summary>
        /// User require a quickstart from the dashboard
        /// throw the required event
        /// </summary>
        /// <param name="eFunction">Function of CoreManager to display</param>
        /// <param name="strTargetKey">Key of the flash</param>
        private void ItemsLine_evQuickstartRequired(EnuGuiAllowedFunction eFunction, string strTargetKey)
        {
            // Dispatches on the line's function. For Programmers, Readers and Tags, the target key
            // is turned into a technology. An Unknown technology opens that function's wizard with
            // no preset; a known technology opens the wizard preset with the function and
            // technology. Every dialog is opened modally with ShowDialog.
            if (eFunction.Equals(EnuGuiAllowedFunction.Programmers))
            {
                EnuAvailableTechno eTechno = ConfigurationKeys.getEnuFromName(strTargetKey);
                if (eTechno.Equals(EnuAvailableTechno.Unknown))
                {
                    WizardFactory.getInstance().getQuickStartProgrammers(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
                }
                else
                {
                    WizardFactory.getInstance().getQuickStartProgrammers(Wiz_evNotifyCoreMapItemAvailable, eFunction, eTechno, m_owner).ShowDialog();
                }
            }
            else if (eFunction.Equals(EnuGuiAllowedFunction.Readers))
            {
                EnuAvailableTechno eTechno = ConfigurationKeys.getEnuFromName(strTargetKey);
                if (eTechno.Equals(EnuAvailableTechno.Unknown))
                {
                    WizardFactory.getInstance().getQuickStartReaders(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
                }
                else
                {
                    WizardFactory.getInstance().getQuickStartReaders(Wiz_evNotifyCoreMapItemAvailable, eFunction, eTechno, m_owner).ShowDialog();
                }
            }
            else if (eFunction.Equals(EnuGuiAllowedFunction.Tags))
            {
                // Tag keys are resolved with the tag-specific name lookup, while programmers and
                // readers share getEnuFromName.
                EnuAvailableTechno eTechno = ConfigurationKeys.getEnuFromTagName(strTargetKey);
                if (eTechno.Equals(EnuAvailableTechno.Unknown))
                {
                    WizardFactory.getInstance().getQuickStartTags(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
                }
                else
                {
                    WizardFactory.getInstance().getQuickStartTags(Wiz_evNotifyCoreMapItemAvailable, eFunction, eTechno, m_owner).ShowDialog();
                }
            }
            else if (eFunction.Equals(EnuGuiAllowedFunction.Tools))
            {
                // Tool dialogs are chosen by the raw target key and themed with the stored current
                // theme.
                DialogToolsFactory.getInstance().get(strTargetKey, m_owner, m_currentUitheme).ShowDialog();
            }
            else
            {
                // Any other function only shows the under-construction dialog.
                WizardFactory.getInstance().getUnderConstruction(m_owner).ShowDialog();
            }
        }

        /// <summary>
        /// Update the configuration to reflect the displayed items
        ///
        /// DO NOT LOSE ANY KEYS BECAUSE THIS IS COMPLETELY NEW
        /// </summary>
        private void updateConfigurationDisplayedItems()
        {
            // The map is emptied and refilled from the stack. Afterwards it holds exactly the
            // displayed lines, all marked visible, with IndexDisplay running 0, 1, 2… in on-screen
            // order. An unpinned line therefore disappears from the map.
            DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Clear();
            int positionIndex = 0;
            foreach (UcWidgetLine item in stackDisplayWidgets.Children)
            {
                UserSettingItem userSettingItem = new UserSettingItem();
                userSettingItem.BVisibleState = true;
                userSettingItem.PropertyName = item.getKey();
                userSettingItem.IndexDisplay = positionIndex;


                // Each remaining line gets the current theme again as the map is rebuilt.
                item.updateUserTheme(m_currentUitheme);
                DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard.Add(userSettingItem.PropertyName, userSettingItem);
                positionIndex++;
            }
            // This is called only after the map holds just the displayed lines.
            DmConfiguration.getInstance().CfgDashboard.feedWithHiddenAvailableItems();
        }

        /// <summary>
        /// Event WidgetLine used to unpin widget
        /// take out the item from the collection of displayed item and send notification to configuration
        /// </summary>
        /// <param name="sender">Widgetline object</param>
        private void ItemsLine_evUnpinWidget(object sender)
        {
            // Unpinning only takes the line out of the stack; it stays registered with the
            // controller, so a later rebuild can show it again.
            var item = (Views.Component.Navigation.UcWidgetLine)sender;
            int indexOf = stackDisplayWidgets.Children.IndexOf(item);
            stackDisplayWidgets.Children.RemoveAt(indexOf);
            updateConfigurationDisplayedItems();
        }

        /// <summary>
        /// Event launch when quickstart button is pressed
        /// Display all available flash from TargetCoreMap
        /// </summary>
        /// <param name="sender"></param>
        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            // The generic quick-start wizard reports its choice through
            // Wiz_evNotifyCoreMapItemAvailable, like the per-line wizards.
            WizardFactory.getInstance().getQuickStartGeneric(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
        }


        /// <summary>
        /// Event launch when quicksettings is clicked
        /// Redirection towards user's setting page
        /// </summary>
        /// <param name="sender"></param>
        private void BtnQuickSettings_evCircleButtonClick(object sender)
        {
            // Nothing happens when no listener is attached; the sender passed is this page.
            evQuickStartSettings?.Invoke(this);
        }

        /// <summary>
        /// Event use to catch quickstart item value event
        /// Regroup event and send it
        /// </summary>
        /// <param name="item"></param>
        private void Wiz_evNotifyCoreMapItemAvailable(object item)
        {
            // Every wizard result leaves the page through this one event, with the item passed on
            // as received.
            evQuickStartFunction?.Invoke(this, item);
        }

        /// <summary>
        /// Rebuilds the stack from the user's saved map in the map's enumeration order;
        /// IndexDisplay is not read here. Keys with no registered line, and entries marked not
        /// visible, are skipped.
        /// </summary>
        public void updatePageFromConfiguration()
        {
            stackDisplayWidgets.Children.Clear();
            //--> load dashboard from user configuration
            foreach (var item in DmConfiguration.getInstance().CfgUser.CurrentSettings.MapDashboard)
            {
                // Getting the item thanks with the corresponding key
                UcWidgetLine? itemToAdd = Controller.Controller.getInstance().getWidgetLineFunction(item.Key);
                if (itemToAdd is not null)
                {
                    if (item.Value.BVisibleState)
                    {
                        // It defaults to shown, so keys other than production and tools are never
                        // filtered by role.
                        bool bStatus = true;
                        if (item.Key.Equals(ConfigurationKeys.KEY_PRODUCTION))
                        {
                            // The production line is shown only to the Administrator, Developer
                            // and Engineer roles.
                            if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator) == true ||
                                 DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Developer) == true ||
                                 DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Engineer) == true)
                            {
                                bStatus = true;
                            }
                            else
                            {
                                bStatus = false;
                            }
                        }
                        else if (item.Key.Equals(ConfigurationKeys.KEY_TOOLS))
                        {
                            // The tools line is also shown to the User role, on top of the roles
                            // that can see production.
                            if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator) == true ||
                                 DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Developer) == true ||
                                 DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Engineer) == true ||
                                 DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.User) == true)
                            {
                                bStatus = true;
                            }
                            else
                            {
                                bStatus = false;
                            }
                        }
                        if (bStatus)
                        {
                            // The stored theme is applied before the line is added, so lines that
                            // come back into the stack match the current theme.
                            itemToAdd.updateUserTheme(m_currentUitheme);
                            stackDisplayWidgets.Children.Add(itemToAdd);
                        }
                    }
                }
            }

            //--> Load display of the topbar
            shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        /// <summary>
        /// The argument is not read; the rebuild takes the current role from the configuration.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            updatePageFromConfiguration();
        }

        /// <summary>
        /// Like updateUI, this ignores its argument and rebuilds from the configuration's current
        /// user.
        /// </summary>
        public void updateUser(UserBase user)
        {
            updatePageFromConfiguration();
        }
        #endregion
    }
}
