/*
 * Abstract WPF page that shows hardware of one kind (readers, tags, applications or programmers)
 * as a row of tabs above a detail area that subclasses fill in through displayCurrentItem.
 * updatePageFromConfiguration drives the main path: feedTabs rebuilds the tabs from
 * DeviceController lists or from the allowed NFC readers, a tab name is chosen and selected, and
 * displayCurrentItem is called with it; later tab clicks call the same method. Per-tab
 * UcMainController instances and displayed components are kept in dictionaries that
 * removeComponent cleans up and updateUserTheme walks to restyle. The m_targetFunction set in the
 * constructor decides the title, where the tabs come from and whether removal also drops a tag.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.ReadWrite;
using LanlaDor.Views.Hardware.Tags;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TabItem = BraviRen.Components.Basics.TabItem;

namespace LanlaDor.Views.Navigation.Pages
{
    public abstract partial class UcBaseHardwareDisplay : UserControl, IBasePage, IUserControlBase, IUserTheme
    {
        protected const int WIDGET_SIZE_DISPLAY = 550;
        /// <summary>
        /// Tab text of the extra summary tab that feedTabs puts first on the Tags page when
        /// m_AllSummary has entries; clicking it passes this text to displayCurrentItem.
        /// </summary>
        public static readonly string KEY_ALL_HARDWARE = "All";
        /// <summary>
        /// Displayed components keyed by their control type, so at most one instance per type is
        /// held; isComponentDisplayed treats a null value as not displayed.
        /// </summary>
        protected Dictionary<Type, UserControl> m_displayedComponents = new Dictionary<Type, UserControl>();

        // one main controller by tag
        protected Dictionary<String, UcMainController> m_mainControllers = new Dictionary<string, UcMainController>();

        // summary
        protected UcAllHardwareSummary m_AllSummary = new UcAllHardwareSummary();

        /// <summary>
        /// Name of the hardware the page should show; while it is empty,
        /// updatePageFromConfiguration picks a default tab instead.
        /// </summary>
        protected string m_strDisplayedHardwareName = String.Empty;


        /// <summary>
        /// Kind of page, stored in the constructor before any other setup because
        /// localizeComponents and the tab logic read it.
        /// </summary>
        protected EnuGuiAllowedFunction m_targetFunction;

        /// <summary>
        /// Raised with m_targetFunction when the quick-start play button in the top bar is clicked.
        /// </summary>
        public event QuickStartCommonFunctionEventHandler evQuickStartFunction;
        protected CircleButton btnQuickStart = new CircleButton();


        protected Window m_owner = null;
        protected EnuUserType m_userCurrentRole = EnuUserType.None;
        /// <summary>
        /// Optional reader name; when not empty, updatePageFromConfiguration selects the first list
        /// item whose name contains it instead of the first item.
        /// </summary>
        public string StrReaderName = string.Empty;
        protected UITheme m_currentTheme = new UserTheme().component;

        /// <summary>
        /// The function is stored before initializeInternalComponents and localizeComponents run,
        /// since localizeComponents chooses the title and the empty-page text from it; the owner
        /// window is stored last.
        /// </summary>
        public UcBaseHardwareDisplay(EnuGuiAllowedFunction function, Window parent = null)
        {
            InitializeComponent();
            m_targetFunction = function;
            // init all visual components
            this.initializeInternalComponents();
            this.localizeComponents();
            m_owner = parent;
        }

        #region private methods

        /// <summary>
        /// Returns the DeviceController list that matches the page kind; for Programmers, or any
        /// kind without a branch, none of the checks match and a new empty list is returned.
        /// </summary>
        protected List<ObjectMapItem> getList()
        {
            List<ObjectMapItem> itemList = new List<ObjectMapItem>();
            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Readers))
            {
               itemList= DeviceController.getInstance().getReaders();
            }
            if (m_targetFunction.Equals(EnuGuiAllowedFunction.Tags))
            {
                itemList = DeviceController.getInstance().getTags();
            }
            if (m_targetFunction.Equals(EnuGuiAllowedFunction.Applications))
            {
                itemList = DeviceController.getInstance().getApplications();
            }
            return itemList; 
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name equality that refetches the list through
        /// getList on each call; returns null when nothing matches, so callers must check the
        /// result.
        /// </summary>
        protected ObjectMapItem getDisplayedMapItem(String _strHardwareName)
        {
            foreach(ObjectMapItem  item in 
                this.getList())
            {
                if(_strHardwareName.Equals(item.StrObjectName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds all tabs from scratch: the Tags page may get a leading All tab, the Programmers
        /// page gets one tab per allowed NFC reader, and other pages get one tab per mapped item.
        /// Every tab starts unselected and themed with m_currentTheme.
        /// </summary>
        protected void feedTabs()
        {
            this.tabs.clearTabs();

            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Tags)
                && m_AllSummary.Count > 0)
            {
                TabItem allTabItem = new TabItem();
                allTabItem.setTabText(KEY_ALL_HARDWARE);
                allTabItem.setSelected(false);
                allTabItem.evTabClicked += TabAll_evTabClicked;
                allTabItem.updateUserTheme(this.m_currentTheme);
                this.tabs.addTab(allTabItem);
            }

            // readers full rotation for programmers display 
            if (m_targetFunction.Equals(EnuGuiAllowedFunction.Programmers))
            {
                foreach (string str in NFCReaderController.getInstance().getNfcReaderAllowed())
                {
                    TabItem newItem = new TabItem();
                    newItem.setTabText(str);
                    newItem.setSelected(false);
                    newItem.evTabClicked += Tab_evTabClicked;
                    newItem.updateUserTheme(this.m_currentTheme);
                    this.tabs.addTab(newItem);
                }
            }
            else
            {
                // check the mapping table to know which tabs wee need to add 
                List<ObjectMapItem> list = this.getList();
                if (list.Count > 0)
                {
                    foreach (ObjectMapItem item in list)
                    {
                        TabItem newItem = new TabItem();
                        newItem.setTabText(item.StrObjectName);
                        newItem.setSelected(false);
                        newItem.evTabClicked += Tab_evTabClicked;
                        newItem.updateUserTheme(this.m_currentTheme);
                        this.tabs.addTab(newItem);
                    }
                }
            }
            // Only the first tab is marked selected, which is the All tab when one was added; an
            // error while doing so is logged rather than thrown.
            if (this.tabs.countTabs() > 0)
            {
                try
                {
                    this.tabs.getTabItem(0).setSelected(true);
                }
                catch (Exception e)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("Exception while selecting tabs : " + e.Message, EnuLogLevel.Error, EnuLogOrigin.INTERNAL_ORIGIN));
                }
            }
        }

        /// <summary>
        /// Summary tab click: displays the item named by the tab text, which is KEY_ALL_HARDWARE.
        /// </summary>
        private void TabAll_evTabClicked(Object sender)
        {
            if (sender is TabItem)
            {
                displayCurrentItem((sender as TabItem).getTabText());
            }
        }


        /// <summary>
        /// On the Programmers page the clicked reader is made the current reader in
        /// NFCReaderController before displayCurrentItem runs with the same tab text.
        /// </summary>
        private void Tab_evTabClicked(Object sender)
        {
            
            if (sender is TabItem)
            {
                if (m_targetFunction.Equals(EnuGuiAllowedFunction.Programmers))
                {
                    NFCReaderController.getInstance().setCurrentReader((sender as TabItem).getTabText());
                }
                displayCurrentItem((sender as TabItem).getTabText());
            }
        }

        /// <summary>
        /// Selects every tab whose button content contains the name as a substring and unselects
        /// the rest, so more than one tab can end up selected; for example, the name Reader1 would
        /// select both Reader1 and Reader10.
        /// </summary>
        protected void selectTab(String _strName)
        {
            foreach (TabItem ti in this.tabs.getTabs().Children)
            {
                if (ti.getButton().Content.ToString().Contains(_strName))
                {
                    ti.setSelected(true);
                }
                else
                {
                    ti.setSelected(false);
                }
            }
        }


        #endregion

        #region protected

        protected Boolean isComponentDisplayed(Type _typeCompo)
        {
            return (m_displayedComponents.ContainsKey(_typeCompo)
                && (m_displayedComponents[_typeCompo] != null));
        }


        #endregion

        /// <summary>
        /// Each concrete page implements this to show the named hardware, or KEY_ALL_HARDWARE, in
        /// the detail area; callers in this class ignore the returned value.
        /// </summary>
        abstract protected Boolean displayCurrentItem(String _strHardwareName);

        /// <summary>
        /// Removes one hardware entry: on the Tags page the tag is first removed from
        /// DeviceController, then its tab is removed, its controller's components are unsubscribed
        /// from their connections and cleared, and the controller entry is dropped. The result is
        /// false when no controller is stored under that id, by which point the tag and tab removal
        /// have already happened.
        /// </summary>
        protected Boolean removeComponent(String _strComponentId)
        {
            // remove the tag if required 
            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Tags))
            {
                DeviceController.getInstance().removeTag(_strComponentId);
            }
            
            this.tabs.removeTab(_strComponentId);
            try
            {
                // Indexing with an unknown id throws KeyNotFoundException, which sends control to
                // the catch and a false result.
                UcMainController mainController = m_mainControllers[_strComponentId];
                // This loop unsubscribes and clears the components of the controller being
                // removed only.
                foreach (var pair in m_mainControllers.Where(p => p.Key == _strComponentId))
                {
                    foreach (var item in pair.Value.AssociatedComponents)
                    {
                        if (item.Value is IConnectable)
                        {
                            (item.Value as IConnectable).unsubscribeConnection();
                        }
                    }

                    pair.Value.AssociatedComponents.Clear();

                }

                this.m_mainControllers.Remove(_strComponentId);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // Required to stop thread and to avoid library leaks 
        protected List<Type> getControlsType()
        {
            var lstOut = new List<Type>();
            foreach(var item in this.m_displayedComponents)
            {
                lstOut.Add(item.Key);
            }
            return lstOut; 
        }

        // return reader if any with null if no one
        public UcReadWriteMain getReadWriteController()
        {
            // Yields null when no UcReadWriteMain entry exists, and also when the stored control
            // is not of that type, because the as cast returns null instead of throwing.
            UcReadWriteMain item;
            if (m_displayedComponents.ContainsKey(
                typeof(UcReadWriteMain)))
            {
                try
                {
                    item =
                        m_displayedComponents[typeof(UcReadWriteMain)] as UcReadWriteMain;
                }
                catch (Exception e)
                {
                    item = null;
                }
            }
            else
            {
                return null;
            }

            return item;
        }

        /// <summary>
        /// Rebuilds the tabs, then chooses the tab to show: the stored hardware name if set,
        /// otherwise the current NFC reader for Programmers, else the first item containing
        /// StrReaderName, else the first list item. It selects and displays that tab, applies user
        /// rights when the page implements IUserManagement, and applies the stored top-bar size.
        /// </summary>
        public void updatePageFromConfiguration()
        {
            this.feedTabs();
            String strTabToSelect = "";
            // no defined hardware 
            if(this.m_strDisplayedHardwareName.Equals(String.Empty))
            {
                // if programmers, select run nfc reader
                if( this.m_targetFunction.Equals(EnuGuiAllowedFunction.Programmers))
                {
                    strTabToSelect = NFCReaderController.getInstance().NfcReaderCurrent;
                }
                else
                {
                    // select the first item on the loigical 
                    List<ObjectMapItem> lst = this.getList();
                    // if we need to display a reader 
                    if (!StrReaderName.Equals(String.Empty))
                    {
                        foreach(ObjectMapItem item in lst)
                        {
                            // If no item contains the reader name, strTabToSelect stays empty and
                            // that empty name is passed on to selectTab and displayCurrentItem.
                            if( item.StrObjectName.Contains(StrReaderName))
                            {
                                strTabToSelect = item.StrObjectName; 
                                break;
                            }
                        }
                    }
                    else if (lst.Count > 0)
                    {
                        strTabToSelect = lst[0].StrObjectName;
                    }
                }

            }
            else
            {
                strTabToSelect = this.m_strDisplayedHardwareName ;
            }
            this.selectTab(strTabToSelect);
            
            this.displayCurrentItem(strTabToSelect);
            // treat user rights 
            if(this is IUserManagement)
            {
                (this as IUserManagement).updateUser(DmConfiguration.getInstance().CfgUser.CurrentUser);
            }

            this.shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        /// <summary>
        /// Switches the top bar between short and full display, then sizes the row that holds it to
        /// the bar's resulting Height in pixels.
        /// </summary>
        public void shortTopbarDisplay(Boolean state)
        {
            this.topbar.shortDisplay(state);
            GridLength newSize = new GridLength(this.topbar.Height, GridUnitType.Pixel);
            this.colTopBar.Height = newSize;
        }

        /// <summary>
        /// Adds the quick-start button to the top bar, applies the stored top-bar size and applies
        /// the stored user theme, which also restyles any controllers already present.
        /// </summary>
        public void initializeInternalComponents()
        {

            this.btnQuickStart.setPictogram(SegeoPictogram.Play);
            this.btnQuickStart.Margin = new Thickness(5);
            this.btnQuickStart.evCircleButtonClick += BtnQuickStart_evCircleButtonClick;
            topbar.addActionners(this.btnQuickStart);

            this.topbar.shortDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// The title is picked by page kind, and the empty-page hint placed in gridWikiDisplay is
        /// given the same kind so its text can name it.
        /// </summary>
        public void localizeComponents()
        {

            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Programmers))
                this.topbar.setTitle(Properties.Resources.UcProgrammersDisplay_lblTitleProgrammers);
            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Readers))
                this.topbar.setTitle(Properties.Resources.UcReadersDisplay_lblTitle);
            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Tags))
                this.topbar.setTitle(Properties.Resources.UcTagsDisplay_lblTitle);
            if (this.m_targetFunction.Equals(EnuGuiAllowedFunction.Applications))
                this.topbar.setTitle(Properties.Resources.UcApplicationsDisplay_lblTitle);

            this.gridWikiDisplay.Children.Add(new UcEmptyController(m_targetFunction));
            this.btnQuickStart.setTooltipTitle(Properties.Resources.UcProgrammersDisplay_btnQuickStart);
            this.btnQuickStart.setTooltipExplanation(Properties.Resources.UcProgrammersDisplay_btnQuickStart_explanation);
        }

        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            if (evQuickStartFunction != null)
            {
                evQuickStartFunction(this.m_targetFunction);
            }
        }

        /// <summary>
        /// Restyles the top bar, separator, quick-start button and tabs, then every main controller
        /// and each associated component that implements IUserTheme; last, it keeps a copy of the
        /// component theme so tabs created later by feedTabs match.
        /// </summary>
        public virtual void updateUserTheme(UserTheme theme)
        {
            this.topbar.updateUserTheme(theme.main);
            this.sepComponents.Fill = ColorAdapter.getBrush(theme.main.text_main);
            this.btnQuickStart.updateUserTheme(theme.main);
            this.tabs.updateUserTheme(theme);

            // update all main controller components : may be done for all the screens
            foreach (var pair in m_mainControllers)
            {
                // main controller
                if (pair.Value != null)
                {
                    (pair.Value as IUserTheme).updateUserTheme(theme);
                }

                // hardware components 
                foreach (var item in pair.Value.AssociatedComponents)
                {
                    if (item.Value is IUserTheme)
                    {
                        (item.Value as IUserTheme).updateUserTheme(theme);
                    }
                }

            }
            // update ui theme
            m_currentTheme = new UITheme(theme.component);
        }
        /// <summary>
        /// Only stores a copy of the component theme for tabs created later; nothing already on
        /// screen is restyled.
        /// </summary>
        public virtual void updateUserTheme(UITheme uitheme)
        {
            // apply to all referenced components
            m_currentTheme = new UITheme(uitheme);
        }
    }

}
