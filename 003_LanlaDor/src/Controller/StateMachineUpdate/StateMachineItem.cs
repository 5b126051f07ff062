/*
 * Defines the shared base for runnable production steps, which adds optional hardware mapping, a
 * display name and progress events to the step data inherited from StateMachineStep. The hardware
 * mapping and the transition settings arrive through setConfig, which reads the values of a
 * hardware-association control. The display name comes from the step type: updateType stores the
 * type and then calls intializeInternal, which picks a resource string. updateRunningState moves a
 * step from an active state to the matching finished state. The on… methods forward start,
 * progress, completion and change notifications to whatever handlers are subscribed, and
 * completion carries the step key so listeners can tell which step finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using LanlaDor.Views.Production.StatesConfiguration;

namespace LanlaDor.Controller.StateMachineUpdate
{
    [Serializable]
    public abstract class StateMachineItem : StateMachineStep
    {
         #region variable

        protected int I_PARALLEL_SLEEP_TILE = 3000;

        /// <summary>
        /// Hardware mapping for this step, stored by setConfig as the result of ToolsMapping.clone;
        /// null means no hardware is associated, which is what isHardwareAssociated reports.
        /// </summary>
        protected LanlaDor.Controller.Mapping.ObjectMapItem m_oMapItem;
        protected System.Collections.Generic.List<int> m_lstrLastTagsOk = new System.Collections.Generic.List<int>();
        protected BackgroundWorker m_worker = new BackgroundWorker();

        protected object m_oCurrentStateObject;

        /// <summary>
        /// Starts empty and is filled by intializeInternal from the resource strings that match
        /// m_eTypeStep; a type that has no branch there leaves whatever value was already present.
        /// </summary>
        protected string m_strStateMachineTranslatedName = string.Empty;
        protected string m_strGuiAdapterFile = string.Empty;
        protected bool m_bRedoTagsAfterRejection = false;
        protected bool m_bRestartProcess = false;
        #endregion

        #region external event

        /// <summary>
        /// Raised only through onNotifyChanged, which passes the item itself so one handler can
        /// serve many steps.
        /// </summary>
        public delegate void NotifyChangedEventHandler(StateMachineItem item);
        public event NotifyChangedEventHandler evNotifyChanged;

        public delegate void StartedProcessEventHandler(Object startedObject);
        public event StartedProcessEventHandler evStartProcess;

        public delegate void ReportProcessProgressionEventHandler(int purcentage, object reportObject);
        public event ReportProcessProgressionEventHandler evReportProgress;

        /// <summary>
        /// The first argument is the step key that onCompleted takes from m_strKey, not a value
        /// chosen by the caller.
        /// </summary>
        public delegate void ProcessCompletedEventHandler(string strStateKey, bool bResult, Object oEvent);
        public event ProcessCompletedEventHandler evProgressCompleted;
        #endregion

        #region Accesor
        [XmlElement(ElementName = "GuiAdapterFile")]
        public string StrGuiAdapterFile { get => m_strGuiAdapterFile; set => m_strGuiAdapterFile = value; }

        public LanlaDor.Controller.Mapping.ObjectMapItem OMapItem { get => m_oMapItem; set => m_oMapItem = value; }
        public string StrStateMachineTranslatedName { get => m_strStateMachineTranslatedName; set => m_strStateMachineTranslatedName = value; }

        public bool BRedoTagsAfterRejection { get => m_bRedoTagsAfterRejection; set => m_bRedoTagsAfterRejection = value; }
        /// <summary>
        /// Kept out of the XML form because it holds run-time state of arbitrary type, unlike the
        /// serialized configuration properties around it.
        /// </summary>
        [XmlIgnore]
        public object OCurrentStateObject { get => m_oCurrentStateObject; set => m_oCurrentStateObject = value; }
        #endregion


        #region method

        public bool isHardwareAssociated()
        {
            return m_oMapItem != null;
        }
        /// <summary>
        /// Reacts only when given a UcSmcProdHardwareAssociation control, and reads its getValues
        /// result by type: a map item replaces the hardware mapping, a transition configuration
        /// replaces the transition, and null clears the mapping. Any other argument or value type
        /// leaves the step unchanged.
        /// </summary>
        public override void setConfig(object o)
        {
            if (o is LanlaDor.Views.Production.StatesConfiguration.UcSmcProdHardwareAssociation)
            {
               Object oConfig = (o as LanlaDor.Views.Production.StatesConfiguration.UcSmcProdHardwareAssociation).getValues();


                if (oConfig is LanlaDor.Controller.Mapping.ObjectMapItem)
                {
                    // The step keeps the object returned by ToolsMapping.clone, not the instance
                    // the control handed back.
                    m_oMapItem = LanlaDor.Controller.Mapping.ToolsMapping.clone(oConfig as LanlaDor.Controller.Mapping.ObjectMapItem);
                }
                else if (oConfig is TransitionConfiguration)
                {
                    // Copied through the TransitionConfiguration copy constructor; the hardware
                    // mapping is left as it was in this branch.
                    m_transitionConfig = new TransitionConfiguration(oConfig as TransitionConfiguration);
                }
                else if (oConfig == null)
                {
                    // A null value clears only the hardware association; any transition
                    // configuration set earlier remains in place.
                    m_oMapItem = null;
                }
            }
        }

        /// <summary>
        /// The type must be stored before intializeInternal runs, because that method chooses the
        /// translated name by reading m_eTypeStep.
        /// </summary>
        protected void updateType(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable type)
        {
            m_eTypeStep = type;
            intializeInternal();
        }

        /// <summary>
        /// Finishes an active step: state_active becomes state_finish and state_activeWithError
        /// becomes state_finishWithError, while any other state is left alone. With bNextStep false
        /// this happens only for parallel steps; for example, a sequential step in state_active
        /// stays active, while a parallel one becomes state_finish.
        /// </summary>
        public void updateRunningState(bool bNextStep)
        {
            if (!bNextStep)
            {
                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                {
                    if (m_eStateRunning.Equals(EnuStateRunning.state_active))
                    {
                        m_eStateRunning = EnuStateRunning.state_finish;
                    }
                    else
                    {
                        if (m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
                        {
                            m_eStateRunning = EnuStateRunning.state_finishWithError;
                        }
                    }
                }
                // Ends the call here so a non-parallel step is never finished when bNextStep is
                // false.
                return;
            }

            if (m_eStateRunning.Equals(EnuStateRunning.state_active))
            {
                m_eStateRunning = EnuStateRunning.state_finish;
            }
            else
            {
                if (m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
                {
                    m_eStateRunning = EnuStateRunning.state_finishWithError;
                }
            }
        }

        /// <summary>
        /// Replaces the group list contents in place, keeping the same list object that LGroupTag
        /// returns. Passing LGroupTag itself leaves the list empty, because the clear runs before
        /// the copy loop.
        /// </summary>
        public override void updateGroup(System.Collections.Generic.List<string> lGroup)
        {
            m_lstrGroupTag.Clear();

            foreach (string strGroup in lGroup)
            {
                m_lstrGroupTag.Add(strGroup);
            }
        }

        /// <summary>
        /// Chooses the display name from the step type through a series of independent checks.
        /// Several vendor steps reuse BluePuck resource strings, so a Wirepas, Quuppa or Elason
        /// configuration step shows the same name as BluePuckConfigurationNfc.
        /// </summary>
        protected void intializeInternal()
        {
             if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.BluePuckConfigurationNfc))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckConfigurationNfc;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.BluePuckTagEnable))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagEnable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.BluePuckTagDisable))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagDisable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.BluePuckRecordBluetooth))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckRecordBluetooth;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.BluePuckSendCommand))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckSendCommand;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.WirepasConfigureNfc))
            {
                // WirepasConfigureNfc takes the BluePuck configuration text, and
                // WirepasTagWriteConfiguration just below takes the BluePuck tag-enable text.
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckConfigurationNfc;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.WirepasTagWriteConfiguration))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagEnable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.WirepasRecord))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_WirepasRecord;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.CommonDisplayUserMessage))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_CommonDisplayUserMessage;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.CommonUserAction))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_CommonUserAction;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.CommonSynchronisation))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_CommonSynchronisation;
            }

            // quuppa

                        if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaConfigurationNfc))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckConfigurationNfc;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaTagEnable))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagEnable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaTagDisableHttp))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagDisable;
            }

             if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaTagDisableNfc))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagDisable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaTagReadHttp))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_QuuppaTagReadHttp;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.QuuppaWriteConfigurationNfc))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagEnable;
            }

           
            // Elason
              if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonConfigurationNfc))
            {
                // The Elason configuration, custom-frame record, enable and disable steps map to
                // BluePuck texts; only the customize, short-period, reset-periods and random-MAC
                // record steps have Elason-specific resources.
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckConfigurationNfc;
            }

             if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonRecordCustomFrame))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckRecordBluetooth;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonTagEnable))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagEnable;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonTagDisable))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_BluePuckTagDisable;
            }
            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonTagCustomize))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_ElasonTagCustomize;
            }
            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonTagEnableShortPeriod))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_ElasonTagEnableShortPeriod;
            }
            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonTagResetPeriods))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_ElasonTagResetPeriods;
            }

            if (m_eTypeStep.Equals(LanlaDor.Controller.StateMachine.EnuStateMachineStepsAvailable.ElasonRandomMacRecord))
            {
                m_strStateMachineTranslatedName = Properties.Resources.StateMachineItem_ElasonRandomMacRecord;
            }


        }


        #endregion

        #region Event

        /// <summary>
        /// Each on… method uses a null-conditional invoke, so raising an event with no subscribers
        /// does nothing.
        /// </summary>
        public void onStartedProgress(object startedObject)
        {
            evStartProcess?.Invoke(startedObject);
        }


        public void onReportProgress(int purcentage, object reportObject)
        {
            evReportProgress?.Invoke(purcentage, reportObject);
        }

        public void onCompleted(bool bResult, object completedObject)
        {
            // Adds m_strKey so subscribers receive the identity of the finished step together with
            // the result and payload.
            evProgressCompleted?.Invoke(m_strKey, bResult, completedObject);
        }


        protected void onNotifyChanged()
        {
            evNotifyChanged?.Invoke(this);
        }
        #endregion
    }
}
