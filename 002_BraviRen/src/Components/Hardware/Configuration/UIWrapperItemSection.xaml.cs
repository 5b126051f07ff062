/*
 * Edits one section of the display settings. update copies a SectionSettings into three switches,
 * two kept strings and an observable list of UiDisplayEntrySettings that the data grid shows, and
 * get builds a new SectionSettings back from that state. Each entry's list fields are joined into
 * separator-delimited strings for display, then split back into lists by getList and
 * getListInteger when read out. The edit button opens a modal dialog on the selected row, and its
 * callback replaces that row at the index saved before the dialog opened.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Logique d'interaction pour UIWrapperItemSection.xaml
    /// </summary>
    public partial class UIWrapperItemSection : UserControl, IUserTheme, IUserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #region Private attriutes
        /// <summary>
        /// Window passed on to the edit dialog as its owner; it may be null when the default
        /// constructor argument is used.
        /// </summary>
        private Window m_owner;
        /// <summary>
        /// Theme handed to the edit dialog; it starts from a default UserTheme and is replaced on
        /// every updateUserTheme call.
        /// </summary>
        private UITheme m_currentUiTheme = new UserTheme().main;
        /// <summary>
        /// Section key and user display value are not shown by any control here; they are kept only
        /// so get can write them back unchanged.
        /// </summary>
        private string m_sSectionKey = string.Empty;
        private string m_sSectionDisplayedUser = string.Empty;
        /// <summary>
        /// Bound to the grid through its DataContext, so Clear, Add, Insert and RemoveAt on this
        /// collection show up in the grid without any manual refresh.
        /// </summary>
        public ObservableCollection<UiDisplayEntrySettings> UiProperties = new ObservableCollection<UiDisplayEntrySettings>();
        /// <summary>
        /// Row index saved when the edit dialog opens; -1 means no edit is pending, and the dialog
        /// callback checks it before replacing a row.
        /// </summary>
        private int m_iCurrentTargetIndex = -1;
        #endregion

        #region Constructors
        public UIWrapperItemSection(Window parent = null)
        {
            // Must run first, because the steps after it use named controls that the XAML creates
            // here.
            InitializeComponent();
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region Internal component gestion
        public void initializeInternalComponents()
        {
            // Binds the grid to the collection once; update only clears and refills that same
            // instance, so the binding stays in place.
            gridData.DataContext = UiProperties;
            /* Add button */
            btnAdd.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;
            /* Edit button */
            btnEdit.setPictogram(SyvoMex.Icons.SegeoPictogram.Edit);
            btnEdit.evCircleButtonClick += BtnEdit_evCircleButtonClick;

            /* Trigger the theme update */
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // Sets the locale from the current thread culture before any lookup, so every tooltip
            // and label below is read in that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            /* Add button */
            btnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnAdd"));
            btnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnAdd_explanation"));

            /* Edit button */
            btnEdit.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnEdit"));
            btnEdit.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnEdit_explanation"));

            /* Switches */
            this.swDisplayUser.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayUser"));
            this.swDisplayCollapsed.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayCollapsed"));
            this.swDisplayForceHexadecimal.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayForceHexadecimal"));
        }
        #endregion

        #region User theme gestion
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Applies the theme to the background, both buttons and all three switches, then stores a
        /// UITheme built from it so the edit dialog can open with the same theme.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            /* Background */
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);

            /* Buttons to update */
            this.btnAdd.updateUserTheme(uitheme);
            this.btnEdit.updateUserTheme(uitheme);

            /* Switches to update */
            this.swDisplayUser.updateUserTheme(uitheme);
            this.swDisplayCollapsed.updateUserTheme(uitheme);
            this.swDisplayForceHexadecimal.updateUserTheme(uitheme);

            /* Store current theme */
            m_currentUiTheme = new UITheme(uitheme);
        }
        #endregion

        #region Data gestion
        /// <summary>
        /// Replaces all displayed state with the given section. section.EntrySettings must be
        /// non-null, because it is enumerated directly.
        /// </summary>
        public void update(SectionSettings section)
        {
            this.swDisplayUser.setSwitchState(section.bDisplaySection);
            this.swDisplayCollapsed.setSwitchState(section.bSectionCollapsed);
            this.swDisplayForceHexadecimal.setSwitchState(section.bIsSectionForcedHexadecimal);
            m_sSectionKey = section.SectionKey;
            m_sSectionDisplayedUser = section.SectionDisplayUserValue;

            // Clearing first means the rows from an earlier section never mix with the new ones.
            this.UiProperties.Clear();
            foreach (EntrySettings entry in section.EntrySettings)
            {
                // Each list field becomes one string through the get overloads; a null list
                // becomes KEY_NONE_ENTRY, so it can be told apart from an empty list, which
                // becomes an empty string.
                UiProperties.Add(new UiDisplayEntrySettings()
                {
                    CheckVisibility = entry.bEntryVisible,
                    CheckEditable = entry.bEntryEditable,
                    CheckHexadecimal = entry.bEntryDisplayedHexadecimal,
                    SoftwareKey = entry.sSoftwareCoreKey,
                    Translations = get(entry.lUserTranslations),
                    DisplayType = entry.eKeyDisplayType,
                    OriginalItems = get(entry.lOriginalItems),
                    DisplayUserItems = get(entry.lDisplayedUserValues),
                    AvailableTechnos = get(entry.lAvailableTechnologies),
                });
            }
        }
        /// <summary>
        /// Builds a new SectionSettings from the switches, the kept key and display value, and the
        /// grid rows, turning each joined string back into a list.
        /// </summary>
        public SectionSettings get()
        {
            SectionSettings section = new SectionSettings();
            section.bDisplaySection = this.swDisplayUser.getSwitchState();
            section.bSectionCollapsed = this.swDisplayCollapsed.getSwitchState();
            section.bIsSectionForcedHexadecimal = this.swDisplayForceHexadecimal.getSwitchState();
            section.SectionKey = m_sSectionKey;
            section.SectionDisplayUserValue = m_sSectionDisplayedUser;

            // With no rows, EntrySettings is not assigned and keeps whatever default a new
            // SectionSettings gives it.
            if (UiProperties.Count > 0)
            {
                section.EntrySettings = new List<EntrySettings>();
                foreach (UiDisplayEntrySettings uiEntry in UiProperties)
                {
                    section.EntrySettings.Add(new EntrySettings()
                    {
                        bEntryDisplayedHexadecimal = uiEntry.CheckHexadecimal,
                        bEntryEditable = uiEntry.CheckEditable,
                        bEntryVisible = uiEntry.CheckVisibility,
                        sSoftwareCoreKey = uiEntry.SoftwareKey,
                        eKeyDisplayType = uiEntry.DisplayType,
                        lAvailableTechnologies = getList(uiEntry.AvailableTechnos),
                        lDisplayedUserValues = getList(uiEntry.DisplayUserItems),
                        lUserTranslations = getList(uiEntry.Translations),
                        lOriginalItems = getListInteger(uiEntry.OriginalItems),
                    });
                }
            }
            return section;
        }
        #endregion

        #region Button Management
        private void BtnAdd_evCircleButtonClick(object sender)
        {

        }

        /// <summary>
        /// Saves the selected index before opening the modal dialog, because the callback needs to
        /// know which row to replace.
        /// </summary>
        private void BtnEdit_evCircleButtonClick(object sender)
        {
            if (this.gridData.SelectedItem != null)
            {
                m_iCurrentTargetIndex = this.gridData.SelectedIndex;
                // The row is converted to the dialog's model by WrapperEntrySettings.get, and
                // SelectedSetting_evObjectUpdated is passed in as the callback that sends the
                // edited entry back.
                DialogFactory.getUIWrapperEntrySettings(WrapperEntrySettings.get(this.gridData.SelectedItem as UiDisplayEntrySettings), SelectedSetting_evObjectUpdated, m_currentUiTheme, m_owner).ShowDialog();
            }
            else
                MessageBox.Show("Please select an objet in the datagrid.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion

        #region Top event collector
        /// <summary>
        /// Replaces the row at the saved index with the edited entry. This happens only when the
        /// index is still in range and the target is an EntrySettings; in any other case the
        /// collection is left as it is.
        /// </summary>
        private void SelectedSetting_evObjectUpdated(object sender, object target)
        {
            if(m_iCurrentTargetIndex >= 0 && m_iCurrentTargetIndex < UiProperties.Count && target is EntrySettings)
            {
                // The new row is inserted at the index, which pushes the old row to index + 1,
                // where it is then removed, so the edited row keeps its position. For example, at
                // index 2 of five rows, the insert makes six rows and RemoveAt(3) drops the old
                // one.
                this.UiProperties.Insert(m_iCurrentTargetIndex, WrapperEntrySettings.get(target as EntrySettings));
                this.UiProperties.RemoveAt(m_iCurrentTargetIndex + 1);
            }
            // Reset on every callback, whether or not a row was replaced, so a later callback
            // without a new edit does nothing.
            m_iCurrentTargetIndex = -1;
        }
        #endregion

        #region Transformation 
        private string get(string objs)
        {
            return objs;
        }

        /// <summary>
        /// Appends each item followed by KEY_SETTINGS_SEPARATOR. A null list returns
        /// KEY_NONE_ENTRY, and an empty list returns an empty string.
        /// </summary>
        private string get(List<string> objs)
        {
            string ret = string.Empty;
            if (objs == null)
                return WrapperEntrySettings.KEY_NONE_ENTRY;
            foreach (object o in objs)
            {
                ret += o.ToString() + WrapperEntrySettings.KEY_SETTINGS_SEPARATOR;
            }
            if (!ret.Equals(String.Empty))
            {
                if(ret.Length >= 2)
                    ret.Remove(ret.Length - 2, 1);
            }
            return ret;
        }

        /// <summary>
        /// Same joining as the string overload, for integers: each value's ToString is followed by
        /// the separator, and null becomes KEY_NONE_ENTRY.
        /// </summary>
        private string get(List<Int32> objs)
        {
            string ret = string.Empty;
            if (objs == null)
                return WrapperEntrySettings.KEY_NONE_ENTRY;
            foreach (object o in objs)
            {
                ret += o.ToString() + WrapperEntrySettings.KEY_SETTINGS_SEPARATOR;
            }
            return ret;
        }
        #endregion

        #region Private utilies
        /// <summary>
        /// Reverses get: KEY_NONE_ENTRY gives null, and any other string is split on each character
        /// of the separator, with empty pieces dropped. For example, an empty string splits into
        /// one empty piece, which is dropped, so the result is an empty list.
        /// </summary>
        private List<string> getList (string s)
        {
            if(s.Equals(WrapperEntrySettings.KEY_NONE_ENTRY))
                return null;
            List<string> ret = new List<string>();
            string[] splitted = s.Split(WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.ToCharArray());

            foreach(string o in splitted)
            {
                if(!o.Equals(string.Empty))
                    ret.Add(o);
            }
            return ret;
        }

        /// <summary>
        /// Splits the same way as getList, but keeps only pieces that Int32.TryParse accepts. For
        /// [3, 5], the string "3", separator, "5", separator splits into "3", "5" and trailing
        /// empty pieces; the empty pieces fail to parse, so [3, 5] comes back.
        /// </summary>
        private List<Int32> getListInteger(string s)
        {
            if (s.Equals(WrapperEntrySettings.KEY_NONE_ENTRY))
                return null;
            List<Int32> ret = new List<int>();
            string[] splitted = s.Split(WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.ToCharArray());

            foreach (string o in splitted)
            {
                Int32 i = 0;
                if (Int32.TryParse(o, out i))
                    ret.Add(i);
            }
            return ret;
        }
        #endregion
    }
}
