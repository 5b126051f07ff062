/*
 * A wizard step that shows one button per technology and ends the wizard with a mapping that
 * records the technology clicked. The constructor builds the buttons, applies the configured user
 * theme and sets the localized texts. A technology click fills a WizardStepByStepMapping and
 * raises evFinish with it. The previous-step button raises evPreviousStep. getResult hands back
 * that same mapping, which stays null until a technology is clicked.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using LanlaDor.Configuration;
using LanlaDor.Model;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsProductionHardwareSelection.xaml
    /// </summary>
    public partial class UcWsProductionHardwareSelection : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        #region Attributes

        /// <summary>
        /// Starts as a default UITheme, so buttons created before the first theme update get
        /// default styling. Each updateUserTheme call replaces it with a copy of the incoming
        /// theme.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        /// <summary>
        /// Created on the first technology click and reused on later clicks. Until then getResult
        /// returns null.
        /// </summary>
        private WizardStepByStepMapping m_oCurrentMapItem = null;

        #endregion

        #region Events

        public event CancellationEventHandler? evCancellation;
        public event NextStepAskedEventHandler? evNextStep;
        public event PreviousStepAskedEventHandler? evPreviousStep;
        public event FinishWizardAskedEventhandler? evFinish;

        #endregion

        public UcWsProductionHardwareSelection()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it wires and styles named controls such
            // as btnPreviousStep and stackedOptions.
            initializeInternalComponents();
            localizeComponents();
        }

        #region SoftwareCommon Interfaces

        public void initializeInternalComponents()
        {
            btnPreviousStep.evClick += BtnPreviousStep_evClick;

            // Initialisation des events
            evCancellation = null;
            evFinish = null;

            // Initialize Buttons

            addTechnoButton(EnuAvailableTechno.Nfc);
            // The order of these calls is the top-to-bottom order of the buttons in
            // stackedOptions.
            addTechnoButton(EnuAvailableTechno.Bluetooth);
            addTechnoButton(EnuAvailableTechno.Url);
            addTechnoButton(EnuAvailableTechno.Wirepas);
            addTechnoButton(EnuAvailableTechno.Lora);

            // Runs after the buttons exist, so the loop in updateUserTheme restyles them along
            // with the labels.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblTitle.Content = LanlaDor.Properties.Resources.UcWsProgrammerSelection_lblTitle;
            lblDescription.Content = LanlaDor.Properties.Resources.UcWsProgrammerSelection_lblDescription;
            btnPreviousStep.setButtonText(LanlaDor.Properties.Resources.UcWsProgrammerSelection_btnPreviousStep);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Only the main palette of the user theme is applied to this step.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            btnPreviousStep.updateUserTheme(uitheme);

            // Only FlatButton children are restyled; any other element in stackedOptions keeps its
            // look.
            foreach (var child in stackedOptions.Children)
            {
                if (child is FlatButton oTechnoButton)
                {
                    oTechnoButton.updateUserTheme(uitheme);
                }
            }

            // Stored so that a button added after this call is created with the current theme.
            m_currentTheme = new UITheme(uitheme);
        }

        #endregion

        #region private

        private void addTechnoButton(EnuAvailableTechno eTechno)
        {
            FlatButton btn = new FlatButton();
            btn.Margin = new Thickness(2);
            btn.setButtonText(AvailableTechnoTranslate.getTranslatedValue(eTechno));
            // Styles the button with the theme held at call time. Later theme updates restyle
            // these buttons as well.
            btn.updateUserTheme(m_currentTheme);
            btn.evClick += Btn_evClick;
            stackedOptions.Children.Add(btn);
        }

        #endregion

        #region Handlers

        private void BtnPreviousStep_evClick(object sender)
        {
            evPreviousStep?.Invoke(this);
        }

        private void Btn_evClick(object sender)
        {
            if(m_oCurrentMapItem == null)
            {
                m_oCurrentMapItem = new WizardStepByStepMapping();
            }

            // A new CoreMapItem replaces any earlier one, so only the most recent click is kept.
            // The technology is read back from the clicked button's key, not from a captured enum
            // value.
            m_oCurrentMapItem.MappingObject = new Controller.Mapping.CoreMapItem();
            (m_oCurrentMapItem.MappingObject as Controller.Mapping.CoreMapItem).EAssociatedtechno = LanlaDor.Model.AvailableTechnoTranslate.getEnuFromString((sender as FlatButton).getKey());

            // Subscribers get the same instance that getResult returns.
            evFinish?.Invoke(this, m_oCurrentMapItem);
        }

        #endregion

        #region IWizardBase

        /// <summary>
        /// Starts the wizard with specified input parameters
        /// </summary>
        /// <param name="o">
        /// Not used by this step
        /// </param>
        public void start(Object o)
        {
        }

        /// <summary>
        /// Gets the result of the current step
        /// </summary>
        /// <returns></returns>
        public Object getResult()
        {
            return m_oCurrentMapItem;
        }

        /// <summary>
        /// Frees all used ressources
        /// </summary>
        public void release()
        {
            // Rien dans le cadre de ce wizardstep
        }

        #endregion
    }
}
