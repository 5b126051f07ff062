/*
 * Provides a WPF editor panel for one EntrySettings object: three switches, a display-type combo
 * box, a key text box and four editable lists. setValues/update push a settings object into the
 * controls, and getValues runs checkValidity before getSetting rebuilds a new EntrySettings from
 * the current control state. Each list's Tag is set to a key constant at startup. The shared add,
 * remove and clear handlers read that Tag to pick the list to change. Item dialogs and
 * confirmations reuse the stored owner window and the last applied theme.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour UpdateEntrySettings.xaml
    /// </summary>
    public partial class UpdateEntrySettings : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// Last theme applied through updateUserTheme(UITheme); the add dialogs and confirmation
        /// messages are styled with it.
        /// </summary>
        private UITheme m_uitheme = new UITheme();
        /// <summary>
        /// Owner window for every dialog this control opens. It may stay null when the constructor
        /// gets no parent.
        /// </summary>
        private Window m_owner = null;
        /// <summary>
        /// Tag values that the shared handlers compare against to tell which list raised an event.
        /// </summary>
        private const string KEY_ORGINAL_VALUES = "OrigValues";
        private const string KEY_USER_DISPLAYED = "UserDisplay";
        private const string KEY_TRANSLATE_VALUES = "TranslatedValues";
        private const string KEY_TECHNOLOGES = "Technologies"; 
        public UpdateEntrySettings(Window parent = null)
        {
            InitializeComponent();
            // Handlers only read m_owner when an event fires, so setting it after this call still
            // reaches every dialog.
            initializeInternalComponents();
            localizeComponents();
            m_owner = parent;
        }
        public void initializeInternalComponents()
        {
            // The original-values list gets its own add handler, which opens a number dialog. The
            // other three lists share the string-dialog handler.
            lvOriginalValues.Tag = KEY_ORGINAL_VALUES;
            lvOriginalValues.evAdd += LvOriginalValues_evAdd;
            lvOriginalValues.evRemove += LvGeneric_evRemove;
            lvOriginalValues.evClear += LvGeneric_evClear;

            lvDisplayedValues.Tag = KEY_USER_DISPLAYED;
            lvDisplayedValues.evAdd += LvGenerics_evAdd;
            lvDisplayedValues.evRemove += LvGeneric_evRemove;
            lvDisplayedValues.evClear += LvGeneric_evClear;

            lvUserTranslationValues.Tag = KEY_TRANSLATE_VALUES;
            lvUserTranslationValues.evAdd += LvGenerics_evAdd;
            lvUserTranslationValues.evRemove += LvGeneric_evRemove;
            lvUserTranslationValues.evClear += LvGeneric_evClear;

            lvTechnologiesValues.Tag = KEY_TECHNOLOGES;
            lvTechnologiesValues.evAdd += LvGenerics_evAdd;
            lvTechnologiesValues.evRemove += LvGeneric_evRemove;
            lvTechnologiesValues.evClear += LvGeneric_evClear;
            // Applies a default theme at construction so the controls and m_uitheme are styled
            // before any caller supplies a theme.
            updateUserTheme(new UserTheme().main);
        }

        /// <summary>
        /// Fetches each control's label from the localization dictionary by a key made of the class
        /// name and the control name.
        /// </summary>
        public void localizeComponents()
        {
            swDisplayedHexadecimal.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_swDisplayedHexadecimal"));
            swEditable.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_swEditable"));
            swVisible.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_swVisible"));
            tbSoftwareCoreKey.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_tbSoftwareCoreKey"));
            cbbDisplayType.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_cbbDisplayType"));
            lvOriginalValues.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_lvOriginalValues"));
            lvDisplayedValues.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_lvDisplayedValues"));
            lvUserTranslationValues.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_lvUserTranslationValues"));
            lvTechnologiesValues.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_lvTechnologiesValues"));
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is applied.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            swDisplayedHexadecimal.updateUserTheme(uitheme);
            swEditable.updateUserTheme(uitheme);
            swVisible.updateUserTheme(uitheme);
            tbSoftwareCoreKey.updateUserTheme(uitheme);
            cbbDisplayType.updateUserTheme(uitheme);
            lvOriginalValues.updateUserTheme(uitheme);
            lvDisplayedValues.updateUserTheme(uitheme);
            lvUserTranslationValues.updateUserTheme(uitheme);
            lvTechnologiesValues.updateUserTheme(uitheme);
            // Stores a new UITheme built from the argument so later dialogs pick up this theme.
            m_uitheme = new UITheme(uitheme);
        }

        /// <summary>
        /// Adds one number to the original-values list. The item is added only if the dialog closes
        /// with true. A cancelled or null result gives false through GetValueOrDefault.
        /// </summary>
        private void LvOriginalValues_evAdd(object sender)
        {
            DialogEditNumber dlg = new DialogEditNumber();
            dlg.updateUserTheme(m_uitheme);
            dlg.Owner = m_owner;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.Topmost = true;
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                lvOriginalValues.addItem(dlg.getEntry());
            }
        }

        /// <summary>
        /// Shared add handler for the displayed, translation and technology lists. The sender's Tag
        /// picks the target list. If the Tag is missing or matches none of the three keys, the
        /// entered value is discarded.
        /// </summary>
        private void LvGenerics_evAdd(object sender)
        {
            DialogEditString dlg = new DialogEditString();
            dlg.updateUserTheme(m_uitheme);
            dlg.Owner = m_owner;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.Topmost = true;
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                
                if (sender is LabelizedListview && (sender as LabelizedListview).Tag is string)
                {
                    if(((sender as LabelizedListview).Tag as string).Equals(KEY_USER_DISPLAYED))
                    {
                        lvDisplayedValues.addItem(dlg.getEntry());
                    }
                    else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TECHNOLOGES))
                    {
                        lvTechnologiesValues.addItem(dlg.getEntry());
                    }
                    else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TRANSLATE_VALUES))
                    {
                        lvUserTranslationValues.addItem(dlg.getEntry());
                    }
                }
            }
        }

        /// <summary>
        /// Shared remove handler for all four lists. When nothing is selected, no confirmation is
        /// shown and nothing changes. Otherwise the selected item is removed only after the user
        /// confirms, and only from the list named by the sender's Tag.
        /// </summary>
        private void LvGeneric_evRemove(object sender, object selected)
        {
            LabelizedListview lv = sender as LabelizedListview;
            if(lv.getSelected() != null)
            {
                if ((DialogFactory.getUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_clearItemMessage"), m_owner, m_uitheme).ShowDialog()).GetValueOrDefault())
                {
                    if (((sender as LabelizedListview).Tag as string).Equals(KEY_USER_DISPLAYED))
                    {
                        lvDisplayedValues.removeItem(lv.getSelected());
                    }
                    else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TECHNOLOGES))
                    {
                        lvTechnologiesValues.removeItem(lv.getSelected());
                    }
                    else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TRANSLATE_VALUES))
                    {
                        lvUserTranslationValues.removeItem(lv.getSelected());
                    }
                    else if (((sender as LabelizedListview).Tag as string).Equals(KEY_ORGINAL_VALUES))
                    {
                        lvOriginalValues.removeItem(lv.getSelected());
                    }
                }
            }
        }

        /// <summary>
        /// Shared clear handler. A confirmation is always shown first, then the list whose Tag
        /// matches is emptied.
        /// </summary>
        private void LvGeneric_evClear(object sender)
        {
            if ((DialogFactory.getUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UpdateEntrySettings_removeItemMessage"), m_owner, m_uitheme).ShowDialog()).GetValueOrDefault())
            {
                if (((sender as LabelizedListview).Tag as string).Equals(KEY_USER_DISPLAYED))
                {
                    lvDisplayedValues.clearItems();
                }
                else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TECHNOLOGES))
                {
                    lvTechnologiesValues.clearItems();
                }
                else if (((sender as LabelizedListview).Tag as string).Equals(KEY_TRANSLATE_VALUES))
                {
                    lvUserTranslationValues.clearItems();
                }
                else if (((sender as LabelizedListview).Tag as string).Equals(KEY_ORGINAL_VALUES))
                {
                    lvOriginalValues.clearItems();
                }
            }
        }

        /// <summary>
        /// Copies a settings object into the controls. The lists are not cleared first, so items
        /// are appended to whatever they already hold. Each null list in the settings is skipped
        /// and leaves its control unchanged.
        /// </summary>
        public void update(EntrySettings settings)
        {
            swEditable.setSwitchState(settings.bEntryEditable);
            swVisible.setSwitchState(settings.bEntryVisible);
            swDisplayedHexadecimal.setSwitchState(settings.bEntryDisplayedHexadecimal);
            // The combo box choices are filled before selecting the stored value, so the selection
            // can find its entry.
            cbbDisplayType.addValues(EnuDisplayTypeTranslate.getStringValues());
            cbbDisplayType.setSelectedValue(settings.eKeyDisplayType);
            tbSoftwareCoreKey.setValue(settings.sSoftwareCoreKey);

            if (settings.lOriginalItems != null)
            {
                foreach (int tag in settings.lOriginalItems)
                {
                    // Each int is boxed to object because the list control stores items as
                    // objects.
                    object val = tag;
                    lvOriginalValues.addItem(val);
                }
            }

            if (settings.lUserTranslations != null)
            {
                foreach (string val in settings.lUserTranslations)
                {
                    lvUserTranslationValues.addItem(val);
                }
            }

            if (settings.lDisplayedUserValues != null)
            {
                foreach (string val in settings.lDisplayedUserValues)
                {
                    lvDisplayedValues.addItem(val);
                }
            }

            if (settings.lAvailableTechnologies != null)
            {
                foreach (string val in settings.lAvailableTechnologies)
                {
                    lvTechnologiesValues.addItem(val);
                }
            }
        }

        /// <summary>
        /// Builds a fresh EntrySettings from the current control state. A list property is assigned
        /// only when its control has at least one item, so an empty control leaves that property
        /// unset on the new object.
        /// </summary>
        public EntrySettings getSetting()
        {
            EntrySettings entry = new EntrySettings();
            
            entry.bEntryEditable = swEditable.getSwitchState();
            entry.bEntryVisible = swVisible.getSwitchState();
            entry.bEntryDisplayedHexadecimal = swDisplayedHexadecimal.getSwitchState();
            entry.eKeyDisplayType = cbbDisplayType.getSelectedValue();
            entry.sSoftwareCoreKey = tbSoftwareCoreKey.getValue();
            List<object> olistitems = lvOriginalValues.getItems();
            if (olistitems.Count > 0)
            {
                entry.lOriginalItems = new List<int>();
                foreach (object item in olistitems)
                {
                    int val;
                    // Original items are stored as objects and converted back through their text.
                    // For example, an item whose text is "12" becomes 12, while one that does not
                    // parse as an int is silently left out. The result can therefore hold fewer
                    // items than the control.
                    if (int.TryParse(item.ToString(), out val))
                    {
                        entry.lOriginalItems.Add(val);
                    }
                }
            }

            List<object> dlistitems = lvDisplayedValues.getItems();
            if (dlistitems.Count > 0)
            {
                entry.lDisplayedUserValues = new List<string>();
                foreach (object item in dlistitems)
                {
                    // The displayed, translation and technology lists keep each item's ToString
                    // text with no filtering.
                    entry.lDisplayedUserValues.Add(item.ToString());
                }
            }

            List<object> ulistitems = lvUserTranslationValues.getItems();
            if (ulistitems.Count > 0)
            {
                entry.lUserTranslations = new List<string>();
                foreach (object item in ulistitems)
                {
                    entry.lUserTranslations.Add(item.ToString());
                }
            }

            List<object> tlistitems = lvTechnologiesValues.getItems();
            if (tlistitems.Count > 0)
            {
                entry.lAvailableTechnologies = new List<string>();
                foreach (object item in tlistitems)
                {
                    entry.lAvailableTechnologies.Add(item.ToString());
                }
            }
            return entry;
        }

        /// <summary>
        /// Requires the original-values list and the displayed-values list to hold the same number
        /// of items. For example, 3 originals with 2 displayed values shows an error box and
        /// returns false. Both lists empty passes.
        /// </summary>
        public bool checkValidity()
        {
            if(lvOriginalValues.getItems().Count != lvDisplayedValues.getItems().Count)
            {
                MessageBox.Show("You must have the same number of parameters in Original items than in translate items", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Returns null instead of a settings object when validation fails, so callers must check
        /// for null before casting.
        /// </summary>
        public object getValues()
        {
            if (checkValidity())
            {
                EntrySettings settings = getSetting();
                return settings;
            }
            return null;
        }

        /// <summary>
        /// Values of any other type, including null, are ignored and the controls keep their
        /// current state.
        /// </summary>
        public void setValues(object values)
        {
            if (values is EntrySettings)
            {
                update(values as EntrySettings);
            }
        }

        /// <summary>
        /// Forwards the target to evObjectUpdated subscribers with this control as sender. With no
        /// subscribers, the null-conditional call does nothing.
        /// </summary>
        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }
    }
}
