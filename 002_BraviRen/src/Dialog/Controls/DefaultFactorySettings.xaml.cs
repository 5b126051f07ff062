/*
 * Provides a dialog control in which the user picks a tag technology, version and type, and
 * returns that type's factory-default JSON configuration and values. Picking a technology refills
 * the version list. The type list is refilled from the chosen technology and version. Each step
 * asks the factory singleton that matches the chosen technology. The field m_techno remembers the
 * technology as of the last version refresh, and getValues uses that field rather than re-reading
 * the combo box. Localization must run after InitializeComponent, because it fills the combo
 * boxes.
 */
using BraviRen.Components.Basics;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Lora;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour DefaultFactorySettings.xaml
    /// </summary>
    public partial class DefaultFactorySettings : UserControl, IDialogInterface, IUserTheme
    {
        #region Private Variables

        /// <summary>
        /// Technology last resolved by updateVersions; getValues picks its factory by this field,
        /// so it is only meaningful once localizeComponents has run.
        /// </summary>
        private JalnotorTagTechno m_techno;

        #endregion Private Variables

        #region CONSTRUCTORS

        public DefaultFactorySettings()
        {
            InitializeComponent();

            // Runs after InitializeComponent, because the combo boxes it fills are created by the
            // XAML.
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion CONSTRUCTORS

        #region PUBLIC METHODS

        public void initializeInternalComponents()
        {
            // Nothing here
        }

        public void localizeComponents()
        {
            // The locale is set from the current thread culture before any lookup, so all three
            // labels come back in that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            cbbTechno.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DefaultFactorySettings_Techno"));
            cbbType.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DefaultFactorySettings_Type"));
            cbbTagVersion.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DefaultFactorySettings_Version"));

            // The order here fixes the indexes: index 0 is Ble, which setSelectedIndex(0) below
            // makes the default technology.
            List<string> technologies = new List<string>();
            technologies.Add(AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Ble));
            technologies.Add(AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Wirepas));
            technologies.Add(AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.LORA));
            technologies.Add(AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Quuppa));

            cbbTechno.addValues(technologies);
            cbbTechno.setSelectedIndex(0);
            // Versions must be filled before types, because updateType reads the selected version
            // to list the type names.
            updateVersions();
            updateType();
            // Handlers are attached only after the initial fill, so the lists are built once,
            // explicitly, whether or not setSelectedIndex raises a selection event.
            cbbTechno.evSelectionChanged += CbbTechno_evSelectionChanged;
            cbbTagVersion.evSelectionChanged += CbbTagVersion_evSelectionChanged;
        }

        #endregion PUBLIC METHODS

        #region EVENTS

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Looks up the default JSON config and JSON values for the selected type name in the
        /// factory of m_techno, and returns them as a (config, values) tuple. For example, with
        /// Wirepas chosen both strings come from TagWleFactory.
        /// </summary>
        public object getValues()
        {
            if (m_techno.Equals(JalnotorTagTechno.Ble))
            {
                string jsonString = TagBleFactory.getInstance().getDefaultJsonConfig(this.cbbType.getSelectedValue());
                string jsonValues = TagBleFactory.getInstance().getDefaultJsonValues(this.cbbType.getSelectedValue());

                return new Tuple<string, string>(jsonString, jsonValues);
            }
            else if (m_techno.Equals(JalnotorTagTechno.Wirepas))
            {
                string jsonString = TagWleFactory.getInstance().getDefaultJsonConfig(this.cbbType.getSelectedValue());
                string jsonValues = TagWleFactory.getInstance().getDefaultJsonValues(this.cbbType.getSelectedValue());

                return new Tuple<string, string>(jsonString, jsonValues);
            }
            else if (m_techno.Equals(JalnotorTagTechno.LORA))
            {
                string jsonString = TagLoraFactory.getInstance().getDefaultJsonConfig(this.cbbType.getSelectedValue());
                string jsonValues = TagLoraFactory.getInstance().getDefaultJsonValues(this.cbbType.getSelectedValue());

                return new Tuple<string, string>(jsonString, jsonValues);
            }
            else if (m_techno.Equals(JalnotorTagTechno.Quuppa))
            {
                string jsonString = TagQpFactory.getInstance().getDefaultJsonConfig(this.cbbType.getSelectedValue());
                string jsonValues = TagQpFactory.getInstance().getDefaultJsonValues(this.cbbType.getSelectedValue());

                return new Tuple<string, string>(jsonString, jsonValues);
            }

            // Reached when m_techno matches none of the four technologies, so callers receive null
            // instead of a tuple.
            return null;
        }

        /// <summary>
        /// The target argument is ignored; listeners always receive the current getValues result.
        /// </summary>
        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, getValues());
        }

        /// <summary>
        /// Left empty, so the dialog cannot be pre-filled and always starts from the first
        /// technology.
        /// </summary>
        public void setValues(object values)
        {
            // Not possible
        }

        /// <summary>
        /// Clears the version list, maps the selected display label back to its enumeration, and
        /// loads that technology's versions from its factory.
        /// </summary>
        private void updateVersions()
        {
            cbbTagVersion.clearValues();
            JalnotorTagTechno techno = AvailableTechnoTagsTranslator.getEnumeration(cbbTechno.getSelectedValue());

            if (techno.Equals(JalnotorTagTechno.Ble))
            {
                List<string> versions = TagBleFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                List<string> versions = TagWleFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.LORA))
            {
                List<string> versions = TagLoraFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                List<string> versions = TagQpFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }

            // Assigned even when no branch matched, so m_techno always mirrors the current
            // technology selection.
            m_techno = techno;
        }

        /// <summary>
        /// Clears the type list and loads the type names the technology's factory gives for the
        /// currently selected version.
        /// </summary>
        private void updateType()
        {
            cbbType.clearValues();
            JalnotorTagTechno techno = AvailableTechnoTagsTranslator.getEnumeration(cbbTechno.getSelectedValue());
            string version = cbbTagVersion.getSelectedValue();

            if (techno.Equals(JalnotorTagTechno.Ble))
            {
                List<string> versions = TagBleFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                List<string> versions = TagWleFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.LORA))
            {
                List<string> versions = TagLoraFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                List<string> versions = TagQpFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(versions);
            }
        }

        private void CbbTagVersion_evSelectionChanged(object sender, object item)
        {
            updateType();
        }

        /// <summary>
        /// A new technology invalidates both lists, so versions are rebuilt first and types second,
        /// since types depend on the new version selection.
        /// </summary>
        private void CbbTechno_evSelectionChanged(object sender, object item)
        {
            updateVersions();
            updateType();
        }

        /// <summary>
        /// Only the main part of the user theme is applied, and it is passed on to all three combo
        /// boxes.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            cbbTechno.updateUserTheme(uitheme);
            cbbTagVersion.updateUserTheme(uitheme);
            cbbType.updateUserTheme(uitheme);
        }
        #endregion EVENTS
    }
}
