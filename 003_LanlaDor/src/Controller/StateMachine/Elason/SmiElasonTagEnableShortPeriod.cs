/*
 * Rewrites one production tag's stored configuration over NFC and checks it by reading it back.
 * StartProcess takes the single tag key from the parent batch container, snapshots that tag's
 * configuration into m_tagConfig and starts a BackgroundWorker. DoWork builds a modified copy with
 * the tag enabled, technology-specific emit periods and a security field, claims the tag's mutex,
 * marks it Pending, writes the bytes, reads the tag back and compares. The completion handler sets
 * the tag's result state by parallel mode, releases the mutex if it took it, and either restarts
 * the step or raises onCompleted with the result and m_tagConfig. m_iTagKey, m_tagConfig and
 * m_bReleaseTag carry state across these three stages.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using System;
using System.ComponentModel;
namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// A step is a serializable item that can be copied. The copy constructor carries over mapping,
    /// transition and GUI adapter settings, but not runtime state such as m_iTagKey, m_tagConfig or
    /// the running state.
    /// </summary>
    [Serializable()]
    public class SmiElasonTagEnableShortPeriod : StateMachineItem
    {
        /// <summary>
        /// Wirepas periods. When the tag's two periods are equal, both are set to
        /// I_TX_EMIT_PERIOD_02_WIREPAS (8000). Otherwise period 1 is set to 60000 and period 2 to
        /// 8000.
        /// </summary>
        private const int I_TX_EMIT_PERIOD_01_WIREPAS = 60000;
        private const int I_TX_EMIT_PERIOD_02_WIREPAS = 8000;
        /// <summary>
        /// BLE periods are written whatever the copied values were: 10000 for period 1 and 1000 for
        /// period 2.
        /// </summary>
        private const int I_TX_EMIT_PERIOD_01_BLUETOOTH = 10000;
        private const int I_TX_EMIT_PERIOD_02_BLUETOOTH = 1000;
        /// <summary>
        /// Written to binary_sensor_hold_duration_ms only for BLE, and only when the copied
        /// configuration already holds a non-null value there.
        /// </summary>
        private const int I_BINARY_SENSOR_HOLD_DURATION = 1000;

        /// <summary>
        /// Key of the tag this step works on; -1 means none has been taken. StartProcess sets it
        /// from the parent batch, and DoWork and the completion handler use it to look the tag up
        /// again.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// Snapshot of the tag's configuration taken in StartProcess. It is the source for the
        /// configuration DoWork writes and is handed to onCompleted. It is replaced only when the
        /// tag's config is a TagElasonBase; otherwise the previous value, possibly null, remains.
        /// </summary>
        private TagElasonBase m_tagConfig;

        /// <summary>
        /// Set once the tag's mutex has been acquired, so the code that follows knows it has to
        /// call ReleaseMutex.
        /// </summary>
        private bool m_bReleaseTag;

        public SmiElasonTagEnableShortPeriod()
        {
            initializeComponents();
        }

        /// <summary>
        /// The transition configuration is rebuilt as a new object only when the source has one.
        /// The map item is cloned rather than shared with smi.
        /// </summary>
        public SmiElasonTagEnableShortPeriod(SmiElasonTagEnableShortPeriod smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            if(smi.TransitionConfiguration != null)
            { m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration); }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }
        /// <summary>
        /// Shared by both constructors: registers the step type and marks the step's action as a
        /// tag transformation.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.ElasonTagEnableShortPeriod);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// The base class applies the configuration first, then the change notification tells
        /// listeners about the new settings.
        /// </summary>
        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// DoWork clears m_bConditionMet at its start, and every completion sets it to true. The
        /// condition therefore reports that a run finished, not that the write was valid.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // If a previous run is still busy, it is cancelled and flagged for restart, before
            // anything it uses is replaced. The completion handler then starts the step again
            // instead of reporting completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Step statistics are reset only outside the parallel branch. The completion handler
            // fills in the elapsed time only while the statistics still carry this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // The list of tags already accepted is kept only when the step starts again from an
            // active state; from any other state it starts empty.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }
            m_eStateRunning = EnuStateRunning.state_running;
            // Cleared before the worker runs, so a new run does not start out believing it holds
            // the tag's mutex.
            m_bReleaseTag = false;

            // Handlers are removed before being added. Repeated starts on the same worker
            // therefore never attach them twice, which would run the work and the completion more
            // than once per start.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            // ReportProgress in DoWork and CancelAsync in cancel and StartProcess need these two
            // settings enabled.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // The step runs only when its parent is a container in Batch repeat mode whose
                // batch holds exactly one tag. With zero or several tags, it falls through to the
                // error return below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition
                    .Equals(EnuContainerRepeatCondition.Batch) && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count == 1)
                {
                    m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                    if (m_iTagKey != -1)
                    {
                        // Tags already rejected by code or by the user are not processed; they
                        // also end in the activeWithError state and I_ERROR_KO.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                try
                                {
                                    // DoWork works from this snapshot rather than from the tag's
                                    // live config object.
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config is TagElasonBase)
                                    {
                                        m_tagConfig = new TagElasonBase();
                                        m_tagConfig.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase);
                                    }
                                    // onStartedProgress is raised before the worker starts. An
                                    // exception while copying, notifying or starting marks the
                                    // step activeWithError and returns I_ERROR_KO.
                                    onStartedProgress(null);
                                    m_worker.RunWorkerAsync();
                                    return StateMachineErrors.I_ERROR_OK;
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
                // Reached when any precondition above fails: no suitable parent container, a tag
                // key of -1, or a rejected tag.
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
        /// Only requests cancellation. DoWork checks CancellationPending before writing and after
        /// the write, and the completion handler still runs and reports a false result.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", this.GetType()), LogEventType.Warning));
                m_worker.CancelAsync();

            }
            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Runs after DoWork ends, whether the work finished, failed inside its own catch or was
        /// cancelled. Cancelled is checked before Result because reading Result on a cancelled run
        /// throws. bRes is false for a cancelled run or a missing result; otherwise it is the bool
        /// that DoWork stored.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;
            bool bRes = false;
            if (e != null)
            {
                if (e.Cancelled)
                {
                    bRes = false;
                }
                else if (e.Result != null)
                {
                    bRes = (bool)e.Result;
                }
            }

            m_eStateRunning = EnuStateRunning.state_active;
            // In the parallel branch, a tag whose current step is another step and which is not
            // ProcessedValid is rejected by code under its mutex. The same test applies whether or
            // not the parent container's condition succeeded.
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
                        // The tag's mutex is taken before its result is changed. m_bReleaseTag
                        // records that the mutex must be released after the branches.
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                    && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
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
            // Releases the mutex only when one of the branches above acquired it, then clears the
            // flag.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                m_bReleaseTag = false;
            }

            // Set on every completion, including cancelled and failed runs; isConditionSucceed
            // returns this value.
            m_bConditionMet = true;
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // The running state is published before completion is reported or a restart begins.
            updateRunningState(false);

            // A restart requested by StartProcess replaces the completion notice for this run; the
            // step starts again, on the tag now in the batch.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bRes, m_tagConfig);
            }
            // Elapsed seconds are written only if the shared statistics were last started for this
            // step's key. For example, a TimeStart 2.5 s before now gives a DStepTime of 2.5.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker and forwards the percentage and step text
        /// to listeners.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Runs on the worker thread. e.Result starts false, so an early exit, a missing reader, a
        /// failed write or an exception all yield a failed result.
        /// </summary>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            e.Result = false;
            try
            {
                m_worker.ReportProgress(0, Properties.Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                // Nothing is written when no NFC reader is selected or cancellation is already
                // pending; progress still jumps to 100.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty)
                    && !m_worker.CancellationPending)
                {
                    TagElasonBase tag = new TagElasonBase();
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));
                    // The configuration to write is built by round-tripping m_tagConfig through
                    // JSON into a new object. When m_tagConfig is null, the freshly constructed
                    // TagElasonBase is written unchanged.
                    if (m_tagConfig != null)
                    {
                        tag.fromJson(m_tagConfig.toJson());
                        if (tag.properties.enable == null)
                        {
                            // JSON fields missing from the copy are created before any value is
                            // assigned, since the copied configuration may not contain them.
                            tag.properties.enable = new JsonField();
                        }
                        tag.properties.enable.value = 1;
                        if (tag.properties.tx_emit_period_1_ms == null)
                        {
                            tag.properties.tx_emit_period_1_ms = new JsonField();
                        }
                        if (tag.properties.tx_emit_period_2_ms == null)
                        {
                            tag.properties.tx_emit_period_2_ms = new JsonField();
                        }
                        // The technology comes from the production controller, not from the tag.
                        // Any technology other than BLE and Wirepas leaves the copied periods as
                        // they were.
                        if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Ble))
                        {
                            tag.properties.tx_emit_period_1_ms.value = I_TX_EMIT_PERIOD_01_BLUETOOTH;
                            tag.properties.tx_emit_period_2_ms.value = I_TX_EMIT_PERIOD_02_BLUETOOTH;
                            if (tag.properties.binary_sensor_hold_duration_ms?.value != null)
                            {
                                tag.properties.binary_sensor_hold_duration_ms.value = I_BINARY_SENSOR_HOLD_DURATION;
                            }
                            if (tag.properties.ble_frame_type == null)
                            {
                                tag.properties.ble_frame_type = new JsonField();
                            }
                            tag.properties.ble_frame_type.value = 0;
                            if (tag.production.production_cold_chain_mode != null)
                            {
                                tag.properties.ble_frame_type.value =0;
                            }
                                  
                        }
                        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Wirepas))
                        {
                            // For example, read periods of 5000 and 5000 are equal, so both become
                            // 8000; 30000 and 8000 differ, so they become 60000 and 8000. A null
                            // or non-integer period throws and ends in the catch with a false
                            // result.
                            if (int.Parse(tag.properties.tx_emit_period_1_ms.value.ToString()) == int.Parse(tag.properties.tx_emit_period_2_ms.value.ToString()))
                            {
                                tag.properties.tx_emit_period_1_ms.value = I_TX_EMIT_PERIOD_02_WIREPAS;
                                tag.properties.tx_emit_period_2_ms.value = I_TX_EMIT_PERIOD_02_WIREPAS;
                            }
                            else
                            {
                                tag.properties.tx_emit_period_1_ms.value = I_TX_EMIT_PERIOD_01_WIREPAS;
                                tag.properties.tx_emit_period_2_ms.value = I_TX_EMIT_PERIOD_02_WIREPAS;
                            }
                        }
                        // The security block and its read-only password field are created if
                        // absent. The field is given a fixed value before the configuration is
                        // logged.
                        if (tag.security == null)
                        {
                            tag.security = new ElasonSecurityProperties();
                        }
                        if (tag.security.password_authenticate_ro == null)
                        {
                            tag.security.password_authenticate_ro = new JsonField();
                        }
                        tag.security.password_authenticate_ro.value = "TAG_RO_PASSWORD_PLACEHOLDER";

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(tag.toJson()));
                    }
                    // The tag is claimed as Pending for this step only if it is not rejected and
                    // is either not ProcessedUnvalid or already owned by this step. WaitOne
                    // without a timeout blocks until no other holder has the mutex.
                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                    {
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)
                                       || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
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
                    // The factory serializes the tag to JSON and the wrapper turns it into the
                    // byte body that is sent. The first item of the write result tells whether the
                    // write succeeded.
                    string strConf = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getJson(tag);
                    byte[] arConf = ElasonWrapper.getInstance().unwrap(strConf, ElasonWrapper.EnuCommandMode.dataBody);
                    if (NFCReaderController.getInstance().writeRawConfiguration(arConf).Item1
                        && !m_worker.CancellationPending)
                    {
                        m_worker.ReportProgress(66, Properties.Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);
                        bool bValid = false;
                        // Verification reads the tag back. Firmware version, app info, release
                        // state and elason version are nulled on the expected copy before
                        // tagRef.Equals compares it with what was read.
                        Tuple<object, object, Int64> dataRead = NFCReaderController.getInstance().readTag();
                        if (dataRead != null
                            && dataRead.Item1 != null
                            && dataRead.Item1 is TagElasonBase)
                        {
                            TagElasonBase tagRef = new TagElasonBase();
                            tagRef.copy(tag);
                            tagRef.version_firm = null;
                            tagRef.info_app = null;
                            tagRef.release_state = null;
                            tagRef.version_elason = null;

                            bValid = tagRef.Equals(dataRead.Item1 as TagElasonBase);
                        }
                        // Set only when the write succeeded and no cancellation was pending; a
                        // failed write leaves the result false.
                        e.Result = bValid;
                        if (bValid)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));
                            // On a valid read-back, under the same conditions used when claiming
                            // the tag, its transformation counter is incremented and it ends as
                            // ProcessedValid.
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                {
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)
                                        || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                    {
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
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
                    }
                    // Releases the mutex taken when the tag was claimed. The completion handler's
                    // own flag handling covers only the mutex taken there.
                    if (m_bReleaseTag)
                    {
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                    }
                }
                // Reported both after a write and when nothing was written.
                m_worker.ReportProgress(100, Properties.Resources.SmiBluePuckTagEnableNfc_Step_Configuration);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // Any exception from parsing, serialization or the reader is logged and the step's
                // log section is closed. The mutex is released if it was taken, and e.Result keeps
                // its last value.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
        }
    }
}
