/*
 * Holds the data and graph links shared by every step of a production state machine, together with
 * the XmlInclude list that lets XmlSerializer read and write each concrete step type through this
 * base type. Steps point to each other only through string keys (previous, next, parent), and
 * ProductionController.getInstance() turns those keys back into step objects. getTransfoForGroup
 * follows the previous keys, and for a container its last child, to count how many
 * tag-transformation steps apply to a group. resetBatchTagIndex walks downward through parent keys
 * to zero the batch index of a step and all of its descendants.
 */
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachineUpdate
{
    // XmlSerializer can only write or rebuild a derived type found in a StateMachineStep-typed
    // slot when that type is listed here, so each new concrete step needs its own entry.
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Common.SmiDisplayuserMessage))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Common.SmiDisplayUserAction))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachineUpdate.Common.SmiSynchronisation))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachineUpdate.Common.SmiDataBaseRecord))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachineUpdate.Common.SmiLockTag))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Common.SmiReadNfcRaw))]

    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.BluePuck.SmiBluePuckTagEnableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.BluePuck.SmiBluePuckTagDisableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.BluePuck.SmiBluePuckRecordBlutooth))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.BluePuck.SmiBluePuckConfigurationNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.BluePuck.SmiBluePuckSendCommand))]

    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Wirepas.SmiWirepasConfigureNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Wirepas.SmiWirepasTagWriteConfiguration))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Wirepas.SmiWirepasTagEnable))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Wirepas.SmiWirepasTagDisable))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Wirepas.SmiWirepasRecord))]

    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaConfigurationNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaTagEnableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaTagDisableHttp))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaTagDisableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaReadHttp))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Quuppa.SmiQuuppaWriteConfigurationNfc))]


    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonConfigurationNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonCustomFrameRecord))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonTagEnableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonTagDisableNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonTagWriteCustomizationNfc))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonTagEnableShortPeriod))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonTagResetPeriods))]
    [XmlInclude(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonRandomMacRecord))]
    [XmlInclude(typeof(StateMachineContainer))]
    [Serializable]
    public abstract class StateMachineStep
    {
        #region value

        protected int m_iDepth;

        // Identity used when ProductionController looks up steps, when children are matched by
        // StrKeyParent, and when completion events report which step finished.
        protected string m_strKey = string.Empty;
        // Keys of the steps that come before this one; getTransfoForGroup walks them recursively
        // to add up upstream transformations.
        protected System.Collections.Generic.List<string> m_lKeyPrevious = new System.Collections.Generic.List<string>();
        protected System.Collections.Generic.List<string> m_lKeyNext = new System.Collections.Generic.List<string>();
        // Key of the enclosing step; resetBatchTagIndex finds children by comparing this value
        // with the parent's key.
        protected string m_strKeyParent = string.Empty;

        // Creating the enum with new gives its zero value, and m_eTypeStep below is initialized
        // the same way.
        protected EnuParallelStateMachine m_eParallelStateMachine = new EnuParallelStateMachine();
        protected LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable m_eTypeStep = new StateMachine.EnuStateMachineStepsAvailable();

        protected Views.Production.StatesConfiguration.TransitionConfiguration m_transitionConfig;

        protected bool m_bConditionMet = false;

        // Only TagTransformation makes this step count toward getTransfoForGroup; the Unknown
        // default never does.
        protected EnuTagTransformation m_eStepAction = EnuTagTransformation.Unknown;

        // updateRunningState moves this from state_active or state_activeWithError to the matching
        // finished state.
        protected EnuStateRunning m_eStateRunning = EnuStateRunning.state_notStarted;

        protected System.Collections.Generic.List<string> m_lstrGroupTag = new System.Collections.Generic.List<string>();

        // Run-time batch data, excluded from the XML form; resetBatchTagIndex zeroes its
        // iParentTagIndex.
        protected ContainerTagBatch m_tagBatch = new ContainerTagBatch();
        #endregion

        #region accessor

        [XmlElement(ElementName = "Parallel")]
        public EnuParallelStateMachine EParallelStateMachine { get => m_eParallelStateMachine; set => m_eParallelStateMachine = value; }
        public int IDepth { get => m_iDepth; set => m_iDepth = value; }
        [XmlElement(ElementName = "Key")]
        public string StrKey { get => m_strKey; set => m_strKey = value; }
        [XmlElement(ElementName = "KeyNext")]
        public System.Collections.Generic.List<string> LKeyNext { get => m_lKeyNext; set => m_lKeyNext = value; }
        [XmlElement(ElementName = "KeyPrevious")]
        public System.Collections.Generic.List<string> LKeyPrevious { get => m_lKeyPrevious; set => m_lKeyPrevious = value; }
        [XmlElement(ElementName = "KeyParent")]
        public string StrKeyParent { get => m_strKeyParent; set => m_strKeyParent = value; }
        [XmlElement(ElementName = "ItemType")]
        public LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable ETypeStep { get => m_eTypeStep; set => m_eTypeStep = value; }
        [XmlElement(ElementName = "Transition")]
        public Views.Production.StatesConfiguration.TransitionConfiguration TransitionConfiguration { get => m_transitionConfig; set => m_transitionConfig = value; }
        [XmlElement(ElementName = "StepAction")]
        public EnuTagTransformation EStepAction { get => m_eStepAction; set => m_eStepAction = value; }
        [XmlElement(ElementName = "GroupTag")]
        public System.Collections.Generic.List<string> LGroupTag { get => m_lstrGroupTag; set => m_lstrGroupTag = value; }
        [XmlIgnore]
        public ContainerTagBatch TagBatch { get => m_tagBatch; set => m_tagBatch = value; }

        #endregion

        #region method

        public abstract int StartProcess();
        public abstract bool isConditionSucceed();
        public abstract void setConfig(object o);
        public abstract int cancel();

        public bool isTransitionAssociated()
        {
            return m_transitionConfig != null;
        }
        public EnuStateRunning getRunningState()
        {
            return m_eStateRunning;
        }
        public abstract void updateGroup(System.Collections.Generic.List<string> lGroup);

        // Counts, recursively, the transformation steps that apply to a group up to and including
        // this step. Example: in a chain A→B→C where A and C are TagTransformation steps holding
        // group "G" and B is not, C gives B's count (A's 1 + 0) + 1 = 2. An ancestor reachable
        // along two previous paths is counted once for each path.
        public int getTransfoForGroup(string strGroupTag)
        {
            int iTransfo = 0;

            // previous step
            foreach (string strKey in m_lKeyPrevious)
            {
                // Previous keys that the controller does not know are skipped instead of being
                // looked up.
                if (ProductionController.getInstance().isStepKeyContained(strKey))
                {
                    iTransfo += ProductionController.getInstance().getStepFromKey(strKey).getTransfoForGroup(strGroupTag);
                }
            }

            // parent step 
            if (ProductionController.getInstance().getStepFromKey(StrKey) is StateMachineContainer)
            {
                // When the step registered under this key is a container, the count at its last
                // child is added, so transformations made inside the container are included.
                string strLastStep = (this as StateMachineContainer).getLastStep();
                iTransfo += ProductionController.getInstance().getStepFromKey(strLastStep).getTransfoForGroup(strGroupTag);
            }

            // current step
            if (m_eStepAction.Equals(EnuTagTransformation.TagTransformation) == true && m_lstrGroupTag.Contains(strGroupTag))
            {
                iTransfo++;
            }
            return iTransfo;
        }

        // Sets this step's batch index to 0 and then recurses into every registered step whose
        // StrKeyParent equals this key, so the whole subtree below the step is reset depth-first.
        public void resetBatchTagIndex()
        {
            m_tagBatch.iParentTagIndex = 0;

            foreach (string strKey in ProductionController.getInstance().getStepsKey())
            {
                if (ProductionController.getInstance().getStepFromKey(strKey).StrKeyParent.Equals(m_strKey))
                {
                    ProductionController.getInstance().getStepFromKey(strKey).resetBatchTagIndex();
                }
            }
        }
        #endregion
    }
}
