/*
 * A production state machine step that waits until either the tags in its parent container's batch
 * reach a required transformation count or the steps before it have finished. setConfig supplies
 * the count. StartProcess derives the effective threshold from it, records statistics, collects
 * the batch's non-rejected tags and starts a BackgroundWorker. DoWork polls every three seconds,
 * marks tags that reached the threshold and reports progress. RunWorkerCompleted sets the final
 * running state. If the tags finish first, the previous steps still present are cancelled.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace LanlaDor.Controller.StateMachineUpdate.Common
{
    public class SmiSynchronisation : StateMachineItem
    {

        /// <summary>
        /// define the time between each synchronization test
        /// </summary>
        private const int I_SLEEP_TILE = 3000;
        /// <summary>
        /// Maps a tag key to whether that tag has reached the threshold. StartProcess fills it, and
        /// entries only change from false to true. The same dictionary instance is passed in every
        /// progress report.
        /// </summary>
        private Dictionary<int, bool> m_dicTagsValid = new Dictionary<int, bool>();
        /// <summary>
        /// Becomes true once every previous step found in the controller has finished. The worker
        /// loop recomputes it on each pass.
        /// </summary>
        private bool m_bStepsFinished = false;

        /// <summary>
        /// Required transformation count, taken from the third item of the configuration tuple.
        /// </summary>
        private int m_iNumTagTransfo = 0;

        /// <summary>
        /// Effective threshold, computed as m_iNumTagTransfo minus the transformations of each
        /// group listed as unused. Example: 5 required and unused groups worth 2 in total give 3.
        /// </summary>
        private int m_iTransfoWithoutGroup = 0;

        #region Properties

        public int INumTagTransfo
        {
            set => m_iNumTagTransfo = value;
            get => m_iNumTagTransfo;
        }

        #endregion Properties

        #region Constructors

        public SmiSynchronisation()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the cloned map item, the transition configuration and the GUI adapter file.
        /// The transformation count starts again at 0.
        /// </summary>
        public SmiSynchronisation(SmiSynchronisation smi)
        {
            initializeComponents();

            if (smi != null)
            {
                if (smi.OMapItem != null)
                {
                    m_oMapItem = LanlaDor.Controller.Mapping.ToolsMapping.clone(smi.OMapItem);
                }

                if (smi.TransitionConfiguration != null)
                {
                    m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
                }

                m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            }
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.CommonSynchronisation);
            m_eStepAction = EnuTagTransformation.Synchro;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// A configuration control supplies its values directly. Any other object goes to the base
        /// class first, and a tuple of string, string list and int also sets the count. Listeners
        /// are notified in either case.
        /// </summary>
        public override void setConfig(object obj)
        {
            if (obj is UcSmcProdSynchronisation)
            {
                updateParameters((obj as UcSmcProdSynchronisation).getValues());
            }
            else
            {
                base.setConfig(obj);
                if (obj is Tuple<string, List<string>, int>)
                {
                    updateParameters(obj);
                }
            }
            onNotifyChanged();
        }

        private void updateParameters(object o)
        {
            // Objects of any other type are ignored and the previous count is kept.
            if (o is Tuple<string, List<string>, int> cser)
            {
                m_iNumTagTransfo = cser.Item3;
                OCurrentStateObject = o;
            }
        }

        /// <summary>
        /// Reports the flag set by the worker. It is false from StartProcess until the wait ends
        /// successfully.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // Update statistics start time
            if (!EnuParallelStateMachine.Parallel.Equals(m_eParallelStateMachine))
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            m_eStateRunning = EnuStateRunning.state_running;

            // Handlers are removed before being added again, so restarting the step does not
            // attach them twice. Removing a handler that was never attached has no effect.
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // State left by a previous run is reset before the worker starts.
            m_dicTagsValid.Clear();

            m_bStepsFinished = false;

            m_iTransfoWithoutGroup = m_iNumTagTransfo;

            // GroupTagNotUsed is read only once, here, so later changes to it do not move the
            // threshold during the run.
            foreach (string strKey in ProductionController.getInstance().CurrentInfo.Informations.GroupTagNotUsed)
            {
                m_iTransfoWithoutGroup -= getTransfoForGroup(strKey);
            }

            m_bConditionMet = false;

            try
            {
                onStartedProgress(null);
                // The parent step must be a StateMachineContainer. Otherwise the cast gives null
                // and the access throws, so the step ends in state_activeWithError and returns
                // I_ERROR_KO.
                ContainerTagBatch batch = ((ProductionController.getInstance().getStepFromKey(m_strKeyParent)) as StateMachineContainer).TagBatch;
                foreach (int iTagKey in batch.liTagKeys)
                {
                    // Tags rejected by the user or by code are left out, so they neither count
                    // toward progress nor block completion.
                    if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser) &&
                        !TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                    {
                        m_dicTagsValid.Add(iTagKey, false);
                    }
                }
                if (!EnuParallelStateMachine.Parallel.Equals(m_eParallelStateMachine))
                {
                    ProductionController.getInstance().StepStatistics.ITags = m_dicTagsValid.Count;
                }

                // Previous steps that are parallel containers have launchTimer called on them
                // here.
                foreach (string strKeyPrevious in m_lKeyPrevious)
                {
                    if (ProductionController.getInstance().isStepKeyContained(strKeyPrevious) && ProductionController.getInstance().getStepFromKey(strKeyPrevious) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(strKeyPrevious).EParallelStateMachine.Equals(EnuParallelStateMachine.Parallel)))
                        {
                            (ProductionController.getInstance().getStepFromKey(strKeyPrevious) as StateMachineContainer).launchTimer();
                        }
                    }
                }

                // Returns at once; the outcome arrives through RunWorkerCompleted.
                m_worker.RunWorkerAsync();
                return StateMachineErrors.I_ERROR_OK;
            }
            catch
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        /// <summary>
        /// Does nothing while the worker is idle. Otherwise each previous step not yet finished is
        /// cancelled, and each getThreadSafe call is followed by releaseThreadSafe. The worker is
        /// then asked to stop, but it only sees the request after its current sleep, which can take
        /// up to three seconds. Always returns I_ERROR_OK.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                foreach (string strKeyPrevious in m_lKeyPrevious)
                {
                    if (ProductionController.getInstance().isStepKeyContained(strKeyPrevious) &&
                        ProductionController.getInstance().getStepFromKey(strKeyPrevious).getRunningState() != EnuStateRunning.state_finish &&
                        ProductionController.getInstance().getStepFromKey(strKeyPrevious).getRunningState() != EnuStateRunning.state_finishWithError
                        )
                    {
                        ProductionController.getInstance().getThreadSafe(strKeyPrevious).cancel();
                        ProductionController.getInstance().releaseThreadSafe();
                    }
                }

                m_worker.CancelAsync();
            }
            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// RunWorkerCompleted
        /// </summary>
        /// <param name="e"></param>
        private void M_worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs? e)
        {
            // The result is failure unless the worker ended without cancellation and returned
            // true. An exception in DoWork is caught there and yields false.
            bool bSuccess = false;

            if (e is not null)
            {
                if (e.Cancelled)
                {
                    bSuccess = false;
                }
                else if (e.Result is not null)
                {
                    bSuccess = (bool)e.Result;
                }
            }

            m_eStateRunning = bSuccess ? EnuStateRunning.state_finish : EnuStateRunning.state_finishWithError;

            updateRunningState(false);
            onCompleted(bSuccess, null);

            // Only the step that owns the current statistics records its elapsed time, so a
            // parallel instance does not overwrite another step's timing.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// ProgressChanged
        /// </summary>
        /// <param name="e"></param>
        private void M_worker_ProgressChanged(object? sender, ProgressChangedEventArgs? e)
        {
            if (e is not null)
            {
                onReportProgress(e.ProgressPercentage, e.UserState);
            }

        }

        /// <summary>
        /// DoWork
        /// </summary>
        /// <param name="e"></param>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = false;
                // This first report at 0 gives listeners the tag list before the first
                // three-second wait.
                m_worker.ReportProgress(0, new Tuple<Dictionary<int, bool>, bool, string>(m_dicTagsValid, m_bStepsFinished, Resources.SmiSynchronisation_Step_CheckSynchronisation));
                while (true)
                {
                    // Starts true and is combined by AND with each previous step's state. Steps
                    // not found are skipped, so with none present the loop ends after its first
                    // pass.
                    m_bStepsFinished = true;
                    foreach (string strKeyPrevious in m_lKeyPrevious)
                    {
                        if (ProductionController.getInstance().isStepKeyContained(strKeyPrevious) && ProductionController.getInstance().getStepFromKey(strKeyPrevious)is not null)
                        {
                            bool bIsFinished = ProductionController.getInstance().getStepFromKey(strKeyPrevious).getRunningState().Equals(EnuStateRunning.state_finish) ||
                                               ProductionController.getInstance().getStepFromKey(strKeyPrevious).getRunningState().Equals(EnuStateRunning.state_finishWithError);
                            m_bStepsFinished &= bIsFinished;
                        }
                    }

                    // Only tags not yet valid are checked. Each tag is therefore marked and logged
                    // once, on the pass where it first reaches the threshold.
                    List<int> liCorrespondingTransfo = new List<int>();
                    foreach (KeyValuePair<int, bool> jalnotorTag in m_dicTagsValid)
                    {
                        // Example: with a threshold of 3, a tag at transformation 3 or 4 is
                        // marked, while one at 2 waits for a later pass.
                        if (jalnotorTag.Value.Equals(false) && TagProductionController.getInstance().getTagFromKey(jalnotorTag.Key).transformation >= m_iTransfoWithoutGroup)
                        {
                            liCorrespondingTransfo.Add(jalnotorTag.Key);
                        }
                    }
                    foreach (int iTagKey in liCorrespondingTransfo)
                    {
                        if (m_dicTagsValid.ContainsKey(iTagKey))
                        {
                            m_dicTagsValid[iTagKey] = true;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format(Resources.SmiSynchronisation_Step_TagOK, iTagKey)));
                        }
                    }

                    // Percentage of valid tags reached. Example: 3 of 4 gives 75. With no valid
                    // tags it stays 0 and only the previous steps are waited for.
                    int iProgress = m_dicTagsValid.Count > 0 ? (100 * m_dicTagsValid.Where(x => x.Value == true).Count()) / m_dicTagsValid.Count : 0;
                    // The tuple is also kept as the step's current state object, not only passed
                    // in the progress report.
                    m_oCurrentStateObject = new Tuple<Dictionary<int, bool>, bool, string>(m_dicTagsValid, m_bStepsFinished, Resources.SmiSynchronisation_Step_CheckSynchronisation);
                    m_worker.ReportProgress(iProgress, new Tuple<Dictionary<int, bool>, bool, string>(m_dicTagsValid, m_bStepsFinished, Resources.SmiSynchronisation_Step_CheckSynchronisation));
                    // Because the sleep comes before the cancel and exit checks, every pass,
                    // including the last one, takes three seconds.
                    Thread.Sleep(I_SLEEP_TILE);
                    // A cancel ends the wait with a cancelled, failed result.
                    if (m_worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (m_bStepsFinished)
                    {
                        break;
                    }
                    else if (m_dicTagsValid.Count > 0 && !m_dicTagsValid.Any(x => x.Value.Equals(false)))
                    {
                        break;
                    }
                }

                // The wait ended on the tags, not on the steps, so every previous step still
                // present is cancelled, whether finished or not.
                if (m_bStepsFinished.Equals(false))
                {
                    foreach (string strKeyPrevious in m_lKeyPrevious)
                    {
                        if (ProductionController.getInstance().isStepKeyContained(strKeyPrevious))
                        {
                            ProductionController.getInstance().getThreadSafe(strKeyPrevious).cancel();
                            ProductionController.getInstance().releaseThreadSafe();
                        }

                    }
                }

                // Both exit paths count as success; only a cancel or an exception gives a false
                // result.
                m_bConditionMet = true;
                e.Result = m_bConditionMet;
            }
            catch (Exception ex)
            {
                // Any exception gives a false result and leaves m_bConditionMet unchanged, so
                // isConditionSucceed reports false.
                e.Result = false;
            }
        }

        #endregion
    }
}
