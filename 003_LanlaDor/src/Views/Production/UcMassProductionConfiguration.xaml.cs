/*
 * Hosts a tabbed production configuration page in which each of four tabs maps to a configuration
 * view in a dictionary. Clicking a tab swaps a freshly built view of that tab's type into the
 * display panel. The constructor builds the tabs in order, opens the main tab and then applies the
 * user theme. When the main view asks to view a state machine, the request goes to the state
 * machine tab along with the chosen entry, and the new view receives it through
 * IProductionConfigurationComponents.update. A failure while building any view is logged as
 * critical and rethrown, so construction stops at that point.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BraviRen.Tools;
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using TabItem = BraviRen.Components.Basics.TabItem;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Interaction logic for UcMassProductionConfiguration.xaml
    /// </summary>
    public partial class UcMassProductionConfiguration : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Maps each tab to the view it shows. updatePage replaces the value with a new instance on
        /// every visit, so the stored view mainly records which type to build next time.
        /// </summary>
        Dictionary<TabItem, UserControl> controller = new Dictionary<TabItem, UserControl>();
        private TabItem m_tabProdConfMain;
        private TabItem m_tabProdConfStateMachine;
        private TabItem m_tabProdConfStatesAndGroups;

        /// <summary>
        /// Initialization
        /// </summary>
        public UcMassProductionConfiguration()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Tabs are added in the order they should appear: main, state machine, states and groups,
        /// then hardware.
        /// </summary>
        public void initializeInternalComponents()
        {
            m_tabProdConfMain = new TabItem();
            m_tabProdConfMain.setTabText(Properties.Resources.UcMassProductionConfiguration_tabProdConfMain);
            m_tabProdConfMain.evTabClicked += Tab_evTabClicked;
            tabs.addTab(m_tabProdConfMain);
            try
            {
                // The main view is wired so that its view-state-machine request reaches
                // ProdConfig_evViewStateMachine; updatePage wires each replacement main view the
                // same way.
                UcProductionConfiguration ucProdConf = new UcProductionConfiguration();
                ucProdConf.evViewStateMachine += ProdConfig_evViewStateMachine;
                controller.Add(m_tabProdConfMain, ucProdConf);
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Exception while building UcProductionConfiguration component : {0}", e.Message), EnuLogLevel.Critical));
                // The new exception carries only the original message, and the constructor ends
                // here, so the tabs after this one are never created.
                throw new Exception(String.Format("Exception while building UcProductionConfiguration component : {0}", e.Message));
            }
            try
            {
                m_tabProdConfStateMachine = new TabItem();
                m_tabProdConfStateMachine.setTabText(Properties.Resources.UcMassProductionConfiguration_tabProdConfStateMachine);
                m_tabProdConfStateMachine.evTabClicked += Tab_evTabClicked;
                tabs.addTab(m_tabProdConfStateMachine);
                controller.Add(m_tabProdConfStateMachine, new UcStateMachineConfiguration());
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Exception while building UcStateMachineConfiguration component : {0}", e.Message), EnuLogLevel.Critical));
                throw new Exception(String.Format("Exception while building UcStateMachineConfiguration component : {0}", e.Message));
            }
            try
            {
                m_tabProdConfStatesAndGroups = new TabItem();
                m_tabProdConfStatesAndGroups.setTabText(Properties.Resources.UcMassProductionConfiguration_tabProdConfStatesAndGroups);
                m_tabProdConfStatesAndGroups.evTabClicked += Tab_evTabClicked;
                tabs.addTab(m_tabProdConfStatesAndGroups);
                controller.Add(m_tabProdConfStatesAndGroups, new UcStateAndGroupsConfiguration());
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Exception while building UcStateAndGroupsConfiguration component : {0}", e.Message), EnuLogLevel.Critical));
                throw new Exception(String.Format("Exception while building UcStateAndGroupsConfiguration component : {0}", e.Message));
            }

            try
            {
                // The fourth, hardware tab is stored in m_tabProdConfStatesAndGroups. After this
                // line that field refers to the hardware tab, and the states-and-groups tab
                // remains reachable only as a key in controller.
                m_tabProdConfStatesAndGroups = new TabItem();
                m_tabProdConfStatesAndGroups.setTabText(Properties.Resources.UcMassProductionConfiguration_tabProdConfHardSelect);
                m_tabProdConfStatesAndGroups.evTabClicked += Tab_evTabClicked;
                tabs.addTab(m_tabProdConfStatesAndGroups);
                // The hardware view is built with a null argument, here and again in updatePage.
                controller.Add(m_tabProdConfStatesAndGroups, new UcProductionHardwareConfiguration(null));
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Exception while building UcProductionHardwareConfiguration component : {0}", e.Message), EnuLogLevel.Critical));
                throw new Exception(String.Format("Exception while building UcProductionHardwareConfiguration component : {0}", e.Message));
            }

            // Opening the main tab discards the main view built above and shows a new instance in
            // its place.
            updatePage(m_tabProdConfMain);
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
        }

        /// <summary>
        /// Update the Panel
        /// </summary>
        /// <param name="targetTab"></param>
        /// <returns></returns>
        private Boolean updatePage(TabItem targetTab, Object o)
        {
            // deactivate all then top active
            foreach (KeyValuePair<TabItem, UserControl> entry in controller)
            {
                // Every tab is deselected first, so if the lookup below fails, no tab is left
                // selected.
                entry.Key.setSelected(false);
            }

            // update the right component
            try
            {
                // Update has to be refresh each time the user click on top
                UserControl uc_target = controller[targetTab];

                // The indexer throws KeyNotFoundException for a tab that is not in controller; the
                // catch logs it and returns false. This null check only covers a key that is
                // mapped to null.
                if (uc_target != null)
                {
                    // If the stored view is none of the four known types, this empty UserControl
                    // is what gets stored and shown.
                    UserControl ucNew = new UserControl();
                    // Manage the each one of the UserControl
                    if (uc_target is UcProductionConfiguration)
                    {
                        // Each new main view needs its own subscription, because its event
                        // forwards to a list that is created inside that view's constructor.
                        ucNew = new UcProductionConfiguration();
                        (ucNew as UcProductionConfiguration).evViewStateMachine += ProdConfig_evViewStateMachine;
                    }
                    else if (uc_target is UcStateMachineConfiguration)
                    {
                        ucNew = new UcStateMachineConfiguration();
                    }
                    else if (uc_target is UcStateAndGroupsConfiguration)
                    {
                        ucNew = new UcStateAndGroupsConfiguration();
                    }
                    else if (uc_target is UcProductionHardwareConfiguration)
                    {
                        ucNew = new UcProductionHardwareConfiguration(null);
                    }

                    controller[targetTab] = ucNew;
                    uc_target = ucNew;

                    // Only the state machine request passes a non-null object. For example,
                    // clicking an entry in the main view calls updatePage(stateMachineTab, entry),
                    // and the new UcStateMachineConfiguration receives that entry if it implements
                    // the interface.
                    if (o != null && uc_target is IProductionConfigurationComponents)
                    {
                        (uc_target as IProductionConfigurationComponents).update(o);
                    }

                    targetTab.setSelected(true);
                    // The panel holds a single child, so the previous view is removed before the
                    // new one is added.
                    displayComponent.Children.Clear();
                    displayComponent.Children.Add(uc_target);
                    uc_target.HorizontalAlignment = HorizontalAlignment.Stretch;
                    uc_target.VerticalAlignment = VerticalAlignment.Stretch;

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Exception in update Page from UcMassProductionConfiguration : {0}", e.Message), EnuLogLevel.Critical));
                return false;
            }
        }

        /// <summary>
        /// Update the Panel with no external object
        /// </summary>
        /// <param name="targetTab"></param>
        /// <returns></returns>
        private Boolean updatePage(TabItem targetTab)
        {
            return updatePage(targetTab, null);
        }

        /// <summary>
        /// Update the main Panel
        /// </summary>
        public void updateComponents()
        {
            // This starts as a tab that is not in controller. If no tab reports itself selected,
            // updatePage fails its lookup, logs and returns false; if several report selected, the
            // last one enumerated wins.
            TabItem tabSelected = new TabItem();
            // Display the selected Tab
            foreach (KeyValuePair<TabItem, UserControl> entry in controller)
            {
                if (entry.Key.getSelectedState()) tabSelected = entry.Key;
            }

            updatePage(tabSelected);
        }

        /// <summary>
        /// Update the user theme
        /// </summary>
        /// <param name="theme">The user theme adapted by the Dm_Qualification_CoreManager</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is applied.
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update the UI theme
        /// </summary>
        /// <param name="uitheme">The UI theme adapted by the Dm_Qualification_CoreManager</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Change the content foreground
            rectSep.Fill = ColorAdapter.getBrush(uitheme.text_main);
        }

        private void Tab_evTabClicked(object sender)
        {
            // Clicks coming from anything other than a TabItem are ignored.
            if (sender is TabItem)
            {
                updatePage(sender as TabItem);
            }
        }

        private void ProdConfig_evViewStateMachine(object sender, StateMachineEntry entry)
        {
            // The state machine tab field is assigned once, so this opens a fresh state machine
            // view and hands it the clicked entry.
            updatePage(m_tabProdConfStateMachine, entry);
        }
    }
}
