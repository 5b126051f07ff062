/*
 * Runs one production step that reads an Elason tag over NFC and copies the two emission periods
 * from the production tag configuration into it. The hold duration is copied too when the
 * configuration has one. The step then writes the tag back and reads it again to confirm the
 * write, retrying if they differ. StartProcess runs first: it checks that the parent container is
 * a batch holding exactly one tag key that has not been rejected, then starts a BackgroundWorker.
 * The worker's DoWork handler does the NFC work on the worker thread and marks the shared
 * production tag Pending and then ProcessedValid. RunWorkerCompleted then settles the tag's result
 * state, either raises onCompleted with the written configuration or restarts the step, and
 * records the step time. The three methods share m_iTagKey, m_tagConfig, m_bReleaseTag and the
 * tag's mutex, which guards its prodResult.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using System;
using System.ComponentModel;
using System.Threading;

namespace LanlaDor.Controller.StateMachine.Elason
{
    [Serializable]
    /// <summary>
    /// State Machine Item used to reset the emission periods of the tag through NFC
    /// </summary>
    public class SmiElasonTagResetPeriods : StateMachineItem
    {
        /// <summary>
        /// Pause in milliseconds before each write attempt after the first, so six attempts wait at
        /// most five times 2000 ms, 10 s in all.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;
        /// <summary>
        /// The retry loop keeps going while the attempt count is at most this value; the count is
        /// raised after each attempt, so it allows up to six write attempts in total.
        /// </summary>
        private const int I_MAX_RETRY = 5;

        /// <summary>
        /// Configuration built from the tag last read over NFC, with the periods replaced; it is
        /// written to the tag and handed to onCompleted.
        /// </summary>
        private TagElasonBase m_tagConfig;

        /// <summary>
        /// True while this step holds the mutex of the tag at m_iTagKey, so every exit path knows
        /// whether it must release it.
        /// </summary>
        private bool m_bReleaseTag;

        /// <summary>
        /// Used only in automatic tester mode: after each valid write it is cast to int, used as
        /// the next tag key, then incremented, so keys 0, 1, 2… are taken in turn.
        /// </summary>
        private ulong m_iIndexTagList;
        /// <summary>
        /// Key of the production tag being handled; -1 means none, and the completion handler then
        /// reports an error without touching any tag.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SmiElasonTagResetPeriods() : base()
        {
            // Both constructors go through initializeComponents, so the step type and action are
            // set the same way on either path.
            initializeComponents();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="smi"></param>
        public SmiElasonTagResetPeriods(SmiElasonTagResetPeriods smi) : base()
        {
            // Only the map item, the transition configuration and the GUI adapter file are carried
            // over; tag key, configuration and mutex flag start fresh in the copy.
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Initializes the component with default values
        /// </summary>
        private void initializeComponents()
        {
            // Sets the step type and marks the step as a tag transformation.
            updateType(EnuStateMachineStepsAvailable.ElasonTagResetPeriods);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// Sets the config
        /// </summary>
        /// <param name="obj"></param>

        public override void setConfig(object obj)
        {
            // Listeners are notified only after the base class has applied the new configuration.
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// Returns the boolean representing the succes of the process
        /// </summary>
        /// <returns></returns>
        public override bool isConditionSucceed()
        {
            // Set to false when DoWork starts and to true in the completion handler whatever the
            // NFC result, so this only tells that a run has finished, not that the write matched.
            return m_bConditionMet;
        }

        /// <summary>
        /// Starts the NFC writing process
        /// </summary>
        public override int StartProcess()
        {
            // If the worker is still running, it is cancelled and flagged for restart instead of
            // being started twice, before anything it uses is replaced. The completion handler
            // then starts the step again.
            if (m_worker.IsBusy)
            {
                // CancelAsync only asks the worker to stop; DoWork checks for this only before the
                // first read and after each write.
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return (StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED);
            }

            // if it is not a parallel step => reset SMStatistics
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Statistics are reset only for non-parallel steps; the completion handler later
                // fills in the step time only if the key stored here is still this step's key.
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // if it is new.. reset result string
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // The list of tags already done is kept when the step is re-entered while still
                // active, and cleared only on a fresh start.
                m_lstrLastTagsOk.Clear();
            }
            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;
            // Handlers are removed before being added, so calling StartProcess again does not
            // subscribe them twice; removing one that is not subscribed does nothing.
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
                // The worker starts only when the parent is a container with a Batch repeat
                // condition and exactly one tag key, that key is not -1, and the tag is rejected
                // neither by code nor by user; every other case falls through to the error return
                // below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                {
                    if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count == 1)
                    {
                        m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                        if (m_iTagKey != -1)
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                {
                                    try
                                    {
                                        // Progress listeners are told the step has started before
                                        // the worker begins reporting.
                                        onStartedProgress(null);
                                        m_worker.RunWorkerAsync();
                                        return (StateMachineErrors.I_ERROR_OK);
                                    }
                                    catch
                                    {
                                        // Reached when starting the worker throws; the step ends
                                        // in error without running DoWork.
                                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                                        updateRunningState(false);
                                        return (StateMachineErrors.I_ERROR_KO);
                                    }
                                }
                            }
                        }
                    }
                }

                // Any failed check above ends here, leaving the step in error without starting the
                // worker.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return (StateMachineErrors.I_ERROR_KO);
            }
            catch
            {
                // An exception while looking up the container or the tag, for instance a missing
                // tag key, also ends the step in error.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return (StateMachineErrors.I_ERROR_KO);
            }
        }

        /// <summary>
        /// Cancels the execution
        /// </summary>
        public override int cancel()
        {
            // callin cancel when the thread is running would imply a crash as uncaught exceptions are thrown
            if (m_worker.IsBusy)
            {
                // The request is only logged and passed to the worker; this method returns OK at
                // once without waiting for the worker to stop.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }
            return (StateMachineErrors.I_ERROR_OK);

        }

        /// <summary>
        /// Get Tag index increment to copy values
        /// </summary>
        /// <returns></returns>
        private int getTagIncrement()
        {
            // Scans tag indices from 0 up to the batch's first tag key, inclusive, and returns the
            // first index whose tag name equals the name in m_tagConfig, or -1 if none does. For
            // example, with batch key 3 and the read name equal to the name of tag 3, it returns 3
            // and DoWork goes on to write; if it equals the name of tag 1, it returns 1, the check
            // against m_iTagKey fails and no write happens. m_tagConfig must be set by an NFC read
            // first.
            ProductionController.getInstance().getIncrementVariable();
            string strReference = m_tagConfig.properties.name.value.ToString();
            int iMax = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
            for (int count = 0; count <= iMax; count++)
            {
                if (TagProductionController.getInstance().getTagName(count).Equals(strReference))
                {
                    return count;
                }
            }
            return -1;
        }

        /// <summary>
        /// Method executed when the process is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The state starts as an error and becomes active only when a tag key is known.
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;

            bool bNfcConfigValid = false;
            if (e != null)
            {
                if (e.Cancelled)
                {
                    bNfcConfigValid = false;
                }
                else if (e.Error == null && e.Result != null)
                {
                    // DoWork sets e.Result to false before doing anything else, so when the run is
                    // neither cancelled nor failed the result is a bool. When it is cancelled or
                    // failed, the configuration counts as invalid.
                    bNfcConfigValid = (bool)e.Result;
                }
            }

            // m_iTagKey is -1 when DoWork found no matching tag, in which case no tag state is
            // changed.
            if (-1 != m_iTagKey)
            {
                m_eStateRunning = EnuStateRunning.state_active;

                // In parallel mode both branches apply the same rule whatever the container's
                // condition: a tag owned by another step and not ProcessedValid is rejected by
                // code.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            // The tag's mutex is taken before its result state is changed and
                            // released just below, so the change does not interleave with other
                            // steps working on the same tag.
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                }
                else
                {
                    // For Main or Both, a tag owned by another step, or owned by this step but not
                    // valid, becomes ProcessedUnvalid; the mutex is taken only in the first case.
                    // Other modes leave the tag as it is and the step active.
                    if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                        else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }


                // The mutex is acquired and released in this same handler, so the release runs on
                // the thread that owns it.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                    m_bReleaseTag = false;
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // condition met no matter the NFC result
            m_bConditionMet = true;
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            // The running state is published before onCompleted or the restart, so listeners see
            // the final state of this run.
            updateRunningState(false);

            // A restart was requested because the worker was still busy when StartProcess ran. The
            // step is started again, on the tag now in the batch, and onCompleted is not raised for
            // the cancelled run.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bNfcConfigValid, m_tagConfig);
            }            

            // statistics
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Method executed when the progress is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Passes the worker's progress to the step's listeners; BackgroundWorker raises
            // ProgressChanged on the thread that started it.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Method executed during the NFC writing process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both values are set before any NFC call, so the completion handler sees a bool
            // result and an unmet condition even if an exception stops the work early.
            m_bConditionMet = false;
            e.Result = false;
            try
            {
                m_worker.ReportProgress(0, Properties.Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                //////////////////////////////////
                //                              //
                //          NFC OPERATIONS      //
                //                              //
                //////////////////////////////////
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
                {
                    Tuple<object, object, long> tResultNFC = NFCReaderController.getInstance().readTag();
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Current configuration write in tag : ")));
                    /////////////////////////////////////
                    //                                 //
                    //          NFC READ                //
                    //                                 //
                    /////////////////////////////////////
                    if (tResultNFC.Item1 is TagElasonBase)
                    {
                        // A new object is filled from the read tag with copy, and the changes
                        // below are made on it.
                        m_tagConfig = new TagElasonBase();
                        m_tagConfig.copy(tResultNFC.Item1 as TagElasonBase);  
                        
                        Tuple<object, object> tTagConfig = ProductionController.getInstance().getTagConfiguration();
                        // Missing period fields are created so that setting their values does not
                        // fail on null.
                        if (m_tagConfig.properties.tx_emit_period_1_ms == null)
                        {
                            m_tagConfig.properties.tx_emit_period_1_ms = new JsonField();
                        }

                        if (m_tagConfig.properties.tx_emit_period_2_ms == null)
                        {
                            m_tagConfig.properties.tx_emit_period_2_ms = new JsonField();
                        }

                        // The production configuration's periods are read without a null check,
                        // while the hold duration below is copied only when the configuration has
                        // a value for it.
                        m_tagConfig.properties.tx_emit_period_1_ms.value = (tTagConfig.Item1 as TagElasonBase).properties.tx_emit_period_1_ms.value;
                        m_tagConfig.properties.tx_emit_period_2_ms.value = (tTagConfig.Item1 as TagElasonBase).properties.tx_emit_period_2_ms.value;
                        if (((tTagConfig.Item1 as TagElasonBase).properties.binary_sensor_hold_duration_ms?.value) != null)
                        {
                            if(m_tagConfig.properties.binary_sensor_hold_duration_ms == null)
                            {
                                m_tagConfig.properties.binary_sensor_hold_duration_ms = new JsonField();
                            }
                            m_tagConfig.properties.binary_sensor_hold_duration_ms.value = (tTagConfig.Item1 as TagElasonBase).properties.binary_sensor_hold_duration_ms.value;
                        }

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagConfig.toJson()));
                    }
                    /////////////////////////////////////
                    //                                 //
                    //          NFC WRITE               //
                    //                                 //
                    /////////////////////////////////////
                    if (-1 != m_iTagKey && m_iTagKey == getTagIncrement())
                    {
                        // The tag is claimed for this step unless it was rejected, or marked
                        // ProcessedUnvalid by another step. WaitOne blocks until no other holder
                        // has the mutex. The write below runs whether or not this claim happened.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                                {
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                    {
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                    }
                                }
                            }
                        }

                        m_worker.ReportProgress(33, Properties.Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);
                        bool bNfcConfigValid = false;
                        int iRetryCount = 0;
                        do
                        {
                            // No pause before the first attempt; later attempts wait I_MAX_WAIT_MS
                            // so the tag has time to settle.
                            if (iRetryCount > 0)
                            {
                                Thread.Sleep(I_MAX_WAIT_MS);
                            }

                            // Each attempt serializes the configuration to JSON and turns it into
                            // command-mode bytes for the raw NFC write.
                            string strConfig = TagFactory.getInstance().getJson(m_tagConfig);
                            byte[] abData = ElasonWrapper.getInstance().unwrap(strConfig, ElasonWrapper.EnuCommandMode.CommandMode);

                            // A pending cancellation makes an attempt count as failed, so the
                            // remaining attempts still run until the retry limit.
                            if (NFCReaderController.getInstance().writeRawConfiguration(abData).Item1 && !m_worker.CancellationPending)
                            {
                                m_worker.ReportProgress(66, Properties.Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);
                                Tuple<object, object, long> t = NFCReaderController.getInstance().readTag();
                                if (t.Item1 is TagElasonBase)
                                {
                                    // The expected copy has the firmware version, application
                                    // info, release state and Elason version cleared before it is
                                    // compared with the tag read back.
                                    TagElasonBase _tag = new TagElasonBase();
                                    _tag.copy(m_tagConfig);
                                    _tag.version_firm = null;
                                    _tag.info_app = null;
                                    _tag.release_state = null;
                                    _tag.version_elason = null;
                                    bNfcConfigValid = _tag.Equals(t.Item1 as TagElasonBase);
                                }
                            }
                            iRetryCount++;
                        } while (!bNfcConfigValid && (iRetryCount <= I_MAX_RETRY));
                        // The loop ends on the first matching read-back or after the sixth
                        // attempt, and its outcome becomes the worker result handed to the
                        // completion handler.
                        e.Result = bNfcConfigValid;

                        #region nfc data
                        if (bNfcConfigValid)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("NFC Configuration Read and Write are Valid")));
                            // In automatic tester mode the current tag's mutex is released and the
                            // next tag in sequence is locked instead; the name it gets goes into
                            // m_tagConfig after the write and reaches onCompleted.
                            if (ProductionController.getInstance().getAutomaticTester())
                            {
                                if (m_bReleaseTag)
                                {
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                                    m_bReleaseTag = false;
                                }
                                m_iTagKey = ((int)m_iIndexTagList);
                                m_bReleaseTag = TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                                string strNewKey = TagProductionController.getInstance().getTagFromKey(m_iTagKey).getTagName();

                                // Tag name generated
                                m_tagConfig.properties.name.value = strNewKey;

                                m_iIndexTagList++;
                            }

                            // avoid rejected by user
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                {
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                                    {
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                        // The transformation count goes up once per valid write,
                                        // and the state moves through Pending to ProcessedValid
                                        // while the mutex is held.
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;

                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                        }
                        #endregion
                        // Mutex ownership belongs to a thread, so the release has to happen here
                        // on the worker thread that took it, not in the completion handler.
                        if (m_bReleaseTag)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                        }
                    }
                    else
                    {
                        // With m_iTagKey at -1 the completion handler marks the step in error and
                        // leaves every tag unchanged.
                        m_iTagKey = -1;
                    }                  
                }
                m_worker.ReportProgress(100, Properties.Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // The exception is logged rather than rethrown, so e.Error stays null in the
                // completion handler and the result keeps its last value, false unless the write
                // loop had already set it.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));

                // Releases the mutex if the exception came while this step held it, so that other
                // steps waiting on the tag are not blocked.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
        }
    }
}
