/*
 * Reads a raw NFC card id for the single tag of a batch and stores it on that tag, as one step of
 * the production state machine. StartProcess checks the parent container and the tag's state,
 * chooses the tag key and starts a BackgroundWorker. M_worker_DoWork reads the reader, turns the
 * first 8 bytes into a hex id and, while holding the tag's mutex, marks the tag ProcessedValid
 * with that id. M_worker_RunWorkerCompleted then checks the tag's outcome according to the
 * parallel mode, may mark the tag as rejected or unvalid, and then either restarts the worker with
 * the pending key or reports through onCompleted. The handlers share the worker, the tag keys and
 * the card id, so StartProcess has to run before them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;

namespace LanlaDor.Controller.StateMachine.Common
{
    [Serializable]
    public class SmiReadNfcRaw : StateMachineItem
    {
        /// <summary>
        /// True while this instance holds the tag's mutex. The code that took the mutex checks this
        /// flag to know that it must call ReleaseMutex.
        /// </summary>
        private bool m_bReleaseTag;

        /// <summary>
        /// Key of the tag that the worker is currently reading for, or -1 when there is none.
        /// DoWork and the completion handler both look up the tag through this key.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// Key taken from the parent batch on the latest StartProcess call. It becomes m_iTagKey
        /// right away when the worker is idle, or at the restart in the completion handler when the
        /// worker was busy.
        /// </summary>
        private int m_iPendingTagKey = -1;

        /// <summary>
        /// Hex card id from the last read. DoWork clears it to empty, and the completion handler
        /// passes it to onCompleted.
        /// </summary>
        private string m_strCardId = "";

        public SmiReadNfcRaw()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the map item (cloned) and the transition configuration (rebuilt, and only
        /// when present). Tag keys, card id and run state start fresh.
        /// </summary>
        public SmiReadNfcRaw(SmiReadNfcRaw smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
        }

        /// <summary>
        /// Shared by both constructors: sets the step type and marks the step as a tag
        /// transformation.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.CommonReadNfcRaw);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// Returns the flag that the completion handler sets. DoWork sets it to false while a read
        /// runs, and it stays false while a restart is pending.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Notifies listeners after the base class has applied the configuration, so they see the
        /// new values.
        /// </summary>
        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// Starts the read for the batch's single tag. The return value is I_ERROR_OK when the
        /// worker starts, I_ERROR_WORKER_BUSY_CANCEL_FAILED when a busy worker was asked to stop
        /// and restart, and I_ERROR_KO for any rejected precondition or exception.
        /// </summary>
        public override int StartProcess()
        {
            // Timing statistics are only created for steps that are not Parallel. The completion
            // handler later writes the step time only when the statistics key matches this step.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // The list of tags that were read correctly is kept only when the step is already
            // active, for example when the step runs again.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            m_eStateRunning = EnuStateRunning.state_running;
            // A worker that is still busy may own the tag mutex, so the release flag is reset only
            // when the worker is idle.
            if (!m_worker.IsBusy)
            {
                m_bReleaseTag = false;
            }

            // Removing the handlers before adding them again keeps each handler attached once,
            // even when StartProcess is called many times on the same worker. Without the removal,
            // each call would add another copy and the handlers would run several times per read.
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // The read only goes ahead when the parent step exists, is a StateMachineContainer
                // in Batch mode and holds exactly one tag key. In every other case control falls
                // through to the I_ERROR_KO return below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            if (1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                            {
                                m_iPendingTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                                // While a read is running, m_iTagKey keeps the tag that read is
                                // using. The new key waits in m_iPendingTagKey until the restart.
                                if (!m_worker.IsBusy)
                                {
                                    m_iTagKey = m_iPendingTagKey;
                                }
                                if (m_iPendingTagKey != -1)
                                {
                                    // A tag that was rejected by code or by the user is not read
                                    // again, and the step ends with an error.
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iPendingTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode))
                                    {
                                        if (!TagProductionController.getInstance().getTagFromKey(m_iPendingTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                                        {
                                            try
                                            {
                                                onStartedProgress(null);
                                                // If the worker is busy, it is asked to cancel and
                                                // m_bRestartProcess is set. The completion handler
                                                // then starts the worker again with the pending key
                                                // instead of reporting the cancelled run.
                                                if (m_worker.IsBusy)
                                                {
                                                    m_worker.CancelAsync();
                                                    m_bRestartProcess = true;
                                                    return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
                                                }
                                                else
                                                {
                                                    m_worker.RunWorkerAsync();
                                                    return StateMachineErrors.I_ERROR_OK;
                                                }
                                            }
                                            catch
                                            {
                                                m_eStateRunning = EnuStateRunning.state_activeWithError;
                                                updateRunningState(false);
                                                return StateMachineErrors.I_ERROR_KO;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        /// <summary>
        /// Always returns I_ERROR_OK. A busy worker is only asked to stop, and its completion
        /// handler then runs with Cancelled set, which makes the result false.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));

                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        #region [ RunWorkerCompleted ]
        void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;

            // Validamos el resultado de la operacion.
            bool bResult = false;
            // A cancelled run, or a run that set no result, gives false. Otherwise the result is
            // the bool that DoWork stored.
            if (null != e)
            {
                if (e.Cancelled)
                {
                    bResult = false;
                }
                else if (null != e.Result)
                {
                    bResult = (bool)e.Result;
                }
            }

            m_eStateRunning = EnuStateRunning.state_active;
            // In Parallel mode, a tag that another step is handling (CurrentSmi is not this key)
            // and that is not ProcessedValid is marked RejectedByCode while holding its mutex. The
            // same check is repeated whether or not the parent container's condition has
            // succeeded.
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                {
                    if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey) && (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid))
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey) && (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid))
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                }
            }
            else if ((EnuParallelStateMachine.Main == m_eParallelStateMachine) || (EnuParallelStateMachine.Both == m_eParallelStateMachine))
            {
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                }
            }

            // Releases the mutex only if one of the branches above took it, so ReleaseMutex is
            // never called on a mutex this thread does not own.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                m_bReleaseTag = false;
            }

            // This is set even when the read failed, so the state machine can move on; the outcome
            // travels in onCompleted. While a restart is pending the step is still running.
            m_bConditionMet = !m_bRestartProcess;
            #region [ Actualizamos el estado para que termine ]
            // A running state becomes active, and running with error becomes active with error.
            // The running state is not announced while a restart is pending.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            if (!m_bRestartProcess)
            {
                updateRunningState(false);
            }
            #endregion

            // Restart path: the key stored by the interrupted StartProcess becomes the current
            // tag, and the worker runs again. onCompleted is not called here, so only the
            // restarted run reports a result.
            if (m_bRestartProcess)
            {
                m_iTagKey = m_iPendingTagKey;
                m_eStateRunning = EnuStateRunning.state_running;
                m_worker.RunWorkerAsync();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bResult, m_strCardId);
            }

            // Writes the elapsed time only when the shared statistics belong to this step.
            // StartProcess does not create statistics in Parallel mode, so there they may belong
            // to another step.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }
        #endregion

        #region [ ProgressChanged ]
        /// <summary>
        /// Forwards the worker's progress percentage and message to the step's own progress event.
        /// </summary>
        void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        #endregion

        #region [ DoWork Manage Process ]
        /// <summary>
        /// Runs on the worker thread. The result stays false unless a card id is read and stored on
        /// a tag that can still be processed.
        /// </summary>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            e.Result = false;

            m_strCardId = string.Empty;

            try
            {
                m_worker.ReportProgress(0, Properties.Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // When no reader is selected or a cancel is pending, the read is skipped. Progress
                // then jumps to 100 and the result stays false.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
                {
                    Tuple<byte[], long> tpbyte = NFCReaderController.getInstance().readRawByte();
                    // Only the first 8 bytes are used, joined as uppercase hex without dashes. For
                    // example, the bytes 01 02 0A 0B 0C 0D 0E 0F give "01020A0B0C0D0E0F". A read
                    // shorter than 8 bytes is logged as an error.
                    if (8 <= tpbyte.Item1.Length)
                    {
                        m_strCardId = BitConverter.ToString(tpbyte.Item1.Take(8).ToArray()).Replace("-", "");
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("NFC Card Id : {0}", m_strCardId)));
                        // A card id equal to this literal is not stored, and the result stays
                        // false.
                        if (!m_strCardId.Equals("0000000000000000"))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                                {
                                    // A tag marked ProcessedUnvalid is only accepted again when
                                    // this step is its current step.
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                                    {
                                        // The tag's fields are updated while holding its mutex.
                                        // The state passes through Pending, takes this step as its
                                        // current step, counts one more transformation, stores the
                                        // card id and ends as ProcessedValid.
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).cardId = m_strCardId;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                                        e.Result = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC READ IS INVALID !", LogEventType.Error));
                    }

                    // The mutex is released on this worker thread because a Mutex must be released
                    // by the thread that acquired it. The completion handler runs on another
                    // thread and could not release it.
                    if (m_bReleaseTag)
                    {
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                    }
                }

                m_worker.ReportProgress(100, Properties.Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception e2)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Nfc reading raw failed {0}", e2.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
        }
        #endregion
    }
}
