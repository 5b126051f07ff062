/*
 * Lets the user pick a tag technology, a version and a type from three linked combo boxes, then
 * returns the default JSON configuration and values for that type. cbbTechno shows translated
 * strings, which AvailableTechnoTagsTranslator turns back into JalnotorTagTechno values. A
 * technology change refills versions and then types, and a version change refills only types, each
 * through the factory that matches the technology. m_techno records the technology last used to
 * fill versions. getResult reads it together with the selected type to ask that same factory for
 * its defaults.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Error;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Lora;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsDefaultFactoryTechnoSelect.xaml
    /// </summary>
    public partial class UcWsDefaultFactoryTechnoSelect : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IWizardBase
    {
        /// <summary>
        /// Technology last applied by updateVersions; getResult dispatches on this field rather
        /// than re-reading cbbTechno.
        /// </summary>
        private JalnotorTagTechno m_techno;

        public event CancellationEventHandler? evCancellation;
        public event NextStepAskedEventHandler? evNextStep;
        public event PreviousStepAskedEventHandler? evPreviousStep;
        public event FinishWizardAskedEventhandler? evFinish;
        public UcWsDefaultFactoryTechnoSelect()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // Only these three events lose their subscribers here; evFinish is left as it is.
            evCancellation = null;
            evNextStep = null;
            evPreviousStep = null;

            // The order of this list sets the combo indexes: index 0 is Ble, so the sheet opens on
            // Ble versions and types.
            System.Collections.Generic.List<string> technos =
                [
                    AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Ble),
                    AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Wirepas),
                    AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.LORA),
                    AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Quuppa)
                ];

            cbbTechno.addValues(technos);
            cbbTechno.setSelectedIndex(0);

            // Versions must be filled before types, because updateType reads the version currently
            // selected in cbbTagVersion.
            updateVersions();
            updateType();

            // Handlers are attached only after the first fill, so the initial lists come from the
            // explicit calls above and not from selection events.
            cbbTechno.evSelectionChanged += CbbTechno_evSelectionChanged;
            cbbTagVersion.evSelectionChanged += CbbTagVersion_evSelectionChanged;
            btnCancelFunction.evClick += BtnCancelFunction_evClick;

            // Applies the user's saved theme once, at construction.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblHelloUser.Content = LanlaDor.Properties.Resources.Generic_Hello;
            lblDescription.Text = LanlaDor.Properties.Resources.UcWsDefaultFactoryTechnoSelect_lblDescription;

            cbbTechno.setDisplayLabel(LanlaDor.Properties.Resources.UcWsDefaultFactoryTechnoSelect_cbbTechno);
            cbbType.setDisplayLabel(LanlaDor.Properties.Resources.UcWsDefaultFactoryTechnoSelect_cbbType);
            cbbTagVersion.setDisplayLabel(LanlaDor.Properties.Resources.UcWsDefaultFactoryTechnoSelect_cbbTagVersion);
            // The button labelled Continue is the one that ends this sheet, through
            // BtnCancelFunction_evClick.
            btnCancelFunction.setButtonText(LanlaDor.Properties.Resources.Generic_Continue);


        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main palette of the theme is used by this sheet.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            lblHelloUser.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            lblDescription.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

            cbbTechno.updateUserTheme(uitheme);
            cbbType.updateUserTheme(uitheme);
            cbbTagVersion.updateUserTheme(uitheme);
            btnCancelFunction.updateUserTheme(uitheme);
        }

        private void updateVersions()
        {
            // Old versions are cleared first; if the selected text maps to none of the four
            // technologies, the list stays empty but m_techno is still updated.
            cbbTagVersion.clearValues();
            JalnotorTagTechno techno = AvailableTechnoTagsTranslator.getEnumeration(cbbTechno.getSelectedValue());

            if (techno.Equals(JalnotorTagTechno.Ble))
            {
                System.Collections.Generic.List<string> versions = TagBleFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                System.Collections.Generic.List<string> versions = TagWleFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.LORA))
            {
                System.Collections.Generic.List<string> versions = TagLoraFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }
            else if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                System.Collections.Generic.List<string> versions = TagQpFactory.getInstance().getVersions();
                cbbTagVersion.addValues(versions);
            }

            m_techno = techno;
        }

        private void updateType()
        {
            cbbType.clearValues();
            JalnotorTagTechno techno = AvailableTechnoTagsTranslator.getEnumeration(cbbTechno.getSelectedValue());
            // Each factory's getVersionsNames turns this version string into the type names
            // offered in cbbType.
            string version = cbbTagVersion.getSelectedValue();

            if (techno.Equals(JalnotorTagTechno.Ble))
            {
                System.Collections.Generic.List<string> types = TagBleFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(types);
            }
            else if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                System.Collections.Generic.List<string> types = TagWleFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(types);
            }
            else if (techno.Equals(JalnotorTagTechno.LORA))
            {
                System.Collections.Generic.List<string> types = TagLoraFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(types);
            }
            else if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                System.Collections.Generic.List<string> types = TagQpFactory.getInstance().getVersionsNames(version);
                cbbType.addValues(types);
            }
        }
        /// <summary>
        /// A version change keeps the technology, so only the type list is rebuilt.
        /// </summary>
        private void CbbTagVersion_evSelectionChanged(object sender, object item)
        {
            updateType();
        }

        /// <summary>
        /// A technology change makes both lists stale, so versions are rebuilt before types, the
        /// same order used at start-up.
        /// </summary>
        private void CbbTechno_evSelectionChanged(object sender, object item)
        {
            updateVersions();
            updateType();
        }

        private void BtnCancelFunction_evClick(object sender)
        {
            // The result tuple is wrapped in a WizardStepByStepMapping and sent through evFinish,
            // so this sheet ends the wizard instead of asking for a next step.
            WizardStepByStepMapping mapping = new();
            mapping.MappingObject = getResult();
            evFinish?.Invoke(this, mapping);
        }

        /// <summary>
        /// The argument is ignored; all input comes from the combo boxes.
        /// </summary>
        public void start(object o)
        {
        }

        /// <summary>
        /// Returns a Tuple of technology, default JSON config and default JSON values, both strings
        /// looked up by the type name selected in cbbType. For example, with m_techno at LORA, both
        /// strings come from TagLoraFactory for that type name.
        /// </summary>
        public object getResult()
        {

            if (m_techno.Equals(JalnotorTagTechno.Ble))
            {
                string config = TagBleFactory.getInstance().getDefaultJsonConfig(cbbType.getSelectedValue());
                string values = TagBleFactory.getInstance().getDefaultJsonValues(cbbType.getSelectedValue());

                return new Tuple<JalnotorTagTechno, string, string>(m_techno, config, values);
            }
            else if (m_techno.Equals(JalnotorTagTechno.Wirepas))
            {
                string config = TagWleFactory.getInstance().getDefaultJsonConfig(cbbType.getSelectedValue());
                string values = TagWleFactory.getInstance().getDefaultJsonValues(cbbType.getSelectedValue());

                return new Tuple<JalnotorTagTechno, string, string>(m_techno, config, values);
            }
            else if (m_techno.Equals(JalnotorTagTechno.LORA))
            {
                string config = TagLoraFactory.getInstance().getDefaultJsonConfig(cbbType.getSelectedValue());
                string values = TagLoraFactory.getInstance().getDefaultJsonValues(cbbType.getSelectedValue());

                return new Tuple<JalnotorTagTechno, string, string>(m_techno, config, values);
            }
            else if (m_techno.Equals(JalnotorTagTechno.Quuppa))
            {
                string config = TagQpFactory.getInstance().getDefaultJsonConfig(cbbType.getSelectedValue());
                string values = TagQpFactory.getInstance().getDefaultJsonValues(cbbType.getSelectedValue());

                return new Tuple<JalnotorTagTechno, string, string>(m_techno, config, values);
            }

            // Reached only when m_techno is none of the four handled technologies; the caller then
            // receives null.
            return null!;
        }


        public void release()
        {
        }
    }
}
