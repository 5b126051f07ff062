/*
 * Settings panel where the user picks whether Wirepas network section values are shown in decimal
 * or hexadecimal. On construction it sets the locale, localizes the labels and fills the combo box
 * with the two choices in a fixed order. It then preselects the entry that matches the stored
 * network section's forced-hexadecimal flag. Changing the selection updates that section in the
 * shared user preferences singleton and saves them at once. getValues returns that shared settings
 * object itself, and setValues does nothing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog.Controls
{
    public partial class WirepasUserSettings : UserControl, IUserControlBase, IDialogInterface, IUserTheme
    {
        private const string KEY_HEXADECIMAL = "Hexadecimal";
        private const string KEY_DECIMAL = "Decimal";

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public WirepasUserSettings()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
        }

        public void localizeComponents()
        {
            // The locale is set from the current thread's culture before any lookup, so every
            // translated label below uses it.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            cbbDisplayHexaNetwork.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Wirepas_Display_Settings_ID_Hexadecimal"));

            List<string> values = new List<string>();
            // Decimal must stay at index 0 and Hexadecimal at index 1, because the preselection
            // below chooses by index and not by text.
            values.Add(KEY_DECIMAL);
            values.Add(KEY_HEXADECIMAL);
            cbbDisplayHexaNetwork.addValues(values);
            cbbDisplayHexaNetwork.evSelectionChanged += CbbDisplayHexaNetwork_evSelectionChanged;

            SectionSettings section = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSection(TagFactoryWrapperUserPreferences.KEY_WIREPAS, TagFactoryWirepasWrapper.KEY_SECTION_WIREPAS_NETWORK);
            // With no stored network section, no preselection is made.
            if (section != null)
            {
                if (section.bIsSectionForcedHexadecimal)
                {
                    cbbDisplayHexaNetwork.setSelectedIndex(1);
                }
                else
                {
                    cbbDisplayHexaNetwork.setSelectedIndex(0);
                }
            }

            tbOptionsSectionDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Wirepas_Features_Section");
        }

        public object getValues()
        {
            return TagFactoryWrapperUserPreferences.getInstance().UserSettings;
        }

        public void onNotifyUpdate(object target)
        {
            // Passes the target to any subscribers with this control as the sender; with no
            // subscribers nothing happens.
            evObjectUpdated?.Invoke(this, target);
        }

        public void setValues(object values)
        {
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is applied.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.Background = ColorAdapter.getBrush(uitheme.background);
            // The separator and the section title share the text_input colour.
            rectSep.Fill = ColorAdapter.getBrush(uitheme.text_input);
            tbOptionsSectionDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            cbbDisplayHexaNetwork.updateUserTheme(uitheme);
        }

        private void CbbDisplayHexaNetwork_evSelectionChanged(object sender, object item)
        {
            TagFactoryWrapperUserPreferences preferences = TagFactoryWrapperUserPreferences.getInstance();
            // If the preferences or their wirepas part are missing, it returns without changing or
            // saving anything.
            if (preferences.UserSettings == null || preferences.UserSettings.wirepas == null)
            {
                return;
            }

            foreach (SectionSettings section in preferences.UserSettings.wirepas.settings)
            {
                // Only the first section whose key equals the network section key is switched,
                // because the return below stops the loop after it.
                if (!section.SectionKey.Equals(TagFactoryWirepasWrapper.KEY_SECTION_WIREPAS_NETWORK))
                {
                    continue;
                }

                // Any item other than the exact Decimal text counts as hexadecimal, so Hexadecimal
                // gives true and Decimal gives false.
                bool toHexadecimal = !(item as string).Equals(KEY_DECIMAL);
                section.switchAllDiplayToHexadecimal(toHexadecimal);
                // The preferences are saved on every selection change.
                preferences.quickSave();
                return;
            }
        }
    }
}
