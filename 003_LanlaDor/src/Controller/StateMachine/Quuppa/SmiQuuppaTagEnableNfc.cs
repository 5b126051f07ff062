/*
 * The Quuppa NFC-enable step inherits all of its processing from SmiTagEnableNfc. It only sets its
 * own step type and the tag-transformation action.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Views.Production.StatesConfiguration;
using System;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    [Serializable]

    /*******************************************************
    * This class is part of the finite state machine that  *
    * we use for the Quuppa product configuration          *
    *******************************************************/
    public class SmiQuuppaTagEnableNfc : SmiTagEnableNfc
    {
        #region Constructors

        public SmiQuuppaTagEnableNfc()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the map item (through ToolsMapping.clone), a new transition configuration
        /// and the GUI adapter file from smi. The type and action come from initializeComponents.
        /// </summary>
        public SmiQuuppaTagEnableNfc(SmiQuuppaTagEnableNfc smi)
        {
            initializeComponents();
            m_oMapItem = LanlaDor.Controller.Mapping.ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null) m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.QuuppaTagEnable);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        #endregion
    }
}
