/*
 * Manages the display settings for five technologies, one tab each. update rebuilds the tabs from
 * an NfcDisplaySettings, and each tab holds a UIWrapperItem filled from one TechnologySettings.
 * get reads every tab back by its header key into a new NfcDisplaySettings. The toolbar either
 * applies that result to the TagFactoryWrapperUserPreferences singleton and quick-saves it, or
 * writes it to a JSON file with FILE_EXTENSION, or reads such a file and rebuilds the tabs.
 * setOwner must be called before update so that new tabs get the owner window.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Annotations;
using TabItem = System.Windows.Controls.TabItem;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Logique d'interaction pour UIWrapperManager.xaml
    /// </summary>
    public partial class UIWrapperManager : UserControl, IUserTheme, IUserControlBase
    {
        /// <summary>
        /// Used in both the open and save dialog filters, so files written here show up when
        /// opening.
        /// </summary>
        public static string FILE_EXTENSION = "elacustnfc";

        #region private attributes
        Window m_owner;
        /// <summary>
        /// Theme applied to tabs created later by addTabItem; it is refreshed by every
        /// updateUserTheme call.
        /// </summary>
        private UITheme m_currentUiTheme = new UserTheme().main;
        #endregion

        #region Constructor
        public UIWrapperManager()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void setOwner(Window parent)
        {
            // Only tabs created after this call receive the owner, because addTabItem reads
            // m_owner when it builds each UIWrapperItem.
            m_owner = parent;
        }
        #endregion

        #region Initialization
        public void initializeInternalComponents()
        {
            /* Save to adapter */
            btnStoreUser.setPictogram(SyvoMex.Icons.SegeoPictogram.UserAPN);
            btnStoreUser.evCircleButtonClick += BtnStoreUser_evCircleButtonClick;

            /* Open file */
            btnOpen.setPictogram(SyvoMex.Icons.SegeoPictogram.OpenFile);
            btnOpen.evCircleButtonClick += BtnOpen_evCircleButtonClick;

            /* Save file */
            btnSave.setPictogram(SyvoMex.Icons.SegeoPictogram.Save);
            btnSave.evCircleButtonClick += BtnSave_evCircleButtonClick;

            /* Trigger the theme update */
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnStoreUser.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnStoreUser"));
            btnStoreUser.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnStoreUser_explain"));
            btnOpen.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnOpen"));
            btnOpen.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnOpen_explain"));
            btnSave.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnSave"));
            btnSave.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_btnSave_explain"));
        }
        #endregion

        #region Theme management 
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Styles the tab control and the buttons, then restyles only the TabItems whose content is
        /// IUserTheme and passes the theme on to that content. The theme is stored last so that
        /// tabs added later match it.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            /* Background */
            tabItemsDisplay.Background = ColorAdapter.getBrush(uitheme.background);
            tabItemsDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tabItemsDisplay.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

            /* Buttons to update */
            btnOpen.updateUserTheme(uitheme);
            btnSave.updateUserTheme(uitheme);
            btnStoreUser.updateUserTheme(uitheme);

            /* Every object to update in the tabcontrol */
            foreach (UIElement uiItem in tabItemsDisplay.Items)
            {
                if(uiItem is TabItem &&  (uiItem as TabItem).Content is IUserTheme)
                {
                    /* Each TabItem */
                    (uiItem as TabItem).Background = ColorAdapter.getBrush(uitheme.background);
                    (uiItem as TabItem).Foreground = ColorAdapter.getBrush(uitheme.text_main);
                    (uiItem as TabItem).BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

                    /* Each content update */
                    ((uiItem as TabItem).Content as IUserTheme).updateUserTheme(uitheme);
                }
            }

            /* Store current theme */
            m_currentUiTheme = new UITheme(uitheme);
        }
        #endregion

        #region Data gestion
        /// <summary>
        /// Builds one tab whose header is techno.technology and whose content is a UIWrapperItem
        /// filled from techno. Any exception is logged and gives false; the tab is added to the
        /// control only on the success path.
        /// </summary>
        private bool addTabItem(TechnologySettings techno)
        {
            try
            {
                TabItem tab = new TabItem();
                tab.Header = techno.technology;
                tab.Background = ColorAdapter.getBrush(m_currentUiTheme.background);
                tab.Foreground = ColorAdapter.getBrush(m_currentUiTheme.text_main);
                tab.BorderBrush = ColorAdapter.getBrush(m_currentUiTheme.text_main);
                UIWrapperItem uiWrapper = new UIWrapperItem(m_owner);
                uiWrapper.update(techno);
                uiWrapper.updateUserTheme(m_currentUiTheme);
                tab.Content = uiWrapper;
                this.tabItemsDisplay.Items.Add(tab);
                return true;
            }
            catch (Exception e)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(e));
            }
            return false;
        }

        /// <summary>
        /// Clears every tab, then adds the five technologies in a fixed order. A failure inside one
        /// addTabItem is logged there and the remaining tabs are still added.
        /// </summary>
        public bool update(NfcDisplaySettings settings)
        {
            try
            {
                this.tabItemsDisplay.Items.Clear();
                addTabItem(settings.bluetooth);
                addTabItem(settings.wirepas);
                addTabItem(settings.quuppa);
                addTabItem(settings.lora);
                addTabItem(settings.elason);
                return true;
            }
            catch (Exception e)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(e));
            }
            return false;
        }

        /// <summary>
        /// Returns the settings of the first tab whose header equals key and whose content is a
        /// UIWrapperItem, or null when no tab matches. The match relies on the header being the
        /// technology string set in addTabItem.
        /// </summary>
        public TechnologySettings get(string key)
        {
            foreach (UIElement uiItem in tabItemsDisplay.Items)
            {
                if (uiItem is TabItem && key.Equals((uiItem as TabItem).Header) && (uiItem as TabItem).Content is UIWrapperItem)
                {
                    return ((uiItem as TabItem).Content as UIWrapperItem).get();
                }
            }
            return null;
        }

        /// <summary>
        /// Stamps the current file version, then looks up each technology by its preference key; a
        /// technology with no matching tab is set to null.
        /// </summary>
        public NfcDisplaySettings get()
        {
            NfcDisplaySettings settings = new NfcDisplaySettings();
            settings.version = TagFactoryWrapperUserPreferences.getCurrentFileVersion();

            // The five lookups sit inside the tab loop, so they run once per tab and give the same
            // result each pass. With no tabs they never run, and the five fields keep their
            // NfcDisplaySettings defaults.
            foreach (UIElement uiItem in tabItemsDisplay.Items)
            {
                settings.bluetooth = get(TagFactoryWrapperUserPreferences.KEY_BLUETOOTH);
                settings.wirepas = get(TagFactoryWrapperUserPreferences.KEY_WIREPAS);
                settings.quuppa = get(TagFactoryWrapperUserPreferences.KEY_QUUPPA);
                settings.lora = get(TagFactoryWrapperUserPreferences.KEY_LORA);
                settings.elason = get(TagFactoryWrapperUserPreferences.KEY_ELASON);
            }

            return settings;
        }
        #endregion

        #region Button Management
        /// <summary>
        /// Nothing is applied unless the confirmation dialog returns true; a null result counts as
        /// a refusal.
        /// </summary>
        private void BtnStoreUser_evCircleButtonClick(object sender)
        {
            /* Apply the new config to the Preferences singleton */
            if (DialogFactory.getUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperManager_ApplyConfiguration"), m_owner, m_currentUiTheme).ShowDialog().GetValueOrDefault())
            {
                // Apply comes before quickSave so that the saved preferences hold the new
                // configuration.
                TagFactoryWrapperUserPreferences.getInstance().apply(get());
                TagFactoryWrapperUserPreferences.getInstance().quickSave();
            }
        }

        private void BtnSave_evCircleButtonClick(object sender)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "Custom Nfc Settings | *." + FILE_EXTENSION;
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // Serializes the current tab state, not the stored preferences, so unapplied edits
                // are written as well.
                string sJson = get().toJson();
                File.WriteAllText(dialog.FileName, sJson);
            }
        }

        private void BtnOpen_evCircleButtonClick(object sender)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Custom Nfc Settings | *." + FILE_EXTENSION;
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // The file is read and parsed into a new NfcDisplaySettings, and update then
                // rebuilds every tab from it; file and parse errors are not caught here.
                string sContent = File.ReadAllText(dialog.FileName);
                NfcDisplaySettings settings = new NfcDisplaySettings();
                settings.fromJson(sContent);
                update(settings);
            }
        }
        #endregion
    }
}
