/*
 * A production page that shows a quick-start button in its topbar and, on its main grid, whichever
 * production view the wizard selects. The constructor loads the XAML, then sets up the button, the
 * theme and the topbar size from user configuration, and finally applies localized texts. Clicking
 * the button opens the quick-start wizard only when no production is running. The wizard's
 * callback replaces the main grid's content with one new view, or brings back the icon grid. A
 * mass production view reports when it finishes, and the page then unhooks it, resets it and
 * clears itself.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Error;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Navigation.Pages;
using LanlaDor.Views.Production;
using SyvoMex.Model.Themes;
using SyvoMex.Icons;
using SyvoMex.Log;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Logique d'interaction pour UcProductionManagement.xaml
    /// </summary>
    public partial class UcProductionManagement : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IBasePage
    {
        /// <summary>
        /// Owner window for the wizard and error dialogs. It is assigned after initialization,
        /// which is fine because it is read only on click, and it stays null when no parent is
        /// passed.
        /// </summary>
        private Window m_owner;
        /// <summary>
        /// Created at field initialization, so it already exists when the constructor configures
        /// it.
        /// </summary>
        CircleButton btnQuickStart = new CircleButton();

        public UcProductionManagement(Window parent = null)
        {
            // Must run first, because topbar, rectSep, colTopBar and the grids are XAML elements
            // used by the calls that follow.
            InitializeComponent();
            this.initializeInternalComponents();
            // Texts are set after initialization, so the topbar title is applied to the button's
            // final state.
            this.localizeComponents();
            this.m_owner = parent;
        }


        #region IBasePage
        /// <summary>
        /// Initialize all internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            //Pictogram for buttons
            btnQuickStart.setPictogram(SegeoPictogram.Play);
            // The margin spaces the round button from the other actionners in the topbar.
            btnQuickStart.Margin = new Thickness(5);
            // The click either opens the quick-start wizard or shows an error, depending on the
            // controller's running state.
            btnQuickStart.evCircleButtonClick += BtnQuickStart_evCircleButtonClick;

            //Add actionner
            this.topbar.addActionners(btnQuickStart);

            //for theme management
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            //Topbar display
            this.shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        /// <summary>
        /// Localize all internal components
        /// </summary>
        public void localizeComponents()
        {
            // Tooltip title and explanation both come from the resource file, so they follow the
            // UI culture.
            btnQuickStart.setTooltipTitle(Properties.Resources.UcProductionManagement_btnQuickStart_title);
            btnQuickStart.setTooltipExplanation(Properties.Resources.UcProductionManagement_btnQuickStart_explanation);
            this.topbar.setTitle(Properties.Resources.UcProductionManagement_lblTitleProduction);
        }

        /// <summary>
        /// Updating display with user theme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // The topbar and the button get only theme.main, while children of the main grid get
            // the whole UserTheme.
            this.topbar.updateUserTheme(theme.main);
            btnQuickStart.updateUserTheme(theme.main);

            // The separator rectangle is painted with the theme's main text colour.
            this.rectSep.Fill = ColorAdapter.getBrush(theme.main.text_main);

            // Only direct children of gridMainDisplay are visited, and those that do not implement
            // IUserTheme are skipped.
            foreach (UIElement item in this.gridMainDisplay.Children)
            {
                if (item is SyvoMex.Interfaces.IUserTheme)
                {
                    (item as SyvoMex.Interfaces.IUserTheme).updateUserTheme(theme);
                }
            }
        }

        /// <summary>
        /// Updating display with user theme
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Same steps as the UserTheme overload, but every element, children included, receives
            // the UITheme directly.
            this.topbar.updateUserTheme(uitheme);
            btnQuickStart.updateUserTheme(uitheme);

            // The separator again follows the main text colour, here read from the UITheme.
            this.rectSep.Fill = ColorAdapter.getBrush(uitheme.text_main);

            foreach (UIElement item in this.gridMainDisplay.Children)
            {
                if (item is SyvoMex.Interfaces.IUserTheme)
                {
                    (item as SyvoMex.Interfaces.IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        /// <summary>
        /// Update page from configuration file
        /// </summary>
        public void updatePageFromConfiguration()
        {
            //Topbar display
            this.shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        /// <summary>
        /// Reducing of the topbar for more visible area
        /// </summary>
        /// <param name="state"></param>
        public void shortTopbarDisplay(bool state)
        {
            // The topbar is resized first, and the grid row then takes the topbar's Height in
            // pixels, so the row follows whatever height shortDisplay leaves.
            this.topbar.shortDisplay(state);
            GridLength tmp = new GridLength(this.topbar.Height, GridUnitType.Pixel);
            this.colTopBar.Height = tmp;
        }

        #endregion

        /// <summary>
        /// Clear UcProductionManagement
        /// </summary>
        public void clearProductionManagement()
        {
            // Returns to the idle state: the icon grid is shown, and the main grid is hidden and
            // emptied.
            this.gridIconDisplay.Visibility = Visibility.Visible;
            this.gridMainDisplay.Visibility = Visibility.Hidden;
            this.gridMainDisplay.Children.Clear();
        }

        /// <summary>
        /// Button Click - Quick Start
        /// </summary>
        /// <param name="sender"></param>
        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            // The running state comes from the shared controller singleton and decides between the
            // wizard and an error.
            ProductionController producController = ProductionController.getInstance();
            if (producController.getProductionRunning() == false)
            {
                // This page's handler is passed as the wizard's navigation callback. ShowDialog
                // blocks until the wizard closes.
                var wiz = WizardFactory.getInstance().getQuickStartProduction(Wiz_evNotifyCoreMapItemAvailable, m_owner);
                wiz.ShowDialog();
            }
            else
            {
                //User error
                BaseError error = new BaseError();
                // The error carries only a localized message and is shown as a modal dialog over
                // the owner.
                error.StrErrorMessage = Properties.Resources.UcProductionManagement_ProductionRunningError;
                var resDisplay = WizardFactory.getInstance().getErrorDisplay(error, m_owner);
                resDisplay.ShowDialog();
            }
        }

        /// <summary>
        /// Event received from the wizard : An element to navigate to
        /// </summary>
        /// <param name="item"></param>
        private void Wiz_evNotifyCoreMapItemAvailable(object item)
        {
            // Any exception raised while building a view is logged and shown here instead of
            // escaping into the wizard.
            try
            {
                if(item == null)
                {
                    // A null item is logged as critical and the display is left unchanged. Items
                    // that are neither null nor a WizardStepByStepMapping are ignored.
                    LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Item from event Wiz_evNotifyCoreMapItemAvailable is null",
                        EnuLogLevel.Critical,
                        EnuLogOrigin.CORE_MANAGER));
                }
                else if(item is WizardStepByStepMapping)
                {
                    // Each branch needs isFunctionProduction plus one item kind. They are tested
                    // in order: configuration, quick log, mass production, merge file, statistics.
                    // The first match wins.
                    if((item as WizardStepByStepMapping).isFunctionProduction() == true &&
                        (item as WizardStepByStepMapping).isConfigurationProductionItem() == true)
                    {
                        // Each branch hides the icon grid, shows the main grid, then clears before
                        // adding, so the grid ends with exactly one view.
                        this.gridIconDisplay.Visibility = Visibility.Hidden;
                        this.gridMainDisplay.Visibility = Visibility.Visible;
                        UcMassProductionConfiguration massconfig = new UcMassProductionConfiguration();

                        this.gridMainDisplay.Children.Clear();
                        this.gridMainDisplay.Children.Add(massconfig);
                    }
                    else if ((item as WizardStepByStepMapping).isFunctionProduction() == true &&
                        (item as WizardStepByStepMapping).isQuickLogViewProductionItem() == true)
                    {
                        this.gridIconDisplay.Visibility = Visibility.Hidden;
                        this.gridMainDisplay.Visibility = Visibility.Visible;
                        UcProductionQuickLogView quickLogView = new UcProductionQuickLogView();

                        this.gridMainDisplay.Children.Clear();
                        this.gridMainDisplay.Children.Add(quickLogView);
                    }
                    else if ((item as WizardStepByStepMapping).isFunctionProduction() == true &&
                        (item as WizardStepByStepMapping).isMassProductionItem() == true)
                    {
                        this.gridIconDisplay.Visibility = Visibility.Hidden;
                        this.gridMainDisplay.Visibility = Visibility.Visible;
                        UcMassProduction massprod = new UcMassProduction();
                        // Subscribing lets the page reset itself when the run ends. The handler
                        // removes this subscription again.
                        massprod.evMassProductionFinish += Massproduction_evMassProductionFinish;
                        // MappingObject is cast to MassProduction. If it is not one, the cast
                        // yields null, the member access throws, and the catch below reports it.
                        // The state machine is switched before the information is set.
                        massprod.switchStateMachine(((item as WizardStepByStepMapping).MappingObject as MassProduction).StrTargetStateMachine);
                        massprod.setMassProductionInformations((item as WizardStepByStepMapping).MappingObject as MassProduction);

                        this.gridMainDisplay.Children.Clear();
                        this.gridMainDisplay.Children.Add(massprod);
                    }
                    else if ((item as WizardStepByStepMapping).isFunctionProduction() == true &&
                        (item as WizardStepByStepMapping).isMergeFileViewProductionItem() == true)
                    {
                        this.gridIconDisplay.Visibility = Visibility.Hidden;
                        this.gridMainDisplay.Visibility = Visibility.Visible;
                        UcProductionMergeFile mergeFileView = new UcProductionMergeFile();

                        this.gridMainDisplay.Children.Clear();
                        this.gridMainDisplay.Children.Add(mergeFileView);
                    }
                    else if ((item as WizardStepByStepMapping).isFunctionProduction() == true &&
                        (item as WizardStepByStepMapping).isStatisticsViewProductionItem() == true)
                    {
                        this.gridIconDisplay.Visibility = Visibility.Hidden;
                        this.gridMainDisplay.Visibility = Visibility.Visible;
                        UcProductionStatistics icpStat = new UcProductionStatistics();
                        // The statistics view is themed with the current user theme right after
                        // creation. The other views are added without this call.
                        icpStat.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

                        this.gridMainDisplay.Children.Clear();
                        this.gridMainDisplay.Children.Add(icpStat);
                    }
                    else
                    {
                        // An unmatched production mapping restores the idle display, as
                        // clearProductionManagement does.
                        this.gridIconDisplay.Visibility = Visibility.Visible;
                        this.gridMainDisplay.Visibility = Visibility.Hidden;

                        this.gridMainDisplay.Children.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged at Error level, and then it is shown to the user
                // in a message box.
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(string.Format("Exception in UcProductionManager : {0}", ex.Message),
                        EnuLogLevel.Error));
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Mass production is finished
        /// </summary>
        /// <param name="sender"></param>
        private void Massproduction_evMassProductionFinish(object sender)
        {
            (sender as UcMassProduction).evMassProductionFinish -= Massproduction_evMassProductionFinish;
            (sender as UcMassProduction).resetMassProduction();
            // After the finished view is reset, the page is cleared, so that view is removed and
            // the icon grid returns.
            this.clearProductionManagement();
        }

        /// <summary>
        /// Get UcMassProduction
        /// </summary>
        /// <returns></returns>
        public UcMassProduction getMassProduction()
        {
            // Stays null when the main grid holds no UcMassProduction.
            UcMassProduction ucUniqueMassProduction = null;
            // Walks the direct visual children of the main grid and stops at the first
            // UcMassProduction.
            for (int iii = 0; iii < VisualTreeHelper.GetChildrenCount(gridMainDisplay); iii++)
            {
                if (VisualTreeHelper.GetChild(gridMainDisplay, iii) is UcMassProduction)
                {
                    ucUniqueMassProduction = VisualTreeHelper.GetChild(gridMainDisplay, iii) as UcMassProduction;
                    break;
                }
            }
            return ucUniqueMassProduction;
        }

        /// <summary>
        /// Create UcMassProduction if no instance present
        /// </summary>
        public void createMassProduction()
        {
            //retrieve mass production
            UcMassProduction ucMassProduction = null;
            // Same search as getMassProduction: the first UcMassProduction among the main grid's
            // direct children, otherwise null.
            for (int iii = 0; iii < VisualTreeHelper.GetChildrenCount(gridMainDisplay); iii++)
            {
                if (VisualTreeHelper.GetChild(gridMainDisplay, iii) is UcMassProduction)
                {
                    ucMassProduction = VisualTreeHelper.GetChild(gridMainDisplay, iii) as UcMassProduction;
                    break;
                }
            }
            //Instanciate if no existing
            if (ucMassProduction == null)
            {
                // A view is added only when none is found. Unlike the wizard path, this neither
                // clears the grid, changes visibility nor subscribes to evMassProductionFinish.
                ucMassProduction = new UcMassProduction();
                this.gridMainDisplay.Children.Add(ucMassProduction);
            }
        }
    }
}
