/*
 * Lets the user pick a device among six technologies and routes the wizard by the target function
 * held in a WizardStepByStepMapping. Given a bare technology, start only launches detection. Given
 * a mapping whose extra input is a technology, it passes the mapping's function to the selector,
 * starts detection and keeps that mapping. When a device is picked, its map item is stored in the
 * mapping and the function picks the next step: Tags goes to UcWsTagFunctionSelection, Production
 * finishes the wizard with the mapping, and anything else goes to UcWsPreConfigureHardware.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using LanlaDor.Views.Navigation.Components;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller;
using LanlaDor.Model;
using LanlaDor.Properties;
using SyvoMex.Model.Themes;
using BraviRen.Tools;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaction logic for UcWsProgrammerSelection.xaml
    /// </summary>
    public partial class UcWsProgrammerSelection : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        /// <summary>
        /// Shared by start, the selection handler and getResult; null until start receives a
        /// mapping or a device is picked.
        /// </summary>
        private WizardStepByStepMapping m_oCurrentMapItem;

        public UcWsProgrammerSelection()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.btnPreviousStep.evClick += BtnPreviousStep_evClick;
            this.evCancellation = null;
            this.evFinish = null;
            // Registers all six technologies the selector can offer; start may then pass a target
            // function to it through manageTechno.
            this.hardSelection.addTechno(EnuAvailableTechno.Nfc);
            this.hardSelection.addTechno(EnuAvailableTechno.Bluetooth);
            this.hardSelection.addTechno(EnuAvailableTechno.Radio);
            this.hardSelection.addTechno(EnuAvailableTechno.Url);
            this.hardSelection.addTechno(EnuAvailableTechno.Wirepas);
            this.hardSelection.addTechno(EnuAvailableTechno.Lora);
            this.hardSelection.evHardwareSelect += HardSelection_evHardwareSelect;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblTitle.Content = LanlaDor.Properties.Resources.UcWsProgrammerSelection_lblTitle;
            this.lblDescription.Content = LanlaDor.Properties.Resources.UcWsProgrammerSelection_lblDescription;
            this.btnPreviousStep.setButtonText(LanlaDor.Properties.Resources.UcWsProgrammerSelection_btnPreviousStep); ;
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.hardSelection.updateUserTheme(uitheme);
            this.lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnPreviousStep.updateUserTheme(uitheme);
        }

        #region EVENTS
        private void BtnPreviousStep_evClick(object sender)
        {
            this.evPreviousStep?.Invoke(this);
        }

        private void HardSelection_evHardwareSelect(object sender, ObjectMapItem key)
        {
            // A device can be picked before any mapping has arrived, for example after start got a
            // bare technology; a new mapping is then created with its default target function.
            if(m_oCurrentMapItem == null)
            {
                m_oCurrentMapItem = new WizardStepByStepMapping();
            }

            // The picked device is stored in the mapping before routing, so the next step or
            // evFinish receives it.
            m_oCurrentMapItem.MappingObject = key;

            //What will be the next function ?
            if(m_oCurrentMapItem.EnuTargetFunction.Equals(EnuGuiAllowedFunction.Tags))
            {
                // Tags needs a further choice of tag function before the wizard can finish.
                this.evNextStep?.Invoke(this, typeof(UcWsTagFunctionSelection));
            }
            else if (m_oCurrentMapItem.EnuTargetFunction.Equals(EnuGuiAllowedFunction.Production))
            {
                // Production ends the wizard here and hands the completed mapping to the host.
                this.evFinish?.Invoke(this, m_oCurrentMapItem);
            }
            else
            {
                // Every other function, for example Programmers or Readers, goes on to hardware
                // pre-configuration.
                this.evNextStep?.Invoke(this, typeof(UcWsPreConfigureHardware));
            }
        } 
        #endregion EVENTS

        public void start(object o)
        {
            // A null argument changes nothing and keeps any mapping held from before.
            if (o == null)
            {
                return;
            }

            // A bare technology only starts detection; m_oCurrentMapItem is left as it was.
            if (o is EnuAvailableTechno)
            {
                EnuAvailableTechno myTechno = (EnuAvailableTechno)o;
                this.hardSelection.startDetection(myTechno);
            }
            else if (o is WizardStepByStepMapping)
            {
                // Detection starts only when AdditionnalConfigurationInput holds an
                // EnuAvailableTechno; otherwise none starts, but the mapping is still kept below.
                if ((o as WizardStepByStepMapping).AdditionnalConfigurationInput != null && (o as WizardStepByStepMapping).AdditionnalConfigurationInput is EnuAvailableTechno)
                {
                    EnuAvailableTechno myTechno = (EnuAvailableTechno)(o as WizardStepByStepMapping).AdditionnalConfigurationInput;
                    // The selector receives the target function before detection starts.
                    this.hardSelection.manageTechno((o as WizardStepByStepMapping).EnuTargetFunction);
                    this.hardSelection.startDetection(myTechno);
                }

                // The incoming mapping object itself is kept, so the selection handler writes
                // MappingObject into the caller's instance.
                m_oCurrentMapItem = (WizardStepByStepMapping)o;
            }
        }

        public object getResult() 
        {
            // The same mapping the selection handler filled, or null when no mapping was ever set.
            return m_oCurrentMapItem; 
        }

        public void release() {}
    }
}
