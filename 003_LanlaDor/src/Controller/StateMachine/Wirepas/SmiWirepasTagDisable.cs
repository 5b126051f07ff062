/*
 * Sets up the write step so that it stores 0 in the tag's enable field. Both constructors force
 * m_bStateTagToWrite to false and register the WirepasTagDisable step type. The inherited
 * StartProcess and worker do the writing.
 */
namespace LanlaDor.Controller.StateMachine.Wirepas
{
    using LanlaDor.Controller.Mapping;
    using LanlaDor.Controller.StateMachine;
    using LanlaDor.Controller.StateMachineUpdate;
    using LanlaDor.Views.Production.StatesConfiguration;
    using System;

    [Serializable]
    public class SmiWirepasTagDisable : SmiWirepasTagWriteConfiguration
    {
        public SmiWirepasTagDisable()
        {
            this.initializeComponents();
            this.m_bStateTagToWrite = false;
        }

        /// <summary>
        /// This does not chain to the base copy constructor. The base parameterless constructor
        /// runs first, then initializeComponents here replaces the step type with
        /// WirepasTagDisable, and BQuickConfig is copied explicitly.
        /// </summary>
        public SmiWirepasTagDisable(SmiWirepasTagDisable smi)
        {
            this.initializeComponents();
            this.m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                this.m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            this.m_strGuiAdapterFile = smi.StrGuiAdapterFile;

            this.m_bStateTagToWrite = false;
            this.m_bQuickConfig = smi.BQuickConfig;
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.WirepasTagDisable);
        }
    }
}
