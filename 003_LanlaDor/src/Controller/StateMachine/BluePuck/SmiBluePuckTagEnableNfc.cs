using ElaCommunicationLibrary.BLE.GenericBleInterface;
using ElaCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.BLE;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Mapping;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Alarms;
using LanlaDor.Views.Production.ActionPanel;
using LanlaDor.Views.Production.Result;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300;
using ElaTagClassLibrary.ElaTags.ElaTagPropertiesDefines;
using ProdPropertySet = ElaTagClassLibrary.ElaTags.ElaTagPropertiesDefines.ProdPropertySet;
using System;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    /// <summary>
    /// Enable step for BluePuck tags: all behaviour comes from SmiTagEnableNfc, and this class only
    /// sets the step type and the transformation kind.
    /// </summary>
    [Serializable]
    public class SmiBluePuckTagEnableNfc : SmiTagEnableNfc
    {
        public SmiBluePuckTagEnableNfc() : base()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copy constructor: clones the mapping item and the transition configuration and copies
        /// the adapter file path; run state is not copied.
        /// </summary>
        public SmiBluePuckTagEnableNfc(SmiBluePuckTagEnableNfc smi) : base()
        {
            initializeComponents();

            m_oMapItem = Mapping.ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
                m_transitionConfig = new Views.Production.StatesConfiguration.TransitionConfiguration(smi.TransitionConfiguration);
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Marks this step as a tag transformation, the same as the disable step.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.BluePuckTagEnable);
            m_eStepAction = StateMachineUpdate.EnuTagTransformation.TagTransformation;
        }
    }
}
