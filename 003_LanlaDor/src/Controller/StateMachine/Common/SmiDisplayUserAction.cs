/*
 * A state-machine step that holds a list of user-action entries taken from configuration controls.
 * When it starts, it records timing statistics and, in parallel or automatic-tester mode, runs a
 * short background job that logs each entry's "UserMessage" value. setConfig accepts either a
 * user-action control or a next-steps association control that contains one, and both paths go
 * through updateParameters. StartProcess sets the condition flag read by isConditionSucceed before
 * it returns. The worker's completion handler calls onCompleted and records the elapsed time only
 * while the shared statistics still carry this step's key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using LanlaDor.Controller.Production;

using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.Configurable;
using LanlaDor.Model.Production;

using LanlaDor.Views.Production.StatesConfiguration;
using LanlaDor.Views.Production.StatesController.UserActionner;

namespace LanlaDor.Controller.StateMachine.Common
{
    public class SmiDisplayUserAction : StateMachineItem
    {
        public override void setConfig(Object obj)
        {
            // A user-action control is applied directly, without base.setConfig. Any other object
            // goes to the base first, and then a nested user-action control is looked up by type.
            if (obj is UcSmcProdActionUser)
            {
                updateParameters(obj as UcSmcProdActionUser);
            }
            else
            {
                base.setConfig(obj);
                if (obj is UcSmcProdNextStepsAssociation)
                {
                    object uc = (obj as UcSmcProdNextStepsAssociation).getComponent(typeof(UcSmcProdActionUser));
                    if (uc != null && uc is UcSmcProdActionUser)
                    {
                        updateParameters(uc as UcSmcProdActionUser);
                    }
                }
            }

            // Raised on every call, even when no control matched and nothing changed.
            this.onNotifyChanged();
        }

        private void updateParameters(UcSmcProdActionUser ua)
        {
            Object value = ua.getValues();
            // Values of any other type leave both the list and the state object as they were.
            if (value is List<UserActionInfos>)
            {
                // Two separate lists are built, so adding or removing entries in one does not
                // change the other or the control's list. The UserActionInfos objects themselves
                // are shared.
                m_lUserActionComponent = new List<UserActionInfos>(value as List<UserActionInfos>);
                OCurrentStateObject = new List<UserActionInfos>(value as List<UserActionInfos>);
            }
        }

        public List<UserActionInfos> LUserActionComponent 
        {
            get { return m_lUserActionComponent; }
            set { m_lUserActionComponent = value; }
        }

        /// <summary>
        /// Starts empty so that initializeComponents can point OCurrentStateObject at it.
        /// </summary>
        private List<UserActionInfos> m_lUserActionComponent = new List<UserActionInfos>();

        public SmiDisplayUserAction()
        {
            initializeComponents();
        }

        /// <summary>
        /// A null smi yields a default step. Entries are added by reference, and the state object
        /// then gets its own list copy.
        /// </summary>
        public SmiDisplayUserAction(SmiDisplayUserAction smi)
        {
            initializeComponents();
            if (smi != null)
            {
                if (smi.OMapItem != null)
                {
                    m_oMapItem = ToolsMapping.clone(smi.OMapItem);
                }

                if (smi.TransitionConfiguration != null)
                {
                    m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
                }

                m_strGuiAdapterFile = smi.StrGuiAdapterFile;

                foreach (UserActionInfos uai in smi.LUserActionComponent)
                {
                    m_lUserActionComponent.Add(uai);
                }

                this.OCurrentStateObject = new List<UserActionInfos>(this.m_lUserActionComponent);
            }
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.CommonUserAction);
            // Here the state object is the same list instance as the field, not a copy, until
            // updateParameters or the copy constructor replaces it.
            OCurrentStateObject = m_lUserActionComponent;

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
            // Only non-parallel steps replace the controller's shared StepStatistics with a fresh
            // one.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();

                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                string tmpMessage = string.Empty;
                // Scans every entry, and the last "UserMessage" found wins. Entries with "A" then
                // "B" give "B"; with none, the message stays empty.
                foreach (UserActionInfos uai in this.m_lUserActionComponent)
                {
                    foreach (ConfigurableObject co in uai.Configurables)
                    {
                        if (co.ContextKey.Equals("UserMessage"))
                        {
                            tmpMessage = co.Object.ToString();
                        }
                    }
                }

                ProductionController.getInstance().StepStatistics.StrMessage = tmpMessage;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            m_eStateRunning = EnuStateRunning.state_running;
            m_bConditionMet = true;
            // Outside these two cases no worker runs, and this class does not call onCompleted.
            if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel) || ProductionController.getInstance().getAutomaticTester())
            {
                // Removing before adding keeps exactly one handler of each kind when StartProcess
                // runs again on the same worker. Removing a handler that is not attached does
                // nothing.
                m_worker.DoWork -= M_worker_DoWork;
                m_worker.ProgressChanged -= M_worker_ProgressChanged;
                m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

                m_worker.DoWork += M_worker_DoWork;
                m_worker.ProgressChanged += M_worker_ProgressChanged;
                m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;
                m_worker.WorkerReportsProgress = true;
                m_worker.WorkerSupportsCancellation = true;

                // BackgroundWorker throws if it is still busy, so a previous run must have
                // finished.
                m_worker.RunWorkerAsync();
            }

            // The state ends as active on return, whether or not the worker has finished.
            m_eStateRunning = EnuStateRunning.state_active;
            updateRunningState(false);

            return StateMachineErrors.I_ERROR_OK;
        }

        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.onCompleted(true, null);
            // Another non-parallel step may have replaced the shared statistics in the meantime.
            // Completion 2.5 s after TimeStart stores 2.5.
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
            // Runs on a worker thread. It brackets the logged messages between open and close
            // events for this type.
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));
            foreach (UserActionInfos uai in this.m_lUserActionComponent)
            {
                foreach (ConfigurableObject co in uai.Configurables)
                {
                    if (co.ContextKey.Equals("UserMessage"))
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(co.Object.ToString()));
                    }
                }
            }

            Thread.Sleep(10);
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
        }

    }
}
