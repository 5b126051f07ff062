/*
 * Runs a group of child state machine steps, held as keys and looked up through the
 * ProductionController singleton, as one composite step. StartProcess clears the end flag and
 * checks whether the container should already end. It then fills the tag batch for this round and
 * starts the first child that GroupInfoController allows to play. isConditionSucceed decides when
 * the container ends: after its last child finishes (repeat None), or when the parent container's
 * batch of tag keys is used up (Batch). Under Timeout, a one-shot timer cancels the container
 * instead. Children are registered through setConfig or addStateMachineStep, and group,
 * parallel-mode and batch-index updates are pushed down to them, recursively for nested
 * containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Xml.Serialization;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Views.Production.StatesConfiguration;

namespace LanlaDor.Controller.StateMachineUpdate
{
    /// <summary>
    /// StrCurrent and IEndRotation carry XmlIgnore, so XML serialization leaves out the current
    /// child key and the rotation counter.
    /// </summary>
    [Serializable]
    public class  StateMachineContainer : StateMachineStep
    {
        /// <summary>
        /// One-shot timer armed only by launchTimer under the Timeout repeat condition; its Elapsed
        /// handler cancels the container, and cancel disables it again.
        /// </summary>
        private Timer m_timer = new Timer();

        /// <summary>
        /// Timeout in minutes: launchTimer multiplies it by 60000 to get milliseconds, and zero
        /// means no timer is armed.
        /// </summary>
        private ulong m_iTimeout;

        /// <summary>
        /// Number of tag keys taken per round under the Batch repeat condition; isConditionSucceed
        /// only tests batch exhaustion when this is above zero.
        /// </summary>
        private int m_iBatchSize = 1;

        private int m_iNumTagTransfo;

        /// <summary>
        /// Chooses how the container ends: None after its last child finishes, Batch when the
        /// parent's tag keys are used up, Timeout through the timer.
        /// </summary>
        private EnuContainerRepeatCondition m_eRepeatCondition;

        /// <summary>
        /// Reset to zero at start, when the container finishes and on cancel, and incremented when
        /// StartProcess completes the container without running any child.
        /// </summary>
        private ulong m_iEndRotation;

        /// <summary>
        /// Key of the child most recently started by StartProcess; isConditionSucceed compares it
        /// with getLastStep, and cancel uses it to stop that child.
        /// </summary>
        private string m_strCurrent = string.Empty;

        /// <summary>
        /// Keys of the direct children in insertion order; the steps themselves are looked up by
        /// key through ProductionController, some loops first check isStepKeyContained while
        /// getFirstStep, getLastStep and isNfcConfigurationContainer look keys up directly.
        /// </summary>
        private List<string> m_StepKeys = new List<string>();

        public ulong ITimeout
        {
            get => m_iTimeout;
            set => m_iTimeout = value;
        }

        public int IBatchSize
        {
            get => m_iBatchSize;
            set => m_iBatchSize = value;
        }

        public EnuContainerRepeatCondition ERepeatCondition
        {
            get => m_eRepeatCondition;
            set => m_eRepeatCondition = value;
        }

        [XmlIgnore]
        public string StrCurrent
        {
            get => m_strCurrent;
            set => m_strCurrent = value;
        }

        public int INumTagTransfo
        {
            get => m_iNumTagTransfo;
            set => m_iNumTagTransfo = value;
        }

        [XmlIgnore]
        public ulong IEndRotation
        {
            get => m_iEndRotation;
            set => m_iEndRotation = value;
        }
        
        
        #region constructor
        /****************************************
         constructor, getter and setter
        ****************************************/
        public StateMachineContainer() : base()
        {
            // The action may later be raised to ContainerTagTransformation by addStateMachineStep
            // when a transforming child is added.
            m_eTypeStep = EnuStateMachineStepsAvailable.Container;
            m_eStepAction = EnuTagTransformation.Container;
        }

        public void setRunningState(EnuStateRunning runningState)
        {
            // Sets the running state directly without touching the condition flag, so
            // isConditionSucceed may later overwrite it.
            m_eStateRunning = runningState;
        }

        public void updateParallelStateMachine(EnuParallelStateMachine parallel)
        {
            m_eParallelStateMachine = parallel;
            // Nested containers recurse so their whole subtree gets the same mode; plain children
            // get it through their property, and unknown keys are skipped.
            foreach (string key in m_StepKeys)
            {
                if (ProductionController.getInstance().isStepKeyContained(key))
                {
                    if (ProductionController.getInstance().getStepFromKey(key) is StateMachineContainer)
                    {
                        (ProductionController.getInstance().getStepFromKey(key) as StateMachineContainer).updateParallelStateMachine(parallel);
                    }
                    else
                    {
                        ProductionController.getInstance().getStepFromKey(key).EParallelStateMachine = parallel;
                    }
                }
            }
        }

        public override bool isConditionSucceed()
        {
            // If the flag is already set, only the final state is re-derived; otherwise the end
            // condition for the repeat mode is tested.
            if (m_bConditionMet)
            {
                if ((m_eStateRunning.Equals(EnuStateRunning.state_runningWithError)) || (m_eStateRunning.Equals(EnuStateRunning.state_finishWithError)))
                {
                    m_eStateRunning = EnuStateRunning.state_finishWithError;
                }
                else
                {
                    m_eStateRunning = EnuStateRunning.state_finish;
                }
            }
            else
            {
                // Repeat None ends only once the child started last is the container's last step
                // and that child has finished, with or without error.
                if ((m_eRepeatCondition.Equals(EnuContainerRepeatCondition.None)) &&
                    (this.m_strCurrent == getLastStep()))
                {
                    // Both finish states count, so a child that failed still lets the container
                    // end.
                    if ((ProductionController.getInstance().getStepFromKey(m_strCurrent).getRunningState().
                        Equals(EnuStateRunning.state_finish)) || (ProductionController.getInstance().getStepFromKey(m_strCurrent).
                        getRunningState().Equals(EnuStateRunning.state_finishWithError)))
                    {
                        m_bConditionMet = true;
                    } 
                }
                else if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Batch) && m_iBatchSize > 0)
                {
                    if (ProductionController.getInstance().isStepKeyContained(base.StrKeyParent))
                    {
                        if (ProductionController.getInstance().getStepFromKey(base.StrKeyParent)
                            is StateMachineContainer)
                        {
                            if (m_tagBatch.iParentTagIndex >= (ProductionController.getInstance().getStepFromKey
                                    (base.StrKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count())
                            {
                                m_bConditionMet = true;
                            }
                        }
                    }
                }
            }

            // An error seen while running is kept: runningWithError or finishWithError become
            // finishWithError, any other state becomes finish, and the rotation counter returns to
            // zero.
            if (m_bConditionMet)
            {
                if ((m_eStateRunning.Equals(EnuStateRunning.state_runningWithError)) || (m_eStateRunning.Equals(EnuStateRunning.state_finishWithError)))
                {
                    m_eStateRunning = EnuStateRunning.state_finishWithError;
                }
                else
                {
                    m_eStateRunning = EnuStateRunning.state_finish;
                }
                m_iEndRotation = 0;
            }
            
            return m_bConditionMet;
        }

        /// <summary>
        /// With succeed true, finish or running becomes finish and finishWithError or
        /// runningWithError becomes finishWithError, while other states such as not started stay as
        /// they are; with false only the flag is cleared.
        /// </summary>
        public void setConditionSucceed(bool succeed = true)
        {
            if(succeed)
            {
                if((m_eStateRunning.Equals(EnuStateRunning.state_finish)) || m_eStateRunning.Equals(EnuStateRunning.state_running))
                {
                    m_eStateRunning = EnuStateRunning.state_finish;
                }
            }
           
            if(succeed)
            {
                if((m_eStateRunning.Equals(EnuStateRunning.state_finishWithError)) || m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
                {
                    m_eStateRunning = EnuStateRunning.state_finishWithError;
                }
            }
            m_bConditionMet = succeed;
        }

        #endregion constructor

        #region update

        /******************************************
        Method used to push current group name to
        the step and next ones
       ******************************************/
        public override void updateGroup(List<string> lGroup)
        {
            // The group names are copied element by element into the step's own list, so later
            // changes to lGroup do not reach it.
            m_lstrGroupTag.Clear();
            foreach (string element in lGroup)
            {
                m_lstrGroupTag.Add(element);
            }
            // The same list is then pushed to every registered child, and child containers pass it
            // further down through this same override.
            if (m_StepKeys.Count > 0)
            {
                foreach (string key in m_StepKeys)
                {
                    if (ProductionController.getInstance().isStepKeyContained(key))
                    {
                        ProductionController.getInstance().getStepFromKey(key).updateGroup(lGroup);
                    }
                }
            }
        }

        /******************************************
        Method used to parse the information came from
        the container next steps control
        and potentially set properties (like
        the timeout)
       ******************************************/
        public override void setConfig(object o)
        {
            // Two configuration panels feed this step: the next-steps association gives transition
            // settings and the timeout, the container panel gives the child key list.
            if (o is UcSmcProdNextStepsAssociation)
            {
                object configObject = (o as UcSmcProdNextStepsAssociation).getValues();
                if (configObject is ProdConfigurationObject)
                {
                    foreach (var iterableObject in (configObject as ProdConfigurationObject).OConfigurationObject)
                    {
                        if (iterableObject is TransitionConfiguration)
                        {
                            // Each TransitionConfiguration found replaces the previous one through
                            // the copy constructor, so the last one in the collection wins.
                            m_transitionConfig = new TransitionConfiguration(iterableObject as TransitionConfiguration);
                        }
                    }
                }    
                if (configObject is ProdConfigurationObject)
                {
                    // The timeout is taken from the configuration object even when it held no
                    // transition settings.
                    m_iTimeout = ((configObject as ProdConfigurationObject)).ITimeout;
                }
            }
            else if (o is UcSmcStateMachineContainer)
            {
                // Only keys known to ProductionController and not yet listed are added; children
                // missing from the new list are not removed here.
                var listKeys = (o as UcSmcStateMachineContainer).getValues() as List<string>;
                foreach (var key in listKeys)
                {
                    if (ProductionController.getInstance().isStepKeyContained(key))
                    {
                        if (!m_StepKeys.Contains(key))
                        {
                            addStateMachineStep(key);
                        }
                    }
                }
            }
        }

        public void launchTimer()
        {
            // Example: a timeout of 2 gives an interval of 120000 ms, and AutoReset false makes
            // the timer fire once.
            if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Timeout) && m_iTimeout > 0)
            {
                m_timer.Interval = m_iTimeout * 60000;
                m_timer.AutoReset = false;
                m_timer.Elapsed += new ElapsedEventHandler(onCompletedTimer);
                m_timer.Enabled = true;
            }
        }

        /// <summary>
        /// Fills m_tagBatch.liTagKeys for the next round; under Batch the keys come either from
        /// TagProductionController or from the parent container's batch, depending on the parent's
        /// repeat condition.
        /// </summary>
        private bool updateTagList()
        {
            bool retVal = false;
            if(m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
            {
                try
                {
                    m_tagBatch.liTagKeys.Clear();
                    EnuContainerRepeatCondition repeatCondition;
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        repeatCondition = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition;
                        if (!repeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            // Parent is a container not in Batch mode: up to m_iBatchSize fresh
                            // keys are pulled, stopping early at a negative key, which ends the
                            // supply.
                            for (int i = 0; i < m_iBatchSize; i++)
                            {
                                var tagKey = TagProductionController.getInstance().getNextTagKey();
                                if (tagKey < 0) break;
                                m_tagBatch.liTagKeys.Add(tagKey);
                            } 
                        }      
                    }

                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                    {
                        // Parent in Batch mode: the next m_iBatchSize keys are read from the
                        // parent's batch at iParentTagIndex, advancing it; with size 3 and 7
                        // parent keys the rounds get indexes 0-2, 3-5 and 6.
                        if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer parentContainer)
                        {
                            repeatCondition = parentContainer.ERepeatCondition;
                            if (repeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                            {
                                for (int i = 0; i < m_iBatchSize; i++)
                                {
                                    if (parentContainer.TagBatch.liTagKeys.Count() <= m_tagBatch.iParentTagIndex) break;
                                    var tagKey = parentContainer.TagBatch.liTagKeys[m_tagBatch.iParentTagIndex];
                                    m_tagBatch.liTagKeys.Add(tagKey);
                                    m_tagBatch.iParentTagIndex++;
                                }
                            }
                        } 
                    }
                    
                    // An empty batch, including when the parent is missing or not a container,
                    // marks the container succeeded so StartProcess completes without running
                    // children.
                    if (m_tagBatch.liTagKeys.Count() == 0)
                    {
                        setConditionSucceed();
                    }

                    retVal = true;
                }
                catch
                {
                    // Any exception while filling gives false, and the list may then hold only
                    // part of the batch.
                    retVal = false;
                }
            }
            else
            {
                // Outside Batch the list holds indexes 0 to UiNumberTagToProduce minus one, e.g. 4
                // gives 0, 1, 2, 3, and the return value stays false on this path.
                m_tagBatch.liTagKeys.Clear();
                for (int i = 0; i < (int)ProductionController.getInstance().CurrentInfo.Informations.UiNumberTagToProduce; i++)
                {
                    m_tagBatch.liTagKeys.Add(i);
                }
            }

            return retVal;
        }

        public void removeTag(int iTag)
        {
            // Under Batch the cursor into the parent's keys steps back one; unless this container
            // holds an NFC configuration child, the call climbs to a Batch parent so its cursor
            // steps back too, with iTag only passed along.
            if (ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
            {
                m_tagBatch.iParentTagIndex--;
                if (!isNfcConfigurationContainer())
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                    {
                        if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer parentContainer)
                        {
                            if (parentContainer.ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                            {
                                parentContainer.removeTag(iTag);
                            }
                        }
                    }
                }
            }
        }

        public string getFirstStep()
        {
            // The first child, in insertion order, whose previous-step list is null, empty or
            // starts with an empty string; null when there is none.
            if (m_StepKeys.Count > 0)
            {
                foreach (string key in m_StepKeys)
                {
                    if (((ProductionController.getInstance().getStepFromKey(key).LKeyPrevious == null)) ||
                        ((ProductionController.getInstance().getStepFromKey(key).LKeyPrevious.Count() == 0)) ||
                        string.Empty == ProductionController.getInstance().getStepFromKey(key).LKeyPrevious[0])
                    {
                        return key;
                    }
                }
            }
            return null;
        }

        public string getLastStep()
        {
            if (m_StepKeys.Count > 0)
            {
                // A child is last when it has no next step, or its first next key is empty, or
                // none of its next steps has this container as parent, meaning its successors
                // leave the container.
                foreach (string key in m_StepKeys)
                {
                    var nextSteps = new List<string>(ProductionController.getInstance().getStepFromKey(key).LKeyNext);
                    if ((nextSteps == null) || (nextSteps.Count() == 0) || string.Empty == nextSteps[0])
                    {
                        return key;
                    }
                    else
                    {
                        bool isFinalStep = true;
                        foreach (string nextStep in nextSteps)
                        {
                            if (ProductionController.getInstance().getStepFromKey(nextStep).StrKeyParent.Equals(m_strKey))
                            {
                                isFinalStep = false;
                                break;
                            }
                        }

                        if (isFinalStep)
                        {
                            return key;
                        }
                    }
                }
            }
            return null;
        }

        public List<string> getStepList()
        {
            return m_StepKeys;
        }

        /// <summary>
        /// Depth-first search through nested containers that stops at the first match.
        /// </summary>
        public bool isStepContained(string key)
        {
            bool retVal = false;
            foreach (string it_key in getStepList())
            {
                if (it_key == key)
                {
                    retVal = true;
                }
                else if (ProductionController.getInstance().isStepKeyContained(it_key))
                {
                    if (ProductionController.getInstance().getStepFromKey(it_key) is StateMachineContainer)
                    {
                        retVal = (ProductionController.getInstance().getStepFromKey(it_key) as StateMachineContainer).isStepContained(key);
                    }
                }
                
                if (retVal)
                {
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Collects the direct children that come before key by following LKeyPrevious recursively,
        /// earlier steps first; for a chain A to B to C, asking for C gives A then B.
        /// </summary>
        public List<string> getStepsBeforeStep(string key)
        {
            List<string> retVal = new List<string>();
            if (ProductionController.getInstance().isStepKeyContained(key))
            {
                if(isStepContained(key))
                {
                    List<string> prevStepList = ProductionController.getInstance().getStepFromKey(key).LKeyPrevious;
                    if ((null != prevStepList) && (!prevStepList.Equals(new List<string> { null })) && (!prevStepList.Equals(new List<string> { string.Empty })))
                    {
                        foreach (string prevStep in prevStepList)
                        {
                            // Previous steps outside this container's direct children are not
                            // followed, which stops the walk at the container boundary.
                            if (m_StepKeys.Contains(prevStep))
                            {
                                if (ProductionController.getInstance().isStepKeyContained(prevStep))
                                {
                                    List<string> prevStepList2 = getStepsBeforeStep(prevStep);

                                    if ((null != prevStepList2) && (!prevStepList2.Equals(new List<string> { null })) && (!prevStepList2.Equals(new List<string> { string.Empty })))
                                    {
                                        foreach (string step in prevStepList2)
                                        {
                                            if ((null != step) && (!step.Equals(string.Empty)))
                                            {
                                                retVal.Add(step);
                                            }
                                        }
                                    }

                                    retVal.Add(prevStep);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        public string getCurrentStep()
        {
            // Takes the current keys one level below this container's depth and returns the first
            // that is a direct child, or an empty string.
            List<string> currentKeys = ProductionController.getInstance().getCurrents(m_iDepth + 1);
            foreach (string currentKey in currentKeys)
            {
                if (m_StepKeys.Contains(currentKey))
                {
                    return currentKey;
                }
            }
            return string.Empty;
        }
        #endregion update

        #region step_management
        public void addStateMachineStep(string key)
        {
            // Duplicate keys are ignored; a child whose action is TagTransformation or
            // ContainerTagTransformation switches this container to ContainerTagTransformation,
            // and deleteStateMachineStep does not switch it back.
            if (!m_StepKeys.Contains(key))
            {
                m_StepKeys.Add(key);
                if (ProductionController.getInstance().isStepKeyContained(key))
                {
                    if ((ProductionController.getInstance().getStepFromKey(key).EStepAction.Equals
                        (EnuTagTransformation.TagTransformation))
                        || (ProductionController.getInstance().getStepFromKey(key).EStepAction.Equals
                        (EnuTagTransformation.ContainerTagTransformation)))
                    {
                        m_eStepAction = EnuTagTransformation.ContainerTagTransformation;
                    }
                }
            }
        }

        public void deleteStateMachineStep(string key)
        {
            // The key is removed from this container and, when known, the step is removed from
            // ProductionController as well.
            if (m_StepKeys.Contains(key))
            {
                m_StepKeys.Remove(key);
                if (ProductionController.getInstance().isStepKeyContained(key))
                {
                    ProductionController.getInstance().removeStep(key);
                }
            }
        }

        public bool isNfcConfigurationContainer()
        {
            bool retVal = false;
            // True when any direct child is one of the four NFC configuration step types;
            // removeTag uses this to stop passing removals upward.
            foreach (string key in m_StepKeys)
            {
                EnuStateMachineStepsAvailable type = ProductionController.getInstance().getStepFromKey(key).ETypeStep;
                if ((type.Equals(EnuStateMachineStepsAvailable.BluePuckConfigurationNfc)) ||
                    (type.Equals(EnuStateMachineStepsAvailable.QuuppaConfigurationNfc)) ||
                    (type.Equals(EnuStateMachineStepsAvailable.WirepasConfigureNfc)) ||
                    (type.Equals(EnuStateMachineStepsAvailable.ElasonConfigurationNfc)))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        private void resetChildrenBatchTagIndex()
        {
            // StartProcess calls this after the new batch is filled and before any child starts.
            foreach (string key in m_StepKeys)
            {
                if (ProductionController.getInstance().isStepKeyContained(key))
                {
                    ProductionController.getInstance().getStepFromKey(key).resetBatchTagIndex();
                }
            }
        }

        #endregion step_management

        #region process
        /****************************************
        Main process method
       ****************************************/
        public override int StartProcess()
        {
            // The end flag is cleared so the check below reflects only the repeat condition, not a
            // previous round.
            m_iEndRotation = 0;
            // first, test if condition as abstract is succeed
            m_bConditionMet = false;
            // If the container should already end, completion is reported and OK returned without
            // starting any child.
            if (isConditionSucceed())
            {
                m_iEndRotation++;
                ProductionController.getInstance().Step_evProgressCompleted(m_strKey, true, null);
                return StateMachineErrors.I_ERROR_OK;
            }

            // The return value of updateTagList is not used; only whether the batch is empty
            // matters here.
            updateTagList();
            if(m_tagBatch.liTagKeys.Count() == 0)
            {
                m_iEndRotation++;
                ProductionController.getInstance().Step_evProgressCompleted(m_strKey, true, null);
                return StateMachineErrors.I_ERROR_OK;
            }

            resetChildrenBatchTagIndex();

            // No first child, or a key unknown to ProductionController, leaves the container
            // finished with error and returns KO.
            if (ProductionController.getInstance().isStepKeyContained(getFirstStep()))
            {
                StateMachineStep currentStep = ProductionController.getInstance().getStepFromKey(getFirstStep());

                bool bGroup = GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(currentStep);
                bool bContinue = true;

                // Starting from the first child, successors inside this container are followed
                // until GroupInfoController allows one to play, or until a step has no next step
                // inside the container.
                while (!bGroup && bContinue)
                {
                    bContinue = false;
                    if (currentStep.LKeyNext.Count <= 0) break;
                    foreach(string key in currentStep.LKeyNext)
                    {
                        if (ProductionController.getInstance().getStepFromKey(key).StrKeyParent.Equals(m_strKey))
                        {
                            currentStep = ProductionController.getInstance().getStepFromKey(key);
                            bContinue = true;
                            break;
                        }
                    }
                    bGroup = GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(currentStep);
                }
                if (bGroup)
                {
                    // The chosen child becomes current and its StartProcess result is returned as
                    // the container's result.
                    m_strCurrent = currentStep.StrKey;
                    m_eStateRunning = EnuStateRunning.state_running;
                    return (currentStep.StartProcess());
                }
                else
                {
                    // No allowed child was found, so the container succeeds and reports completion
                    // without running anything.
                    setConditionSucceed();
                    ProductionController.getInstance().Step_evProgressCompleted(m_strKey, true, null);
                    return StateMachineErrors.I_ERROR_OK;
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_finishWithError;
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        #endregion process

        #region cancel
        /***************************************
         cancel
        ***************************************/
        public override int cancel()
        {
            // The state before cancelling is kept because the branch below depends on it.
            EnuStateRunning previousState = m_eStateRunning;
            // Setting the error state and the flag makes isConditionSucceed report the end, and
            // disabling the timer keeps a Timeout from cancelling again.
            m_eStateRunning = EnuStateRunning.state_finishWithError;
            m_bConditionMet = true;
            m_timer.Enabled = false;

            // A current child that is still running is cancelled through getThreadSafe, and
            // releaseThreadSafe is called after each such cancel.
            if (ProductionController.getInstance().isStepKeyContained(m_strCurrent))
            {
                if (ProductionController.getInstance().getStepFromKey(m_strCurrent).getRunningState() == EnuStateRunning.state_running)
                {
                    ProductionController.getInstance().getThreadSafe(m_strCurrent).cancel();
                    ProductionController.getInstance().releaseThreadSafe();
                }
            }
            else
            {
                // When the container had not started yet, the steps listed as its previous steps
                // are cancelled instead.
                if (previousState == EnuStateRunning.state_notStarted)
                {
                    foreach (string key in m_lKeyPrevious)
                    {
                        if (ProductionController.getInstance().isStepKeyContained(key))
                        {
                            ProductionController.getInstance().getThreadSafe(key).cancel();
                            ProductionController.getInstance().releaseThreadSafe();
                        }
                    }
                }
            }
            m_iEndRotation = 0;
            return StateMachineErrors.I_ERROR_OK;
        }
        #endregion cancel

        #region timer
        /****************************************
        On completed timer callback
        ***************************************/
        private void onCompletedTimer(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread when no
            // SynchronizingObject is set, so this runs apart from the caller of launchTimer;
            // cancel then sets the state to finishWithError.
            m_bConditionMet = true;
            m_timer.Enabled = false;
            cancel();
        }
        #endregion timer
    }
}
