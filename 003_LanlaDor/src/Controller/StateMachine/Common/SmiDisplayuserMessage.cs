/*
 * A state-machine step that holds a message text and a picture string for the user.
 * OCurrentStateObject mirrors them as a list with the message first. setConfig takes either the
 * display-message control or a next-steps association control that contains one, and
 * updateParameters copies index 0 into the message and index 1 into the picture. StartProcess
 * records statistics with the message, sets the condition flag, and in parallel or
 * automatic-tester mode starts a background job that logs the message and then calls onCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.Mapping;
using LanlaDor.Views.Production.StatesConfiguration;
using LanlaDor.Model.Configurable;
using LanlaDor.Model.Production;
namespace LanlaDor.Controller.StateMachine.Common
{
    [Serializable]
    public class SmiDisplayuserMessage : StateMachineItem
    {
        public string StrUserMessageToDisplay
        {
            get { return m_strUserMessageToDisplay; }
            set { m_strUserMessageToDisplay = value; }
        }

        public string StrUserPictureToDisplay
        {
            get { return m_strUserPictureToDisplay; }
            set { m_strUserPictureToDisplay = value; }
        }

        /// <summary>
        /// Defaults to empty, so a new step's state object is ["", ""].
        /// </summary>
        private string m_strUserMessageToDisplay = string.Empty;
        private string m_strUserPictureToDisplay = string.Empty;
        public SmiDisplayuserMessage()
        {
            initializeComponents();
        }

        /// <summary>
        /// Expects a non-null smi, since its members are read without a check.
        /// </summary>
        public SmiDisplayuserMessage(SmiDisplayuserMessage smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }

            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            m_strUserMessageToDisplay = smi.StrUserMessageToDisplay;
            m_strUserPictureToDisplay = smi.StrUserPictureToDisplay;
            // Rebuilt here because initializeComponents built the list from the empty defaults,
            // before the strings were copied.
            List<String> tmplist = new List<string>();
            tmplist.Add(m_strUserMessageToDisplay);
            tmplist.Add(m_strUserPictureToDisplay);
            OCurrentStateObject = new List<String>(tmplist); 

        }

        public override void setConfig(Object obj)
        {
            // Same dispatch as the user-action step: a direct control skips base.setConfig, and an
            // association control is searched for a nested one.
            if (obj is UcSmcProdUserDisplayMessage)
            {
                updateParameters(obj as UcSmcProdUserDisplayMessage);
            }
            else
            {
                base.setConfig(obj);
                if (obj is UcSmcProdNextStepsAssociation)
                {
                    object uc = (obj as UcSmcProdNextStepsAssociation).getComponent(typeof(UcSmcProdUserDisplayMessage));
                    if (uc != null && uc is UcSmcProdUserDisplayMessage)
                    {
                        updateParameters(uc as UcSmcProdUserDisplayMessage);
                    }
                }
            }

            // Raised on every call, even when no control matched.
            this.onNotifyChanged();
        }

        private void updateParameters(UcSmcProdUserDisplayMessage nfcConfig)
        {
            Object value = nfcConfig.getValues();
            // Values that are not a string list change nothing. A one-element list such as
            // ["Insert part"] sets only the message and keeps the old picture.
            if ( value is List<String>)
            {
                List<String> strValues = value as List<String>;
                if (strValues.Count > 0)
                {
                    m_strUserMessageToDisplay = strValues[0];
                }
                if (strValues.Count > 1)
                {
                    m_strUserPictureToDisplay = strValues[1];
                }
                // The state object copies the whole list. An empty list therefore empties it while
                // both fields keep their values, and extra entries beyond two are kept too.
                this.OCurrentStateObject = new List<string>(strValues);
            }
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.CommonDisplayUserMessage);
            List<String> tmplist = new List<string>();
            tmplist.Add(m_strUserMessageToDisplay);
            tmplist.Add(m_strUserPictureToDisplay);
            OCurrentStateObject = new List<String>(tmplist);

            m_eStepAction = EnuTagTransformation.UserAction;
        }

        public override int cancel()
        {
            return StateMachineErrors.I_ERROR_OK;
        }

        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // Only non-parallel steps replace the shared statistics. The stored message is the
            // current display text.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();

                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.StrMessage = m_strUserMessageToDisplay;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            m_eStateRunning = EnuStateRunning.state_running;
            m_bConditionMet = true;
            // Without parallel mode or the automatic tester, no worker runs and this class does
            // not call onCompleted.
            if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel) || ProductionController.getInstance().getAutomaticTester())
            {
                // Detaching first prevents duplicate handlers when the same worker is started
                // again.
                m_worker.DoWork -= M_worker_DoWork;
                m_worker.ProgressChanged -= M_worker_ProgressChanged;
                m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

                m_worker.DoWork += M_worker_DoWork;
                m_worker.ProgressChanged += M_worker_ProgressChanged;
                m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;
                m_worker.WorkerReportsProgress = true;
                m_worker.WorkerSupportsCancellation = true;

                m_worker.RunWorkerAsync();
            }
            // The step is left active on return, independent of the worker.
            m_eStateRunning = EnuStateRunning.state_active;
            updateRunningState(false);

            return StateMachineErrors.I_ERROR_OK;
        }

        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.onCompleted(true, null);

            // Elapsed seconds are written only if no other step has replaced the statistics since
            // StartProcess.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }

        }

        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.onReportProgress(e.ProgressPercentage, e.UserState);
        }

        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. The message is logged between open and close events for
            // this type.
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));
            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_strUserMessageToDisplay));
            Thread.Sleep(10);
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
        }
    }
}
