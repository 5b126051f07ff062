/*
 * Defines the blue puck NFC enable step. All processing comes from SmiTagEnableNfc. This class
 * only sets its own step type and action after the base constructor has run, so they replace
 * whatever the base set.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using System;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    [Serializable]
    public class SmiBluePuckTagEnableNfc : SmiTagEnableNfc
    {
        public SmiBluePuckTagEnableNfc() : base()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the mapping item, the transition configuration and the GUI adapter file path
        /// from the source step.
        /// </summary>
        public SmiBluePuckTagEnableNfc(SmiBluePuckTagEnableNfc smi) : base()
        {
            initializeComponents();

            m_oMapItem = Mapping.ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
                m_transitionConfig = new Views.Production.StatesConfiguration.TransitionConfiguration(smi.TransitionConfiguration);
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.BluePuckTagEnable);
            m_eStepAction = StateMachineUpdate.EnuTagTransformation.TagTransformation;
        }
    }
}
