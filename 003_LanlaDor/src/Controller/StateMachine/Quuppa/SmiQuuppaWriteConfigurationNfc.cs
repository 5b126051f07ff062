/*
 * Writes a Quuppa tag's configuration over NFC as one production step, then reads it back to check
 * that it matches. StartProcess picks the single tag key from the parent container's batch and
 * copies that tag's TagQp configuration. It then starts a BackgroundWorker. M_worker_DoWork locks
 * the tag's mutex, marks the tag Pending and owned by this step, writes the copy, and verifies the
 * copy against a fresh read. M_worker_RunWorkerCompleted reconciles the tag's result state for the
 * parallel mode, then either restarts the step or reports the validity and the written
 * configuration through onCompleted. m_iTagKey, m_tagQp and m_bReleaseTag carry state between
 * these three methods.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System;
using System.ComponentModel;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    /// <summary>
    /// This SMI writes the Quuppa tag configuration through NFC
    /// </summary>
    [Serializable]
    public class SmiQuuppaWriteConfigurationNfc : StateMachineItem
    {
        #region Members

        /// <summary>
        /// Working configuration built in StartProcess. DoWork sets its EN value, writes it, and
        /// compares the read-back against it. The completion handler passes it to onCompleted.
        /// </summary>
        protected TagQp m_tagQp;
        /// <summary>
        /// Value put into the EN property before every write. It is 1 unless a derived step changes
        /// this protected field.
        /// </summary>
        protected int m_iStateTagToWrite = 1;
        /// <summary>
        /// True while this step may hold the tag's mutex, so the same code path knows to release
        /// it. It is reset in StartProcess and at the start of the completion handler.
        /// </summary>
        private bool m_bReleaseTag = false;

        /// <summary>
        /// Key of the tag being processed, where -1 means none. StartProcess sets it from the
        /// parent batch, and the worker and completion handler use it.
        /// </summary>
        private int m_iTagKey = -1;

        #endregion Members

        #region Constructor

        public SmiQuuppaWriteConfigurationNfc()
        {
            // Sets the step type and default action before any field is copied.
            initializeComponents();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="smi"></param>
        public SmiQuuppaWriteConfigurationNfc(SmiQuuppaWriteConfigurationNfc smi)
        {
            initializeComponents();
            // The transition configuration is copied only when the source has one, otherwise the
            // current value is kept.
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        private void initializeComponents()
        {
            // Registers this step's type and makes tag transformation the default action.
            updateType(EnuStateMachineStepsAvailable.QuuppaWriteConfigurationNfc);
            m_eStepAction = EnuTagTransformation.TagTransformation;//default
        }

        #endregion Constructor

        #region StateMachineItem

        public override void setConfig(object obj)
        {
            // Listeners are notified after the base class has applied the new configuration.
            base.setConfig(obj);
            onNotifyChanged();
        }

        //----------------------------------------------------------------------
        public override int cancel()
        {
            // Reports success without touching the worker, so a write already running continues to
            // completion.
            return StateMachineErrors.I_ERROR_OK;
        }

        //----------------------------------------------------------------------
        public override bool isConditionSucceed()
        {
            // Cleared at the start of DoWork and set only in the completion handler, so this reads
            // false while a write is in progress.
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // If a previous run is still busy it is cancelled, before anything it uses is
            // replaced, and m_bRestartProcess makes RunWorkerCompleted start the step again
            // instead of reporting completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Statistics are recorded only outside Parallel mode. The completion handler fills
                // DStepTime only if StrKey still equals this step's key.
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // The list of last good tags is kept when the step is already active, and cleared
                // otherwise.
                m_lstrLastTagsOk.Clear();
            }

            m_eStateRunning = EnuStateRunning.state_running;
            if (!m_worker.IsBusy)
            {
                // A busy worker returned above, so this flag is reset on every start that gets
                // this far.
                m_bReleaseTag = false;
            }

            // Detaching before attaching keeps exactly one subscription per handler across
            // repeated starts. Without it, each start would add another and the handlers would run
            // several times per run.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // Every test must pass to start the worker: the parent key exists, the parent is a
                // StateMachineContainer, it repeats by Batch, its batch holds exactly one key, the
                // key is not -1, and the tag is rejected neither by code nor by user. For example,
                // a batch with two keys falls through to the error return below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            if (1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                            {
                                m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                                if (-1 != m_iTagKey)
                                {
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                                    {
                                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                        {
                                            // Copy Tag configuration
                                            try
                                            {
                                                m_tagQp = new TagQp();
                                                // If the tag's config is not a TagQp, the as cast
                                                // yields null, and any exception from copy is caught
                                                // just below, putting the step in error.
                                                m_tagQp.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagQp);

                                                // Progress starts before the worker, so listeners
                                                // see the start before any ReportProgress call.
                                                onStartedProgress(null);
                                                m_worker.RunWorkerAsync();
                                                return StateMachineErrors.I_ERROR_OK;
                                            }
                                            catch (Exception)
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

                // Reached when any condition above fails; the step goes to active-with-error and
                // no write happens.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch (Exception)
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        #endregion StateMachineItem

        #region Backgound Worker

        //----------------------------------------------------------------------
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts pessimistic; the result state is set to active further down once the outcome
            // has been read.
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;
            Boolean bConfigIsValid = false;

            if (e != null)
            {
                // Result is read only when the run was not cancelled, because
                // RunWorkerCompletedEventArgs.Result throws on a cancelled run. A null result also
                // leaves the outcome false.
                if (e.Cancelled)
                {
                    bConfigIsValid = false;
                }
                else
                {
                    if (e.Result != null)
                    {
                        bConfigIsValid = (bool)e.Result;
                    }
                }
            }

            //Update Tag result state
            m_eStateRunning = EnuStateRunning.state_active;

            // In Parallel mode, the tag is rejected by code, under its mutex and with a warning
            // logged, only when all of these hold: the parent container's condition succeeded,
            // another step now owns the tag, and the tag is not ProcessedValid.
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                        && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                        && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
            {
                // In Main or Both mode, a tag owned by another step is marked ProcessedUnvalid
                // under its mutex. A tag still owned by this step but not ProcessedValid is marked
                // ProcessedUnvalid without taking the lock.
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                }
                else
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                }
            }

            if (m_bReleaseTag)
            {
                // The mutex is released here only if it was acquired in this handler. Both calls
                // run on the same thread, as a Mutex requires.
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }
            // Set whatever the outcome; the write's success travels separately in bConfigIsValid.
            m_bConditionMet = true;

            // Maps a running state left in place to its matching active state before the GUI is
            // updated.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // When a restart is pending, onCompleted is skipped and the step starts again, on the
            // tag now in the batch.
            if (m_bRestartProcess)
            {
                // RunWorkerCompleted fires after IsBusy is already false, so StartProcess launches
                // a new run instead of cancelling again. The flag is cleared only after that call.
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bConfigIsValid, m_tagQp);
            }

            // After a restart outside Parallel mode, StartProcess has replaced the statistics with
            // a new start time, so the elapsed time covers only the restarted run.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        //----------------------------------------------------------------------
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the context that called RunWorkerAsync,
            // so listeners are notified there rather than on the worker thread.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        //----------------------------------------------------------------------
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. The result defaults to false, so any early exit reports an
            // invalid configuration.
            m_bConditionMet = false;
            e.Result = false;
            NFCReaderController NFCController = NFCReaderController.getInstance();

            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                //If there is a Reader connected
                if (!NFCController.NfcReaderCurrent.Equals(string.Empty) && (!m_worker.CancellationPending))
                {
                    // An empty reader name or a pending cancellation skips straight to the 100%
                    // report, leaving Result false. Otherwise EN is set on the copy before logging
                    // and writing, so the verification covers it.
                    m_tagQp.properties.EN.value = m_iStateTagToWrite;
                    m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagQp.toJson()));

                    //Granting access to write
                    bool bAccessGranted = false;
                    // A tag already rejected by code or by user is never locked or written; the
                    // step still logs, reports 100 and ends with Result false.
                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode)
                        && !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                    {
                        // A tag marked ProcessedUnvalid can only be claimed again by the step that
                        // marked it. When the state checks fail, the lock is not taken and the
                        // write below is skipped.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)
                            || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                        {
                            // WaitOne has no timeout, so this blocks until whichever step holds
                            // the tag releases it. Once acquired, the tag becomes Pending and is
                            // owned by this step's key.
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                            {
                                m_bReleaseTag = true;
                                bAccessGranted = true;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                            }
                        }
                    }

                    //Writing the new Tag
                    bool bWriteTag = false;
                    if (bAccessGranted)
                    {
                        // Only the first item of the returned tuple, the success flag, is used.
                        bWriteTag = NFCController.writeTag(m_tagQp, null).Item1;
                    }

                    if (bWriteTag && !m_worker.CancellationPending)
                    {
                        m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                        //Read tag to verify
                        var (newTagRead, _, _) = NFCController.readTag();

                        //Result compare
                        if (newTagRead is TagQp)
                        {
                            // A read that does not return a TagQp leaves Result false. Otherwise
                            // the result is the equality of the read-back and the written copy.
                            Boolean configValid = newTagRead.Equals(m_tagQp);

                            e.Result = configValid;
                            if (configValid)
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));

                                // The transformation count is increased and the tag marked
                                // ProcessedValid only while this step is still the tag's current
                                // owner.
                                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                {
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                }
                            }
                            else
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                            }
                        }
                    }

                    if (m_bReleaseTag)
                    {
                        // Released on the worker thread that acquired it. m_bReleaseTag stays true
                        // until the completion handler resets it.
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                    }
                }

                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception exc)
            {
                // A failure anywhere in the write path reports an invalid configuration and logs
                // the exception message.
                e.Result = false;
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(exc.Message, LogEventType.Error));

                //If there is an exception the mutex must still be released to prevent blocking the production thread
                if (m_bReleaseTag)
                {
                    // The key is looked up from the copy's MAC address value, and the tag under
                    // that key has its mutex released.
                    int iKey = TagProductionController.getInstance().getKeyFromIdentifier((m_tagQp.properties.MacAddr.value).ToString());
                    TagProductionController.getInstance().getTagFromKey(iKey).mutTag.ReleaseMutex();
                }

            }
        }

        #endregion Backgound Worker
    }
}
